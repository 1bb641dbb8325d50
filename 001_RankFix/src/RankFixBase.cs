/*
 * Runs as a BepInEx plugin whose Awake applies a Harmony postfix to HUDManager.SetSavedValues. On
 * the host, that postfix copies the HUD's localPlayerLevel into the local player controller's
 * playerLevelNumber.
 */
global using System;
global using System.Collections.Generic;
global using System.Reflection;
global using System.Reflection.Emit;
global using System.Linq;
global using System.Text;
global using BepInEx;
global using BepInEx.Logging;
global using UnityEngine;
global using HarmonyLib;

namespace RankFix
{
    [BepInPlugin(MODGUID, MODNAME, MODVERSION)]
    public class RankFixBase : BaseUnityPlugin
    {
        public const string MODGUID = "LCMOD.RankFix";
        public const string MODNAME = "RankFix";
        public const string MODVERSION = "1.0.1";

        public static RankFixBase Instance;
        public static ManualLogSource logger;

        readonly Harmony harmony = new Harmony(MODGUID);

        void Awake()
        {
            // Keeps the first plugin instance, but a later Awake still replaces logger.
            if (Instance == null)
            {
                Instance = this;
            }
            logger = Logger;
            Logger.LogInfo($"Mod {MODGUID} is loaded!");

            // Patches only the nested class, so the postfix is active once Awake has run.
            harmony.PatchAll(typeof(HUDManagerPatches));
        }

        [HarmonyPatch(typeof(HUDManager))]
        class HUDManagerPatches
        {
            [HarmonyPatch("SetSavedValues")]
            [HarmonyPostfix]
            static void HUDSetSavedValues(HUDManager __instance)
            {
                if (Unity.Netcode.NetworkManager.Singleton.IsHost)
                {
                    // As a postfix, this reads localPlayerLevel as SetSavedValues left it;
                    // non-host peers skip the copy.
                    GameNetworkManager.Instance.localPlayerController.playerLevelNumber = __instance.localPlayerLevel;
                }
            }
        }
    }
}
