using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Syvelin.Net
{
    public class TcpServer
    {
        /// <summary>
        /// 定义回调删除工作类型
        /// </summary>
        public delegate void ClientOffLineHandler(object sender, OfflineEventArgs e);
        /// <summary>
        /// 定义回调上线工作类型
        /// </summary>
        public delegate void ClientOnLineHandler(object sender, OnlineEventArgs e);
        /// <summary>
        /// 定义回调数据到达时的工作类型
        /// </summary>
        public delegate void DataArrivedHandler(object sender, DataArrivedEventArgs e);
        /// <summary>
        /// 当前客户端数量
        /// </summary>
        public int ClientCount
        {
            get
            {
                return this.Clients.Count;
            }
        }
        /// <summary>
        /// 监听状态
        /// </summary>
        public bool State
        {
            get
            {
                return !IsStopServer;
            }
        }
        /// <summary>
        /// 请求断开接听
        /// </summary>
        bool IsStopServer=true;
        /// <summary>
        /// 垃圾回收时间
        /// </summary>
        private const int GCTime = 500;
        /// <summary>
        /// 该断接听器
        /// </summary>
        TcpListener TcpListener_NormalTask;
        /// <summary>
        /// 该断接听器地址
        /// </summary>
        IPEndPoint IPEndPoint_NormalTask;
        /// <summary>
        /// 连接队列
        /// </summary>
        List<SocketClient> Clients;
        //The Thread
        /// <summary>
        /// 垃圾回收线程
        /// </summary>
        Thread thGC;
        /// <summary>
        /// 客户端连接监听线程
        /// </summary>
        Thread thListener;
        /// <summary>
        /// 构造服务器
        /// </summary>
        /// <param name="port">端口</param>
        public TcpServer(int port)
        {
            IPEndPoint_NormalTask = new IPEndPoint(IPAddress.Any,port);
            this.OnClientOffline += new ClientOffLineHandler(SocketServer_OnClientOffline);
            this.OnClientOnline += new ClientOnLineHandler(SocketServer_OnClientOnline);
            this.OnDataArrived += new DataArrivedHandler(SocketServer_OnDataArrived);
        }
        /// <summary>
        /// 客户端上线事件
        /// </summary>
        public event ClientOnLineHandler OnClientOnline;
        /// <summary>
        /// 数据接收事件
        /// </summary>
        public event DataArrivedHandler OnDataArrived;
        /// <summary>
        /// 客户端掉线事件
        /// </summary>
        public event ClientOffLineHandler OnClientOffline;
        /// <summary>
        /// 引导数据达到的方法
        /// </summary>
        /// <param name="sender">触发对象</param>
        /// <param name="e">数据参数</param>
        private void SocketServer_OnDataArrived(object sender, DataArrivedEventArgs e)
        {
        }
        /// <summary>
        /// 引导客户端上线事件
        /// </summary>
        /// <param name="sender">触发对象</param>
        /// <param name="e">上线参数</param>
        private void SocketServer_OnClientOnline(object sender, OnlineEventArgs e)
        {
        }
        /// <summary>
        /// 客户端掉线事件
        /// </summary>
        /// <param name="sender">触发对象</param>
        /// <param name="e">掉线参数</param>
        private void SocketServer_OnClientOffline(object sender, OfflineEventArgs e)
        {
        }
        /// <summary>
        /// 启动
        /// </summary>
        public void StartServer()
        {
            IsStopServer = false;
            Clients = new List<SocketClient>();
            TcpListener_NormalTask = new TcpListener(IPEndPoint_NormalTask);
            TcpListener_NormalTask.Start();
            thListener = new Thread(new ThreadStart(Listen));
            thListener.Start();

            thGC = new Thread(new ThreadStart(RecoverOffLineClient_Process));
            thGC.Start();
        }
        /// <summary>
        /// 广播所有客户端发送数据
        /// </summary>
        /// <param name="ins">指令</param>
        /// <param name="data">数据</param>
        public void SendAll(int ins,byte[] data)
        {
            lock (Clients)
            {
                foreach(SocketClient item in Clients)
                {
                    item.Sender.Add(ins,data);
                }
            }
        }
        /// <summary>
        /// 关闭
        /// </summary>
        public void CloseServer()
        {
            try
            {
                IsStopServer = true;
                if (thGC != null)
                {
                    thGC.Abort();
                    thGC = null;
                }
                if (thListener != null)
                {
                    thListener.Abort();
                    thListener = null;
                }
                if (this.TcpListener_NormalTask != null)
                {
                    this.TcpListener_NormalTask.Stop();
                    this.TcpListener_NormalTask = null;
                }
                for (int i = 0; i < Clients.Count; i++)
                {
                    Clients[i].Close();
                }
                Clients.Clear();
                GC.Collect();
            }
            catch { }
        }
        private void Listen()
        {
            while (!IsStopServer)
            {
                if (TcpListener_NormalTask.Pending())
                {
                    SocketClient client = new SocketClient();
                    client.Client = TcpListener_NormalTask.AcceptTcpClient();
                    client.ClientThread = new Thread(new ParameterizedThreadStart(this.Receiving));
                    client.OnlineState = SocketClient.ClientState.Online;
                    client.Sender = new SendQueue(client.Client);
                    lock (Clients)
                    {
                        Clients.Add(client);
                    }
                    client.Sender.StartRun();
                    client.ClientThread.Start(client);
                    {
                        OnlineEventArgs e = new OnlineEventArgs();
                        e.Client = client;
                        this.OnClientOnline(this, e);
                    }
                }
                GC.Collect();
                Thread.Sleep(100);
            }
        }

        private void Receiving(object tcpobj)
        {
            SocketClient tcpo = (SocketClient)(tcpobj);
            while (!IsStopServer)
            {
                var data=this.Receive(tcpo);
                if(data.Instruction!=0)
                    Translate(data,tcpo);
                Thread.Sleep(20);
            }
        }
        private void Translate(Syvelin.Net.SocketModel.ReadObject fco,SocketClient tcpo)
        {
            switch (fco.Instruction)
            {
                case 1:
                    break;
                case 2:
                    tcpo.OnlineState = SocketClient.ClientState.Online;
                    break;
                default:
                    Syvelin.Net.SocketModel.ReceiveData model = new Syvelin.Net.SocketModel.ReceiveData(fco.Instruction, fco.Data);
                    DataArrivedEventArgs e = new DataArrivedEventArgs();
                    e.Entity = model;
                    e.Client = tcpo;
                    this.OnDataArrived(this, e);
                    break;
            }
        }

        private Syvelin.Net.SocketModel.ReadObject Receive(SocketClient tcpo)
        {
            try
            {
                if (tcpo.Client.Client.Connected)
                {
                    NetworkStream stream = tcpo.Client.GetStream();
                    byte[] head = new byte[4];
                    int i = 0;
                    while (true)
                    {
                        int n = stream.Read(head, i, 4 - i);
                        if (n == 0) { tcpo.Client.Client.Close(); return new Syvelin.Net.SocketModel.ReadObject(); } //对方已关闭连接
                        i += n;
                        if (i == 4)
                            break;
                        Thread.Sleep(10);
                    }
                    int ins = BitConverter.ToInt32(head, 0);//标头
                    i = 0;
                    byte[] length = new byte[4];             //定义一个长度为4个字节的数组保存数据包长度
                    while (true)
                    {
                        int n = stream.Read(length, i, 4 - i);        //读取该TCP隧道数据流前4位字节长度数据
                        if (n == 0) { tcpo.Client.Client.Close(); return new Syvelin.Net.SocketModel.ReadObject(); } //对方已关闭连接
                        i += n;
                        if (i == 4)
                            break;
                        Thread.Sleep(10);
                    }
                    //将收到的这4位字节转成一个int行数据记录要发送的数据长度
                    i = 0;
                    int len = BitConverter.ToInt32(length, 0);
                    if (len < 0)
                        throw new InvalidDataException("数据包长度无效: " + len);
                    byte[] recvedbuffer;
                    //按实际到达的数据逐块读取,不预先按声明长度分配整块内存
                    using (MemoryStream received = new MemoryStream())
                    {
                        byte[] chunk = new byte[Math.Min(len, 8192)];
                        while (i < len)
                        {
                            int n = stream.Read(chunk, 0, Math.Min(chunk.Length, len - i));
                            if (n == 0) { tcpo.Client.Client.Close(); return new Syvelin.Net.SocketModel.ReadObject(); } //对方已关闭连接
                            received.Write(chunk, 0, n);
                            i += n;
                            if (i < len)
                                Thread.Sleep(10);
                        }
                        recvedbuffer = received.ToArray();
                    }

                    Syvelin.Net.SocketModel.ReadObject fco = new Syvelin.Net.SocketModel.ReadObject();
                    fco.Instruction = ins;
                    fco.Data = recvedbuffer;
                    return fco;
                }
                else
                {
                    Syvelin.Net.SocketModel.ReadObject fco = new Syvelin.Net.SocketModel.ReadObject();
                    fco.Instruction = 0;
                    return fco;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("数据接收异常" + ex.ToString());
                if (ex is IOException)
                    tcpo.OnlineState = SocketClient.ClientState.OffLine;//读取失败，连接已不可用，交给回收线程
                Syvelin.Net.SocketModel.ReadObject fco = new Syvelin.Net.SocketModel.ReadObject();
                fco.Instruction = 0;
                return fco;
            }
        }

        protected void RecoverOffLineClient_Process()
        {
            while (!IsStopServer)
            {
                lock (Clients)
                {
                    List<SocketClient> oldClients = new List<SocketClient>();
                    //搜索掉线的客户端
                    foreach (SocketClient client in Clients)
                    {
                        if (!client.Client.Connected || client.OnlineState == SocketClient.ClientState.OffLine)
                        {
                            oldClients.Add(client);
                        }
                    }
                    foreach (SocketClient old in oldClients)
                    {
                        OfflineEventArgs e = new OfflineEventArgs();
                        e.Client = old;
                        e.tag = null;
                        Clients.Remove(old);
                        old.Close();
                        this.OnClientOffline(this,e);
                    }
                }
                Thread.Sleep(GCTime);
            }
        }

        ~TcpServer() {
            CloseServer();
        }
    }
}
