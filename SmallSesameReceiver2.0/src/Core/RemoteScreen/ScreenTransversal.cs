using System;
using System.Runtime.InteropServices;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;

namespace SmallSesameReceiver2._0.Core.RemoteScreen
{
    public class ScreenTransversal
    {
        public static MemoryStream MS = null;
        private static double COMPRESS_RATE = 0.7f;
        static byte[] byteBeforeBitmap;

        /// <summary>
        /// 截取发送的bitmap
        /// </summary>
        [DllImport("gdi32.dll")]
        static extern bool BitBlt(
        IntPtr hdcDest, // handle to destination DC
        int nXDest,  // x-coord of destination upper-left corner
        int nYDest,  // y-coord of destination upper-left corner
        int nWidth,  // width of destination rectangle
        int nHeight, // height of destination rectangle
        IntPtr hdcSrc,  // handle to source DC
        int nXSrc,   // x-coordinate of source upper-left corner
        int nYSrc,   // y-coordinate of source upper-left corner
        System.Int32 dwRop  // raster operation code
    );

        [DllImport("gdi32.dll")]
        static extern IntPtr CreateDC(String lpszDriver, String lpszDevice, String lpszOutput, IntPtr lpInitData);

        [DllImport("gdi32.dll")]
        static extern bool DeleteDC(IntPtr hdc);

        public static void ClearCache()
        {
            byteBeforeBitmap = null;
        }

        /// <summary>
        /// 返回正常的，会缓存的压缩图
        /// </summary>
        /// <returns>SendBitmap</returns>
        public static Bitmap GetPngScreen()
        {
            Bitmap bmp;
            if (byteBeforeBitmap == null)
            {
                bmp = ScreenJpeg();          //使用压缩版
                BitmapData bmpData = bmp.LockBits(
                       new Rectangle(0, 0, bmp.Width, bmp.Height),
                       ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);
                int pixelSize = 3;          //使用带Alpha时为4
                unsafe
                {
                    byte* ptrFirstPixel = (byte*)bmpData.Scan0;
                    byteBeforeBitmap = new byte[bmpData.Stride * bmpData.Height];
                    for (int y = 0; y < bmp.Height; y++)
                    {
                        for (int x = 0; x < bmp.Width; x++)
                        {
                            int oldPosition = y * bmpData.Stride + x * pixelSize;
                            byteBeforeBitmap[oldPosition] = ptrFirstPixel[oldPosition];
                            byteBeforeBitmap[oldPosition + 1] = ptrFirstPixel[oldPosition + 1];
                            byteBeforeBitmap[oldPosition + 2] = ptrFirstPixel[oldPosition + 2];
                        }
                    }

                    bmp.UnlockBits(bmpData);
                }
                return bmp;
            }
            else
            {
                int num = 0;
                using (Bitmap screen = ScreenJpeg())
                    bmp = screen.Clone() as Bitmap;
                BitmapData bmpData = bmp.LockBits(
                       new Rectangle(0, 0, bmp.Width, bmp.Height),
                       ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);
                int pixelSize = 3;
                unsafe
                {
                    byte* ptrFirstPixel = (byte*)bmpData.Scan0;


                    for (int y = 0; y < bmp.Height; y++)
                    {
                        for (int x = 0; x < bmp.Width; x++)
                        {
                            int oldPosition = y * bmpData.Stride + x * pixelSize;
                            int oldRed = ptrFirstPixel[oldPosition + 2];
                            int oldGreen = ptrFirstPixel[oldPosition + 1];
                            int oldBlue = ptrFirstPixel[oldPosition];
                            if (byteBeforeBitmap[oldPosition] == oldBlue &&
                                byteBeforeBitmap[oldPosition + 1] == oldGreen &&
                                byteBeforeBitmap[oldPosition + 2] == oldRed)
                            {
                                ptrFirstPixel[oldPosition + 2] = 255; //R 
                                ptrFirstPixel[oldPosition + 1] = 0; //G
                                ptrFirstPixel[oldPosition] = 255;  //B
                                num++;
                            }
                            byteBeforeBitmap[oldPosition] = (byte)oldBlue;
                            byteBeforeBitmap[oldPosition + 1] = (byte)oldGreen;
                            byteBeforeBitmap[oldPosition + 2] = (byte)oldRed;
                        }
                    }

                    bmp.UnlockBits(bmpData);
                }
                System.Console.WriteLine("changeCount" + num);
                return bmp;
            }
        }


