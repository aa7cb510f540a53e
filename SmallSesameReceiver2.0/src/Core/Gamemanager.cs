using System;
using System.Windows.Forms;

namespace SmallSesameReceiver2._0.Core
{
    class Gamemanager
    {
        /// <summary>
        /// 游戏映射键盘: a virtual key, then 1 for down or 0 for up
        /// </summary>
        public void DoWork(int ins, byte[] value)
        {
            switch (ins)
            {
                case 20008:
                    Keys key = (Keys)BitConverter.ToInt32(value, 0);
                    if (BitConverter.ToInt32(value, 4) == 1)
                        WinApi.KEYDOWN(key);
                    else
                        WinApi.KEYUP(key);
                    break;
            }
        }
    }
}
