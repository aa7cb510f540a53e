namespace SmallSesameReceiver2._0.Model
{
    /// <summary>
    /// 鼠标移动的像素数
    /// </summary>
    public class MouseMoveModel
    {
        public int X { get; set; }

        public int Y { get; set; }
    }
}
