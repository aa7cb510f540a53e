/*
 * Prepares payloads for the socket layer. It gzip-compresses and expands byte arrays with
 * SharpZipLib, frames an instruction and payload for sending, and parses UTF-8 JSON into objects.
 * Compress, DeCompress and getInformation return null or default on failure instead of throwing.
 * SendQueue uses CreateSendStream to build each outgoing packet.
 */
using Newtonsoft.Json;
using System;
using System.Text;
using System.IO;
using System.IO.Compression;
using ICSharpCode.SharpZipLib.GZip;
namespace Syvelin.Helper
{
    public class DataHelper
    {
        public static byte[] Compress(byte[] data)
        {

            try
            {
                MemoryStream ms = new MemoryStream();
                System.IO.Stream s = new GZipOutputStream(ms);
                s.Write(data, 0, data.Length);
                // Closing the gzip stream flushes its trailer into ms. ToArray still works on the
                // closed MemoryStream and returns the complete output.
                s.Close();
                return ms.ToArray();

            }
            catch (System.Exception ex)
            {
                Console.WriteLine(ex.ToString());
                return null;
            }


        }



        public static byte[] DeCompress(byte[] data)
        {
            try
            {
                MemoryStream originalFileStream = new MemoryStream();
                System.IO.Stream stream = new GZipInputStream(new MemoryStream(data));

                int size = 2048;
                byte[] writeData = new byte[2048];
                while (true)
                {
                    // Reads in 2048-byte chunks until Read returns 0, so output of any size builds
                    // up in originalFileStream.
                    size = stream.Read(writeData, 0, 2048);
                    if (size > 0)
                    {
                        originalFileStream.Write(writeData, 0, size);
                    }
                    else
                    {
                        break;
                    }
                }
                byte[] bytData = originalFileStream.ToArray();
                stream.Close();
                originalFileStream.Close();

                return bytData;
            }
            catch (System.Exception ex)
            {
                Console.WriteLine(ex.ToString());
                return null;
            }


        }

        public static byte[] CreateSendStream(int Ins, byte[] Data)
        {

            //转换Instruction
            byte[] insbyte = BitConverter.GetBytes(Ins);

            //得到数据包大小
            int sizeData = Data.Length;
            // The frame is a 4-byte instruction, then a 4-byte payload length, then the payload,
            // with both ints in machine byte order from BitConverter. For example, Ins=1 with a
            // 3-byte payload gives an 11-byte frame.
            byte[] sizeByte = BitConverter.GetBytes(sizeData);

            //一起
            byte[] firstData = ByteHelper.ByteAdd(insbyte, sizeByte);

            Console.WriteLine("data size:" + sizeData.ToString());
            return ByteHelper.ByteAdd(firstData, Data);

        }


        public static T getInformation<T>(byte[] data)
        {
            try
            {
                


                string result = Encoding.UTF8.GetString(data, 0, data.Length);

                return JsonConvert.DeserializeObject<T>(result);

            }
            catch
            {
                // Malformed JSON or a null array ends here as default(T), which is null for
                // reference types.
                return default(T);
            }

        }
    }
}
