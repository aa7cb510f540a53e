using System.Windows.Forms;

namespace SmallSesameReceiver2._0.Core
{
    class MouseAndKeyboardHelper
    {
        /// <summary>
        /// 按下并松开一个键
        /// </summary>
        internal static void KeyPressByWinApi(Keys key)
        {
            WinApi.KEYDOWN(key);
            WinApi.KEYUP(key);
        }
    }
}
