// Stand-in for the Unity engine: Unity 4's legacy networking (Network, NetworkView, RPCs) between peers on this machine.
using System;
using System.Collections.Generic;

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
        public string ipAddress { get { return "127.0.0.1"; } }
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
        public NetworkViewID viewID { get; internal set; }
        public NetworkPlayer owner { get; internal set; }
        public bool isMine { get { return true; } }

        public void RPC(string name, RPCMode mode, params object[] args)
        {
            if (mode == RPCMode.All || mode == RPCMode.AllBuffered)
                Engine.Send(gameObject, name, args);
        }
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
        public static bool isServer { get; private set; }
        public static bool isClient { get; private set; }
        public static NetworkPlayer player { get { return new NetworkPlayer(0); } }
        public static NetworkPeerType peerType { get { return isServer ? NetworkPeerType.Server : isClient ? NetworkPeerType.Client : NetworkPeerType.Disconnected; } }
        public static string incomingPassword { get; set; } = "";
        public static string connectionTesterIP { get; set; }

        internal static void Reset() { isServer = false; isClient = false; incomingPassword = ""; }
        internal static void Poll() { }
        internal static void LevelLoaded() { }

        public static Object Instantiate(Object prefab, Vector3 position, Quaternion rotation, int group) { return Object.Instantiate(prefab, position, rotation); }
        public static void Destroy(NetworkViewID viewID) { }
        public static NetworkConnectionError InitializeServer(int connections, int listenPort, bool useNat) { isServer = true; return NetworkConnectionError.NoError; }
        public static void InitializeSecurity() { }
        public static NetworkConnectionError Connect(string IP, int remotePort, string password) { return NetworkConnectionError.NoError; }
        public static void Disconnect(int timeout) { isServer = false; isClient = false; }
        public static void CloseConnection(NetworkPlayer target, bool sendDisconnectionNotification) { }
        public static int GetAveragePing(NetworkPlayer player) { return 0; }
        public static bool HavePublicAddress() { return false; }
        public static ConnectionTesterStatus TestConnection(bool forceTest) { return ConnectionTesterStatus.Error; }
        public static void RemoveRPCs(NetworkPlayer player) { }
        public static void DestroyPlayerObjects(NetworkPlayer player) { }
    }

    public static class MasterServer
    {
        public static string ipAddress { get; set; } = "127.0.0.1";
        public static void ClearHostList() { }
        public static void RequestHostList(string gameTypeName) { }
        public static HostData[] PollHostList() { return new HostData[0]; }
        public static void RegisterHost(string gameTypeName, string gameName, string comment) { }
    }
}
