using System.Windows.Forms;

namespace SmallSesameReceiver2._0.Core
{
    class KeyboardManager
    {
        static readonly Keys[] Modifiers = { Keys.Control, Keys.Shift, Keys.Alt };
        static readonly Keys[] ModifierKeys = { Keys.ControlKey, Keys.ShiftKey, Keys.Menu };

        /// <summary>
        /// 组合按键: value is a Keys value with its modifier bits
        /// </summary>
        public void DoWork(int ins, int value)
        {
            switch (ins)
            {
                case 20002:
                    Keys key = (Keys)value;
                    for (int i = 0; i < Modifiers.Length; i++)
                        if ((key & Modifiers[i]) != 0)
                            WinApi.KEYDOWN(ModifierKeys[i]);
                    MouseAndKeyboardHelper.KeyPressByWinApi(key & Keys.KeyCode);
                    for (int i = Modifiers.Length - 1; i >= 0; i--)
                        if ((key & Modifiers[i]) != 0)
                            WinApi.KEYUP(ModifierKeys[i]);
                    break;
            }
        }
    }
}
