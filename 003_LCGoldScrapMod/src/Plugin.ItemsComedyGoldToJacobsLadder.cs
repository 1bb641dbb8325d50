/*
 * Registers a set of gold scrap items with LethalLib, then changes their look and sound to match
 * the player's settings. Each item has a pair of static methods. The first loads the item's Item
 * asset from CustomGoldScrapAssets, registers its spawn prefab for networking, and adds it to the
 * scrap pools of two groups of moons, the second group at one more point of rarity. The
 * Set...Runtime partner loads the same Item, plus its prefab, by path. It then picks either the
 * shared mesh, sounds and icon held in Plugin's static fields or the silly replacements, based on
 * configSillyScrap and on whether those shared fields are still null. Every method reads and
 * writes the same static Plugin state, so a runtime setter sees whatever shared assets have been
 * assigned by the time it runs.
 */
using BepInEx;
using LethalLib.Modules;
using UnityEngine;
using HarmonyLib;
using BepInEx.Logging;
using Unity.Netcode;
using System.Runtime.InteropServices.ComTypes;

namespace LCGoldScrapMod
{
    public partial class Plugin : BaseUnityPlugin
    {
        /// <summary>
        /// Registers ComedyGold. The path is built from assetName, so "ComedyGold" gives
        /// Assets/GoldScrapAssets/ComedyGold/ComedyGoldLCGoldScrapMod.asset. The folder and the
        /// file prefix must both match this string, and SetComedyGoldRuntime must use the same
        /// string so that both methods work on the same asset.
        /// </summary>
        public static void ComedyGold()
        {
            string assetName = "ComedyGold";
            // This is the base spawn weight. The second RegisterScrap call passes rarity + 1, so
            // this item gets weight 2 on Assurance, Vow and Dine and weight 3 on Titan.
            int rarity = 2;
            var item = CustomGoldScrapAssets.LoadAsset<Item>("Assets/GoldScrapAssets/" + assetName + "/" + assetName + "LCGoldScrapMod.asset");

            // The spawn prefab is registered for networking before the item joins any scrap pool,
            // so the object can be spawned across the network. If LoadAsset returned null, this
            // line fails on item.spawnPrefab.
            NetworkPrefabs.RegisterNetworkPrefab(item.spawnPrefab);
            // LevelTypes values are joined with bitwise OR, so one call covers several moons at
            // one weight. Moons that need a different weight go into the second call's mask.
            Items.RegisterScrap(item, rarity, LethalLib.Modules.Levels.LevelTypes.AssuranceLevel | LethalLib.Modules.Levels.LevelTypes.VowLevel | LethalLib.Modules.Levels.LevelTypes.DineLevel); //Assurance, Vow, and Dine
            Items.RegisterScrap(item, rarity + 1, LethalLib.Modules.Levels.LevelTypes.TitanLevel); //Titan
        }

