/*
 * Bundles one peer's state: its TcpClient, the thread serving it, its SendQueue, an online state,
 * a string tag and a stored hash code. Close shuts these down in that order and then marks the
 * client OffLine.
 */
using System;
using System.Net.Sockets;
using System.Threading;

namespace Syvelin.Net
{
    public class SocketClient
    {
        private SendQueue senderQueue;

        /// <summary>
        /// 该客户机的负责发送的数据队列
        /// </summary>
        public SendQueue Sender
        {
            get { return this.senderQueue; }
            set { this.senderQueue = value; }
        }

        private TcpClient client;

        public TcpClient Client
        {
            get { return this.client; }
            set { this.client = value; }
        }

        private Thread clientThread;

        public Thread ClientThread
        {
            get { return this.clientThread; }
            set { this.clientThread = value; }
        }

        public enum ClientState { Online, Testing, OffLine };

        private ClientState stateOnline;

        public ClientState OnlineState
        {
            get { return this.stateOnline; }
            set { this.stateOnline = value; }
        }

        /// <summary>
        /// 关闭客户端所有流
        /// </summary>
        public void Close()
        {
            // ClientThread, Client and Sender must all be set. OnlineState becomes OffLine only
            // after all three steps succeed.
            ClientThread.Abort();
            Client.Close();
            Sender.Close();
            OnlineState = ClientState.OffLine;
            
                
        }

        String tagObject;
        /// <summary>
        /// Tag is a free string that callers set to label the client.
        /// </summary>
        public String Tag { get { return this.tagObject; } set { this.tagObject = value; } }

        private int clientHashCode;
        /// <summary>
        /// HashCode is a stored value set by callers and is separate from GetHashCode.
        /// </summary>
        public int HashCode { get { return this.clientHashCode; } set { this.clientHashCode = value; } }

        

    }
}
