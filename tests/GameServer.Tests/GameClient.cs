using System;
using System.IO;
using System.Net.Sockets;
using EasyGame;

namespace GameServer.Tests
{
    /// <summary>
    /// A client on the server's wire: frames are an int32 length and the payload; the first frame
    /// signs in (uid, player key), every later one is a request id and its arguments. Replies
    /// start with 1 and the error code; pushes (2, notify id, ...) met on the way are skipped.
    /// </summary>
    sealed class GameClient : IDisposable
    {
        readonly TcpClient tcp;
        readonly NetworkStream stream;

        public GameClient(int port, int uid, long playerKey)
        {
            tcp = new TcpClient("127.0.0.1", port);
            stream = tcp.GetStream();
            stream.ReadTimeout = 20000;
            var w = new BinaryStreamWriter();
            w.Write(uid);
            w.Write(playerKey);
            Send(w);
            SignIn = new BinaryStreamReader(ReadFrame()).ReadInt();
        }

        /// <summary>0 when the server took the sign-in.</summary>
        public int SignIn { get; private set; }

        /// <summary>Sends request id with the arguments that args writes; returns the reply after its error code.</summary>
        public BinaryStreamReader Call(int id, Action<BinaryStreamWriter> args, out int error)
        {
            var w = new BinaryStreamWriter();
            w.Write(id);
            if (args != null) args(w);
            Send(w);
            while (true)
            {
                var reply = new BinaryStreamReader(ReadFrame());
                if (reply.ReadInt() != 1) continue;
                error = reply.ReadInt();
                return reply;
            }
        }

        public BinaryStreamReader Call(int id, Action<BinaryStreamWriter> args = null)
        {
            int error;
            var reply = Call(id, args, out error);
            if (error != 0)
            {
                string message;
                reply.Read(out message);
                throw new InvalidOperationException("request " + id + " failed: " + error + " " + message);
            }
            return reply;
        }

        void Send(BinaryStreamWriter w)
        {
            stream.Write(BitConverter.GetBytes(w.Position));
            stream.Write(w.Buffer, 0, w.Position);
        }

        byte[] ReadFrame()
        {
            var length = new byte[4];
            stream.ReadExactly(length);
            var payload = new byte[BitConverter.ToInt32(length)];
            stream.ReadExactly(payload);
            return payload;
        }

        public void Dispose()
        {
            tcp.Dispose();
        }
    }
}
