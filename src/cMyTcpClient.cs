/*
 * Creates TcpClient connections with send and receive timeouts. The public overloads supply a
 * default timeout of 0 and the port csOtherStuff.NetworkServerPort, then pass to CreateClient.
 * CreateClient sets the timeouts before connecting, and closes the client and rethrows if the
 * connect fails.
 */
using System.Net.Sockets;

namespace Translator
{
    public static class cMyTcpClient
    {
        public static int ConnectedMode = 1;
        public static TcpClient GiveMeTcpClient(string h) {return GiveMeTcpClient(0,h);}
        public static TcpClient GiveMeTcpClient(int Timeout_,string h) { return GiveMeTcpClient(Timeout_, h, csOtherStuff.NetworkServerPort); }
        public static TcpClient GiveMeTcpClient(int Timeout_, string h, int p) { return CreateClient(Timeout_,h,p);}
        static TcpClient CreateConnectedClient(int Timeout_, string h, int p)
        {
            ConnectedMode = 0;
            TcpClient client = new TcpClient(h,p);
            // The constructor has already connected at this point, so these timeouts only cover
            // later sends and receives.
            ApplyTimeouts(ref client, Timeout_,h,p);
            return client;
        }
        static TcpClient CreateClient(int Timeout_, string h, int p)
        {
            TcpClient client = new TcpClient();
            ApplyTimeouts(ref client, Timeout_,h,p);
            try { client.Connect(h,p); }
            catch { client.Close(); throw; }
            return client;
        }
        static void ApplyTimeouts(ref TcpClient client, int Timeout_, string h, int p)
        {
            // The global short timeout is applied first, and a positive per-call Timeout_ then
            // overrides both values. For example, TCPTimeoutShort 5000 with Timeout_ 20000 gives
            // 20000 ms each way. Zero or negative values leave the current setting untouched.
            if (csOtherStuff.TCPTimeoutShort > 0)
            {
                client.SendTimeout = csOtherStuff.TCPTimeoutShort;
                client.ReceiveTimeout = csOtherStuff.TCPTimeoutShort;
            }
            if (Timeout_ > 0)
            {
                client.ReceiveTimeout = Timeout_;
                client.SendTimeout = Timeout_;
            }
        }
    }
}
