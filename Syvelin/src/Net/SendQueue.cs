/*
 * Sends outgoing packets one at a time over a single TcpClient. Callers queue instruction/payload
 * pairs with Add or Insert. A worker thread started by StartRun takes the head item about every 50
 * ms, frames it with DataHelper.CreateSendStream and writes it. Every access to the shared list
 * locks on the list itself. Close drops all pending items and aborts the worker.
 */
using Syvelin.Helper;
using Syvelin.Net.SocketModel;
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Threading;

namespace Syvelin.Net
{
    public class SendQueue
    {
        private List<SendObject> SendObjects;
        private Thread th;
        TcpClient Send_tcpClient;
        /// <summary>
        /// Holds the item between the locked dequeue and the unlocked send; only the worker thread
        /// uses it.
        /// </summary>
        private SendObject tempSenderObejct;

        public SendQueue(TcpClient tempTcp)
        {
            Send_tcpClient = tempTcp;
            SendObjects = new List<Net.SocketModel.SendObject>();
        }

        /// <summary>
        /// 队列内等待发送数据的数量
        /// </summary>
        public int Count
        {
            get
            {
                return SendObjects.Count;

            }

        }

        private bool IsEnd = false;

        private void Sender(byte[] srcData, int instru)
        {
            // When the client is no longer connected, the frame is dropped without a retry.
            if (Send_tcpClient.Connected)
            {

                try
                {
                    NetworkStream stream = Send_tcpClient.GetStream();
                    byte[] datasend = DataHelper.CreateSendStream(instru,
                        srcData);
                    System.Diagnostics.Debug.WriteLine("hash:" + MD5Helper.GetMd5String(srcData));
                    stream.Write(datasend, 0, datasend.Length);


                }
                catch (Exception ex)
                {
                    // A failed write is logged and the item is discarded, while the worker loop
                    // keeps running.
                    Console.WriteLine("Socket 数据发送异常" + ex.ToString());
                }
            }
            else
            {
                //已经连接结束
            }
        }

        public void Close()
        {
            if (th != null)
            {
                lock (SendObjects)
                {
                    IsEnd = true;
                    SendObjects.Clear();
                    th.Abort();
                }
            }
        }

        public void Add(SendObject tempSo)
        {
            lock (SendObjects)
            {
                SendObjects.Add(tempSo);
            }
        }

        public void Add(int ins, byte[] data)
        {
            SendObject now = new SendObject();
            now.Ins = ins;
            now.Data = data;
            Add(now);
        }

        /// <summary>
        /// 插入一个任务，会插入队列的指定位置
        /// </summary>
        /// <param name="sendO"></param>
        public void Insert(SendObject sendO, int index)
        {
            lock (SendObjects)
            {
                // index must be within 0..Count, or List.Insert throws. Inserting at index 0 makes
                // the item the next one sent.
                SendObjects.Insert(index, sendO);
            }

        }

        /// <summary>
        /// 启动发送队列线程，让队列中的任务顺序发送。如果没有则等待下次提交任务
        /// </summary>
        public void StartRun()
        {
            IsEnd = false;
            th = new Thread(new ThreadStart(Run));
            th.Start();
        }

        private void Run()
        {
            while (!IsEnd)
            {
                lock (SendObjects)
                {
                    if (SendObjects.Count > 0)
                    {
                        tempSenderObejct = SendObjects[0];
                        SendObjects.RemoveAt(0);

                    }

                }
                if (tempSenderObejct != null)
                {

                    // The send runs outside the lock, so Add and Insert never wait on a network
                    // write.
                    Sender(tempSenderObejct.Data, tempSenderObejct.Ins);
                    tempSenderObejct = null;



                }
                // The 50 ms pause follows every pass, so at most about 20 items go out per second.
                Thread.Sleep(50);

            }
        }


    }
}
