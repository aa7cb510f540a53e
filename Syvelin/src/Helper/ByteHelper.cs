/*
 * Copies a slice out of a byte array, or joins two arrays into a new one; DataHelper uses ByteAdd
 * to build each outgoing frame.
 */
namespace Syvelin.Helper
{
    public class ByteHelper
    {

        public static byte[] ByteSplit(byte[] srcByte, int startIndex, int length)
        {
            byte[] reVal = new byte[length];

            for (int i = 0; i < length; i++)
            {
                // Reads srcByte[startIndex] through srcByte[startIndex + length - 1]. A range past
                // the end throws here, because this method has no catch.
                reVal[i] = srcByte[startIndex + i];
            }
            return reVal;

        }

        public static byte[] ByteAdd(byte[] byte1, byte[] byte2)
        {
            try
            {

                byte[] reVal = new byte[byte1.Length + byte2.Length];

                for (int i = 0; i < byte1.Length; i++)
                {
                    reVal[i] = byte1[i];
                }

                for (int i = byte1.Length; i < (byte1.Length + byte2.Length); i++)
                {
                    reVal[i] = byte2[i - byte1.Length];
                }

                return reVal;

            }
            catch
            {
                // A null argument lands here, so the caller gets null instead of an exception and
                // must check for it.
                return null;
            }
        }

    }
}