        /// <summary>
        /// Applies the configured mesh, sounds and icon to ComedyGold. The sounds go into the
        /// fartAudios array of the prefab's WhoopieCushionItem component, not into the Item's grab
        /// and drop sounds.
        /// </summary>
        public static void SetComedyGoldRuntime()
        {
            string assetName = "ComedyGold";
            var item = CustomGoldScrapAssets.LoadAsset<Item>("Assets/GoldScrapAssets/" + assetName + "/" + assetName + "LCGoldScrapMod.asset");
            // The prefab path sits beside the Item path, here
            // Assets/GoldScrapAssets/ComedyGold/ComedyGoldPrefab.prefab. The root of this prefab
            // must carry a MeshFilter and a WhoopieCushionItem, and it or a child must carry a
            // WhoopieCushionTrigger. If any of these is missing, GetComponent returns null and the
            // lines that use it throw.
            var prefab = CustomGoldScrapAssets.LoadAsset<GameObject>("Assets/GoldScrapAssets/" + assetName + "/" + assetName + "Prefab.prefab");

            MeshFilter meshFilter = prefab.GetComponent<MeshFilter>();
            WhoopieCushionItem whoopieCushionItemScript = prefab.GetComponent<WhoopieCushionItem>();
            WhoopieCushionTrigger whoopieCushionTrigger = prefab.GetComponentInChildren<WhoopieCushionTrigger>();
            // Links the trigger to the root WhoopieCushionItem, so the trigger and the clips
            // assigned below act on the same component.
            whoopieCushionTrigger.itemScript = whoopieCushionItemScript;

            //Mesh
            if (ComedyGoldMesh == null || Config.configSillyScrap.Value == true)
            {
                // The silly mesh is used when silly scrap is on or when the shared ComedyGoldMesh
                // has not been set yet. Because of this test, a null shared mesh never reaches the
                // MeshFilter.
                meshFilter.mesh = LoadSillyMesh(assetName);
            }
            else
            {
                meshFilter.mesh = ComedyGoldMesh;
            }

            //Sound
            if (Config.configSillyScrap.Value == true)
            {
                // Slots 0 to 3 are written by index, so fartAudios must already hold at least four
                // entries. A shorter array throws IndexOutOfRangeException, here and in every
                // branch below.
                whoopieCushionItemScript.fartAudios[0] = LoadSillySFX("Fart1");
                whoopieCushionItemScript.fartAudios[1] = LoadSillySFX("Fart2");
                whoopieCushionItemScript.fartAudios[2] = LoadSillySFX("Fart3");
                whoopieCushionItemScript.fartAudios[3] = LoadSillySFX("Fart4");
            }
            else if (Config.configSillyScrap.Value == false && Config.configReplaceSFX.Value == true)
            {
                // With silly scrap off and configReplaceSFX on, the bundled replacement clips are
                // used even when all four shared whoopie cushion clips exist.
                whoopieCushionItemScript.fartAudios[0] = LoadReplaceSFX("FartSFX1");
                whoopieCushionItemScript.fartAudios[1] = LoadReplaceSFX("FartSFX2");
                whoopieCushionItemScript.fartAudios[2] = LoadReplaceSFX("FartSFX3");
                whoopieCushionItemScript.fartAudios[3] = LoadReplaceSFX("FartSFX4");
            }
            else if (Config.configSillyScrap.Value == false && Config.configReplaceSFX.Value == false
                && (SharedSFXWhoopieCushionNoise0 == null || SharedSFXWhoopieCushionNoise1 == null || SharedSFXWhoopieCushionNoise2 == null || SharedSFXWhoopieCushionNoise3 == null))
            {
                // This branch loads the same replacement clips as a fallback. Both settings are
                // off, but at least one shared clip is still null, so the whole set is replaced
                // rather than mixing shared and bundled clips. For example, if Noise0 to Noise2
                // are set and Noise3 is null, the code lands here.
                whoopieCushionItemScript.fartAudios[0] = LoadReplaceSFX("FartSFX1");
                whoopieCushionItemScript.fartAudios[1] = LoadReplaceSFX("FartSFX2");
                whoopieCushionItemScript.fartAudios[2] = LoadReplaceSFX("FartSFX3");
                whoopieCushionItemScript.fartAudios[3] = LoadReplaceSFX("FartSFX4");
            }
            else if (Config.configSillyScrap.Value == false && Config.configReplaceSFX.Value == false
                && SharedSFXWhoopieCushionNoise0 != null && SharedSFXWhoopieCushionNoise1 != null && SharedSFXWhoopieCushionNoise2 != null && SharedSFXWhoopieCushionNoise3 != null)
            {
                // This branch runs only when both settings are off and all four shared clips are
                // non-null. Taken together, the four branches cover every combination, so all four
                // slots are always rewritten.
                whoopieCushionItemScript.fartAudios[0] = SharedSFXWhoopieCushionNoise0;
                whoopieCushionItemScript.fartAudios[1] = SharedSFXWhoopieCushionNoise1;
                whoopieCushionItemScript.fartAudios[2] = SharedSFXWhoopieCushionNoise2;
                whoopieCushionItemScript.fartAudios[3] = SharedSFXWhoopieCushionNoise3;
            }

            //Icon.png
            if (Config.configSillyScrap.Value == true || SharedItemIconScrap == null)
            {
                // The silly icon is used when silly scrap is on or SharedItemIconScrap is still
                // null. Otherwise the shared scrap icon is used, as in every setter in this file.
                item.itemIcon = SillyItemIcon;
            }
            else
            {
                item.itemIcon = SharedItemIconScrap;
            }
        }
        public static void CookieGoldPan()
        {
            string assetName = "CookieGoldPan";
            // Gives weight 3 on Experimentation, Assurance and Vow, and weight 4 (rarity + 1) on
            // Offense, March and Titan.
            int rarity = 3;
            var item = CustomGoldScrapAssets.LoadAsset<Item>("Assets/GoldScrapAssets/" + assetName + "/" + assetName + "LCGoldScrapMod.asset");

            // The prefab is registered before the two RegisterScrap calls, following the same
            // order as every registration method here.
            NetworkPrefabs.RegisterNetworkPrefab(item.spawnPrefab);
            Items.RegisterScrap(item, rarity, LethalLib.Modules.Levels.LevelTypes.ExperimentationLevel | LethalLib.Modules.Levels.LevelTypes.AssuranceLevel | LethalLib.Modules.Levels.LevelTypes.VowLevel); //Experimentation, Assurance, and Vow
            Items.RegisterScrap(item, rarity + 1, LethalLib.Modules.Levels.LevelTypes.OffenseLevel | LethalLib.Modules.Levels.LevelTypes.MarchLevel | LethalLib.Modules.Levels.LevelTypes.TitanLevel); //Offense, March, and Titan
        }

