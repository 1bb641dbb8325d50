/*
 * Loads an asset bundle embedded in the plugin's own assembly and registers the scrap items it
 * contains with LethalLib when BepInEx wakes the plugin. LoadAssetBundleFromResources finds the
 * manifest resource whose name ends with the bundle name and opens it as an AssetBundle. Awake
 * then loads each Item asset by path, passes its spawn prefab to FixMixerGroups and
 * RegisterNetworkPrefab, and registers it as scrap on every level type with a rarity weight. Each
 * character comes in four tiers weighted 20, 15, 10 and 5, and two standalone items follow at 25
 * and 15.
 */
using BepInEx;
using BepInEx.Logging;
using GameNetcodeStuff;
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using GojoScrap.Properties;
using LethalLib.Modules;

namespace GojoScrap
{
    /// <summary>
    /// BepInEx identifies the plugin by modGUID, so changing it makes the plugin look like a
    /// different one to BepInEx.
    /// </summary>
    [BepInPlugin(modGUID, modName, modVersion)]
    public class Plugin : BaseUnityPlugin
    {
        private const string modGUID = "cybera.GojoScrap";
        private const string modName = "Gojo Scrap";
        private const string modVersion = "3.1.0";

        /// <summary>
        /// Assigned at the start of Awake, so it stays null until BepInEx has woken this component.
        /// </summary>
        public static Plugin instance;

        /// <summary>
        /// Returns null instead of throwing when the resource cannot be resolved. Only a null
        /// assembly throws.
        /// </summary>
        public static AssetBundle LoadAssetBundleFromResources(string bundleName, Assembly resourceAssembly)
        {
            if (resourceAssembly == null)
            {
                throw new ArgumentNullException("Parameter resourceAssembly can not be null.");
            }
            string name = null;
            try
            {
                // Single throws when no name ends with bundleName and also when several do. The
                // empty catch swallows both cases, so name stays null. For example, two resources
                // ending in "gojofigureassetbundle" count as not found.
                name = resourceAssembly.GetManifestResourceNames().Single((str) => str.EndsWith(bundleName));
            }
            catch (Exception)
            {
            }
            // Here null covers both "missing" and "ambiguous"; the log text only mentions the
            // first.
            if (name == null)
            {
                Debug.LogError("AssetBundle " + bundleName + " not found in assembly manifest");
                return null;
            }

            // The stream stays open: the bundle reads its assets from it while it is loaded.
            Stream stream = resourceAssembly.GetManifestResourceStream(name);
            return AssetBundle.LoadFromStream(stream);
        }

