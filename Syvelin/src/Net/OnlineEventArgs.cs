namespace Syvelin.Net
{
    /// <summary>
    /// 当客户端成功连接到服务器时发生 单向
    /// </summary>
    public class OnlineEventArgs : BaseSocketEventArgs
    {


    }
}