        /// <summary>
        /// Picks the mesh, held pose, sounds and icon for CookieGoldPan. Each mesh branch also
        /// writes the Item's rest and hold values, so each mesh carries its own pose. The two
        /// branches share rotations and verticalOffset and differ only in positionOffset.
        /// </summary>
        public static void SetCookieGoldPanRuntime()
        {
            string assetName = "CookieGoldPan";
            var item = CustomGoldScrapAssets.LoadAsset<Item>("Assets/GoldScrapAssets/" + assetName + "/" + assetName + "LCGoldScrapMod.asset");
            var prefab = CustomGoldScrapAssets.LoadAsset<GameObject>("Assets/GoldScrapAssets/" + assetName + "/" + assetName + "Prefab.prefab");

            MeshFilter meshFilter = prefab.GetComponent<MeshFilter>();
            
            //Mesh
            if (CookieGoldPanMesh == null || Config.configSillyScrap.Value == true)
            {
                // Taken when CookieGoldPanMesh is null or silly scrap is on. Its positionOffset
                // differs from the shared-mesh branch in x (-0.05 vs -0.02) and z (-0.35 vs
                // -0.26). If the silly mesh changes, only this block needs re-tuning.
                meshFilter.mesh = LoadSillyMesh(assetName);
                item.restingRotation.Set(-90.00f, 0.00f, 90.00f);
                item.rotationOffset.Set(5.10f, -252.90f, -155.01f);
                item.positionOffset.Set(-0.05f, 0.17f, -0.35f);
                item.verticalOffset = 0.03f;
            }
            else
            {
                meshFilter.mesh = CookieGoldPanMesh;
                item.restingRotation.Set(-90.00f, 0.00f, 90.00f);
                item.rotationOffset.Set(5.10f, -252.90f, -155.01f);
                item.positionOffset.Set(-0.02f, 0.17f, -0.26f);
                item.verticalOffset = 0.03f;
            }

            //Sound
            if (Config.configSillyScrap.Value == true)
            {
                // Silly clips are looked up by name through LoadSillySFX. With silly scrap off,
                // the shared shovel pick-up and thin-metal drop clips are assigned instead.
                item.grabSFX = LoadSillySFX("ShovelPickUp3");
                item.dropSFX = LoadSillySFX("DropMetalObjectMid3");
            }
            else
            {
                item.grabSFX = SharedSFXShovelPickUp;
                item.dropSFX = SharedSFXDropThinMetal;
            }

            //Icon.png
            if (Config.configSillyScrap.Value == true || SharedItemIconScrap == null)
            {
                // The same icon rule as the other items: the silly icon when silly scrap is on or
                // no shared scrap icon exists.
                item.itemIcon = SillyItemIcon;
            }
            else
            {
                item.itemIcon = SharedItemIconScrap;
            }
        }
        public static void GolderBar()
        {
            string assetName = "GolderBar";
            // Gives weight 1 on Experimentation and March, and weight 2 on Titan.
            int rarity = 1;
            var item = CustomGoldScrapAssets.LoadAsset<Item>("Assets/GoldScrapAssets/" + assetName + "/" + assetName + "LCGoldScrapMod.asset");

            NetworkPrefabs.RegisterNetworkPrefab(item.spawnPrefab);
            Items.RegisterScrap(item, rarity, LethalLib.Modules.Levels.LevelTypes.ExperimentationLevel | LethalLib.Modules.Levels.LevelTypes.MarchLevel); //Experimentation, and March
            Items.RegisterScrap(item, rarity + 1, LethalLib.Modules.Levels.LevelTypes.TitanLevel); //Titan
        }

        /// <summary>
        /// Sets GolderBar's mesh and pose. Both branches keep restingRotation at (-90, 0, 0) but
        /// use a different rotationOffset, positionOffset and verticalOffset. If the mesh in one
        /// branch is replaced, only that branch's three hold values need changing.
        /// </summary>
        public static void SetGolderBarRuntime()
        {
            string assetName = "GolderBar";
            var item = CustomGoldScrapAssets.LoadAsset<Item>("Assets/GoldScrapAssets/" + assetName + "/" + assetName + "LCGoldScrapMod.asset");
            var prefab = CustomGoldScrapAssets.LoadAsset<GameObject>("Assets/GoldScrapAssets/" + assetName + "/" + assetName + "Prefab.prefab");

            MeshFilter meshFilter = prefab.GetComponent<MeshFilter>();

            //Mesh
            if (GolderBarMesh == null || Config.configSillyScrap.Value == true)
            {
                // Used when GolderBarMesh is null or silly scrap is on. Its verticalOffset of 0.13
                // is almost twice the shared mesh's 0.07.
                meshFilter.mesh = LoadSillyMesh(assetName);
                item.restingRotation.Set(-90.00f, 0.00f, 0.00f);
                item.rotationOffset.Set(0.00f, 0.00f, 100.00f);
                item.positionOffset.Set(0.15f, 0.09f, 0.025f);
                item.verticalOffset = 0.13f;
            }
            else
            {
                meshFilter.mesh = GolderBarMesh;
                item.restingRotation.Set(-90.00f, 0.00f, 0.00f);
                item.rotationOffset.Set(-2.43f, 128.71f, -330.40f);
                item.positionOffset.Set(0.04f, 0.15f, -0.09f);
                item.verticalOffset = 0.07f;
            }

            //Sound
            if (Config.configSillyScrap.Value == true)
            {
                // In silly mode, GolderBar has its own grab and drop clips. Otherwise it uses the
                // shared shovel pick-up and the third shared metal drop clip.
                item.grabSFX = LoadSillySFX("GrabGolderBar");
                item.dropSFX = LoadSillySFX("DropGolderBar");
            }
            else
            {
                item.grabSFX = SharedSFXShovelPickUp;
                item.dropSFX = SharedSFXDropMetalObject3;
            }

            //Icon.png
            if (Config.configSillyScrap.Value == true || SharedItemIconScrap == null)
            {
                // Falls back to SillyItemIcon whenever the shared scrap icon is missing, even with
                // silly scrap off.
                item.itemIcon = SillyItemIcon;
            }
            else
            {
                item.itemIcon = SharedItemIconScrap;
            }
        }
        public static void CuddlyGold()
        {
            string assetName = "CuddlyGold";
            // Gives weight 2 on Experimentation, Assurance and Vow, and weight 3 on Titan.
            int rarity = 2;
            var item = CustomGoldScrapAssets.LoadAsset<Item>("Assets/GoldScrapAssets/" + assetName + "/" + assetName + "LCGoldScrapMod.asset");

            NetworkPrefabs.RegisterNetworkPrefab(item.spawnPrefab);
            Items.RegisterScrap(item, rarity, LethalLib.Modules.Levels.LevelTypes.ExperimentationLevel | LethalLib.Modules.Levels.LevelTypes.AssuranceLevel | LethalLib.Modules.Levels.LevelTypes.VowLevel); //Experimentation, Assurance, and Vow
            Items.RegisterScrap(item, rarity + 1, LethalLib.Modules.Levels.LevelTypes.TitanLevel); //Titan
        }

