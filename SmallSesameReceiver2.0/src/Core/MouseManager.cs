using System;
using System.Drawing;
using System.Windows.Forms;
using SmallSesameReceiver2._0.Interface;
using SmallSesameReceiver2._0.Model;

namespace SmallSesameReceiver2._0.Core
{
    class MouseManager : IWorkManager<MouseMoveModel>, IWorkManager<MouseKeyModel>
    {
        /// <summary>
        /// 屏幕宽高
        /// </summary>
        internal double w;
        internal double h;

        public void DoWork(int ins, MouseMoveModel value)
        {
            switch (ins)
            {
                case 20003:
                    Point now = Cursor.Position;
                    Cursor.Position = new Point(now.X + value.X, now.Y + value.Y);
                    break;
            }
        }

        public void DoWork(int ins, MouseKeyModel value)
        {
            switch (ins)
            {
                case 20004:
                    switch (value.ChangeKind)
                    {
                        case MouseKeyModel.Kind.LeftDown:
                            WinApi.mouse_event(0x02, 0, 0, 0, 0);
                            break;

                        case MouseKeyModel.Kind.LeftUp:
                            WinApi.mouse_event(0x04, 0, 0, 0, 0);
                            break;

                        case MouseKeyModel.Kind.RightDown:
                            WinApi.mouse_event(0x08, 0, 0, 0, 0);
                            break;

                        case MouseKeyModel.Kind.RightUp:
                            WinApi.mouse_event(0x10, 0, 0, 0, 0);
                            break;
                    }
                    break;
            }
        }

        /// <summary>
        /// 遥控器鼠标: two doubles, the point as fractions of the screen
        /// </summary>
        public void DoWork(int ins, byte[] value)
        {
            switch (ins)
            {
                case 20007:
                    Cursor.Position = new Point((int)(BitConverter.ToDouble(value, 0) * w),
                        (int)(BitConverter.ToDouble(value, 8) * h));
                    break;
            }
        }
    }
}