        /// <summary>
        /// 正常Bitmap缓存版
        /// </summary>
        /// <returns></returns>
        public static Bitmap GetPngScreen(Bitmap sbmp)
        {
            Bitmap bmp;
            bmp = new Bitmap(sbmp);
            if (byteBeforeBitmap == null)
            {
                BitmapData bmpData = bmp.LockBits(
                       new Rectangle(0, 0, bmp.Width, bmp.Height),
                       ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);
                int pixelSize = 3;          //使用带Alpha时为4
                unsafe
                {
                    byte* ptrFirstPixel = (byte*)bmpData.Scan0;
                    byteBeforeBitmap = new byte[bmpData.Stride * bmpData.Height];
                    for (int y = 0; y < bmp.Height; y++)
                    {
                        for (int x = 0; x < bmp.Width; x++)
                        {
                            int oldPosition = y * bmpData.Stride + x * pixelSize;
                            byteBeforeBitmap[oldPosition] = ptrFirstPixel[oldPosition];
                            byteBeforeBitmap[oldPosition + 1] = ptrFirstPixel[oldPosition + 1];
                            byteBeforeBitmap[oldPosition + 2] = ptrFirstPixel[oldPosition + 2];
                        }
                    }

                    bmp.UnlockBits(bmpData);
                }
              
                return bmp;
            }
            else
            {
                int num = 0;
   
                BitmapData bmpData = bmp.LockBits(
                       new Rectangle(0, 0, bmp.Width, bmp.Height),
                       ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);
                int pixelSize = 3;
                unsafe
                {
                    byte* ptrFirstPixel = (byte*)bmpData.Scan0;


                    for (int y = 0; y < bmp.Height; y++)
                    {
                        for (int x = 0; x < bmp.Width; x++)
                        {
                            int oldPosition = y * bmpData.Stride + x * pixelSize;
                            int oldRed = ptrFirstPixel[oldPosition + 2];
                            int oldGreen = ptrFirstPixel[oldPosition + 1];
                            int oldBlue = ptrFirstPixel[oldPosition];
                            if (byteBeforeBitmap[oldPosition] == oldBlue &&
                                byteBeforeBitmap[oldPosition + 1] == oldGreen &&
                                byteBeforeBitmap[oldPosition + 2] == oldRed)
                            {
                                ptrFirstPixel[oldPosition + 2] = 255; //R 
                                ptrFirstPixel[oldPosition + 1] = 0; //G
                                ptrFirstPixel[oldPosition] = 255;  //B
                                num++;
                            }
                            byteBeforeBitmap[oldPosition] = (byte)oldBlue;
                            byteBeforeBitmap[oldPosition + 1] = (byte)oldGreen;
                            byteBeforeBitmap[oldPosition + 2] = (byte)oldRed;
                        }
                    }

                    bmp.UnlockBits(bmpData);
                }
                System.Console.WriteLine("changeCount" + num);
                return bmp;
            }
        }

       


        public static Bitmap GetScreen()
        {
            Bitmap bmp;
            if (byteBeforeBitmap == null)
            {
                bmp = ScreenJpeg();          //使用压缩版
                BitmapData bmpData = bmp.LockBits(
                       new Rectangle(0, 0, bmp.Width, bmp.Height),
                       ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);
                int pixelSize = 3;          //使用带Alpha时为4
                unsafe
                {
                    byte* ptrFirstPixel = (byte*)bmpData.Scan0;
                    byteBeforeBitmap = new byte[bmpData.Stride * bmpData.Height];
                    for (int y = 0; y < bmp.Height; y++)
                    {
                        for (int x = 0; x < bmp.Width; x++)
                        {
                            int oldPosition = y * bmpData.Stride + x * pixelSize;
                            byteBeforeBitmap[oldPosition] = ptrFirstPixel[oldPosition];
                            byteBeforeBitmap[oldPosition + 1] = ptrFirstPixel[oldPosition + 1];
                            byteBeforeBitmap[oldPosition + 2] = ptrFirstPixel[oldPosition + 2];
                        }
                    }

                    bmp.UnlockBits(bmpData);
                }
                return bmp;
            }
            else
            {
                int num = 0;
                using (Bitmap screen = ScreenJpeg())
                    bmp = screen.Clone() as Bitmap;
                BitmapData bmpData = bmp.LockBits(
                       new Rectangle(0, 0, bmp.Width, bmp.Height),
                       ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);
                int pixelSize = 3;
                unsafe
                {
                    byte* ptrFirstPixel = (byte*)bmpData.Scan0;


                    for (int y = 0; y < bmp.Height; y++)
                    {
                        for (int x = 0; x < bmp.Width; x++)
                        {
                            int oldPosition = y * bmpData.Stride + x * pixelSize;
                            int oldRed = ptrFirstPixel[oldPosition + 2];
                            int oldGreen = ptrFirstPixel[oldPosition + 1];
                            int oldBlue = ptrFirstPixel[oldPosition];
                            if (byteBeforeBitmap[oldPosition] == oldBlue &&
                                byteBeforeBitmap[oldPosition + 1] == oldGreen &&
                                byteBeforeBitmap[oldPosition + 2] == oldRed)
                            {
                                ptrFirstPixel[oldPosition + 2] = 255; //R 
                                ptrFirstPixel[oldPosition + 1] = 0; //G
                                ptrFirstPixel[oldPosition] = 255;  //B
                                num++;
                            }
                            byteBeforeBitmap[oldPosition] = (byte)oldBlue;
                            byteBeforeBitmap[oldPosition + 1] = (byte)oldGreen;
                            byteBeforeBitmap[oldPosition + 2] = (byte)oldRed;
                        }
                    }

                    bmp.UnlockBits(bmpData);
                }
                System.Console.WriteLine("changeCount" + num);
                return bmp;
            }
        }

