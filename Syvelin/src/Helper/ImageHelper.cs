/*
 * Converts between images and bytes. It reads a file's raw bytes, encodes a Bitmap as PNG or JPEG,
 * and decodes bytes back into a Bitmap, giving null for data that is not an image.
 */
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;

namespace Syvelin.Helper
{
    /// <summary>
    /// 图像操作类
    /// </summary>
    public static class ImageHelper
    {
        /// <summary>
        /// 从图像路径读取图片的bytes
        /// </summary>
        /// <param name="imgPath">图像路径</param>
        /// <returns></returns>
        public static byte[] GetBytes(string imgPath)
        {
            FileStream files = new FileStream(imgPath, FileMode.Open, FileAccess.Read);
            byte[] imgByte = new byte[files.Length];
            // Reads the whole file in one call into a buffer sized to the file's length.
            files.Read(imgByte, 0, imgByte.Length);
            files.Close();

            return imgByte;
        }

        /// <summary>
        /// 将一个bitmap转为PNG字节
        /// </summary>
        /// <param name="bmp">bitmap</param>
        /// <returns>返回bitmap的字节</returns>
        public static byte[] ToBytes(Bitmap bmp)
        {
            MemoryStream ms = new MemoryStream();
            // PNG keeps the pixels lossless. ToJpegBytes does the same with lossy JPEG.
            bmp.Save(ms, ImageFormat.Png);
            byte[] byteImage = ms.ToArray();
            ms.Close();
            System.Diagnostics.Debug.WriteLine("ImgSize:" + byteImage.Length);
            return byteImage;
        }

        public static byte[] ToJpegBytes(Bitmap bmp)
        {
            MemoryStream ms = new MemoryStream();
            bmp.Save(ms, ImageFormat.Jpeg);
            byte[] byteImage = ms.ToArray();
            ms.Close();
            System.Diagnostics.Debug.WriteLine("ImgSize:" + byteImage.Length);
            return byteImage;
        }

        /// <summary>
        /// 将图像字节转为bitmap，如果字符有问题，返回null
        /// </summary>
        /// <param name="byteArray">字节数据</param>
        /// <returns></returns>
        public static Bitmap GetImage(byte[] byteArray)
        {
            Bitmap m_bitmap = null;
            try
            {
                // The MemoryStream stays open along with the Bitmap, because GDI+ may read from
                // the stream later.
                m_bitmap = new Bitmap(new MemoryStream(byteArray));
                _ = m_bitmap.Size; // Mono gives bytes that are no image a Bitmap without one; its size throws
                return m_bitmap;
            }
            catch
            {
                // Any decoding failure, including a null array, ends as null rather than as an
                // exception.
                m_bitmap = null;
            }
            return m_bitmap;
        }


    }
}
