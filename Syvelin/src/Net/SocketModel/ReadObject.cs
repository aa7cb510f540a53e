/*
 * Holds one parsed packet, the instruction number and its payload bytes, both freely settable.
 */
namespace Syvelin.Net.SocketModel
{
    public class ReadObject
    {
        private int instruction;

        /// <summary>
        /// 接收指令
        /// </summary>
        public int Instruction
        {
            get { return this.instruction; }
            set { this.instruction = value; }
        }

        /// <summary>
        /// Data stays null until it is set.
        /// </summary>
        private byte[] data;

        /// <summary>
        /// 传递的数据
        /// </summary>
        public byte[] Data
        {
            get { return this.data; }
            set { this.data = value; }
        }


    }
}