        /// <summary>
        /// Sets CuddlyGold's mesh, pose, sounds and icon. Unlike the other items, CuddlyGold also
        /// sets a pocket sound in silly mode.
        /// </summary>
        public static void SetCuddlyGoldRuntime()
        {
            string assetName = "CuddlyGold";
            var item = CustomGoldScrapAssets.LoadAsset<Item>("Assets/GoldScrapAssets/" + assetName + "/" + assetName + "LCGoldScrapMod.asset");
            var prefab = CustomGoldScrapAssets.LoadAsset<GameObject>("Assets/GoldScrapAssets/" + assetName + "/" + assetName + "Prefab.prefab");

            MeshFilter meshFilter = prefab.GetComponent<MeshFilter>();

            //Mesh
            if (CuddlyGoldMesh == null || Config.configSillyScrap.Value == true)
            {
                // Silly branch. Its rotationOffset z is 145 against the shared mesh's 130, and its
                // positionOffset is (-0.05, 0.02, -0.04) against (-0.10, 0.00, -0.02).
                // verticalOffset is 0.01 in both branches.
                meshFilter.mesh = LoadSillyMesh(assetName);
                item.restingRotation.Set(-90.00f, 0.00f, 0.00f);
                item.rotationOffset.Set(-35.00f, 100.00f, 145.00f);
                item.positionOffset.Set(-0.05f, 0.02f, -0.04f);
                item.verticalOffset = 0.01f;
            }
            else
            {
                meshFilter.mesh = CuddlyGoldMesh;
                item.restingRotation.Set(-90.00f, 0.00f, 0.00f);
                item.rotationOffset.Set(-35.00f, 100.00f, 130.00f);
                item.positionOffset.Set(-0.10f, 0.00f, -0.02f);
                item.verticalOffset = 0.01f;
            }

            //Sound
            if (Config.configSillyScrap.Value == true)
            {
                item.grabSFX = LoadSillySFX("CuddlyGoldGrab");
                item.dropSFX = LoadSillySFX("CuddlyGoldDrop");
                // Only silly mode gives this item a pocket sound.
                item.pocketSFX = LoadSillySFX("CuddlyGoldPocket");
            }
            else
            {
                item.grabSFX = SharedSFXShovelPickUp;
                item.dropSFX = SharedSFXDropMetalObject1;
                // pocketSFX is set to null rather than left unchanged. With silly scrap off, the
                // item therefore ends up with no pocket sound, whatever the asset held before this
                // call.
                item.pocketSFX = null;
            }

            //Icon.png
            if (Config.configSillyScrap.Value == true || SharedItemIconScrap == null)
            {
                // The shared scrap icon is used only when silly scrap is off and
                // SharedItemIconScrap has been assigned.
                item.itemIcon = SillyItemIcon;
            }
            else
            {
                item.itemIcon = SharedItemIconScrap;
            }
        }

        public static void GoldenGrunt()
        {
            string assetName = "GoldenGrunt";
            // Gives weight 1 on Experimentation, Assurance and Vow, and weight 2 on Offense,
            // March, Rend, Dine and Titan.
            int rarity = 1;
            var item = CustomGoldScrapAssets.LoadAsset<Item>("Assets/GoldScrapAssets/" + assetName + "/" + assetName + "LCGoldScrapMod.asset");

            NetworkPrefabs.RegisterNetworkPrefab(item.spawnPrefab);
            Items.RegisterScrap(item, rarity, LethalLib.Modules.Levels.LevelTypes.ExperimentationLevel | LethalLib.Modules.Levels.LevelTypes.AssuranceLevel | LethalLib.Modules.Levels.LevelTypes.VowLevel); //Experimentation, Assurance, and Vow
            Items.RegisterScrap(item, rarity + 1, LethalLib.Modules.Levels.LevelTypes.OffenseLevel | LethalLib.Modules.Levels.LevelTypes.MarchLevel | LethalLib.Modules.Levels.LevelTypes.RendLevel | LethalLib.Modules.Levels.LevelTypes.DineLevel | LethalLib.Modules.Levels.LevelTypes.TitanLevel); //Offense, March, Rend, Dine, and Titan
        }

