/*
 * Record of a received packet, the instruction plus its payload, set once through the constructor
 * and carried by DataArrivedEventArgs.
 */
namespace Syvelin.Net.SocketModel
{
    public class ReceiveData
    {
        private int ins;

        public ReceiveData(int ins, byte[] data)
        {
            this.Ins = ins;
            this.Data = data;
        }

        

        /// <summary>
        /// This form leaves Ins at 0 and Data null for good, because the setters are private.
        /// </summary>
        public ReceiveData() { }

        /// <summary>
        /// 收到的信令
        /// </summary>
        public int Ins
        {
            get { return ins; }
            private set { ins = value; }
        }
        private byte[] data;

        /// <summary>
        /// 收到的数据
        /// </summary>
        public byte[] Data
        {
            get { return data; }
            private set { data = value; }
        }
    }
}
