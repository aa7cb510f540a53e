using SmallSesameReceiver2._0;
using SmallSesameReceiver2._0.Core.RemoteScreen;
using System;

namespace ImageDiagExample
{
    /// <summary>
    /// Captures the screen and shows it in the image dialog, whose "另存为" saves it as a JPEG.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main()
        {
            ImageDiag dialog = new ImageDiag();
            dialog.Image = ScreenTransversal.GetScreen();
            dialog.ShowDialog();
        }
    }
}
