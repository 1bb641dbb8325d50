using HarmonyLib;

namespace LCGoldScrapMod
{
    // These patch classes are found by harmony.PatchAll() in Awake. Each postfix calls the Plugin
    // methods that belong to that game event; __instance is the patched game object.
    [HarmonyPatch(typeof(StartOfRound))]
    class StartOfRoundPatches
    {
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
}
