using Syvelin.Net;
using SmallSesameReceiver2._0.Interface;
using SmallSesameReceiver2._0.Model;
using System.Windows.Forms;

namespace SmallSesameReceiver2._0.Core
{
    class MusicManager:IWorkManager<MusicModel>
    {

        TcpServer m_Server;
        internal bool IsAutoAdjust
        {
            get { return m_IsAutoAdjust; }
            set { m_IsAutoAdjust = value; }
        }
        bool m_IsAutoAdjust=true;

        internal MusicManager()
        {

        }

        public TcpServer Server { get => m_Server; set => m_Server = value; }

        public void DoWork(int ins, MusicModel value)
        {
            switch (ins)
            {
                case 20006:
                    switch (value.ChangeKind)
                    {
                        case MusicModel.Kind.FastBackward:
                            MouseAndKeyboardHelper.KeyPressByWinApi(Keys.MediaPreviousTrack);
                            break;

                        case MusicModel.Kind.FastForward:
                            MouseAndKeyboardHelper.KeyPressByWinApi(Keys.MediaNextTrack);
                            break;

                        case MusicModel.Kind.Pause:
                            MouseAndKeyboardHelper.KeyPressByWinApi(Keys.MediaPlayPause);
                            break;

                        case MusicModel.Kind.Play:
                            MouseAndKeyboardHelper.KeyPressByWinApi(Keys.MediaPlayPause);
                            break;

                        case MusicModel.Kind.Stop:
                            MouseAndKeyboardHelper.KeyPressByWinApi(Keys.MediaStop);
                            break;

                        case MusicModel.Kind.Volume:

                            break;
                    }
                        
                    break;
            }
        }

        public void DoWork(int ins, byte[] value)
        {
            switch (ins)
            {
                case 60001:
                    MusicModel mv = new MusicModel();
                    Server.SendAll(40001, Translator.Translate(mv)); break;
            }
        }
    }
}
