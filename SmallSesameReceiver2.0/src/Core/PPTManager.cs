using SmallSesameReceiver2._0.Model;
using System.Windows.Forms;

namespace SmallSesameReceiver2._0.Core
{
    class PPTManager
    {
        public void DoWork(int ins, PPTModel value)
        {
            switch (ins)
            {
                case 20005:
                    switch (value.ChangeKind)
                    {
                        case PPTModel.Kind.Previous:
                            MouseAndKeyboardHelper.KeyPressByWinApi(Keys.PageUp);
                            break;

                        case PPTModel.Kind.Next:
                            MouseAndKeyboardHelper.KeyPressByWinApi(Keys.PageDown);
                            break;

                        case PPTModel.Kind.Start:
                            MouseAndKeyboardHelper.KeyPressByWinApi(Keys.F5);
                            break;

                        case PPTModel.Kind.End:
                            MouseAndKeyboardHelper.KeyPressByWinApi(Keys.Escape);
                            break;
                    }
                    break;
            }
        }
    }
}
