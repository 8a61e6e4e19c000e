// Stand-in for the board driver library, which is not available here: the link classes.
// DevAPI is the abstract link; NetTcpDev carries one text line per request and one per reply
// over TCP (see ACB2.cs for the protocol).
using System;
using System.IO;
using System.Net.Sockets;
using System.Text;

namespace Torvomex.Library
{
    public abstract class DevAPI
    {
        public enum CommError { None, LinkLost, BadReply, Timeout, NotOpen }

        public abstract bool Open(long port, string server);
        public abstract void Close();
        public abstract bool IsOpen { get; }

        /// <summary>Sends one request line and reads one reply line (without its newline).</summary>
        public abstract CommError Exchange(string request, out string reply);
    }

    public class NetTcpDev : DevAPI
    {
        private TcpClient m_client;
        private NetworkStream m_stream;
        private readonly StringBuilder m_rxText = new StringBuilder();
        private readonly byte[] m_rx = new byte[4096];
        private readonly object m_lock = new object();

        public int ReplyTimeoutMs { get; set; } = 1000;
        public int ConnectTimeoutMs { get; set; } = 2000;

        public override bool IsOpen { get { return m_stream != null; } }

        public override bool Open(long port, string server)
        {
            Close();
            TcpClient c = new TcpClient();
            try
            {
                IAsyncResult ar = c.BeginConnect(server, (int)port, null, null);
                if (!ar.AsyncWaitHandle.WaitOne(ConnectTimeoutMs))
                {
                    c.Close();
                    return false;
                }
                c.EndConnect(ar);
                c.NoDelay = true;
                c.ReceiveTimeout = ReplyTimeoutMs;
                c.SendTimeout = ReplyTimeoutMs;
                m_client = c;
                m_stream = c.GetStream();
                return true;
            }
            catch (Exception)
            {
                c.Close();
                return false;
            }
        }

        public override void Close()
        {
            lock (m_lock)
            {
                if (m_client != null)
                    m_client.Close();
                m_client = null;
                m_stream = null;
                m_rxText.Clear();
            }
        }

        public override CommError Exchange(string request, out string reply)
        {
            reply = null;
            lock (m_lock)
            {
                if (m_stream == null)
                    return CommError.NotOpen;
                try
                {
                    // Drop anything left over from a reply that came after its timeout.
                    while (m_stream.DataAvailable)
                        m_stream.Read(m_rx, 0, m_rx.Length);
                    m_rxText.Clear();

                    byte[] tx = Encoding.ASCII.GetBytes(request + "\n");
                    m_stream.Write(tx, 0, tx.Length);
                    while (true)
                    {
                        string s = m_rxText.ToString();
                        int nl = s.IndexOf('\n');
                        if (nl >= 0)
                        {
                            reply = s.Substring(0, nl).TrimEnd('\r');
                            m_rxText.Remove(0, nl + 1);
                            return CommError.None;
                        }
                        int n = m_stream.Read(m_rx, 0, m_rx.Length);
                        if (n <= 0)
                            break;              // closed by the peer
                        m_rxText.Append(Encoding.ASCII.GetString(m_rx, 0, n));
                    }
                }
                catch (IOException e) when (e.InnerException is SocketException se
                                            && (se.SocketErrorCode == SocketError.TimedOut || se.SocketErrorCode == SocketError.WouldBlock))
                {
                    return CommError.Timeout;
                }
                catch (Exception)
                {
                }
            }
            Close();
            return CommError.LinkLost;
        }
    }
}
