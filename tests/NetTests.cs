using Syvelin.Helper;
using Syvelin.Net;
using Syvelin.Net.SocketModel;
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Xunit;

namespace Tests
{
    public class NetTests
    {
        internal static int FreePort()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// Reads one frame: 4-byte instruction, 4-byte length, payload.
        /// </summary>
        internal static ReceiveData ReadFrame(Stream stream)
        {
            byte[] head = ReadBytes(stream, 8);
            return new ReceiveData(BitConverter.ToInt32(head, 0), ReadBytes(stream, BitConverter.ToInt32(head, 4)));
        }

        static byte[] ReadBytes(Stream stream, int count)
        {
            byte[] buffer = new byte[count];
            for (int i = 0, n; i < count; i += n)
                if ((n = stream.Read(buffer, i, count - i)) == 0)
                    throw new EndOfStreamException();
            return buffer;
        }

        /// <summary>
        /// Closes the connection with a reset, not the FIN that TcpClient.Close sends first.
        /// </summary>
        static void Reset(TcpClient client)
        {
            client.LingerState = new LingerOption(true, 0);
            client.Client.Close();
        }

        static TcpServer StartTcpServer(int port, ManualResetEventSlim online)
        {
            TcpServer server = new TcpServer(port);
            server.OnClientOnline += (s, e) => online.Set();
            server.StartServer();
            return server;
        }

        [Fact]
        public void TcpServer_RaisesDataArrivedForFramesButNotForInstructionsOneAndTwo()
        {
            int port = FreePort();
            ManualResetEventSlim online = new ManualResetEventSlim();
            BlockingCollection<ReceiveData> arrived = new BlockingCollection<ReceiveData>();
            TcpServer server = StartTcpServer(port, online);
            server.OnDataArrived += (s, e) => arrived.Add(e.Entity);
            try
            {
                using (TcpClient client = new TcpClient("127.0.0.1", port))
                {
                    Assert.True(online.Wait(5000));
                    foreach (int ins in new[] { 1, 2, 30001 })
                    {
                        byte[] frame = DataHelper.CreateSendStream(ins, new byte[] { 7, 8, 9 });
                        client.GetStream().Write(frame, 0, frame.Length);
                    }
                    ReceiveData got;
                    Assert.True(arrived.TryTake(out got, 5000));
                    Assert.Equal(30001, got.Ins);
                    Assert.Equal(new byte[] { 7, 8, 9 }, got.Data);
                    Assert.False(arrived.TryTake(out got, 300));
                }
            }
            finally
            {
                server.CloseServer();
            }
        }

        [Fact]
        public void TcpServer_SendAllReachesClientAsFrame()
        {
            int port = FreePort();
            ManualResetEventSlim online = new ManualResetEventSlim();
            TcpServer server = StartTcpServer(port, online);
            try
            {
                using (TcpClient client = new TcpClient("127.0.0.1", port))
                {
                    client.ReceiveTimeout = 5000;
                    Assert.True(online.Wait(5000));
                    server.SendAll(40001, new byte[] { 4, 5 });
                    ReceiveData frame = ReadFrame(client.GetStream());
                    Assert.Equal(40001, frame.Ins);
                    Assert.Equal(new byte[] { 4, 5 }, frame.Data);
                }
            }
            finally
            {
                server.CloseServer();
            }
        }

        [Fact]
        public void TcpServer_ClosedOrResetClientGoesOfflineAndIsClosed()
        {
            int port = FreePort();
            ManualResetEventSlim online = new ManualResetEventSlim();
            BlockingCollection<SocketClient> offline = new BlockingCollection<SocketClient>();
            TcpServer server = StartTcpServer(port, online);
            server.OnClientOffline += (s, e) => offline.Add(e.Client);
            try
            {
                foreach (bool reset in new[] { false, true })
                {
                    online.Reset();
                    TcpClient client = new TcpClient("127.0.0.1", port);
                    Assert.True(online.Wait(5000));
                    byte[] frame = DataHelper.CreateSendStream(30001, new byte[] { 1 });
                    client.GetStream().Write(frame, 0, reset ? 6 : frame.Length); // the reset one stops mid-frame
                    Thread.Sleep(100);
                    if (reset)
                        Reset(client);
                    else
                        client.Close();
                    SocketClient gone;
                    Assert.True(offline.TryTake(out gone, 5000));
                    Assert.True(gone.ClientThread.Join(5000));
                    Assert.Equal(SocketClient.ClientState.OffLine, gone.OnlineState);
                    Assert.Equal(0, server.ClientCount);
                }
            }
            finally
            {
                server.CloseServer();
            }
        }

