using System;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Win.Framework.Socket
{
    /// <summary>
    /// 连接状态
    /// </summary>
    public enum SocketState
    {
        Connection,
        Disconnection
    }

    /// <summary>
    /// TCP客户端：后台线程连接、接收，断开后按ReConnectionTime重连
    /// </summary>
    public class AsyncTcpClient
    {
        public delegate void ReceviceEventHandler(string e);

        public delegate void StateInfoEventHandler(string e, SocketState i);

        public delegate void ErrorMsgEventHandler(string e);

        public event ReceviceEventHandler OnRecevice;

        public event StateInfoEventHandler OnStateInfo;

        public event ErrorMsgEventHandler OnErrorMsg;

        private TcpClient client;

        private bool running;

        private Thread thread;

        public string ServerIp { get; set; }

        public int ServerPort { get; set; }

        public Encoding Encoding { get; set; }

        /// <summary>
        /// 重连间隔（毫秒）
        /// </summary>
        public int ReConnectionTime { get; set; }

        /// <summary>
        /// 开始连接
        /// </summary>
        public void StartConnection()
        {
            running = true;
            thread = new Thread(Run);
            thread.IsBackground = true;
            thread.Start();
        }

        /// <summary>
        /// 断开并停止重连
        /// </summary>
        public void StopConnection()
        {
            running = false;
            Close();
        }

        /// <summary>
        /// 发送文本
        /// </summary>
        public void SendCommand(string txt)
        {
            try
            {
                byte[] data = Encoding.GetBytes(txt);
                client.GetStream().Write(data, 0, data.Length);
            }
            catch (Exception e)
            {
                RaiseError(e.Message);
            }
        }

        private void Run()
        {
            while (IsRunning)
            {
                TcpClient current = new TcpClient();
                try
                {
                    client = current;
                    current.Connect(ServerIp, ServerPort);
                    if (OnStateInfo != null)
                    {
                        OnStateInfo("已连接", SocketState.Connection);
                    }
                    NetworkStream stream = current.GetStream();
                    Decoder decoder = Encoding.GetDecoder();
                    byte[] buffer = new byte[4096];
                    char[] chars = new char[Encoding.GetMaxCharCount(buffer.Length)];
                    int count;
                    while ((count = stream.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        if (OnRecevice != null)
                        {
                            OnRecevice(new string(chars, 0, decoder.GetChars(buffer, 0, count, chars, 0)));
                        }
                    }
                }
                catch (Exception e)
                {
                    if (IsRunning)
                    {
                        RaiseError(e.Message);
                    }
                }
                current.Close();
                if (IsRunning)
                {
                    if (OnStateInfo != null)
                    {
                        OnStateInfo("连接断开", SocketState.Disconnection);
                    }
                    Thread.Sleep(ReConnectionTime);
                }
            }
        }

        /// <summary>
        /// 未停止，且本线程仍是最近一次开始的连接线程
        /// </summary>
        private bool IsRunning
        {
            get { return running && thread == Thread.CurrentThread; }
        }

        private void Close()
        {
            TcpClient current = client;
            if (current != null)
            {
                current.Close();
            }
        }

        private void RaiseError(string message)
        {
            if (OnErrorMsg != null)
            {
                OnErrorMsg(message);
            }
        }
    }
}
