using Unity.Netcode;
using UnityEngine;

namespace LCGoldScrapMod
{
    /// <summary>
    /// Sends the Gold Nugget's value from the host to every player. instance is set once the
    /// handler has spawned on the network.
    /// </summary>
    public class GoldScrapNetworkHandler : NetworkBehaviour
    {
        public static GoldScrapNetworkHandler instance;
        // Registered as a network prefab at GameNetworkManager.Start; the host spawns a copy.
        internal static GameObject networkPrefab;

        public override void OnNetworkSpawn()
        {
            instance = this;
            base.OnNetworkSpawn();
        }

        /// <summary>
        /// Finds the nugget from its reference and sets its scrap value. A nugget that is no
        /// longer spawned is left alone.
        /// </summary>
        [ClientRpc]
        public void SetGoldNuggetValueClientRpc(NetworkObjectReference itemNOR, int itemValue)
        {
            if (itemNOR.TryGet(out NetworkObject item))
            {
                item.GetComponent<GrabbableObject>().SetScrapValue(itemValue);
            }
        }
    }
}
