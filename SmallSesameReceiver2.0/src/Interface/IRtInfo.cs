using Syvelin.Net;

namespace SmallSesameReceiver2._0.Interface
{
    interface IRtInfo
    {
        /// <summary>
        /// Settable, so the server can be assigned after the implementer is created.
        /// </summary>
        TcpServer TCPServer { get; set; }
    }
}
