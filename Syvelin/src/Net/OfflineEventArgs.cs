/*
 * Event data for a client going offline, with an untyped tag the raiser may attach.
 */
namespace Syvelin.Net
{
    /// <summary>
    /// 当客户端成功断开与服务器连接时发生 单向
    /// </summary>
    public class OfflineEventArgs : BaseSocketEventArgs
    {
        private object tagObject;
        public object tag { get { return this.tagObject; } set { this.tagObject = value; } }
    }

}
