/*
 * One queued outgoing packet, an instruction and payload that SendQueue frames and writes. Both
 * can be set through the constructor or later.
 */
namespace Syvelin.Net.SocketModel
{
    /// <summary>
    /// Socket发送对象
    /// </summary>
    public class SendObject
    {
        /// <summary>
        /// Without arguments, Ins is 0 and Data is null. A null Data makes the send throw, and
        /// Sender logs the exception.
        /// </summary>
        public SendObject() { }

        public SendObject(int ins, byte[] data)
        {
            this.Ins = ins;
            this.Data = data;
        }

        /// <summary>
        /// 信令
        /// </summary>
        private int ins;

        public int Ins
        {
            get { return this.ins; }
            set { this.ins = value; }
        }

        /// <summary>
        /// 数据
        /// </summary>
        private byte[] data;

        public byte[] Data
        {
            get { return this.data; }
            set { this.data = value; }
        }
    }
}
