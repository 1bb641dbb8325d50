// Stand-in for Unity Netcode (Unity.Netcode), part of the engine stand-in: host and client are one
// process, so nothing is sent over a network and a [ClientRpc] method called on the host simply
// runs its body.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Unity.Netcode
{
    public class NetworkManager : MonoBehaviour
    {
        public static NetworkManager Singleton { get; private set; }

        public bool IsHost { get; private set; }
        public bool IsServer { get; private set; }
        public bool IsClient { get; private set; }

        /// <summary>The prefabs registered for spawning over the network.</summary>
        public List<GameObject> NetworkPrefabs { get; } = new List<GameObject>();

        void Awake() => Singleton = this;

        public bool StartHost()
        {
            IsHost = IsServer = IsClient = true;
            return true;
        }

        public bool StartClient()
        {
            IsClient = true;
            return true;
        }
    }

    public class NetworkBehaviour : MonoBehaviour
    {
        public bool IsHost => NetworkManager.Singleton.IsHost;
        public bool IsServer => NetworkManager.Singleton.IsServer;
        public bool IsOwnedByServer => NetworkObject.IsOwnedByServer;
        public NetworkObject NetworkObject => GetComponent<NetworkObject>();

        public virtual void OnNetworkSpawn()
        {
        }
    }

    public sealed class NetworkObject : MonoBehaviour
    {
        public bool IsSpawned { get; private set; }

        /// <summary>Every object here is spawned by the server and stays its own.</summary>
        public bool IsOwnedByServer => true;

        public void Spawn()
        {
            IsSpawned = true;
            foreach (NetworkBehaviour behaviour in gameObject.GetComponentsInChildren<NetworkBehaviour>())
                behaviour.OnNetworkSpawn();
        }

        /// <summary>Server only, as in Netcode: a client's call throws.</summary>
        public void Despawn(bool destroy = true)
        {
            if (!NetworkManager.Singleton.IsServer)
                throw new InvalidOperationException("Only the server can despawn objects");
            IsSpawned = false;
            if (destroy)
                Destroy(gameObject);
        }
    }

    public struct NetworkObjectReference
    {
        readonly NetworkObject networkObject;

        public NetworkObjectReference(NetworkObject networkObject)
        {
            this.networkObject = networkObject;
        }

        public static implicit operator NetworkObjectReference(NetworkObject networkObject) => new NetworkObjectReference(networkObject);

        /// <summary>False when the object is no longer spawned.</summary>
        public bool TryGet(out NetworkObject networkObject, NetworkManager networkManager = null)
        {
            networkObject = this.networkObject;
            return networkObject != null && networkObject.IsSpawned;
        }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class ClientRpcAttribute : Attribute
    {
    }
}
