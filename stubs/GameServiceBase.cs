// Stand-in for the EasyGame framework's service host GameServiceBase, which no registry serves: it
// accepts clients over TCP, signs them in through LoadUser and hands each request to the stub that
// registered its id, all on the service's one ServiceContext.
// Frames are an int32 length and the payload. The first one signs in (int uid, long playerKey) and
// is answered int 0, or int -1 and a message; every later one is int requestId and the arguments.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;

namespace EasyGame
{
    public abstract class GameServiceBase
    {
        readonly List<StubBase> stubs = new List<StubBase>();
        readonly List<Connection> connections = new List<Connection>();
        TcpListener listener;
        bool closed;

        /// <summary>The agents' name prefix and the service path (server ids as "s1;s2") SetServer gave.</summary>
        protected string agentPrefix;
        protected string serivcePath;

        protected GameServiceBase()
        {
            Name = GetType().Name;
            Context = new ServiceContext(Name);
            new Thread(Context.Run) { Name = Name, IsBackground = true }.Start();
            ServiceManager = new ServiceManager();
        }

        public string Name { get; private set; }

        /// <summary>The context that runs every request, timer and continuation of the service.</summary>
        public ServiceContext Context { get; private set; }

        protected ServiceManager ServiceManager { get; private set; }

        /// <summary>The data storage service that ConnectDataStorage named.</summary>
        protected ServiceProxy DataStorageProxy { get; private set; }

        public void AddServiceStub(StubBase stub)
        {
            stubs.Add(stub);
            Log.Info("{0}: service stub {1} added", Name, stub.ServiceId);
        }

        /// <summary>The user that signs in with playerKey on session uid (null: no such user).</summary>
        public abstract Task<Backend.User> LoadUser(long playerKey, int uid);

        protected abstract Task SetServerImpl(string agentPrefix, string dbName, string sids);

        /// <summary>
        /// The data storage runs in this process (stubs/DataStorage), so connecting names it:
        /// DataStorageProxy gets dbName and the handler of its notifications.
        /// </summary>
        protected virtual Task ConnectDataStorage(string name, string secret, object handler, string dbName)
        {
            DataStorageProxy = new ServiceProxy(dbName, handler);
            Log.Info("{0}: data storage {1} connected", name, dbName);
            return Task.CompletedTask;
        }

        /// <summary>No service manager runs beside this stand-in: the service stays on its own.</summary>
        protected Task ConnectServiceManager(string uri, int port, string sessionId, MonitorSampleDescData[] samples)
        {
            Log.Warning("{0}: no service manager at {1}:{2}; the service runs without one", Name, uri, port);
            return Task.CompletedTask;
        }

        protected void ConnectAgent(AgentInfo agent)
        {
            Log.Warning("{0}: no agent service in this stand-in", Name);
        }

        /// <summary>A message the service manager broadcast to every service.</summary>
        protected virtual void OnServiceBroadcastMessage(string sender, string subject, string body)
        {
            Log.Debug("{0}: broadcast from {1}: {2}", Name, sender, subject);
        }

        protected void UpdateStatus(ServiceStatus status)
        {
            Log.Info("{0}: status {1}", Name, status);
        }

        /// <summary>Waits one tick (1 s) of the service loop; true once the service is closed.</summary>
        protected async Task<bool> TaskYield()
        {
            await Context.Delay(1000);
            return closed;
        }

        /// <summary>Stops accepting clients and closes every client connection.</summary>
        public virtual void Close()
        {
            closed = true;
            if (listener != null) listener.Stop();
            lock (connections)
                foreach (var c in connections) c.Close();
        }

        /// <summary>Accepts clients on every address of this machine at port.</summary>
        public void Listen(int port)
        {
            listener = new TcpListener(IPAddress.Any, port);
            listener.Start();
            Log.Info("Listening on port {0}", port);
            new Thread(() =>
            {
                while (true)
                {
                    Socket socket;
                    try { socket = listener.AcceptSocket(); }
                    catch (SocketException) { return; }
                    catch (ObjectDisposedException) { return; }
                    new Thread(() => Serve(socket)) { IsBackground = true }.Start();
                }
            }) { IsBackground = true }.Start();
        }

        sealed class Session : ISession
        {
            readonly Backend.User user;

            public Session(int id, Backend.User user, Connection connection)
            {
                ID = id;
                this.user = user;
                Connection = connection;
            }

            public int ID { get; private set; }
            public Connection Connection { get; private set; }
            public Backend.User GetSession() { return user; }
        }

        /// <summary>Reads the client's frames until it disconnects (runs on its own thread).</summary>
        void Serve(Socket socket)
        {
            var connection = new Connection(socket);
            lock (connections) connections.Add(connection);
            Session session = null;
            try
            {
                using (var stream = new NetworkStream(socket, false))
                {
                    var signIn = new BinaryStreamReader(ReadFrame(stream));
                    int uid = signIn.ReadInt();
                    long playerKey;
                    signIn.Read(out playerKey);
                    var signedIn = new TaskCompletionSource<Session>();
                    Context.Post(async _ => signedIn.SetResult(await SignIn(uid, playerKey, connection)), null);
                    session = signedIn.Task.Result;
                    if (session == null) return;
                    while (true)
                    {
                        var request = new BinaryStreamReader(ReadFrame(stream));
                        Context.Post(_ => Dispatch(session, request), null);
                    }
                }
            }
            catch (Exception e)
            {
                // The client went away or sent what is no frame: the connection ends.
                Log.Debug("connection {0} closed: {1}", session == null ? 0 : session.ID, e.Message);
            }
            finally
            {
                lock (connections) connections.Remove(connection);
                connection.Close();
                if (session != null) Context.Post(_ => session.GetSession().Detach(connection), null);
            }
        }

        static byte[] ReadFrame(Stream stream)
        {
            var length = new byte[4];
            stream.ReadExactly(length);
            var payload = new byte[BitConverter.ToInt32(length)];
            stream.ReadExactly(payload);
            return payload;
        }

        async Task<Session> SignIn(int uid, long playerKey, Connection connection)
        {
            var reply = new BinaryStreamWriter();
            Backend.User user = null;
            string error;
            try
            {
                user = await LoadUser(playerKey, uid);
                error = user == null ? "no such user" : null;
            }
            catch (Exception e)
            {
                error = e.Message;
            }
            if (error != null)
            {
                Log.Warning("sign-in of {0} ({1}) failed: {2}", uid, playerKey, error);
                reply.Write(-1);
                reply.Write(error);
                connection.Write(reply.Buffer, reply.Position);
                return null;
            }
            user.Attach(connection);
            reply.Write(0);
            connection.Write(reply.Buffer, reply.Position);
            return new Session(uid, user, connection);
        }

        void Dispatch(Session session, BinaryStreamReader request)
        {
            int requestId = request.ReadInt();
            MethodInvoke method;
            foreach (var stub in stubs)
                if (stub.TryGetMethod(requestId, out method))
                {
                    method(session, request);
                    return;
                }
            Log.Error("Request({0}): unknown request id {1}", session.ID, requestId);
            var reply = new BinaryStreamWriter();
            reply.Write(1);
            reply.Write(-1);
            reply.Write("unknown request id " + requestId);
            session.Connection.Write(reply.Buffer, reply.Position);
        }
    }
}
