using System;

namespace SmallSesameReceiver2._0
{
    class WinApi
    {
        [System.Runtime.InteropServices.DllImport("user32.dll")]

        internal static extern void keybd_event(
            byte bVk,  //虚拟键值 ESC键对应的是27
            byte bScan,//0
            Int32 dwFlags, //(KeyBdM_DOWN or KeyBdM_UP)
            Int32 dwExtraInfo//0
        );

        [System.Runtime.InteropServices.DllImport("user32.dll")]

        internal static extern void mouse_event(
            Int32 dwFlags, //左键按下0x02 松开0x04 右键按下0x08 松开0x10
            Int32 dx,
            Int32 dy,
            Int32 dwData,
            Int32 dwExtraInfo
        );

        [System.Runtime.InteropServices.DllImport("user32.dll")]

        internal static extern Int32 MapVirtualKey(
            Int32 uCode, //虚拟键值
            Int32 uMapType//0
        );



        private const int KeyBdM_DOWN = 0;
        private const int KeyBdM_UP   = 2;
        internal static void KEYDOWN(System.Windows.Forms.Keys k)
        {
            keybd_event((byte)k, (byte)MapVirtualKey((int)k, 0), KeyBdM_DOWN, 0);
        }

        internal static void KEYUP(System.Windows.Forms.Keys k)
        {
            keybd_event((byte)k, (byte)MapVirtualKey((int)k, 0), KeyBdM_UP, 0);
        }
    }
}
