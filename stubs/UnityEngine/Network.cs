// Stand-in for the Unity engine: Unity 4's legacy networking (Network, NetworkView, RPCs) between processes on this machine over TCP, and a file-based MasterServer.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Method)]
    public class RPC : Attribute { }

    public enum RPCMode { Server = 0, Others = 1, OthersBuffered = 5, All = 2, AllBuffered = 6 }
    public enum NetworkPeerType { Disconnected = 0, Server = 1, Client = 2, Connecting = 3 }
    public enum NetworkDisconnection { LostConnection = 20, Disconnected = 19 }
    public enum NetworkConnectionError
    {
        InternalDirectConnectFailed = -5, EmptyConnectTarget = -4, IncorrectParameters = -3, CreateSocketOrThreadFailure = -2,
        AlreadyConnectedToAnotherServer = -1, NoError = 0, ConnectionFailed = 15, AlreadyConnectedToServer = 16,
        TooManyConnectedPlayers = 18, RSAPublicKeyMismatch = 21, ConnectionBanned = 22, InvalidPassword = 23,
        NATTargetNotConnected = 69, NATTargetConnectionLost = 71, NATPunchthroughFailed = 73
    }
    public enum ConnectionTesterStatus
    {
        Error = -2, Undetermined = -1, PublicIPIsConnectable = 2, PublicIPPortBlocked = 3, PublicIPNoServerStarted = 4,
        LimitedNATPunchthroughPortRestricted = 5, LimitedNATPunchthroughSymmetric = 6, NATpunchthroughFullCone = 7, NATpunchthroughAddressRestrictedCone = 8
    }

    public struct NetworkPlayer
    {
        internal int id;
        internal NetworkPlayer(int id) { this.id = id; }
        public string ipAddress { get { return Network.AddressOf(id); } }
        public static bool operator ==(NetworkPlayer a, NetworkPlayer b) { return a.id == b.id; }
        public static bool operator !=(NetworkPlayer a, NetworkPlayer b) { return a.id != b.id; }
        public override bool Equals(object o) { return o is NetworkPlayer && ((NetworkPlayer)o).id == id; }
        public override int GetHashCode() { return id; }
        public override string ToString() { return id.ToString(); }
    }

    public struct NetworkViewID
    {
        internal int id;
        internal NetworkViewID(int id) { this.id = id; }
    }

    public class NetworkView : Behaviour
    {
        [NonSerialized] internal int id;
        [NonSerialized] internal int ownerid;

        public NetworkViewID viewID { get { return new NetworkViewID(id); } }
        public NetworkPlayer owner { get { return new NetworkPlayer(ownerid); } }
        public bool isMine { get { return id == 0 || ownerid == Network.player.id; } }

        public void RPC(string name, RPCMode mode, params object[] args)
        {
            if (args == null) args = new object[0];
            if (id != 0 && Network.connected) Network.Route(id, mode, Network.CallFrame(id, name, mode, args));
            if (mode == RPCMode.All || mode == RPCMode.AllBuffered) Network.Invoke(this, name, args);
        }

        internal override void OnRemoved() { Network.Forget(this); }
    }

    public class HostData
    {
        public string[] ip;
        public int port;
        public bool passwordProtected;
        public string gameName;
        public string gameType;
        public string comment;
        public int connectedPlayers;
        public int playerLimit;
    }

    public static class Network
    {
        const byte Hello = 1, Welcome = 2, Refused = 3, Spawned = 4, Called = 5, Killed = 6, Bye = 7, Ping = 8, Pong = 9;

        class Peer
        {
            internal TcpClient tcp;
            internal int id = -1;
            internal bool joined;
            internal volatile bool closed;
            internal double ping = -1;
            internal string address = "127.0.0.1";
            internal readonly object sending = new object();

            internal void Send(byte[] frame)
            {
                lock (sending)
                {
                    if (closed || tcp == null) return;
                    try { tcp.GetStream().Write(frame, 0, frame.Length); } catch (Exception) { }
                }
            }

            internal void Close()
            {
                closed = true;
                try { if (tcp != null) tcp.Client.Shutdown(SocketShutdown.Send); } catch (Exception) { }
            }
        }

        // a buffered Network.Instantiate (ids set) or RPC (view set), replayed in order to peers that join later
        class Entry
        {
            internal int sender, view;
            internal int[] ids;
            internal byte[] frame;
        }

        static readonly ConcurrentQueue<Action> inbox = new ConcurrentQueue<Action>();
        static readonly List<Peer> peers = new List<Peer>();
        static readonly List<Entry> buffer = new List<Entry>();
        static readonly Dictionary<int, NetworkView> views = new Dictionary<int, NetworkView>();
        static readonly Stopwatch clock = Stopwatch.StartNew();
        static TcpListener listener;
        static NetworkPeerType state;
        static int me, lastPlayer, lastView;
        static long lastPing;
        internal static int port, maxConnections;

        public static bool isServer { get { return state == NetworkPeerType.Server; } }
        public static bool isClient { get { return state == NetworkPeerType.Client; } }
        public static NetworkPeerType peerType { get { return state; } }
        public static NetworkPlayer player { get { return new NetworkPlayer(me); } }
        public static string incomingPassword { get; set; } = "";
        public static string connectionTesterIP { get; set; }
        internal static bool connected { get { return isServer || isClient; } }

        internal static void Reset()
        {
            Shut();
            me = 0;
            inbox.Clear();
            views.Clear();
            lastPlayer = 0;
            lastView = 0;
            incomingPassword = "";
            connectionTesterIP = null;
            MasterServer.ClearHostList();
        }

        internal static void Poll()
        {
            Action a;
            while (inbox.TryDequeue(out a))
            {
                try { a(); }
                catch (Exception e) { Engine.LogException(e); }
            }
            if (connected && clock.ElapsedMilliseconds - lastPing >= 1000)
            {
                lastPing = clock.ElapsedMilliseconds;
                foreach (Peer p in peers) if (p.joined) p.Send(PingFrame());
            }
        }

        // scene NetworkViews get the same ids on every peer that builds the level: -1, -2, ... in scene order, owned by the server
        internal static void LevelLoaded()
        {
            int next = -1;
            foreach (GameObject go in Engine.Live())
                foreach (Component c in go.comps)
                {
                    NetworkView v = c as NetworkView;
                    if (v == null || v.id != 0) continue;
                    while (views.ContainsKey(next)) next--;
                    Assign(v, next, 0);
                }
        }

        public static NetworkConnectionError InitializeServer(int connections, int listenPort, bool useNat)
        {
            if (state != NetworkPeerType.Disconnected) return NetworkConnectionError.AlreadyConnectedToAnotherServer;
            // Listens on loopback only, so players on other machines cannot connect, unlike Unity,
            // which accepts connections from the network; useNat is ignored here.
            TcpListener l = new TcpListener(IPAddress.Loopback, listenPort);
                l.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            try { l.Start(); }
            catch (SocketException) { return NetworkConnectionError.CreateSocketOrThreadFailure; }
            listener = l;
            port = ((IPEndPoint)l.LocalEndpoint).Port;
            maxConnections = connections;
            lastPlayer = 0;
            me = 0;
            state = NetworkPeerType.Server;
            new Thread(() => Accept(l)) { IsBackground = true }.Start();
            return NetworkConnectionError.NoError;
        }

        /// <summary>
        /// Does nothing here, while Unity's call turns on encryption of the traffic between peers.
        /// </summary>
        public static void InitializeSecurity() { }

        public static NetworkConnectionError Connect(string IP, int remotePort, string password)
        {
            if (state != NetworkPeerType.Disconnected) return NetworkConnectionError.AlreadyConnectedToServer;
            Peer p = new Peer { id = 0 };
            peers.Add(p);
            state = NetworkPeerType.Connecting;
            byte[] hello = Frame(Hello, password ?? "");
            new Thread(() => Dial(p, IP, remotePort, hello)) { IsBackground = true }.Start();
            return NetworkConnectionError.NoError;
        }

        /// <summary>
        /// timeout is ignored here: Bye frames go out and the sockets shut at once, where Unity
        /// waits up to timeout milliseconds for the disconnection notices to be sent.
        /// </summary>
        public static void Disconnect(int timeout)
        {
            bool was = connected;
            foreach (Peer p in peers) if (p.joined) p.Send(Frame(Bye));
            Shut();
            if (was) inbox.Enqueue(() => Engine.SendAll("OnDisconnectedFromServer", NetworkDisconnection.Disconnected));
        }

        public static void CloseConnection(NetworkPlayer target, bool sendDisconnectionNotification)
        {
            if (isClient && target.id == 0) { Disconnect(0); return; }
            Peer p = Joined(target.id);
            if (!isServer || p == null) return;
            if (sendDisconnectionNotification) p.Send(Frame(Bye));
            p.Close();
            peers.Remove(p);
            inbox.Enqueue(() => Left(p));
        }

        /// <summary>
        /// group is ignored here, while Unity records the instantiation and its buffered call under
        /// that communication group.
        /// </summary>
        public static Object Instantiate(Object prefab, Vector3 position, Quaternion rotation, int group)
        {
            Object made = Object.Instantiate(prefab, position, rotation);
            if (!connected) return made;
            int[] ids = Own(made as GameObject ?? ((Component)made).gameObject, me, null);
            GameObject src = prefab as GameObject ?? ((Component)prefab).gameObject;
            Spread(Frame(Spawned, me, src.name, position, rotation, ids), null, me, ids);
            return made;
        }

        public static void Destroy(NetworkViewID viewID) { Remove(viewID.id, null); }

        public static void RemoveRPCs(NetworkPlayer player) { buffer.RemoveAll(e => e.ids == null && e.sender == player.id); }

        public static void DestroyPlayerObjects(NetworkPlayer player)
        {
            HashSet<int> done = new HashSet<int>();
            foreach (NetworkView v in new List<NetworkView>(views.Values))
                if (v.id > 0 && v.ownerid == player.id && !done.Contains(v.id)) done.UnionWith(Remove(v.id, null));
            buffer.RemoveAll(e => e.ids != null && e.sender == player.id);
        }

        public static int GetAveragePing(NetworkPlayer player)
        {
            if (connected && player.id == me) return 0;
            Peer p = Joined(player.id);
            return p == null ? -1 : (int)Math.Round(Math.Max(p.ping, 0));
        }

        public static bool HavePublicAddress()
        {
            try { return PublicAddress(); }
            catch (Exception) { return false; }
        }

        /// <summary>
        /// Answers at once from the local interface addresses and ignores forceTest, unlike Unity,
        /// which tests against a connection tester server and returns Undetermined until that
        /// finishes; here only PublicIPIsConnectable, LimitedNATPunchthroughPortRestricted or Error
        /// come back.
        /// </summary>
        public static ConnectionTesterStatus TestConnection(bool forceTest)
        {
            try { return PublicAddress() ? ConnectionTesterStatus.PublicIPIsConnectable : ConnectionTesterStatus.LimitedNATPunchthroughPortRestricted; }
            catch (Exception) { return ConnectionTesterStatus.Error; }
        }

        // private, loopback, link-local, shared, documentation, benchmarking, multicast and reserved IPv4 ranges
        static readonly string[] unroutable = { "0.0.0.0/8", "10.0.0.0/8", "100.64.0.0/10", "127.0.0.0/8", "169.254.0.0/16", "172.16.0.0/12", "192.0.0.0/24",
            "192.0.2.0/24", "192.168.0.0/16", "198.18.0.0/15", "198.51.100.0/24", "203.0.113.0/24", "224.0.0.0/3" };

        static bool PublicAddress()
        {
            foreach (NetworkInterface n in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (n.OperationalStatus != OperationalStatus.Up) continue;
                foreach (UnicastIPAddressInformation u in n.GetIPProperties().UnicastAddresses)
                {
                    if (u.Address.AddressFamily == AddressFamily.InterNetwork && !Array.Exists(unroutable, r => IPNetwork.Parse(r).Contains(u.Address))) return true;
                }
            }
            return false;
        }

        internal static string AddressOf(int id)
        {
            Peer p = Joined(id);
            return p != null ? p.address : "127.0.0.1";
        }

        internal static int Players()
        {
            int n = 0;
            foreach (Peer p in peers) if (p.joined) n++;
            return n;
        }

        static Peer Joined(int id) { return peers.Find(p => p.joined && p.id == id); }

        static void Shut()
        {
            foreach (Peer p in peers) p.Close();
            peers.Clear();
            if (listener != null) { listener.Stop(); listener = null; }
            MasterServer.Withdraw();
            buffer.Clear();
            state = NetworkPeerType.Disconnected;
            me = -1;
        }

        static void Accept(TcpListener l)
        {
            try
            {
                while (true)
                {
                    TcpClient tcp = l.AcceptTcpClient();
                    tcp.NoDelay = true;
                    Peer p = new Peer { tcp = tcp, address = Address(tcp) };
                    inbox.Enqueue(() => { if (listener == l) peers.Add(p); else p.Close(); });
                    new Thread(() => Read(p)) { IsBackground = true }.Start();
                }
            }
            catch (Exception) { }
        }

        static void Dial(Peer p, string ip, int remotePort, byte[] hello)
        {
            TcpClient tcp = new TcpClient();
            string address;
            try { tcp.Connect(ip, remotePort); tcp.NoDelay = true; address = Address(tcp); }
            catch (Exception) { tcp.Close(); inbox.Enqueue(() => Lost(p)); return; }
            lock (p.sending)
            {
                if (p.closed) { tcp.Close(); return; }
                p.tcp = tcp;
                p.address = address;
            }
            p.Send(hello);
            Read(p);
        }

        static string Address(TcpClient tcp)
        {
            IPAddress a = ((IPEndPoint)tcp.Client.RemoteEndPoint).Address;
            return (a.IsIPv4MappedToIPv6 ? a.MapToIPv4() : a).ToString();
        }

        // background thread: frames into the inbox; pings are answered and timed here
        static void Read(Peer p)
        {
            try
            {
                NetworkStream s = p.tcp.GetStream();
                byte[] head = new byte[4];
                while (true)
                {
                    s.ReadExactly(head, 0, 4);
                    int n = BitConverter.ToInt32(head, 0);
                    if (n < 1 || n > (1 << 24)) break;
                    byte[] f = new byte[n + 4];
                    head.CopyTo(f, 0);
                    s.ReadExactly(f, 4, n);
                    if (f[4] == Ping) { f[4] = Pong; p.Send(f); }
                    else if (f[4] == Pong)
                    {
                        double rtt = clock.Elapsed.TotalMilliseconds - BitConverter.ToDouble(f, 5);
                        p.ping = p.ping < 0 ? rtt : p.ping * 0.75 + rtt * 0.25;
                    }
                    else inbox.Enqueue(() => Receive(p, f));
                }
            }
            catch (Exception) { }
            p.tcp.Close();
            inbox.Enqueue(() => Lost(p));
        }

        static void Receive(Peer p, byte[] f)
        {
            if (p.closed) return;
            BinaryReader r = new BinaryReader(new MemoryStream(f, 5, f.Length - 5));
            if (isServer && !p.joined)
            {
                if (f[4] == Hello) Admit(p, (string)Get(r));
                return;
            }
            switch (f[4])
            {
                case Welcome:
                    if (state != NetworkPeerType.Connecting) return;
                    me = (int)Get(r);
                    p.joined = true;
                    state = NetworkPeerType.Client;
                    p.Send(PingFrame());
                    Engine.SendAll("OnConnectedToServer");
                    break;
                case Refused:
                    if (state == NetworkPeerType.Connecting) Failed((NetworkConnectionError)(int)Get(r));
                    break;
                case Spawned:
                    Make(r, f, p);
                    break;
                case Called:
                    Run(r, f, p);
                    break;
                case Killed:
                    Remove((int)Get(r), p);
                    break;
                case Bye:
                    p.Close();
                    peers.Remove(p);
                    if (isServer) Left(p);
                    else Dropped(NetworkDisconnection.Disconnected);
                    break;
            }
        }

        static void Admit(Peer p, string password)
        {
            NetworkConnectionError err = password != (incomingPassword ?? "") ? NetworkConnectionError.InvalidPassword
                : Players() >= maxConnections ? NetworkConnectionError.TooManyConnectedPlayers : NetworkConnectionError.NoError;
            if (err != NetworkConnectionError.NoError)
            {
                p.Send(Frame(Refused, (int)err));
                p.Close();
                peers.Remove(p);
                return;
            }
            p.id = ++lastPlayer;
            p.joined = true;
            p.Send(Frame(Welcome, p.id));
            foreach (Entry e in buffer) p.Send(e.frame);
            p.Send(PingFrame());
            MasterServer.Publish();
            Engine.SendAll("OnPlayerConnected", new NetworkPlayer(p.id));
        }

        static void Lost(Peer p)
        {
            if (p.closed) return;
            p.closed = true;
            peers.Remove(p);
            if (isServer) { if (p.joined) Left(p); }
            else if (state == NetworkPeerType.Connecting) Failed(NetworkConnectionError.ConnectionFailed);
            else if (isClient) Dropped(NetworkDisconnection.LostConnection);
        }

        static void Left(Peer p)
        {
            MasterServer.Publish();
            Engine.SendAll("OnPlayerDisconnected", new NetworkPlayer(p.id));
        }

        static void Failed(NetworkConnectionError err)
        {
            Shut();
            Engine.SendAll("OnFailedToConnect", err);
        }

        static void Dropped(NetworkDisconnection how)
        {
            Shut();
            Engine.SendAll("OnDisconnectedFromServer", how);
        }

        static void Broadcast(byte[] f, Peer except)
        {
            foreach (Peer p in peers)
                if (p.joined && p != except) p.Send(f);
        }

        // the server buffers and relays what a peer (or itself) spawned; a client sends its own to the server
        static void Spread(byte[] f, Peer from, int sender, int[] ids)
        {
            if (isServer)
            {
                buffer.Add(new Entry { sender = sender, ids = ids, frame = f });
                Broadcast(f, from);
            }
            else if (from == null) Broadcast(f, null);
        }

        static void Make(BinaryReader r, byte[] f, Peer from)
        {
            int owner = (int)Get(r);
            string prefab = (string)Get(r);
            Vector3 position = (Vector3)Get(r);
            Quaternion rotation = (Quaternion)Get(r);
            int[] ids = (int[])Get(r);
            GameObject src = Engine.FindPrefab(prefab);
            if (src == null) { Engine.LogException(new InvalidOperationException("Network.Instantiate: no prefab named " + prefab)); return; }
            Spread(f, from, owner, ids);
            Own((GameObject)Engine.Clone(src, position, rotation, true), owner, ids);
        }

        static int[] Own(GameObject root, int owner, int[] ids)
        {
            List<NetworkView> list = ViewsIn(root);
            if (ids == null)
            {
                ids = new int[list.Count];
                for (int i = 0; i < ids.Length; i++) ids[i] = owner * 1000000 + ++lastView;
            }
            for (int i = 0; i < list.Count && i < ids.Length; i++) Assign(list[i], ids[i], owner);
            return ids;
        }

        static List<NetworkView> ViewsIn(GameObject root)
        {
            List<NetworkView> list = new List<NetworkView>();
            foreach (GameObject g in Engine.Hierarchy(root))
                foreach (Component c in g.comps)
                    if (c is NetworkView && !c.destroyed) list.Add((NetworkView)c);
            return list;
        }

        static void Assign(NetworkView v, int id, int owner)
        {
            v.id = id;
            v.ownerid = owner;
            views[id] = v;
        }

        internal static void Forget(NetworkView v)
        {
            NetworkView cur;
            if (v.id != 0 && views.TryGetValue(v.id, out cur) && ReferenceEquals(cur, v)) views.Remove(v.id);
        }

        static HashSet<int> Remove(int id, Peer from)
        {
            HashSet<int> ids = new HashSet<int> { id };
            NetworkView v;
            if (views.TryGetValue(id, out v) && v)
            {
                foreach (NetworkView n in ViewsIn(v.gameObject)) ids.Add(n.id);
                Object.Destroy(v.gameObject);
            }
            HashSet<int> gone = new HashSet<int>(ids);
            if (isServer)
            {
                foreach (Entry e in buffer)
                    if (e.ids != null && Array.Exists(e.ids, ids.Contains)) ids.UnionWith(e.ids);
                buffer.RemoveAll(e => e.ids != null ? Array.Exists(e.ids, ids.Contains) : ids.Contains(e.view));
                Broadcast(Frame(Killed, id), from);
            }
            else if (isClient && from == null) Broadcast(Frame(Killed, id), null);
            return gone;
        }

        internal static byte[] CallFrame(int view, string name, RPCMode mode, object[] args)
        {
            object[] parts = new object[5 + args.Length];
            parts[0] = view;
            parts[1] = me;
            parts[2] = (int)mode;
            parts[3] = name;
            parts[4] = args.Length;
            args.CopyTo(parts, 5);
            return Frame(Called, parts);
        }

        internal static void Route(int view, RPCMode mode, byte[] f)
        {
            if (isServer && (mode == RPCMode.OthersBuffered || mode == RPCMode.AllBuffered)) buffer.Add(new Entry { sender = me, view = view, frame = f });
            if (isClient || mode != RPCMode.Server) Broadcast(f, null);
        }

        // an RPC off the wire: the server relays it (unless it was for the server alone), then every receiver runs it
        static void Run(BinaryReader r, byte[] f, Peer from)
        {
            int view = (int)Get(r), sender = (int)Get(r);
            RPCMode mode = (RPCMode)(int)Get(r);
            string name = (string)Get(r);
            object[] args = new object[(int)Get(r)];
            for (int i = 0; i < args.Length; i++) args[i] = Get(r);
            NetworkView v;
            if (!views.TryGetValue(view, out v) || !v) return;
            if (isServer && mode != RPCMode.Server)
            {
                if (mode == RPCMode.OthersBuffered || mode == RPCMode.AllBuffered) buffer.Add(new Entry { sender = sender, view = view, frame = f });
                Broadcast(f, from);
            }
            Invoke(v, name, args);
        }

        internal static void Invoke(NetworkView v, string name, object[] args)
        {
            foreach (Component c in v.gameObject.comps.ToArray())
            {
                MonoBehaviour b = c as MonoBehaviour;
                if (b == null || b.destroyed) continue;
                MethodInfo m = Engine.Method(b.GetType(), name, args.Length);
                if (m == null || !m.IsDefined(typeof(RPC), true)) continue;
                try { m.Invoke(b, args); }
                catch (TargetInvocationException e) { Engine.LogException(e.InnerException); }
                catch (ArgumentException e) { Engine.LogException(e); }
            }
        }

        // a frame: length, type, then tagged values
        static byte[] Frame(byte type, params object[] parts)
        {
            MemoryStream m = new MemoryStream();
            BinaryWriter w = new BinaryWriter(m);
            w.Write(0);
            w.Write(type);
            foreach (object o in parts) Put(w, o);
            byte[] f = m.ToArray();
            BitConverter.GetBytes(f.Length - 4).CopyTo(f, 0);
            return f;
        }

        static byte[] PingFrame()
        {
            byte[] f = new byte[13];
            BitConverter.GetBytes(9).CopyTo(f, 0);
            f[4] = Ping;
            BitConverter.GetBytes(clock.Elapsed.TotalMilliseconds).CopyTo(f, 5);
            return f;
        }

        static void Put(BinaryWriter w, object o)
        {
            switch (o)
            {
                case null: w.Write((byte)0); break;
                case int i: w.Write((byte)1); w.Write(i); break;
                case float x: w.Write((byte)2); w.Write(x); break;
                case bool b: w.Write((byte)3); w.Write(b); break;
                case string s: w.Write((byte)4); w.Write(s); break;
                case Vector3 v: w.Write((byte)5); w.Write(v.x); w.Write(v.y); w.Write(v.z); break;
                case Quaternion q: w.Write((byte)6); w.Write(q.x); w.Write(q.y); w.Write(q.z); w.Write(q.w); break;
                case int[] a: w.Write((byte)7); w.Write(a.Length); foreach (int i in a) w.Write(i); break;
                // Unity's RPCs can also carry NetworkPlayer and NetworkViewID values; this writer
                // throws ArgumentException for them.
                default: throw new ArgumentException("an RPC cannot carry a " + o.GetType().Name);
            }
        }

        static object Get(BinaryReader r)
        {
            switch (r.ReadByte())
            {
                case 1: return r.ReadInt32();
                case 2: return r.ReadSingle();
                case 3: return r.ReadBoolean();
                case 4: return r.ReadString();
                case 5: return new Vector3(r.ReadSingle(), r.ReadSingle(), r.ReadSingle());
                case 6: return new Quaternion(r.ReadSingle(), r.ReadSingle(), r.ReadSingle(), r.ReadSingle());
                case 7:
                    int[] a = new int[r.ReadInt32()];
                    for (int i = 0; i < a.Length; i++) a[i] = r.ReadInt32();
                    return a;
                default: return null;
            }
        }
    }

    // the master server cannot be had: hosts list themselves in one file on this machine (ZB_MASTERSERVER, default ~/.zumbiblocks/hosts.txt),
    // a line per host: game type, name, comment, ip, port, password (0/1), connected players, player limit, process id
    public static class MasterServer
    {
        static HostData[] hosts = new HostData[0];
        static string[] mine;

        public static string ipAddress { get; set; } = "127.0.0.1";

        public static void ClearHostList() { hosts = new HostData[0]; }
        public static HostData[] PollHostList() { return hosts; }

        /// <summary>
        /// Registers by rewriting the shared hosts file, does nothing without an error when not the
        /// server, and sends no OnMasterServerEvent, unlike Unity, which reports
        /// RegistrationSucceeded or a failure through that message.
        /// </summary>
        public static void RegisterHost(string gameTypeName, string gameName, string comment)
        {
            if (!Network.isServer) return;
            mine = new[] { Clean(gameTypeName), Clean(gameName), Clean(comment) };
            Publish();
        }

        /// <summary>
        /// Fills the list synchronously from the file, so PollHostList has results at once, and
        /// sends no OnMasterServerEvent with HostListReceived, as Unity does when its request
        /// completes.
        /// </summary>
        public static void RequestHostList(string gameTypeName)
        {
            List<HostData> found = new List<HostData>();
            foreach (string[] e in Edit(null))
            {
                if (e[0] != Clean(gameTypeName) || !Running(int.Parse(e[8])) || !Listening(int.Parse(e[4]))) continue;
                found.Add(new HostData
                {
                    gameType = e[0], gameName = e[1], comment = e[2], ip = new[] { e[3] }, port = int.Parse(e[4]),
                    passwordProtected = e[5] == "1", connectedPlayers = int.Parse(e[6]), playerLimit = int.Parse(e[7])
                });
            }
            hosts = found.ToArray();
        }

        internal static void Publish()
        {
            if (mine == null || !Network.isServer) return;
            string pid = Environment.ProcessId.ToString();
            string[] entry = { mine[0], mine[1], mine[2], "127.0.0.1", Network.port.ToString(), string.IsNullOrEmpty(Network.incomingPassword) ? "0" : "1",
                (Network.Players() + 1).ToString(), (Network.maxConnections + 1).ToString(), pid };
            Edit(list => { list.RemoveAll(e => e[8] == pid || !Running(int.Parse(e[8]))); list.Add(entry); });
        }

        internal static void Withdraw()
        {
            if (mine == null) return;
            mine = null;
            string pid = Environment.ProcessId.ToString();
            Edit(list => list.RemoveAll(e => e[8] == pid));
        }

        static string Clean(string s) { return (s ?? "").Replace('\t', ' ').Replace('\n', ' ').Replace('\r', ' '); }

        static bool Running(int pid)
        {
            try { using (Process p = Process.GetProcessById(pid)) return !p.HasExited; }
            catch (Exception) { return false; }
        }

        static bool Listening(int port)
        {
            try { using (TcpClient c = new TcpClient()) return c.ConnectAsync(IPAddress.Loopback, port).Wait(500); }
            catch (Exception) { return false; }
        }

        // reads the entries, and with a change writes them back, holding the file exclusively meanwhile
        static List<string[]> Edit(Action<List<string[]>> change)
        {
            string path = Environment.GetEnvironmentVariable("ZB_MASTERSERVER");
            if (string.IsNullOrEmpty(path)) path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".zumbiblocks", "hosts.txt");
            path = Path.GetFullPath(path);
            List<string[]> list = new List<string[]>();
            if (change == null && !File.Exists(path)) return list;
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (FileStream fs = Open(path, change != null))
            {
                StreamReader reader = new StreamReader(fs);
                string line;
                int n;
                while ((line = reader.ReadLine()) != null)
                {
                    string[] e = line.Split('\t');
                    if (e.Length == 9 && int.TryParse(e[4], out n) && int.TryParse(e[6], out n) && int.TryParse(e[7], out n) && int.TryParse(e[8], out n)) list.Add(e);
                }
                if (change == null) return list;
                change(list);
                fs.SetLength(0);
                fs.Position = 0;
                StreamWriter writer = new StreamWriter(fs);
                foreach (string[] e in list) writer.Write(string.Join("\t", e) + "\n");
                writer.Flush();
            }
            return list;
        }

        static FileStream Open(string path, bool write)
        {
            for (int i = 0; ; i++)
            {
                try
                {
                    return write ? new FileStream(path, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None)
                        : new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read);
                }
                catch (IOException) when (i < 150) { Thread.Sleep(20); }
            }
        }
    }
}
