using Syvelin.Net.SocketModel;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The receiver as a user starts it: the built exe under Mono, with the stand-in in stubs/
    /// (LD_LIBRARY_PATH) on the test's display.
    /// </summary>
    public class ReceiverFixture : IDisposable
    {
        internal readonly Process Receiver;
        internal readonly BlockingCollection<string> Lines = new BlockingCollection<string>();

        public ReceiverFixture()
        {
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SmallSesameReceiver2.0.exe");
            ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + exe + "\"");
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            Receiver = Process.Start(info);
            Receiver.OutputDataReceived += (s, e) => { if (e.Data != null) Lines.Add(e.Data); };
            Receiver.BeginOutputReadLine();
            for (int tries = 0; ; tries++)
            {
                try
                {
                    new TcpClient("127.0.0.1", 4502).Close();
                    break;
                }
                catch (SocketException)
                {
                    if (tries == 100)
                        throw;
                    Thread.Sleep(100);
                }
            }
            Thread.Sleep(500);
        }

        public void Dispose()
        {
            Receiver.Kill();
        }
    }

    public class ReceiverTests : IClassFixture<ReceiverFixture>
    {
        readonly ReceiverFixture receiver;

        public ReceiverTests(ReceiverFixture fixture)
        {
            receiver = fixture;
        }

        void Send(int ins, byte[] data)
        {
            string line;
            while (receiver.Lines.TryTake(out line)) { }
            new Syvelin.Net.UdpClient(new IPEndPoint(IPAddress.Loopback, 4503)).Send(ins, data);
        }

        static byte[] Json(string json)
        {
            return Encoding.UTF8.GetBytes(json);
        }

        /// <summary>
        /// The stand-in's keyboard and mouse lines on the receiver's stdout.
        /// </summary>
        void ExpectDeviceLines(params string[] expected)
        {
            List<string> got = new List<string>();
            string line;
            while (got.Count < expected.Length && receiver.Lines.TryTake(out line, 5000))
                if (line.StartsWith("keybd_event") || line.StartsWith("mouse_event"))
                    got.Add(line);
            Assert.Equal(expected, got);
        }

        static void ExpectCursorAt(Point expected)
        {
            for (int i = 0; i < 50 && Cursor.Position != expected; i++)
                Thread.Sleep(100);
            Assert.Equal(expected, Cursor.Position);
        }

        [Fact]
        public void VirtualKey_20001_PressesAndReleasesKey()
        {
            Send(20001, BitConverter.GetBytes((int)Keys.A));
            ExpectDeviceLines("keybd_event 65 down", "keybd_event 65 up");
        }

        [Fact]
        public void CombinationKey_20002_HoldsModifiersAroundKey()
        {
            Send(20002, BitConverter.GetBytes((int)(Keys.Control | Keys.Alt | Keys.C)));
            ExpectDeviceLines("keybd_event 17 down", "keybd_event 18 down", "keybd_event 67 down",
                "keybd_event 67 up", "keybd_event 18 up", "keybd_event 17 up");
        }

        [Fact]
        public void MouseMove_20003_MovesPointerBy()
        {
            Cursor.Position = new Point(100, 100);
            ExpectCursorAt(new Point(100, 100));
            Send(20003, Json("{\"X\":5,\"Y\":-7}"));
            ExpectCursorAt(new Point(105, 93));
        }

        [Fact]
        public void MouseKey_20004_SendsButtonFlags()
        {
            foreach (int kind in new[] { 0, 1, 2, 3 })
            {
                Send(20004, Json("{\"ChangeKind\":" + kind + "}"));
                ExpectDeviceLines("mouse_event " + (2 << kind));
            }
        }

        [Fact]
        public void SlideShow_20005_PressesPageKeys()
        {
            Keys[] keys = { Keys.PageUp, Keys.PageDown, Keys.F5, Keys.Escape };
            for (int kind = 0; kind < keys.Length; kind++)
            {
                Send(20005, Json("{\"ChangeKind\":" + kind + "}"));
                ExpectDeviceLines("keybd_event " + (int)keys[kind] + " down", "keybd_event " + (int)keys[kind] + " up");
            }
        }

        [Fact]
        public void MediaKey_20006_PressesPlayPause()
        {
            Send(20006, Json("{\"ChangeKind\":\"Pause\"}"));
            ExpectDeviceLines("keybd_event 179 down", "keybd_event 179 up");
        }

        [Fact]
        public void RemoteScreenControl_20007_MovesPointerToScreenFraction()
        {
            byte[] point = new byte[16];
            BitConverter.GetBytes(0.5).CopyTo(point, 0);
            BitConverter.GetBytes(0.25).CopyTo(point, 8);
            Send(20007, point);
            Rectangle screen = Screen.PrimaryScreen.Bounds;
            ExpectCursorAt(new Point(screen.Width / 2, screen.Height / 4));
        }

        [Fact]
        public void GameKey_20008_HoldsKeyUntilUp()
        {
            byte[] key = new byte[8];
            BitConverter.GetBytes((int)Keys.W).CopyTo(key, 0);
            BitConverter.GetBytes(1).CopyTo(key, 4);
            Send(20008, key);
            ExpectDeviceLines("keybd_event 87 down");
            BitConverter.GetBytes(0).CopyTo(key, 4);
            Send(20008, key);
            ExpectDeviceLines("keybd_event 87 up");
        }

        [Fact]
        public void VolumeInfo_60001_AnswersTcpClientsWith40001()
        {
            using (TcpClient client = new TcpClient("127.0.0.1", 4502))
            {
                client.ReceiveTimeout = 1000;
                for (int tries = 0; ; tries++)
                {
                    Send(60001, new byte[0]);
                    try
                    {
                        ReceiveData frame = NetTests.ReadFrame(client.GetStream());
                        Assert.Equal(40001, frame.Ins);
                        Assert.Equal("{\"ChangeKind\":0}", Encoding.UTF8.GetString(frame.Data));
                        break;
                    }
                    catch (IOException)
                    {
                        if (tries == 5)
                            throw;
                    }
                }
            }
        }

        [Fact]
        public void BadFrame_LeavesReceiverRunning()
        {
            byte[] bad = Syvelin.Helper.DataHelper.CreateSendStream(20001, BitConverter.GetBytes((int)Keys.A));
            BitConverter.GetBytes(5000).CopyTo(bad, 4);
            using (System.Net.Sockets.UdpClient peer = new System.Net.Sockets.UdpClient())
                peer.Send(bad, bad.Length, "127.0.0.1", 4503);
            Send(20001, BitConverter.GetBytes((int)Keys.B));
            ExpectDeviceLines("keybd_event 66 down", "keybd_event 66 up");
            Assert.False(receiver.Receiver.HasExited);
        }
    }
}
