// Stand-in for the EasyGame framework's request dispatch (StubBase, MethodInvoke, ISession,
// Connection, ServiceException and the stub log events), which no registry serves.
using System;
using System.Collections.Generic;
using System.Net.Sockets;

namespace EasyGame
{
    /// <summary>A request handler: reads its arguments from reader and replies on session.Connection.</summary>
    public delegate void MethodInvoke(ISession session, BinaryStreamReader reader);

    public delegate void SuccessLogEvent(object session, string name, object args, object result);

    public delegate void GenericExceptionLogEvent(object session, string name, object args, Exception ex);

    /// <summary>A rejection meant for the client: the reply carries ErrCode and Message.</summary>
    public class ServiceException : Exception
    {
        public ServiceException(int errCode, string message) : base(message) { ErrCode = errCode; }

        public int ErrCode { get; private set; }
    }

    /// <summary>A signed-in client connection.</summary>
    public interface ISession
    {
        /// <summary>The user id the client signed in with.</summary>
        int ID { get; }
        Connection Connection { get; }
        /// <summary>The user attached at sign-in.</summary>
        Backend.User GetSession();
    }

    /// <summary>
    /// A client connection, or several (a multicast): Write sends one frame, an int32 length and
    /// then the first length bytes of buffer. Writing to a closed connection sends nothing.
    /// </summary>
    public class Connection
    {
        readonly Socket socket;
        readonly IEnumerable<Connection> targets;

        internal Connection(Socket socket) { this.socket = socket; }

        internal Connection(IEnumerable<Connection> targets) { this.targets = targets; }

        public void Write(byte[] buffer, int length)
        {
            if (targets != null)
            {
                foreach (var c in targets) c.Write(buffer, length);
                return;
            }
            var frame = new byte[4 + length];
            BitConverter.TryWriteBytes(frame, length);
            Array.Copy(buffer, 0, frame, 4, length);
            lock (socket)
            {
                try { socket.Send(frame); }
                catch (SocketException) { }
                catch (ObjectDisposedException) { }
            }
        }

        internal void Close()
        {
            if (targets != null)
            {
                foreach (var c in targets) c.Close();
                return;
            }
            lock (socket) socket.Close();
        }
    }

    /// <summary>
    /// The requests of one service: AddMethodDispatcher binds each request id to its handler.
    /// </summary>
    public abstract class StubBase
    {
        readonly Dictionary<int, MethodInvoke> methods = new Dictionary<int, MethodInvoke>();

        protected StubBase(int serviceId) { ServiceId = serviceId; }

        public int ServiceId { get; private set; }

        protected void AddMethodDispatcher(int requestId, MethodInvoke method) { methods[requestId] = method; }

        internal bool TryGetMethod(int requestId, out MethodInvoke method) { return methods.TryGetValue(requestId, out method); }

        /// <summary>The error part of a reply: the code, then the message.</summary>
        protected void WriteErrorReply(BinaryStreamWriter writer, int errCode, string message)
        {
            writer.Write(errCode);
            writer.Write(message);
        }
    }
}