        /// <summary>
        /// Sets GoldenGrunt's mesh, pose, sounds and icon. The two mesh branches share
        /// restingRotation (-90, 0, -90), rotationOffset (0, 90, 30) and verticalOffset 0.65, and
        /// differ only in positionOffset.
        /// </summary>
        public static void SetGoldenGruntRuntime()
        {
            string assetName = "GoldenGrunt";
            var item = CustomGoldScrapAssets.LoadAsset<Item>("Assets/GoldScrapAssets/" + assetName + "/" + assetName + "LCGoldScrapMod.asset");
            var prefab = CustomGoldScrapAssets.LoadAsset<GameObject>("Assets/GoldScrapAssets/" + assetName + "/" + assetName + "Prefab.prefab");

            MeshFilter meshFilter = prefab.GetComponent<MeshFilter>();

            //Mesh
            if (GoldenGruntMesh == null || Config.configSillyScrap.Value == true)
            {
                // Silly branch. Its positionOffset is (0.20, 0.05, -0.08) against the shared
                // mesh's (0.20, 0.00, -0.05).
                meshFilter.mesh = LoadSillyMesh(assetName);
                item.restingRotation.Set(-90.00f, 0.00f, -90.00f);
                item.rotationOffset.Set(0.00f, 90.00f, 30.00f);
                item.positionOffset.Set(0.20f, 0.05f, -0.08f);
                item.verticalOffset = 0.65f;
            }
            else
            {
                meshFilter.mesh = GoldenGruntMesh;
                item.restingRotation.Set(-90.00f, 0.00f, -90.00f);
                item.rotationOffset.Set(0.00f, 90.00f, 30.00f);
                item.positionOffset.Set(0.20f, 0.00f, -0.05f);
                item.verticalOffset = 0.65f;
            }

            //Sound
            if (Config.configSillyScrap.Value == true)
            {
                // Silly mode uses GoldenGrunt's own clips. Otherwise the drop sound is the first
                // shared metal drop clip.
                item.grabSFX = LoadSillySFX("GoldenGruntGrab");
                item.dropSFX = LoadSillySFX("GoldenGruntDrop");
            }
            else
            {
                item.grabSFX = SharedSFXShovelPickUp;
                item.dropSFX = SharedSFXDropMetalObject1;
            }

            //Icon.png
            if (Config.configSillyScrap.Value == true || SharedItemIconScrap == null)
            {
                item.itemIcon = SillyItemIcon;
            }
            else 
            { 
                item.itemIcon = SharedItemIconScrap;
            }
        }

        public static void Goldkeeper()
        {
            string assetName = "Goldkeeper";
            // Gives weight 4 on Vow, March and Rend, and weight 5 on Titan. This is the highest
            // base rarity in this file.
            int rarity = 4;
            var item = CustomGoldScrapAssets.LoadAsset<Item>("Assets/GoldScrapAssets/" + assetName + "/" + assetName + "LCGoldScrapMod.asset");

            NetworkPrefabs.RegisterNetworkPrefab(item.spawnPrefab);
            Items.RegisterScrap(item, rarity, LethalLib.Modules.Levels.LevelTypes.VowLevel | LethalLib.Modules.Levels.LevelTypes.MarchLevel | LethalLib.Modules.Levels.LevelTypes.RendLevel); //Vow, March, and Rend
            Items.RegisterScrap(item, rarity + 1, LethalLib.Modules.Levels.LevelTypes.TitanLevel); //Titan
        }

        /// <summary>
        /// Sets Goldkeeper's mesh, pose, sounds and icon. The two branches differ only in
        /// rotationOffset x (-10 vs -20) and positionOffset y (-0.10 vs -0.20).
        /// </summary>
        public static void SetGoldkeeperRuntime()
        {
            string assetName = "Goldkeeper";
            var item = CustomGoldScrapAssets.LoadAsset<Item>("Assets/GoldScrapAssets/" + assetName + "/" + assetName + "LCGoldScrapMod.asset");
            var prefab = CustomGoldScrapAssets.LoadAsset<GameObject>("Assets/GoldScrapAssets/" + assetName + "/" + assetName + "Prefab.prefab");

            MeshFilter meshFilter = prefab.GetComponent<MeshFilter>();

            //Mesh
            if (GoldkeeperMesh == null || Config.configSillyScrap.Value == true)
            {
                // Used when GoldkeeperMesh is null or silly scrap is on. It keeps verticalOffset
                // 0.01, the same as the shared-mesh branch.
                meshFilter.mesh = LoadSillyMesh(assetName);
                item.restingRotation.Set(-90.00f, 0.00f, -90.00f);
                item.rotationOffset.Set(-10.00f, 185.00f, 200.00f);
                item.positionOffset.Set(0.15f, -0.10f, 0.50f);
                item.verticalOffset = 0.01f;
            }
            else
            {
                meshFilter.mesh = GoldkeeperMesh;
                item.restingRotation.Set(-90.00f, 0.00f, -90.00f);
                item.rotationOffset.Set(-20.00f, 185.00f, 200.00f);
                item.positionOffset.Set(0.15f, -0.20f, 0.50f);
                item.verticalOffset = 0.01f;
            }

            //Sound
            if (Config.configSillyScrap.Value == true)
            {
                // Silly mode uses Goldkeeper's own clips. Otherwise the drop sound is the third
                // shared metal drop clip.
                item.grabSFX = LoadSillySFX("GoldkeeperGrab");
                item.dropSFX = LoadSillySFX("GoldkeeperDrop");
            }
            else
            {
                item.grabSFX = SharedSFXShovelPickUp;
                item.dropSFX = SharedSFXDropMetalObject3;
            }

            //Icon.png
            if (Config.configSillyScrap.Value == true || SharedItemIconScrap == null)
            {
                item.itemIcon = SillyItemIcon;
            }
            else
            {
                item.itemIcon = SharedItemIconScrap;
            }
        }

        public static void GoldSpring()
        {
            string assetName = "GoldSpring";
            // Gives weight 3 on Rend and Dine, and weight 4 on Offense and Titan.
            int rarity = 3;
            var item = CustomGoldScrapAssets.LoadAsset<Item>("Assets/GoldScrapAssets/" + assetName + "/" + assetName + "LCGoldScrapMod.asset");

            NetworkPrefabs.RegisterNetworkPrefab(item.spawnPrefab);
            Items.RegisterScrap(item, rarity, LethalLib.Modules.Levels.LevelTypes.RendLevel | LethalLib.Modules.Levels.LevelTypes.DineLevel); //Rend, and Dine
            Items.RegisterScrap(item, rarity + 1, LethalLib.Modules.Levels.LevelTypes.OffenseLevel | LethalLib.Modules.Levels.LevelTypes.TitanLevel); //Offense, and Titan
        }

