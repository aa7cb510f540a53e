using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Syvelin.Net
{
    public class UdpDataArrivedEventArgs : EventArgs
    {
        private Syvelin.Net.SocketModel.ReceiveData _entity;

        public Syvelin.Net.SocketModel.ReceiveData Entity
        {
            get { return _entity; }
            set { _entity = value; }
        }

        private UdpClient _client;

        public UdpClient Client
        {
            get { return _client; }
            set { _client = value; }
        }
    }

    public class UdpServer
    {
        /// <summary>
        /// 定义回调数据到达时的工作类型
        /// </summary>
        public delegate void DataArrivedHandler(object sender, UdpDataArrivedEventArgs e);
        private int _port;
        private Socket _udpclient;
        private IPEndPoint _hostAddress;
        private Thread _receiveThread;
        private bool _isend = true;
        /// <summary>
        /// 数据接收事件
        /// </summary>
        public event DataArrivedHandler OnDataArrived;
        /// <summary>
        /// 监听状态
        /// </summary>
        public bool State
        {
            get
            {
                return !_isend;
            }
        }
        /// <summary>
        /// 构造服务器
        /// </summary>
        /// <param name="port">端口</param>
        public UdpServer(int port)
        {
            _hostAddress = new IPEndPoint(IPAddress.Any, port);
            this.OnDataArrived += new DataArrivedHandler(UdpServer_OnDataArrived);
        }
        /// <summary>
        /// 数据传送接收事件
        /// </summary>
        /// <param name="sender">发生对象</param>
        /// <param name="e">参数</param>
        private void UdpServer_OnDataArrived(object sender, UdpDataArrivedEventArgs e)
        {
        }
        /// <summary>
        /// 启动服务器
        /// </summary>
        public void StartServer()
        {
            if (_isend)
            {
                _isend = false;
                _udpclient = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
                _receiveThread = new Thread(new ThreadStart(this.Receiving));
                _udpclient.Bind(_hostAddress);
                _receiveThread.Start();
            }
        }
        /// <summary>
        /// 关闭服务器
        /// </summary>
        public void CloseServer() {
            if (!_isend)
            {
                _isend = true;
                _receiveThread.Abort();
                _receiveThread = null;
                _udpclient.Close();
            }
        }

        ~UdpServer() {
            CloseServer();
        }

        private void Receiving()
        {
            while (!_isend)
            {
                byte[] receiveStream = new byte[1024];
                EndPoint _clientAddress = new IPEndPoint(IPAddress.Any,0);
                try
                {
                    _udpclient.ReceiveFrom(receiveStream,ref _clientAddress);
                }
                catch (SocketException ex)
                {
                    Console.WriteLine(ex.Message);//对方端口不可达(连接被重置)，或服务器正在关闭
                    continue;
                }
                Syvelin.Net.SocketModel.ReceiveData model = this.TranslateData(receiveStream);
                UdpDataArrivedEventArgs e = new UdpDataArrivedEventArgs();
                e.Entity = model;
                e.Client = new UdpClient(_clientAddress);
                this.OnDataArrived(this, e);
                Thread.Sleep(30);
            }
        }

        private Syvelin.Net.SocketModel.ReceiveData TranslateData(byte[] data)
        {
            if (data.Length <= 8)
                return null;
            else
            {
                int ins=BitConverter.ToInt32(data,0);
                int length=BitConverter.ToInt32(data, 4);
                if (length < 0 || length > data.Length - 8)
                    return null;
                byte[] receiveData = Helper.ByteHelper.ByteSplit(data,8,length);
                return new Syvelin.Net.SocketModel.ReceiveData(ins,receiveData);
            }
        }
    }
}
