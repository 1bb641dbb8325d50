using System.Linq;
using HarmonyLib;
using LethalLib.Modules;
using Unity.Netcode;
using UnityEngine;

namespace LCGoldScrapMod
{
    // These patch classes are found by harmony.PatchAll() in Awake. Each postfix calls the Plugin
    // methods that belong to that game event; __instance is the patched game object.
    [HarmonyPatch(typeof(GameNetworkManager))]
    class GameNetworkManagerPatches
    {
        /// <summary>
        /// The handler's prefab is registered with Netcode here, before the host starts.
        /// </summary>
        [HarmonyPatch("Start")]
        [HarmonyPostfix]
        static void RegisterNetworkHandler()
        {
            GoldScrapNetworkHandler.networkPrefab = new GameObject("GoldScrapNetworkHandler");
            GoldScrapNetworkHandler.networkPrefab.AddComponent<NetworkObject>();
            GoldScrapNetworkHandler.networkPrefab.AddComponent<GoldScrapNetworkHandler>();
            NetworkPrefabs.RegisterNetworkPrefab(GoldScrapNetworkHandler.networkPrefab);
        }
    }

    [HarmonyPatch(typeof(StartOfRound))]
    class StartOfRoundPatches
    {
        /// <summary>
        /// GetConfirmAndDenyTerminal fills the confirm and deny words and the place-object sound
        /// that AddGoldUnlockablesToShop uses, so it runs first.
        /// </summary>
        [HarmonyPatch("Awake")]
        [HarmonyPostfix]
        static void AddGoldShop(StartOfRound __instance)
        {
            Plugin.GetConfirmAndDenyTerminal(__instance);
            Plugin.AddGoldUnlockablesToShop(__instance);
        }

        /// <summary>
        /// Only the host spawns the handler; OnNetworkSpawn then sets its instance.
        /// </summary>
        [HarmonyPatch("Awake")]
        [HarmonyPostfix]
        static void SpawnNetworkHandler()
        {
            if (NetworkManager.Singleton.IsHost)
            {
                Object.Instantiate(GoldScrapNetworkHandler.networkPrefab).GetComponent<NetworkObject>().Spawn();
            }
        }

        /// <summary>
        /// The scene scan last, so that the boots and player models found just before are applied
        /// with it, also to the gold items already in the ship.
        /// </summary>
        [HarmonyPatch("Start")]
        [HarmonyPostfix]
        static void GetSceneAssets()
        {
            Plugin.GetCurrentPlayer();
            Plugin.GetGameObjectsOnStart();
            Plugin.SetNewAssets();
        }

        [HarmonyPatch("EndOfGame")]
        [HarmonyPostfix]
        static void SaveAssets()
        {
            if (Plugin.ShouldSaveThisRound && Plugin.Config.configSaveAssets.Value && !Plugin.Config.configSillyScrap.Value)
            {
                // Awake creates SaveData only when a save file already exists.
                if (Plugin.SaveData == null)
                {
                    Plugin.SaveData = new Plugin.GoldScrapSaveData();
                }
                Plugin.SaveData.Save();
            }
        }
    }

    [HarmonyPatch(typeof(RoundManager))]
    class RoundManagerPatches
    {
        /// <summary>
        /// The round's scrap is in the scene once its values are synced.
        /// </summary>
        [HarmonyPatch("SyncScrapValuesClientRpc")]
        [HarmonyPostfix]
        static void GetScrapAssets()
        {
            Plugin.SetNewAssets();
        }
    }

    [HarmonyPatch(typeof(GrabbableObject))]
    class GrabbableObjectPatches
    {
        [HarmonyPatch("Start")]
        [HarmonyPostfix]
        static void CheckSpawnedItem(GrabbableObject __instance)
        {
            Plugin.DespawnUnbuiltMeshes(__instance);
            Plugin.SetScrapItemIconOnceFound(__instance);
        }

        /// <summary>
        /// The value is sent through a ClientRpc, which only the server may send.
        /// </summary>
        [HarmonyPatch("Start")]
        [HarmonyPostfix]
        static void RollGoldNugget(GrabbableObject __instance)
        {
            if (__instance.IsServer && __instance.gameObject.name == "GoldNuggetPrefab(Clone)")
            {
                Plugin.instance.RollForGoldNuggetMultiplier(__instance);
            }
        }
    }

    [HarmonyPatch(typeof(EnemyAI))]
    class EnemyAIPatches
    {
        [HarmonyPatch("Start")]
        [HarmonyPostfix]
        static void GetEnemyModel(EnemyAI __instance)
        {
            Plugin.GetEnemyAssets(__instance);
        }
    }

    [HarmonyPatch(typeof(Terminal))]
    class TerminalPatches
    {
        /// <summary>
        /// Terminal.Start runs after every Awake, so the confirm and deny words are known by now.
        /// SetBuyAndInfoTerminal has to run before AddGoldScrapKeywordsToTerminal.
        /// </summary>
        [HarmonyPatch("Start")]
        [HarmonyPostfix]
        static void AddGoldStore(Terminal __instance)
        {
            Plugin.SetBuyAndInfoTerminal(__instance);
            Plugin.AddGoldScrapKeywordsToTerminal(__instance);
            Plugin.AddGoldItemsToShop(__instance, Object.FindObjectOfType<StartOfRound>());
        }

        /// <summary>
        /// With Fix Scan Command on, the scan result is filled in here, before the game's own scan
        /// looks for [scanForItems]: the scrap outside the ship and its total value.
        /// </summary>
        [HarmonyPatch("TextPostProcess")]
        [HarmonyPrefix]
        static void FixScan(ref string modifiedDisplayText)
        {
            if (Plugin.Config.configFixScan.Value && modifiedDisplayText.Contains("[scanForItems]"))
            {
                GrabbableObject[] scrap = Object.FindObjectsOfType<GrabbableObject>().Where(item => item.itemProperties.isScrap && !item.isInShipRoom).ToArray();
                modifiedDisplayText = modifiedDisplayText.Replace("[scanForItems]", $"There are {scrap.Length} scrap objects outside the ship, with a total value of ${scrap.Sum(item => item.scrapValue)}.");
            }
        }
    }
}