        /// <summary>
        /// Sets GoldSpring's body and head meshes, sounds and icon. The Item's pose values are not
        /// changed here, so the pose stored in the asset applies to both mesh choices.
        /// </summary>
        public static void SetGoldSpringRuntime()
        {
            string assetName = "GoldSpring";
            var item = CustomGoldScrapAssets.LoadAsset<Item>("Assets/GoldScrapAssets/" + assetName + "/" + assetName + "LCGoldScrapMod.asset");
            var prefab = CustomGoldScrapAssets.LoadAsset<GameObject>("Assets/GoldScrapAssets/" + assetName + "/" + assetName + "Prefab.prefab");

            MeshFilter meshFilter = prefab.GetComponent<MeshFilter>();
            // The spring head is taken as the prefab's second child (index 1). GetChild throws if
            // the prefab has fewer than two children, and reordering the children would point this
            // at a different object.
            MeshFilter meshFilter2 = prefab.transform.GetChild(1).GetComponent<MeshFilter>(); //Spring Head

            //Mesh
            if (GoldSpringMesh == null || GoldSpringHeadMesh == null || Config.configSillyScrap.Value == true)
            {
                // The shared meshes are used only if both the body and head meshes are set. If
                // either is null, or silly scrap is on, only the root MeshFilter is given the
                // silly mesh, and meshFilter2 is not written in this branch.
                meshFilter.mesh = LoadSillyMesh(assetName);
            }
            else
            {
                meshFilter.mesh = GoldSpringMesh;
                // The head mesh goes onto the child's MeshFilter, which is read at index 1 above.
                meshFilter2.mesh = GoldSpringHeadMesh;
            }

            //Sound
            if (Config.configSillyScrap.Value == true)
            {
                // Silly mode uses GoldSpring's own clips. Otherwise the drop sound is the second
                // shared metal drop clip.
                item.grabSFX = LoadSillySFX("GoldSpringGrab");
                item.dropSFX = LoadSillySFX("GoldSpringDrop");
            }
            else
            {
                item.grabSFX = SharedSFXShovelPickUp;
                item.dropSFX = SharedSFXDropMetalObject2;
            }

            //Icon.png
            if (Config.configSillyScrap.Value == true || SharedItemIconScrap == null)
            {
                item.itemIcon = SillyItemIcon;
            }
            else
            {
                item.itemIcon = SharedItemIconScrap;
            }
        }

        public static void Marigold()
        {
            string assetName = "Marigold";
            // Gives weight 2 on March and Rend, and weight 3 on Vow and Titan.
            int rarity = 2;
            var item = CustomGoldScrapAssets.LoadAsset<Item>("Assets/GoldScrapAssets/" + assetName + "/" + assetName + "LCGoldScrapMod.asset");

            NetworkPrefabs.RegisterNetworkPrefab(item.spawnPrefab);
            Items.RegisterScrap(item, rarity, LethalLib.Modules.Levels.LevelTypes.MarchLevel | LethalLib.Modules.Levels.LevelTypes.RendLevel); //March, and Rend
            Items.RegisterScrap(item, rarity + 1, LethalLib.Modules.Levels.LevelTypes.VowLevel | LethalLib.Modules.Levels.LevelTypes.TitanLevel); //Vow, and Titan
        }

        /// <summary>
        /// Sets Marigold's mesh, pose, sounds and icon. The branches share only restingRotation
        /// (-90, 0, -90). Every hold value differs between them, so each mesh depends on its own
        /// block.
        /// </summary>
        public static void SetMarigoldRuntime()
        {
            string assetName = "Marigold";
            var item = CustomGoldScrapAssets.LoadAsset<Item>("Assets/GoldScrapAssets/" + assetName + "/" + assetName + "LCGoldScrapMod.asset");
            var prefab = CustomGoldScrapAssets.LoadAsset<GameObject>("Assets/GoldScrapAssets/" + assetName + "/" + assetName + "Prefab.prefab");

            MeshFilter meshFilter = prefab.GetComponent<MeshFilter>();

            //Mesh
            if (MarigoldMesh == null || Config.configSillyScrap.Value == true)
            {
                // Silly branch. Its verticalOffset is 0.25 against the shared mesh's 0.02. Its
                // positionOffset of (-0.35, -0.10, 0.25) is also on the opposite x side of the
                // shared (0.20, -0.15, 0.525).
                meshFilter.mesh = LoadSillyMesh(assetName);
                item.restingRotation.Set(-90.00f, 0.00f, -90.00f);
                item.rotationOffset.Set(-40.00f, 160.00f, 285.00f);
                item.positionOffset.Set(-0.35f, -0.10f, 0.25f);
                item.verticalOffset = 0.25f;
            }
            else
            {
                meshFilter.mesh = MarigoldMesh;
                item.restingRotation.Set(-90.00f, 0.00f, -90.00f);
                item.rotationOffset.Set(-30.00f, 210.00f, 250.00f);
                item.positionOffset.Set(0.20f, -0.15f, 0.525f);
                item.verticalOffset = 0.02f;
            }

            //Sound
            if (Config.configSillyScrap.Value == true)
            {
                // Silly mode uses Marigold's own clips. Otherwise it uses the shovel pick-up and
                // the second shared metal drop clip.
                item.grabSFX = LoadSillySFX("MarigoldGrab");
                item.dropSFX = LoadSillySFX("MarigoldDrop");
            }
            else
            {
                item.grabSFX = SharedSFXShovelPickUp;
                item.dropSFX = SharedSFXDropMetalObject2;
            }

            //Icon.png
            if (Config.configSillyScrap.Value == true || SharedItemIconScrap == null)
            {
                item.itemIcon = SillyItemIcon;
            }
            else
            {
                item.itemIcon = SharedItemIconScrap;
            }
        }

