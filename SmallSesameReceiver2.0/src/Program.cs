using SmallSesameReceiver2._0.Core;
using Syvelin.Net;
using System;
using System.Windows.Forms;

namespace SmallSesameReceiver2._0
{
    static class Program
    {
        /// <summary>
        /// TCP应答端口, the first port the Silverlight policy grants
        /// </summary>
        const int TcpPort = 4502;
        /// <summary>
        /// UDP指令端口
        /// </summary>
        const int UdpPort = 4503;

        [STAThread]
        static void Main()
        {
            UdpInstructionManager manager = new UdpInstructionManager();
            manager.w = Screen.PrimaryScreen.Bounds.Width;
            manager.h = Screen.PrimaryScreen.Bounds.Height;

            TcpServer tcp = new TcpServer(TcpPort);
            tcp.StartServer();
            manager.Server = tcp;

            UdpServer udp = new UdpServer(UdpPort);
            udp.OnDataArrived += (sender, e) =>
            {
                if (e.Entity != null)
                    manager.AnylizeInstruction(e.Entity.Ins, e.Entity.Data);
            };
            udp.StartServer();

            Application.Run();
        }
    }
}