        private void Awake()
        {
            instance = this;

            // A null bundle is not checked here. The first LoadAsset call below would then throw
            // NullReferenceException, and no item would be registered.
            AssetBundle mainAssetBundle = LoadAssetBundleFromResources("gojofigureassetbundle", Assembly.GetExecutingAssembly());

            Logger.LogInfo("Loaded asset bundle");

            // Unity's LoadAsset returns null for a path that is not in the bundle. Reading
            // spawnPrefab on that null throws, so nothing after the failing item is registered.
            Item gojoScrap = mainAssetBundle.LoadAsset<Item>("Assets/Custom/GojoScrap/Textures/Items/GojoFigureItem.asset");

            // Every item goes through the same three calls on its spawnPrefab. Adding an item
            // means repeating all three with its own asset path and weight.
            Utilities.FixMixerGroups(gojoScrap.spawnPrefab);
            NetworkPrefabs.RegisterNetworkPrefab(gojoScrap.spawnPrefab);
            // The weight is relative, not a percentage. Within one character's four tiers
            // (20+15+10+5 = 50), the base figure takes 20/50 = 40% of that set's weight and gold
            // takes 5/50 = 10%. Its actual odds also depend on the other scrap on the level.
            Items.RegisterScrap(gojoScrap, 20, LethalLib.Modules.Levels.LevelTypes.All);

            Item gojoBronzeScrap = mainAssetBundle.LoadAsset<Item>("Assets/Custom/GojoScrap/Textures/Items/GojoFigureItemBronze.asset");

            Utilities.FixMixerGroups(gojoBronzeScrap.spawnPrefab);
            NetworkPrefabs.RegisterNetworkPrefab(gojoBronzeScrap.spawnPrefab);
            Items.RegisterScrap(gojoBronzeScrap, 15, LethalLib.Modules.Levels.LevelTypes.All);

            Item gojoSilverScrap = mainAssetBundle.LoadAsset<Item>("Assets/Custom/GojoScrap/Textures/Items/GojoFigureItemSilver.asset");

            Utilities.FixMixerGroups(gojoSilverScrap.spawnPrefab);
            NetworkPrefabs.RegisterNetworkPrefab(gojoSilverScrap.spawnPrefab);
            Items.RegisterScrap(gojoSilverScrap, 10, LethalLib.Modules.Levels.LevelTypes.All);

            Item gojoGoldScrap = mainAssetBundle.LoadAsset<Item>("Assets/Custom/GojoScrap/Textures/Items/GojoFigureItemGold.asset");

            Utilities.FixMixerGroups(gojoGoldScrap.spawnPrefab);
            NetworkPrefabs.RegisterNetworkPrefab(gojoGoldScrap.spawnPrefab);
            Items.RegisterScrap(gojoGoldScrap, 5, LethalLib.Modules.Levels.LevelTypes.All);

            // These progress logs show how far Awake got. If "Loaded Gojo" appears but "Loaded
            // Yuji" does not, one of the Itadori assets failed to load.
            Logger.LogInfo("Loaded Gojo");

            Item itadoriScrap = mainAssetBundle.LoadAsset<Item>("Assets/Custom/GojoScrap/Textures/Items/ItadoriItem.asset");

            Utilities.FixMixerGroups(itadoriScrap.spawnPrefab);
            NetworkPrefabs.RegisterNetworkPrefab(itadoriScrap.spawnPrefab);
            // Same 20/15/10/5 tier pattern as the Gojo set, so each character set carries equal
            // total weight.
            Items.RegisterScrap(itadoriScrap, 20, LethalLib.Modules.Levels.LevelTypes.All);

            Item itadoriBronzeScrap = mainAssetBundle.LoadAsset<Item>("Assets/Custom/GojoScrap/Textures/Items/ItadoriItemBronze.asset");

            Utilities.FixMixerGroups(itadoriBronzeScrap.spawnPrefab);
            NetworkPrefabs.RegisterNetworkPrefab(itadoriBronzeScrap.spawnPrefab);
            Items.RegisterScrap(itadoriBronzeScrap, 15, LethalLib.Modules.Levels.LevelTypes.All);

            Item itadoriSilverScrap = mainAssetBundle.LoadAsset<Item>("Assets/Custom/GojoScrap/Textures/Items/ItadoriItemSilver.asset");

            Utilities.FixMixerGroups(itadoriSilverScrap.spawnPrefab);
            NetworkPrefabs.RegisterNetworkPrefab(itadoriSilverScrap.spawnPrefab);
            Items.RegisterScrap(itadoriSilverScrap, 10, LethalLib.Modules.Levels.LevelTypes.All);

            Item itadoriGoldScrap = mainAssetBundle.LoadAsset<Item>("Assets/Custom/GojoScrap/Textures/Items/ItadoriItemGold.asset");

            Utilities.FixMixerGroups(itadoriGoldScrap.spawnPrefab);
            NetworkPrefabs.RegisterNetworkPrefab(itadoriGoldScrap.spawnPrefab);
            Items.RegisterScrap(itadoriGoldScrap, 5, LethalLib.Modules.Levels.LevelTypes.All);

            Logger.LogInfo("Loaded Yuji");

            Item megumiScrap = mainAssetBundle.LoadAsset<Item>("Assets/Custom/GojoScrap/Textures/Items/MegumiItem.asset");

            Utilities.FixMixerGroups(megumiScrap.spawnPrefab);
            NetworkPrefabs.RegisterNetworkPrefab(megumiScrap.spawnPrefab);
            // Megumi set repeats the tier weights. Only the asset path prefix differs.
            Items.RegisterScrap(megumiScrap, 20, LethalLib.Modules.Levels.LevelTypes.All);

            Item megumiBronzeScrap = mainAssetBundle.LoadAsset<Item>("Assets/Custom/GojoScrap/Textures/Items/MegumiItemBronze.asset");

            Utilities.FixMixerGroups(megumiBronzeScrap.spawnPrefab);
            NetworkPrefabs.RegisterNetworkPrefab(megumiBronzeScrap.spawnPrefab);
            Items.RegisterScrap(megumiBronzeScrap, 15, LethalLib.Modules.Levels.LevelTypes.All);

            Item megumiSilverScrap = mainAssetBundle.LoadAsset<Item>("Assets/Custom/GojoScrap/Textures/Items/MegumiItemSilver.asset");

            Utilities.FixMixerGroups(megumiSilverScrap.spawnPrefab);
            NetworkPrefabs.RegisterNetworkPrefab(megumiSilverScrap.spawnPrefab);
            Items.RegisterScrap(megumiSilverScrap, 10, LethalLib.Modules.Levels.LevelTypes.All);

            Item megumiGoldScrap = mainAssetBundle.LoadAsset<Item>("Assets/Custom/GojoScrap/Textures/Items/MegumiItemGold.asset");

            Utilities.FixMixerGroups(megumiGoldScrap.spawnPrefab);
            NetworkPrefabs.RegisterNetworkPrefab(megumiGoldScrap.spawnPrefab);
            Items.RegisterScrap(megumiGoldScrap, 5, LethalLib.Modules.Levels.LevelTypes.All);

            Logger.LogInfo("Loaded Megumi");

            Item nobaraScrap = mainAssetBundle.LoadAsset<Item>("Assets/Custom/GojoScrap/Textures/Items/NobaraItem.asset");

            Utilities.FixMixerGroups(nobaraScrap.spawnPrefab);
            NetworkPrefabs.RegisterNetworkPrefab(nobaraScrap.spawnPrefab);
            // Nobara set repeats the tier weights as well.
            Items.RegisterScrap(nobaraScrap, 20, LethalLib.Modules.Levels.LevelTypes.All);

            Item nobaraBronzeScrap = mainAssetBundle.LoadAsset<Item>("Assets/Custom/GojoScrap/Textures/Items/NobaraItemBronze.asset");

            Utilities.FixMixerGroups(nobaraBronzeScrap.spawnPrefab);
            NetworkPrefabs.RegisterNetworkPrefab(nobaraBronzeScrap.spawnPrefab);
            Items.RegisterScrap(nobaraBronzeScrap, 15, LethalLib.Modules.Levels.LevelTypes.All);

            Item nobaraSilverScrap = mainAssetBundle.LoadAsset<Item>("Assets/Custom/GojoScrap/Textures/Items/NobaraItemSilver.asset");

            Utilities.FixMixerGroups(nobaraSilverScrap.spawnPrefab);
            NetworkPrefabs.RegisterNetworkPrefab(nobaraSilverScrap.spawnPrefab);
            Items.RegisterScrap(nobaraSilverScrap, 10, LethalLib.Modules.Levels.LevelTypes.All);

            Item nobaraGoldScrap = mainAssetBundle.LoadAsset<Item>("Assets/Custom/GojoScrap/Textures/Items/NobaraItemGold.asset");

            Utilities.FixMixerGroups(nobaraGoldScrap.spawnPrefab);
            NetworkPrefabs.RegisterNetworkPrefab(nobaraGoldScrap.spawnPrefab);
            Items.RegisterScrap(nobaraGoldScrap, 5, LethalLib.Modules.Levels.LevelTypes.All);

            // Reaching this log means all sixteen figure items were registered.
            Logger.LogInfo("Loaded Nobara");

            Item glassesScrap = mainAssetBundle.LoadAsset<Item>("Assets/Custom/GojoScrap/Textures/Items/Glasses.asset");

            Utilities.FixMixerGroups(glassesScrap.spawnPrefab);
            NetworkPrefabs.RegisterNetworkPrefab(glassesScrap.spawnPrefab);
            // 25 is the largest weight in this method, so this item is weighted above any single
            // figure tier.
            Items.RegisterScrap(glassesScrap, 25, LethalLib.Modules.Levels.LevelTypes.All);

            Item nahidwinScrap = mainAssetBundle.LoadAsset<Item>("Assets/Custom/GojoScrap/Textures/Items/NahIdWin.asset");

            Utilities.FixMixerGroups(nahidwinScrap.spawnPrefab);
            NetworkPrefabs.RegisterNetworkPrefab(nahidwinScrap.spawnPrefab);
            // Weighted like the bronze tiers, at 15.
            Items.RegisterScrap(nahidwinScrap, 15, LethalLib.Modules.Levels.LevelTypes.All);

            Logger.LogInfo("Loaded misc items");

            // Logged only if every LoadAsset and registration above completed without throwing.
            Logger.LogInfo("Domain Expansion. Infinite Load.");
        }
    }
}