        public static void GoldenGuardian()
        {
            string assetName = "GoldenGuardian";
            // Gives weight 3 on Experimentation, Rend and Dine, and weight 4 on Titan.
            int rarity = 3;
            var item = CustomGoldScrapAssets.LoadAsset<Item>("Assets/GoldScrapAssets/" + assetName + "/" + assetName + "LCGoldScrapMod.asset");

            NetworkPrefabs.RegisterNetworkPrefab(item.spawnPrefab);
            Items.RegisterScrap(item, rarity, LethalLib.Modules.Levels.LevelTypes.ExperimentationLevel | LethalLib.Modules.Levels.LevelTypes.RendLevel | LethalLib.Modules.Levels.LevelTypes.DineLevel); //Experimentation, Rend, and Dine
            Items.RegisterScrap(item, rarity + 1, LethalLib.Modules.Levels.LevelTypes.TitanLevel); //Titan
        }

        /// <summary>
        /// Sets GoldenGuardian's mesh, pose, sounds and icon. Both branches keep restingRotation
        /// (-90, 0, 180). The shared-mesh branch uses a much larger verticalOffset (1.10) than the
        /// silly one (0.60).
        /// </summary>
        public static void SetGoldenGuardianRuntime()
        {
            string assetName = "GoldenGuardian";
            var item = CustomGoldScrapAssets.LoadAsset<Item>("Assets/GoldScrapAssets/" + assetName + "/" + assetName + "LCGoldScrapMod.asset");
            var prefab = CustomGoldScrapAssets.LoadAsset<GameObject>("Assets/GoldScrapAssets/" + assetName + "/" + assetName + "Prefab.prefab");

            MeshFilter meshFilter = prefab.GetComponent<MeshFilter>();

            //Mesh
            if (GoldenGuardianMesh == null || Config.configSillyScrap.Value == true)
            {
                // Used when GoldenGuardianMesh is null or silly scrap is on. Its rotationOffset
                // (-15, 200, 0) and positionOffset (0.10, 0, -0.05) are tuned only for the silly
                // mesh.
                meshFilter.mesh = LoadSillyMesh(assetName);
                item.restingRotation.Set(-90.00f, 0.00f, 180.00f);
                item.rotationOffset.Set(-15.00f, 200.00f, 0.00f);
                item.positionOffset.Set(0.10f, 0.00f, -0.05f);
                item.verticalOffset = 0.60f;
            }
            else
            {
                meshFilter.mesh = GoldenGuardianMesh;
                item.restingRotation.Set(-90.00f, 0.00f, 180.00f);
                item.rotationOffset.Set(-10.00f, 190.00f, 90.00f);
                item.positionOffset.Set(0.00f, 0.00f, -0.50f);
                item.verticalOffset = 1.10f;
            }

            //Sound
            if (Config.configSillyScrap.Value == true)
            {
                // Silly mode uses GoldenGuardian's own clips. Otherwise it uses the second shared
                // metal drop clip.
                item.grabSFX = LoadSillySFX("GoldenGuardianGrab");
                item.dropSFX = LoadSillySFX("GoldenGuardianDrop");
            }
            else
            {
                item.grabSFX = SharedSFXShovelPickUp;
                item.dropSFX = SharedSFXDropMetalObject2;
            }

            //Icon.png
            if (Config.configSillyScrap.Value == true || SharedItemIconScrap == null)
            {
                item.itemIcon = SillyItemIcon;
            }
            else
            {
                item.itemIcon = SharedItemIconScrap;
            }
        }

        public static void GoldTypeEngine()
        {
            string assetName = "GoldTypeEngine";
            // Gives weight 2 on Assurance, Vow, Rend and Dine, and weight 3 on Experimentation,
            // Offense, March and Titan.
            int rarity = 2;
            var item = CustomGoldScrapAssets.LoadAsset<Item>("Assets/GoldScrapAssets/" + assetName + "/" + assetName + "LCGoldScrapMod.asset");

            NetworkPrefabs.RegisterNetworkPrefab(item.spawnPrefab);
            Items.RegisterScrap(item, rarity, LethalLib.Modules.Levels.LevelTypes.AssuranceLevel | LethalLib.Modules.Levels.LevelTypes.VowLevel | LethalLib.Modules.Levels.LevelTypes.RendLevel | LethalLib.Modules.Levels.LevelTypes.DineLevel); //Assurance, Vow, Rend, and Dine
            Items.RegisterScrap(item, rarity + 1, LethalLib.Modules.Levels.LevelTypes.ExperimentationLevel | LethalLib.Modules.Levels.LevelTypes.OffenseLevel | LethalLib.Modules.Levels.LevelTypes.MarchLevel | LethalLib.Modules.Levels.LevelTypes.TitanLevel); //Experimentation, Offense, March, and Titan
        }

