// A stand-in for the Unity engine, written for this project: the legacy network API as one local peer.
// No one else ever connects: the server is this process, RPCs for everyone reach only its own objects.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Method)]
	public class RPC : Attribute { }

	public enum RPCMode { Server, Others, OthersBuffered, All, AllBuffered }
	public enum NetworkConnectionError { NoError }
	public enum NetworkDisconnection { LostConnection, Disconnected }

	public struct NetworkPlayer
	{
		internal int index;
		public static bool operator ==(NetworkPlayer a, NetworkPlayer b) { return a.index == b.index; }
		public static bool operator !=(NetworkPlayer a, NetworkPlayer b) { return a.index != b.index; }
		public override bool Equals(object o) { return o is NetworkPlayer && ((NetworkPlayer)o).index == index; }
		public override int GetHashCode() { return index; }
		public override string ToString() { return index.ToString(); }
	}
	public struct NetworkViewID
	{
		internal int id;
		public override string ToString() { return "NetworkViewID " + id; }
	}

	public class NetworkView : Behaviour
	{
		static int lastID;
		public NetworkViewID viewID = new NetworkViewID { id = ++lastID };
		/// <summary>Every object is this peer's own: it is the only one.</summary>
		public bool isMine = true;

		public void RPC(string name, RPCMode mode, params object[] args)
		{
			if (mode == RPCMode.Others || mode == RPCMode.OthersBuffered) return;
			if (mode == RPCMode.Server && !Network.isServer) return;
			Deliver(name, args);
		}
		public void RPC(string name, NetworkPlayer target, params object[] args)
		{
			if (target == Network.player) Deliver(name, args);
		}
		// The first script that holds the RPC takes it, as only one is called; an RPC that no script takes is logged, as SendMessage's is.
		void Deliver(string name, object[] args)
		{
			if (!Engine.CallFirst(gameObject, name, args ?? new object[] { null }))
				Debug.LogError("RPC " + name + " has no receiver! (" + gameObject.name + ")");
		}
		internal override void Copied() { viewID = new NetworkViewID { id = ++lastID }; }
	}

	public static class Network
	{
		public static bool isServer { get; private set; }
		public static bool isClient { get { return false; } }
		public static NetworkPlayer player { get { return new NetworkPlayer(); } }
		public static NetworkPlayer[] connections { get { return new NetworkPlayer[0]; } }
		public static int minimumAllocatableViewIDs;
		internal static void Reset() { isServer = false; }

		public static bool HavePublicAddress() { return false; }
		public static NetworkConnectionError InitializeServer(int connections, int listenPort, bool useNat)
		{
			isServer = true;
			Engine.Broadcast("OnServerInitialized");
			return NetworkConnectionError.NoError;
		}
		public static void Disconnect()
		{
			if (!isServer) return;
			isServer = false;
			Engine.Broadcast("OnDisconnectedFromServer", NetworkDisconnection.Disconnected);
		}
		public static Object Instantiate(Object prefab, Vector3 position, Quaternion rotation, int group)
		{
			Object clone = Object.Instantiate(prefab, position, rotation);
			GameObject go = clone as GameObject ?? ((Component)clone).gameObject;
			go.GetComponent<NetworkView>().isMine = true;
			return clone;
		}
		public static void Destroy(GameObject gameObject) { Object.Destroy(gameObject); }
		// Buffered calls are kept for players who join later; none joins here, so there is nothing to forget.
		public static void RemoveRPCs(NetworkViewID viewID) { }
		public static void RemoveRPCs(NetworkPlayer player) { }
		public static void DestroyPlayerObjects(NetworkPlayer player) { }
	}
}
