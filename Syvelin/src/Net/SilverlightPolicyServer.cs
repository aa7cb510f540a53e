using System;
using System.Text;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Syvelin.Net
{
    public class SilverlightPolicyServer
    {
        private int m_port=943;
        private Socket m_Socket = null;
        private Thread m_Thread = null;
        private bool m_ServerState =false;
        static byte[] s_policyByte = null;
        public SilverlightPolicyServer(int Port=943)
        {
            m_port = Port;
            String policy = "<?xml version=\"1.0\" encoding=\"utf-8\" ?>" + Environment.NewLine
                            + "<access-policy>" + Environment.NewLine
                            + "<cross-domain-access>" + Environment.NewLine
                            + "<policy>" + Environment.NewLine
                            + "<allow-from>" + Environment.NewLine
                            + "<domain uri=\"*\"/>" + Environment.NewLine
                            + "</allow-from>" + Environment.NewLine
                            + "<grant-to>" + Environment.NewLine
                            + "<socket-resource port=\"4502-4534\" protocol=\"tcp\"/>" + Environment.NewLine
                            + "</grant-to>" + Environment.NewLine
                            + "</policy>" + Environment.NewLine
                            + "</cross-domain-access>" + Environment.NewLine
                            + "</access-policy>";
            s_policyByte = Encoding.UTF8.GetBytes(policy);
        }
        private void Listen()
        {
            while (m_ServerState)
            {
                if (m_Socket.Blocking)
                {
                    Socket client = null;
                    try
                    {
                        client = m_Socket.Accept();//接受到客户端
                        client.ReceiveTimeout = 5000;//不发请求的客户端不能一直占住唯一的监听线程
                        //处理请求部分
                        String request = "<policy-file-request/>";
                        byte[] requestByte = new byte[request.Length];
                        client.Receive(requestByte);
                        String clientRequest = Encoding.UTF8.GetString(requestByte, 0, requestByte.Length);
                        Console.WriteLine(clientRequest);
                        if (clientRequest == request)
                        {
                            this.SendPolicy(client);
                            Console.WriteLine("Policy File have sended");
                        }
                        else
                            Console.WriteLine("not a sure request string!");
                    }
                    catch (SocketException ex)
                    {
                        Console.WriteLine(ex.Message);
                    }
                    finally
                    {
                        if (client != null)
                            client.Close();
                    }
                    Thread.Sleep(30);
                }
            }
        }
        public void StartServer()
        {
            m_ServerState = true;
            this.m_Thread = new Thread(Listen);
            m_Socket = new Socket(AddressFamily.InterNetwork,SocketType.Stream,ProtocolType.Tcp);
            m_Socket.Bind(new IPEndPoint(IPAddress.Any, m_port));
            m_Socket.Listen(10);
            m_Thread.Start();
        }
        public void StopServer()
        {
            m_ServerState = false;
            m_Thread.Abort();
            m_Socket.Close();
        }
        public bool State
        {
            get { return m_ServerState; }
        }
        private void SendPolicy(Socket socket)
        {
            socket.Send(s_policyByte, s_policyByte.Length, SocketFlags.None);
        }
    }
}
