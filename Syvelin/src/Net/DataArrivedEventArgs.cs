/*
 * Event data for an arrival: the client it concerns plus a ReceiveData holding the instruction and
 * payload.
 */
using Syvelin.Net.SocketModel;

namespace Syvelin.Net
{
    public class DataArrivedEventArgs : BaseSocketEventArgs
    {
        ReceiveData entity;
        public ReceiveData Entity
        {
            set { this.entity = value; }
            get { return this.entity; }
        }
    }
}
