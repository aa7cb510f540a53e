using System.Windows.Forms;

namespace SmallSesameReceiver2._0.Core
{
    class VirtualKeyManager
    {
        public void DoWork(int ins, int value)
        {
            switch (ins)
            {
                case 20001:
                    MouseAndKeyboardHelper.KeyPressByWinApi((Keys)value); break;
            }
        }
    }
}
