using SmallSesameReceiver2._0;
using SmallSesameReceiver2._0.Core.RemoteScreen;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Tests
{
    /// <summary>
    /// On the test's display. ScreenTransversal keeps its last capture in a static cache, so these
    /// share one class and run one after another.
    /// </summary>
    public class ScreenTests
    {
        static readonly int Magenta = Color.FromArgb(255, 0, 255).ToArgb();

        static void Pump()
        {
            for (int i = 0; i < 20; i++)
            {
                Application.DoEvents();
                Thread.Sleep(50);
            }
        }

        static Bitmap Solid(int width, int height, Color colour)
        {
            Bitmap bmp = new Bitmap(width, height);
            using (Graphics g = Graphics.FromImage(bmp))
                g.Clear(colour);
            return bmp;
        }

        [Fact]
        public void ImageDiag_OpensWithItsPicture()
        {
            using (ImageDiag dialog = new ImageDiag()) // reads $this.Icon from ImageDiag.resx
            {
                dialog.Image = Solid(100, 100, Color.Lime);
                dialog.Show();
                Pump();
                Point centre = dialog.PointToScreen(new Point(dialog.ClientSize.Width / 2, dialog.ClientSize.Height * 2 / 3));
                using (Bitmap screen = ScreenTransversal.CaptureScreen())
                    Assert.Equal(Color.Lime.ToArgb(), screen.GetPixel(centre.X, centre.Y).ToArgb());
            }
            Pump();
        }

        [Fact]
        public void GetScreen_KeepsChangedPixelsAndMarksTheRestMagenta()
        {
            ScreenTransversal.ClearCache();
            using (Bitmap first = ScreenTransversal.GetScreen())
            {
                Rectangle screen = Screen.PrimaryScreen.Bounds;
                Assert.Equal(new Size((int)(screen.Width * 0.7), (int)(screen.Height * 0.7)), first.Size);
                Assert.NotEqual(Magenta, first.GetPixel(10, 10).ToArgb());
            }
            using (Form window = new Form())
            {
                window.FormBorderStyle = FormBorderStyle.None;
                window.StartPosition = FormStartPosition.Manual;
                window.Bounds = new Rectangle(200, 200, 200, 200);
                window.BackColor = Color.Red;
                window.Show();
                Pump();
                using (Bitmap second = ScreenTransversal.GetScreen())
                {
                    Assert.Equal(Color.Red.ToArgb(), second.GetPixel(210, 210).ToArgb());
                    Assert.Equal(Magenta, second.GetPixel(10, 10).ToArgb());
                }
            }
            Pump();
        }

        [Fact]
        public void GetPngScreen_MarksAllButTheChangedRegion()
        {
            ScreenTransversal.ClearCache();
            Bitmap before = Solid(20, 10, Color.White);
            Bitmap after = Solid(20, 10, Color.White);
            using (Graphics g = Graphics.FromImage(after))
                g.FillRectangle(Brushes.Blue, 5, 2, 4, 3);
            Assert.Equal(Color.White.ToArgb(), ScreenTransversal.GetPngScreen(before).GetPixel(0, 0).ToArgb());
            Bitmap marked = ScreenTransversal.GetPngScreen(after);
            for (int y = 0; y < 10; y++)
                for (int x = 0; x < 20; x++)
                {
                    bool changed = x >= 5 && x < 9 && y >= 2 && y < 5;
                    Assert.Equal(changed ? Color.Blue.ToArgb() : Magenta, marked.GetPixel(x, y).ToArgb());
                }
        }

        [Fact]
        public void CaptureScreenAndScreenPng_GiveTheirSizes()
        {
            Size screen = Screen.PrimaryScreen.Bounds.Size;
            Assert.Equal(screen, ScreenTransversal.CaptureScreen().Size);
            Assert.Equal(new Size(screen.Width / 2, screen.Height / 2), ScreenTransversal.CaptureScreen(0.5).Size);
            Assert.Equal(new Size(673, 346), ScreenTransversal.ScreenPng().Size);
        }
    }
}