        /// <summary>
        /// 获取压缩图
        /// </summary>
        /// <param name="rate">压缩率</param>
        /// <returns></returns>
        internal static Bitmap CaptureScreen(double rate =1)
        {
            IntPtr hdc = CreateDC("DISPLAY", null, null, IntPtr.Zero);
            System.Drawing.Graphics dc = System.Drawing.Graphics.FromHdc(hdc);
            Bitmap bmp = new Bitmap(System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width,
                            System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height, dc);
            System.Drawing.Graphics g = Graphics.FromImage(bmp);
            IntPtr hdcSrc = dc.GetHdc();
            IntPtr hdcDest = g.GetHdc();
            BitBlt(hdcDest, 0, 0, System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width,
                            System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height, hdcSrc, 0, 0, 13369376);
            dc.ReleaseHdc(hdcSrc);
            g.ReleaseHdc(hdcDest);
            g.Dispose();
            dc.Dispose();
            DeleteDC(hdc);
            if (rate == 1)
                return bmp;
            using (bmp)
                return new Bitmap(bmp, new Size((int)(bmp.Width * rate), (int)(bmp.Height * rate)));
        }
     
        /// <summary>
        /// 压缩jpg发送
        /// </summary>
        /// <returns>sendBitmap</returns>
        public static Bitmap ScreenJpeg()
        {
            IntPtr hdc = CreateDC("DISPLAY", null, null, IntPtr.Zero);
            System.Drawing.Graphics dc = System.Drawing.Graphics.FromHdc(hdc);
            Bitmap bmp = new Bitmap(System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width,
                            System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height, dc);
            System.Drawing.Graphics g = Graphics.FromImage(bmp);
            IntPtr hdcSrc = dc.GetHdc();
            IntPtr hdcDest = g.GetHdc();
            BitBlt(hdcDest, 0, 0, System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width,
                            System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height, hdcSrc, 0, 0, 13369376);
            dc.ReleaseHdc(hdcSrc);
            g.ReleaseHdc(hdcDest);
            g.Dispose();
            dc.Dispose();
            DeleteDC(hdc);
            using (bmp)
                return  new Bitmap(bmp, new Size((int)(bmp.Width * COMPRESS_RATE), (int)(bmp.Height * COMPRESS_RATE)));
        }

        /// <summary>
        /// 信标版
        /// </summary>
        /// <returns></returns>
        public static Bitmap ScreenPng()
        {
            IntPtr hdc = CreateDC("DISPLAY", null, null, IntPtr.Zero);
            System.Drawing.Graphics dc = System.Drawing.Graphics.FromHdc(hdc);
            Bitmap bmp = new Bitmap(System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width,
                            System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height, dc);
            System.Drawing.Graphics g = Graphics.FromImage(bmp);
            IntPtr hdcSrc = dc.GetHdc();
            IntPtr hdcDest = g.GetHdc();
            BitBlt(hdcDest, 0, 0, System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width,
                            System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height, hdcSrc, 0, 0, 13369376);
            dc.ReleaseHdc(hdcSrc);
            g.ReleaseHdc(hdcDest);
            g.Dispose();
            dc.Dispose();
            DeleteDC(hdc);
            using (bmp)
                return new Bitmap(bmp, new Size(673, 346));
        }
       

        /// <summary>
        /// 测试图
        /// </summary>
        /// <returns></returns>
        public static Bitmap GetTest()
        {
            Bitmap bmp = new Bitmap(800,600);

            BitmapData bmpData = bmp.LockBits(
                   new Rectangle(0, 0, bmp.Width, bmp.Height),
                   ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);
            int pixelSize = 3;          //使用带Alpha时为4
            unsafe
            {
                byte* ptrFirstPixel = (byte*)bmpData.Scan0;
                ClearCache();//下一帧按屏幕的实际大小重建缓存
                for (int y = 0; y < bmp.Height; y++)
                {
                    for (int x = 0; x < bmp.Width; x++)
                    {
                        int oldPosition = y * bmpData.Stride + x * pixelSize;
                        ptrFirstPixel[oldPosition] = 255;
                        ptrFirstPixel[oldPosition + 1] = 0;
                        ptrFirstPixel[oldPosition + 2] = 255;
                       
                    }
                }

                bmp.UnlockBits(bmpData);
            }
            return bmp;
        }


    }
}
