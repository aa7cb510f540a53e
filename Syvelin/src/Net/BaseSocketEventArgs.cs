/*
 * Base event data carrying the SocketClient that an event concerns; the other socket event args
 * derive from it.
 */
using System;

namespace Syvelin.Net
{
    public class BaseSocketEventArgs : EventArgs
    {
        private SocketClient sendClient;
        public SocketClient Client
        {
            get { return this.sendClient; }
            set { this.sendClient = value; }
        }
    }
}
