using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Syvelin.Net
{
    public class UdpClient
    {
        private EndPoint _clientAddress;

        public UdpClient(EndPoint clientaddress)
        {
            this._clientAddress = clientaddress;
        }

        public void Send(int ins,byte[] data)
        {
            new Thread(SendData).Start(new Syvelin.Net.SocketModel.SendObject(ins, data));
        }

        private void SendData(object obj)
        {
            Syvelin.Net.SocketModel.SendObject model = obj as Syvelin.Net.SocketModel.SendObject;
            if (model != null)
            {
                byte[] buffer = Syvelin.Helper.DataHelper.CreateSendStream(model.Ins, model.Data);
                using (Socket _udpclient=new Socket(AddressFamily.InterNetwork,SocketType.Dgram,ProtocolType.Udp))
                    _udpclient.SendTo(buffer,_clientAddress);
            }
        }
    }
}