        [Fact]
        public void UdpServer_RaisesFrameAndAnswersThroughUdpClient()
        {
            int port = FreePort();
            BlockingCollection<UdpDataArrivedEventArgs> arrived = new BlockingCollection<UdpDataArrivedEventArgs>();
            UdpServer server = new UdpServer(port);
            server.OnDataArrived += (s, e) =>
            {
                arrived.Add(e);
                if (e.Entity != null)
                    e.Client.Send(e.Entity.Ins + 1, e.Entity.Data);
            };
            server.StartServer();
            try
            {
                using (System.Net.Sockets.UdpClient peer = new System.Net.Sockets.UdpClient(0, AddressFamily.InterNetwork))
                {
                    peer.Client.ReceiveTimeout = 5000;
                    byte[] frame = DataHelper.CreateSendStream(20001, new byte[] { 1, 2 });
                    peer.Send(frame, frame.Length, "127.0.0.1", port);
                    UdpDataArrivedEventArgs got;
                    Assert.True(arrived.TryTake(out got, 5000));
                    Assert.Equal(20001, got.Entity.Ins);
                    Assert.Equal(new byte[] { 1, 2 }, got.Entity.Data);
                    IPEndPoint from = null;
                    Assert.Equal(DataHelper.CreateSendStream(20002, new byte[] { 1, 2 }), peer.Receive(ref from));

                    byte[] tooLong = DataHelper.CreateSendStream(20001, new byte[] { 1, 2 });
                    BitConverter.GetBytes(5000).CopyTo(tooLong, 4);
                    peer.Send(tooLong, tooLong.Length, "127.0.0.1", port);
                    Assert.True(arrived.TryTake(out got, 5000));
                    Assert.Null(got.Entity);

                    int sockets = Directory.GetFileSystemEntries("/proc/self/fd").Length;
                    for (int i = 0; i < 100; i++)
                        got.Client.Send(1, new byte[] { 1 });
                    for (int i = 0; i < 100; i++)
                        peer.Receive(ref from);
                    Thread.Sleep(300);
                    Assert.InRange(Directory.GetFileSystemEntries("/proc/self/fd").Length - sockets, -50, 50); // each send's socket is closed
                }
            }
            finally
            {
                server.CloseServer();
            }
        }

        [Fact]
        public void SilverlightPolicyServer_AnswersPolicyRequest()
        {
            int port = FreePort();
            SilverlightPolicyServer server = new SilverlightPolicyServer(port);
            server.StartServer();
            try
            {
                Reset(new TcpClient("127.0.0.1", port)); // before it sends anything
                using (TcpClient silent = new TcpClient("127.0.0.1", port)) // sends nothing and stays open
                using (TcpClient client = new TcpClient("127.0.0.1", port))
                {
                    client.ReceiveTimeout = 15000;
                    byte[] request = Encoding.UTF8.GetBytes("<policy-file-request/>");
                    client.GetStream().Write(request, 0, request.Length);
                    string policy = new StreamReader(client.GetStream()).ReadToEnd();
                    Assert.StartsWith("<?xml", policy);
                    Assert.Contains("<socket-resource port=\"4502-4534\" protocol=\"tcp\"/>", policy);
                    Assert.EndsWith("</access-policy>", policy);
                }
            }
            finally
            {
                server.StopServer();
            }
        }
    }
}