        /// <summary>
        /// Sets GoldTypeEngine's mesh, sounds and icon.
        /// </summary>
        public static void SetGoldTypeEngineRuntime()
        {
            string assetName = "GoldTypeEngine";
            var item = CustomGoldScrapAssets.LoadAsset<Item>("Assets/GoldScrapAssets/" + assetName + "/" + assetName + "LCGoldScrapMod.asset");
            var prefab = CustomGoldScrapAssets.LoadAsset<GameObject>("Assets/GoldScrapAssets/" + assetName + "/" + assetName + "Prefab.prefab");

            MeshFilter meshFilter = prefab.GetComponent<MeshFilter>();

            //Mesh
            if (GoldTypeEngineMesh == null || Config.configSillyScrap.Value == true)
            {
                // No pose values are written, so the rotation and offsets stored in the Item asset
                // apply whichever mesh is chosen.
                meshFilter.mesh = LoadSillyMesh(assetName);
            }
            else
            {
                meshFilter.mesh = GoldTypeEngineMesh;
            }

            //Sound
            if (Config.configSillyScrap.Value == true)
            {
                // Silly mode uses GoldTypeEngine's own clips. Otherwise the drop sound is the
                // third shared metal drop clip.
                item.grabSFX = LoadSillySFX("GrabGoldTypeEngine");
                item.dropSFX = LoadSillySFX("DropGoldTypeEngine");
            }
            else
            {
                item.grabSFX = SharedSFXShovelPickUp;
                item.dropSFX = SharedSFXDropMetalObject3;
            }

            //Icon.png
            if (Config.configSillyScrap.Value == true || SharedItemIconScrap == null)
            {
                item.itemIcon = SillyItemIcon;
            }
            else
            {
                item.itemIcon = SharedItemIconScrap;
            }
        }

        public static void TiltControls()
        {
            string assetName = "TiltControls";
            // Gives weight 2 on Assurance and Vow, and weight 3 on Experimentation and Titan.
            int rarity = 2;
            var item = CustomGoldScrapAssets.LoadAsset<Item>("Assets/GoldScrapAssets/" + assetName + "/" + assetName + "LCGoldScrapMod.asset");

            NetworkPrefabs.RegisterNetworkPrefab(item.spawnPrefab);
            Items.RegisterScrap(item, rarity, LethalLib.Modules.Levels.LevelTypes.AssuranceLevel | LethalLib.Modules.Levels.LevelTypes.VowLevel); //Assurance, and Vow
            Items.RegisterScrap(item, rarity + 1, LethalLib.Modules.Levels.LevelTypes.ExperimentationLevel | LethalLib.Modules.Levels.LevelTypes.TitanLevel); //Experimentation, and Titan
        }

        /// <summary>
        /// Sets TiltControls' mesh, sounds and icon. As with GoldTypeEngine, the Item's pose is
        /// left as stored in the asset.
        /// </summary>
        public static void SetTiltControlsRuntime()
        {
            string assetName = "TiltControls";
            var item = CustomGoldScrapAssets.LoadAsset<Item>("Assets/GoldScrapAssets/" + assetName + "/" + assetName + "LCGoldScrapMod.asset");
            var prefab = CustomGoldScrapAssets.LoadAsset<GameObject>("Assets/GoldScrapAssets/" + assetName + "/" + assetName + "Prefab.prefab");

            MeshFilter meshFilter = prefab.GetComponent<MeshFilter>();

            //Mesh
            if (TiltControlsMesh == null || Config.configSillyScrap.Value == true)
            {
                // The silly mesh is used when TiltControlsMesh is null or silly scrap is on.
                meshFilter.mesh = LoadSillyMesh(assetName);
            }
            else
            {
                meshFilter.mesh = TiltControlsMesh;
            }

            //Sound
            if (Config.configSillyScrap.Value == true)
            {
                // Silly mode uses TiltControls' own clips. Otherwise it uses the shovel pick-up
                // and the second shared metal drop clip.
                item.grabSFX = LoadSillySFX("GrabTiltControls");
                item.dropSFX = LoadSillySFX("DropTiltControls");
            }
            else
            {
                item.grabSFX = SharedSFXShovelPickUp;
                item.dropSFX = SharedSFXDropMetalObject2;
            }

            //Icon.png
            if (Config.configSillyScrap.Value == true || SharedItemIconScrap == null)
            {
                // Same icon rule: the silly icon unless silly scrap is off and a shared scrap icon
                // exists.
                item.itemIcon = SillyItemIcon;
            }
            else
            {
                item.itemIcon = SharedItemIconScrap;
            }
        }

        public static void JacobsLadder()
        {
            string assetName = "JacobsLadder";
            // Gives weight 2 on Experimentation, Assurance, Vow, Rend and Dine, and weight 3 on
            // Offense, March and Titan. Together the two masks cover eight moons.
            int rarity = 2;
            var item = CustomGoldScrapAssets.LoadAsset<Item>("Assets/GoldScrapAssets/" + assetName + "/" + assetName + "LCGoldScrapMod.asset");

            // As in every registration method here, the spawn prefab is registered before the item
            // is added to any moon's pool, and a null item fails here.
            NetworkPrefabs.RegisterNetworkPrefab(item.spawnPrefab);
            Items.RegisterScrap(item, rarity, LethalLib.Modules.Levels.LevelTypes.ExperimentationLevel | LethalLib.Modules.Levels.LevelTypes.AssuranceLevel | LethalLib.Modules.Levels.LevelTypes.VowLevel | LethalLib.Modules.Levels.LevelTypes.RendLevel | LethalLib.Modules.Levels.LevelTypes.DineLevel); //Experimentation, Assurance, Vow, Rend, and Dine
            Items.RegisterScrap(item, rarity + 1, LethalLib.Modules.Levels.LevelTypes.OffenseLevel | LethalLib.Modules.Levels.LevelTypes.MarchLevel | LethalLib.Modules.Levels.LevelTypes.TitanLevel); //Offense, March, and Titan
        }
    }
}
