/*
 * Sets up a group of gold scrap items, each handled by a pair of static methods. The registration
 * method loads the item definition from the CustomGoldScrapAssets bundle, registers its spawn
 * prefab for networking and adds the item to scrap spawn tables on two groups of levels. The
 * matching Set…Runtime method loads the same definition plus the prefab and fills in mesh, held
 * and resting placement, sounds and inventory icon. Each choice reads Config.configSillyScrap and
 * static mesh, sound and icon fields, so those fields must hold their intended values before a
 * runtime method runs. Mesh and placement are chosen together, while sounds and icon are chosen
 * separately; a null mesh field with silly mode off gives the silly mesh with regular sounds.
 */
using System;
using HarmonyLib;
using BepInEx;
using BepInEx.Logging;
using UnityEngine;
using LethalLib;
using LethalLib.Modules;
using Unity.Netcode;
using BepInEx.Configuration;
using Object = UnityEngine.Object;
using UnityEngine.Rendering;

namespace LCGoldScrapMod
{
    public partial class Plugin : BaseUnityPlugin
    {
        /// <summary>
        /// Adds the horn to spawn tables with a weight of 2 on Experimentation, Assurance, Vow,
        /// Rend and Dine, and 3 on Offense, March and Titan. Each call's level flags are joined
        /// with bitwise OR, so one call covers all the levels it lists.
        /// </summary>
        public static void GoldenHorn() {
            string scrapName = "GoldenHorn";
            // Base spawn weight. The second RegisterScrap call uses modRarity + 1, so changing
            // this value moves both tiers together.
            int modRarity = 2;
            // The path is built from scrapName, so the name must match both the bundle folder and
            // the file prefix. For "GoldenHorn" it resolves to
            // "Assets/GoldScrapAssets/GoldenHorn/GoldenHornLCGoldScrapMod.asset".
            Item scrapItem = CustomGoldScrapAssets.LoadAsset<Item>("Assets/GoldScrapAssets/" + scrapName + "/" + scrapName + "LCGoldScrapMod.asset");
            // Netcode can only spawn a networked object whose prefab has been registered. This
            // call runs before the item is placed in any spawn table.
            NetworkPrefabs.RegisterNetworkPrefab(scrapItem.spawnPrefab);
            Items.RegisterScrap(scrapItem, modRarity, Levels.LevelTypes.ExperimentationLevel | Levels.LevelTypes.AssuranceLevel | Levels.LevelTypes.VowLevel | Levels.LevelTypes.RendLevel | Levels.LevelTypes.DineLevel);
            // The higher weight makes the horn more likely on these three levels than on the five
            // in the first call.
            Items.RegisterScrap(scrapItem, (modRarity + 1), Levels.LevelTypes.OffenseLevel | Levels.LevelTypes.MarchLevel | Levels.LevelTypes.TitanLevel);
        }
        /// <summary>
        /// Applies the horn's runtime look and sound to the loaded Item asset and its prefab. It
        /// edits those loaded assets directly, not spawned instances, and reads the shared static
        /// clips and meshes at call time.
        /// </summary>
        public static void SetGoldenHornRuntime() {
            string scrapName = "GoldenHorn";
            Item scrapItem = CustomGoldScrapAssets.LoadAsset<Item>("Assets/GoldScrapAssets/" + scrapName + "/" + scrapName + "LCGoldScrapMod.asset");
            // The prefab is loaded by its own path in the same folder. The MeshFilter and
            // NoisemakerProp components read from it below must both exist on the prefab.
            GameObject scrapPrefab = CustomGoldScrapAssets.LoadAsset<GameObject>("Assets/GoldScrapAssets/" + scrapName + "/" + scrapName + "Prefab.prefab");
            MeshFilter scrapMeshFilter = scrapPrefab.GetComponent<MeshFilter>();
            // The noise clip arrays on this component are written at index 0 below, so each array
            // needs at least one entry.
            NoisemakerProp noisemakerPropScript = scrapPrefab.GetComponent<NoisemakerProp>();
            // The silly mesh is used whenever silly mode is on, and also as a fallback when
            // GoldenHornMesh is null, even with silly mode off.
            if (GoldenHornMesh == null || Config.configSillyScrap.Value) {
                scrapMeshFilter.mesh = LoadSillyMesh(scrapName);
                scrapItem.restingRotation.Set(-90f, 0f, 0f);
                scrapItem.rotationOffset.Set(-196.6f, -71.3f, 0f);
                // This is the only placement value that differs between the two meshes. The silly
                // mesh sits at (0.01, 0.38, 0.02) in the hand, while the regular mesh uses (-0.05,
                // 0.15, 0.02).
                scrapItem.positionOffset.Set(0.01f, 0.38f, 0.02f);
                scrapItem.verticalOffset = 0.06f;
            } else {
                // The regular path assigns the mesh stored in the static field. Rotation and
                // vertical offset match the silly branch, so only positionOffset changes.
                scrapMeshFilter.mesh = GoldenHornMesh;
                scrapItem.restingRotation.Set(-90f, 0f, 0f);
                scrapItem.rotationOffset.Set(-196.6f, -71.3f, 0f);
                scrapItem.positionOffset.Set(-0.05f, 0.15f, 0.02f);
                scrapItem.verticalOffset = 0.06f;
            }
            // Exactly one branch of this four-way chain runs for any setting. It covers silly on;
            // silly off with replace on; both off with a shared horn clip missing; and both off
            // with both shared clips present.
            if (Config.configSillyScrap.Value) {
                scrapItem.grabSFX = LoadSillySFX("FlashlightGrab");
                scrapItem.dropSFX = LoadSillySFX("DropMetalObjectMid3");
                // Only the first entry of each noise array is replaced, so any later entries keep
                // whatever the prefab held.
                noisemakerPropScript.noiseSFX[0] = LoadSillySFX("Clownhorn");
                noisemakerPropScript.noiseSFXFar[0] = LoadSillySFX("ClownhornFar");
                // The silly horn gets the longest cooldown here (0.75, against 0.25 or 0.3
                // elsewhere). Loudness varies between 0.6 and 1 and pitch between 0.93 and 1.
                noisemakerPropScript.useCooldown = 0.75f;
                noisemakerPropScript.maxLoudness = 1f;
                noisemakerPropScript.minLoudness = 0.6f;
                noisemakerPropScript.maxPitch = 1f;
                noisemakerPropScript.minPitch = 0.93f;
            } else if (!Config.configSillyScrap.Value && Config.configReplaceSFX.Value) {
                scrapItem.grabSFX = SharedSFXFlashlightGrab;
                scrapItem.dropSFX = SharedSFXDropMetalObject1;
                noisemakerPropScript.noiseSFX[0] = LoadReplaceSFX("ClownhornSFX");
                noisemakerPropScript.noiseSFXFar[0] = LoadReplaceSFX("ClownhornFarSFX");
                noisemakerPropScript.useCooldown = 0.25f;
                noisemakerPropScript.maxLoudness = 1f;
                noisemakerPropScript.minLoudness = 0.9f;
                noisemakerPropScript.maxPitch = 1f;
                noisemakerPropScript.minPitch = 1f;
            } else if (!Config.configSillyScrap.Value && !Config.configReplaceSFX.Value && (SharedSFXClownhornNoise == null || SharedSFXClownhornFarNoise == null)) {
                scrapItem.grabSFX = SharedSFXFlashlightGrab;
                scrapItem.dropSFX = SharedSFXDropMetalObject1;
                noisemakerPropScript.noiseSFX[0] = LoadReplaceSFX("ClownhornSFX");
                noisemakerPropScript.noiseSFXFar[0] = LoadReplaceSFX("ClownhornFarSFX");
                noisemakerPropScript.useCooldown = 0.25f;
                noisemakerPropScript.maxLoudness = 1f;
                noisemakerPropScript.minLoudness = 0.9f;
                noisemakerPropScript.maxPitch = 1f;
                noisemakerPropScript.minPitch = 1f;
            } else if (!Config.configSillyScrap.Value && !Config.configReplaceSFX.Value && SharedSFXClownhornNoise != null && SharedSFXClownhornFarNoise != null) {
                scrapItem.grabSFX = SharedSFXFlashlightGrab;
                scrapItem.dropSFX = SharedSFXDropMetalObject1;
                noisemakerPropScript.noiseSFX[0] = SharedSFXClownhornNoise;
                noisemakerPropScript.noiseSFXFar[0] = SharedSFXClownhornFarNoise;
                noisemakerPropScript.useCooldown = 0.3f;
                noisemakerPropScript.maxLoudness = 1f;
                noisemakerPropScript.minLoudness = 0.6f;
                noisemakerPropScript.maxPitch = 1f;
                noisemakerPropScript.minPitch = 0.93f;
            }
            // The silly icon is used in silly mode, and also whenever the shared scrap icon is
            // null.
            if (Config.configSillyScrap.Value || SharedItemIconScrap == null) {
                scrapItem.itemIcon = SillyItemIcon;
            } else {
                scrapItem.itemIcon = SharedItemIconScrap;
            }
        }

        /// <summary>
        /// Registers the mask with a weight of 1 on Assurance only, and 2 on Rend, Dine and Titan.
        /// </summary>
        public static void PurifiedMask() {
            string scrapName = "PurifiedMask";
            int modRarity = 1;
            Item scrapItem = CustomGoldScrapAssets.LoadAsset<Item>("Assets/GoldScrapAssets/" + scrapName + "/" + scrapName + "LCGoldScrapMod.asset");
            // Registers the spawn prefab for networking before the item is added to any spawn
            // table.
            NetworkPrefabs.RegisterNetworkPrefab(scrapItem.spawnPrefab);
            Items.RegisterScrap(scrapItem, modRarity, Levels.LevelTypes.AssuranceLevel);
            Items.RegisterScrap(scrapItem, (modRarity + 1), Levels.LevelTypes.RendLevel | Levels.LevelTypes.DineLevel | Levels.LevelTypes.TitanLevel);
        }

        /// <summary>
        /// Sets the purified mask's mesh, placement, sounds and icon on the loaded assets. The
        /// haunted-mask component on the prefab is also switched off.
        /// </summary>
        public static void SetPurifiedMaskRuntime() {
            string scrapName = "PurifiedMask";
            Item scrapItem = CustomGoldScrapAssets.LoadAsset<Item>("Assets/GoldScrapAssets/" + scrapName + "/" + scrapName + "LCGoldScrapMod.asset");
            GameObject scrapPrefab = CustomGoldScrapAssets.LoadAsset<GameObject>("Assets/GoldScrapAssets/" + scrapName + "/" + scrapName + "Prefab.prefab");
            MeshFilter scrapMeshFilter = scrapPrefab.GetComponent<MeshFilter>();
            // The prefab must carry a HauntedMaskItem component, because its flag is written on
            // the next line without a null check.
            HauntedMaskItem hauntedMaskItemScript = scrapPrefab.GetComponent<HauntedMaskItem>();
            // The flag is cleared before any config check, so the mask is non-haunted in both
            // silly and regular modes.
            hauntedMaskItemScript.maskIsHaunted = false;
            // The silly mesh is used when silly mode is on or when PurifiedMaskMesh is null.
            if (PurifiedMaskMesh == null || Config.configSillyScrap.Value) {
                scrapMeshFilter.mesh = LoadSillyMesh(scrapName);
                scrapItem.restingRotation.Set(-90f, 0f, 0f);
                scrapItem.rotationOffset.Set(-86.75f, -59f, -0.05f);
                scrapItem.positionOffset.Set(0.06f, 0.19f, -0.25f);
                // Apart from the mesh, this branch differs from the regular one only in
                // verticalOffset: 0.1 here against 0.07.
                scrapItem.verticalOffset = 0.1f;
            } else {
                scrapMeshFilter.mesh = PurifiedMaskMesh;
                scrapItem.restingRotation.Set(-90f, 0f, 0f);
                scrapItem.rotationOffset.Set(-86.75f, -59f, -0.05f);
                scrapItem.positionOffset.Set(0.06f, 0.19f, -0.25f);
                scrapItem.verticalOffset = 0.07f;
            }
            // This has only two branches. When silly mode is off, the shared shovel pickup and
            // metal drop clips are assigned without any null fallback.
            if (Config.configSillyScrap.Value) {
                scrapItem.grabSFX = LoadSillySFX("GrabPurifiedMask");
                scrapItem.dropSFX = LoadSillySFX("DropPurifiedMask");
            } else {
                scrapItem.grabSFX = SharedSFXShovelPickUp;
                scrapItem.dropSFX = SharedSFXDropMetalObject1;
            }
            // The silly icon is used in silly mode or when the shared scrap icon is null.
            if (Config.configSillyScrap.Value || SharedItemIconScrap == null) {
                scrapItem.itemIcon = SillyItemIcon;
            } else {
                scrapItem.itemIcon = SharedItemIconScrap;
            }
        }

        /// <summary>
        /// Registers the axle with a weight of 2 on Experimentation, Assurance, Vow, March, Rend
        /// and Dine, and 3 on Offense and Titan.
        /// </summary>
        public static void GoldAxle() {
            string scrapName = "GoldAxle";
            int modRarity = 2;
            Item scrapItem = CustomGoldScrapAssets.LoadAsset<Item>("Assets/GoldScrapAssets/" + scrapName + "/" + scrapName + "LCGoldScrapMod.asset");
            // Registers the spawn prefab with Netcode ahead of the spawn-table registration.
            NetworkPrefabs.RegisterNetworkPrefab(scrapItem.spawnPrefab);
            Items.RegisterScrap(scrapItem, modRarity, Levels.LevelTypes.ExperimentationLevel | Levels.LevelTypes.AssuranceLevel | Levels.LevelTypes.VowLevel | Levels.LevelTypes.MarchLevel | Levels.LevelTypes.RendLevel | Levels.LevelTypes.DineLevel);
            Items.RegisterScrap(scrapItem, (modRarity + 1), Levels.LevelTypes.OffenseLevel | Levels.LevelTypes.TitanLevel);
        }
        /// <summary>
        /// Sets the axle's mesh, sounds and icon. Unlike the other items here, it writes no
        /// rotation, position or vertical offsets, so the values stored in the Item asset stay as
        /// they are.
        /// </summary>
        public static void SetGoldAxleRuntime() {
            string scrapName = "GoldAxle";
            Item scrapItem = CustomGoldScrapAssets.LoadAsset<Item>("Assets/GoldScrapAssets/" + scrapName + "/" + scrapName + "LCGoldScrapMod.asset");
            GameObject scrapPrefab = CustomGoldScrapAssets.LoadAsset<GameObject>("Assets/GoldScrapAssets/" + scrapName + "/" + scrapName + "Prefab.prefab");
            MeshFilter scrapMeshFilter = scrapPrefab.GetComponent<MeshFilter>();
            // The silly mesh is used when silly mode is on or when GoldAxleMesh is null. Because
            // no offsets are adjusted, both meshes share the asset's placement.
            if (GoldAxleMesh == null || Config.configSillyScrap.Value) {
                scrapMeshFilter.mesh = LoadSillyMesh(scrapName);
            } else {
                scrapMeshFilter.mesh = GoldAxleMesh;
            }
            // Silly mode loads the grab and drop clips by name. Otherwise the shared shovel pickup
            // clip and SharedSFXDropMetalObject3 are used; the other items here use variant 1 or
            // 2.
            if (Config.configSillyScrap.Value) {
                scrapItem.grabSFX = LoadSillySFX("ShovelPickUp1");
                scrapItem.dropSFX = LoadSillySFX("DropMetalObjectHeavy1");
            } else {
                scrapItem.grabSFX = SharedSFXShovelPickUp;
                scrapItem.dropSFX = SharedSFXDropMetalObject3;
            }
            // The silly icon is used in silly mode or when the shared scrap icon is null.
            if (Config.configSillyScrap.Value || SharedItemIconScrap == null) {
                scrapItem.itemIcon = SillyItemIcon;
            } else {
                scrapItem.itemIcon = SharedItemIconScrap;
            }
        }

        /// <summary>
        /// The jug has the highest base weight here, 4, but appears on the fewest levels: Vow at 4
        /// and Titan at 5.
        /// </summary>
        public static void GoldJug() {
            string scrapName = "GoldJug";
            int modRarity = 4;
            Item scrapItem = CustomGoldScrapAssets.LoadAsset<Item>("Assets/GoldScrapAssets/" + scrapName + "/" + scrapName + "LCGoldScrapMod.asset");
            // Registers the spawn prefab for networking before the spawn tables are touched.
            NetworkPrefabs.RegisterNetworkPrefab(scrapItem.spawnPrefab);
            Items.RegisterScrap(scrapItem, modRarity, Levels.LevelTypes.VowLevel);
            Items.RegisterScrap(scrapItem, (modRarity + 1), Levels.LevelTypes.TitanLevel);
        }
        /// <summary>
        /// Sets the jug's mesh, placement, sounds and icon on the loaded assets.
        /// </summary>
        public static void SetGoldJugRuntime() {
            string scrapName = "GoldJug";
            Item scrapItem = CustomGoldScrapAssets.LoadAsset<Item>("Assets/GoldScrapAssets/" + scrapName + "/" + scrapName + "LCGoldScrapMod.asset");
            GameObject scrapPrefab = CustomGoldScrapAssets.LoadAsset<GameObject>("Assets/GoldScrapAssets/" + scrapName + "/" + scrapName + "Prefab.prefab");
            MeshFilter scrapMeshFilter = scrapPrefab.GetComponent<MeshFilter>();
            // The silly mesh is used when silly mode is on or when GoldJugMesh is null.
            if (GoldJugMesh == null || Config.configSillyScrap.Value) {
                scrapMeshFilter.mesh = LoadSillyMesh(scrapName);
                scrapItem.restingRotation.Set(-90f, 0f, 0f);
                // Every placement value except resting rotation differs between the two meshes.
                // For example, the silly jug's verticalOffset is 0.3 against the regular jug's
                // 0.2.
                scrapItem.rotationOffset.Set(200f, 20f, -90f);
                scrapItem.positionOffset.Set(0.2f, 0.08f, 0.2f);
                scrapItem.verticalOffset = 0.3f;
            } else {
                // The regular mesh uses rotationOffset (180, 17.52, 0) and positionOffset (-0.1,
                // 0.08, 0.21).
                scrapMeshFilter.mesh = GoldJugMesh;
                scrapItem.restingRotation.Set(-90f, 0f, 0f);
                scrapItem.rotationOffset.Set(180f, 17.52f, 0f);
                scrapItem.positionOffset.Set(-0.1f, 0.08f, 0.21f);
                scrapItem.verticalOffset = 0.2f;
            }
            // Silly mode loads jug-specific grab and drop clips. Otherwise it uses the shared
            // shovel pickup and metal drop clips.
            if (Config.configSillyScrap.Value) {
                scrapItem.grabSFX = LoadSillySFX("GrabGoldJug");
                scrapItem.dropSFX = LoadSillySFX("DropGoldJug");
            } else {
                scrapItem.grabSFX = SharedSFXShovelPickUp;
                scrapItem.dropSFX = SharedSFXDropMetalObject1;
            }
            // The silly icon is used in silly mode or when the shared scrap icon is null.
            if (Config.configSillyScrap.Value || SharedItemIconScrap == null) {
                scrapItem.itemIcon = SillyItemIcon;
            } else {
                scrapItem.itemIcon = SharedItemIconScrap;
            }
        }

        /// <summary>
        /// Registers the bell with a weight of 3 on Assurance and Vow, and 4 on Rend, Dine and
        /// Titan.
        /// </summary>
        public static void GoldenBell() {
            string scrapName = "GoldenBell";
            int modRarity = 3;
            Item scrapItem = CustomGoldScrapAssets.LoadAsset<Item>("Assets/GoldScrapAssets/" + scrapName + "/" + scrapName + "LCGoldScrapMod.asset");
            // Registers the spawn prefab with Netcode before the scrap registration.
            NetworkPrefabs.RegisterNetworkPrefab(scrapItem.spawnPrefab);
            Items.RegisterScrap(scrapItem, modRarity, Levels.LevelTypes.AssuranceLevel | Levels.LevelTypes.VowLevel);
            Items.RegisterScrap(scrapItem, (modRarity + 1), Levels.LevelTypes.RendLevel | Levels.LevelTypes.DineLevel | Levels.LevelTypes.TitanLevel);
        }
        /// <summary>
        /// Sets the bell's mesh, placement, sounds and icon on the loaded assets.
        /// </summary>
        public static void SetGoldenBellRuntime() {
            string scrapName = "GoldenBell";
            Item scrapItem = CustomGoldScrapAssets.LoadAsset<Item>("Assets/GoldScrapAssets/" + scrapName + "/" + scrapName + "LCGoldScrapMod.asset");
            GameObject scrapPrefab = CustomGoldScrapAssets.LoadAsset<GameObject>("Assets/GoldScrapAssets/" + scrapName + "/" + scrapName + "Prefab.prefab");
            MeshFilter scrapMeshFilter = scrapPrefab.GetComponent<MeshFilter>();
            // The silly mesh is used when silly mode is on or when GoldenBellMesh is null.
            if (GoldenBellMesh == null || Config.configSillyScrap.Value) {
                scrapMeshFilter.mesh = LoadSillyMesh(scrapName);
                scrapItem.restingRotation.Set(-90f, 0f, 0f);
                // Both meshes share the same resting rotation and verticalOffset of 0.18. Only the
                // held rotation and position differ.
                scrapItem.rotationOffset.Set(0f, 100f, -29.2f);
                scrapItem.positionOffset.Set(0.1f, 0.1f, -0.04f);
                scrapItem.verticalOffset = 0.18f;
            } else {
                scrapMeshFilter.mesh = GoldenBellMesh;
                scrapItem.restingRotation.Set(-90f, 0f, 0f);
                scrapItem.rotationOffset.Set(29.5f, 98f, -29.2f);
                scrapItem.positionOffset.Set(-0.11f, 0.07f, -0.09f);
                scrapItem.verticalOffset = 0.18f;
            }
            // When silly mode is off, the drop sound is the shared bell clip rather than a metal
            // drop clip.
            if (Config.configSillyScrap.Value) {
                scrapItem.grabSFX = LoadSillySFX("ShovelPickUp3");
                scrapItem.dropSFX = LoadSillySFX("DropBell");
            } else {
                scrapItem.grabSFX = SharedSFXShovelPickUp;
                scrapItem.dropSFX = SharedSFXDropBell;
            }
            // The silly icon is used in silly mode or when the shared scrap icon is null.
            if (Config.configSillyScrap.Value || SharedItemIconScrap == null) {
                scrapItem.itemIcon = SillyItemIcon;
            } else {
                scrapItem.itemIcon = SharedItemIconScrap;
            }
        }

        /// <summary>
        /// Registers the glass with a weight of 2 on Assurance and Vow, and 3 on Offense, March,
        /// Rend, Dine and Titan.
        /// </summary>
        public static void GoldenGlass() {
            string scrapName = "GoldenGlass";
            int modRarity = 2;
            Item scrapItem = CustomGoldScrapAssets.LoadAsset<Item>("Assets/GoldScrapAssets/" + scrapName + "/" + scrapName + "LCGoldScrapMod.asset");
            // Registers the spawn prefab for networking first.
            NetworkPrefabs.RegisterNetworkPrefab(scrapItem.spawnPrefab);
            Items.RegisterScrap(scrapItem, modRarity, Levels.LevelTypes.AssuranceLevel | Levels.LevelTypes.VowLevel);
            Items.RegisterScrap(scrapItem, (modRarity + 1), Levels.LevelTypes.OffenseLevel | Levels.LevelTypes.MarchLevel | Levels.LevelTypes.RendLevel | Levels.LevelTypes.DineLevel | Levels.LevelTypes.TitanLevel);
        }
        /// <summary>
        /// Sets the glass's mesh, placement, sounds and icon on the loaded assets.
        /// </summary>
        public static void SetGoldenGlassRuntime() {
            string scrapName = "GoldenGlass";
            Item scrapItem = CustomGoldScrapAssets.LoadAsset<Item>("Assets/GoldScrapAssets/" + scrapName + "/" + scrapName + "LCGoldScrapMod.asset");
            GameObject scrapPrefab = CustomGoldScrapAssets.LoadAsset<GameObject>("Assets/GoldScrapAssets/" + scrapName + "/" + scrapName + "Prefab.prefab");
            MeshFilter scrapMeshFilter = scrapPrefab.GetComponent<MeshFilter>();
            // The silly mesh is used when silly mode is on or when GoldenGlassMesh is null.
            if (GoldenGlassMesh == null || Config.configSillyScrap.Value) {
                scrapMeshFilter.mesh = LoadSillyMesh(scrapName);
                // Both meshes rest at (0, 90, -90) with a verticalOffset of 0.05. They differ only
                // in held rotation and position.
                scrapItem.restingRotation.Set(0f, 90f, -90f);
                scrapItem.rotationOffset.Set(-10f, 100f, 115f);
                scrapItem.positionOffset.Set(-0.04f, 0.08f, 0.025f);
                scrapItem.verticalOffset = 0.05f;
            } else {
                scrapMeshFilter.mesh = GoldenGlassMesh;
                scrapItem.restingRotation.Set(0f, 90f, -90f);
                scrapItem.rotationOffset.Set(0f, 112.5f, 117.2f);
                scrapItem.positionOffset.Set(-0.03f, 0.13f, 0.03f);
                scrapItem.verticalOffset = 0.05f;
            }
            // Silly mode uses a light metal drop clip. Regular mode uses the shared glass drop
            // clip, which is also used by the flask.
            if (Config.configSillyScrap.Value) {
                scrapItem.grabSFX = LoadSillySFX("ShovelPickUp3");
                scrapItem.dropSFX = LoadSillySFX("DropMetalObjectLight3");
            } else {
                scrapItem.grabSFX = SharedSFXShovelPickUp;
                scrapItem.dropSFX = SharedSFXDropGlass1;
            }
            // The silly icon is used in silly mode or when the shared scrap icon is null.
            if (Config.configSillyScrap.Value || SharedItemIconScrap == null) {
                scrapItem.itemIcon = SillyItemIcon;
            } else {
                scrapItem.itemIcon = SharedItemIconScrap;
            }
        }

        /// <summary>
        /// Registers the mug with the same weights and levels as the bell: 3 on Assurance and Vow,
        /// and 4 on Rend, Dine and Titan.
        /// </summary>
        public static void GoldMug() {
            string scrapName = "GoldMug";
            int modRarity = 3;
            Item scrapItem = CustomGoldScrapAssets.LoadAsset<Item>("Assets/GoldScrapAssets/" + scrapName + "/" + scrapName + "LCGoldScrapMod.asset");
            // Registers the spawn prefab with Netcode before the spawn-table registration.
            NetworkPrefabs.RegisterNetworkPrefab(scrapItem.spawnPrefab);
            Items.RegisterScrap(scrapItem, modRarity, Levels.LevelTypes.AssuranceLevel | Levels.LevelTypes.VowLevel);
            Items.RegisterScrap(scrapItem, (modRarity + 1), Levels.LevelTypes.RendLevel | Levels.LevelTypes.DineLevel | Levels.LevelTypes.TitanLevel);
        }
        /// <summary>
        /// Sets the mug's mesh, placement, sounds and icon on the loaded assets.
        /// </summary>
        public static void SetGoldMugRuntime() {
            string scrapName = "GoldMug";
            Item scrapItem = CustomGoldScrapAssets.LoadAsset<Item>("Assets/GoldScrapAssets/" + scrapName + "/" + scrapName + "LCGoldScrapMod.asset");
            GameObject scrapPrefab = CustomGoldScrapAssets.LoadAsset<GameObject>("Assets/GoldScrapAssets/" + scrapName + "/" + scrapName + "Prefab.prefab");
            MeshFilter scrapMeshFilter = scrapPrefab.GetComponent<MeshFilter>();
            // The silly mesh is used when silly mode is on or when GoldMugMesh is null.
            if (GoldMugMesh == null || Config.configSillyScrap.Value) {
                scrapMeshFilter.mesh = LoadSillyMesh(scrapName);
                scrapItem.restingRotation.Set(-90f, 0f, 0f);
                // The two rotation offsets differ only in the last component (-84.9 here, -84.8
                // for the regular mesh). The position offsets differ by a few hundredths.
                scrapItem.rotationOffset.Set(180f, -89.5f, -84.9f);
                scrapItem.positionOffset.Set(0.02f, 0.19f, -0.08f);
                scrapItem.verticalOffset = 0.07f;
            } else {
                scrapMeshFilter.mesh = GoldMugMesh;
                scrapItem.restingRotation.Set(-90f, 0f, 0f);
                scrapItem.rotationOffset.Set(180f, -89.5f, -84.8f);
                scrapItem.positionOffset.Set(0.06f, 0.1f, -0.07f);
                scrapItem.verticalOffset = 0.07f;
            }
            // Silly mode loads named grab and drop clips. Otherwise it uses the shared shovel
            // pickup and the first metal drop clip.
            if (Config.configSillyScrap.Value) {
                scrapItem.grabSFX = LoadSillySFX("ShovelPickUp2");
                scrapItem.dropSFX = LoadSillySFX("DropMetalObjectLight1");
            } else {
                scrapItem.grabSFX = SharedSFXShovelPickUp;
                scrapItem.dropSFX = SharedSFXDropMetalObject1;
            }
            // The silly icon is used in silly mode or when the shared scrap icon is null.
            if (Config.configSillyScrap.Value || SharedItemIconScrap == null) {
                scrapItem.itemIcon = SillyItemIcon;
            } else {
                scrapItem.itemIcon = SharedItemIconScrap;
            }
        }

        /// <summary>
        /// Registers the flask with a weight of 2 on Assurance and Vow, and 3 on Experimentation,
        /// March and Titan.
        /// </summary>
        public static void GoldenFlask() {
            string scrapName = "GoldenFlask";
            int modRarity = 2;
            Item scrapItem = CustomGoldScrapAssets.LoadAsset<Item>("Assets/GoldScrapAssets/" + scrapName + "/" + scrapName + "LCGoldScrapMod.asset");
            // Registers the spawn prefab for networking before the spawn tables.
            NetworkPrefabs.RegisterNetworkPrefab(scrapItem.spawnPrefab);
            Items.RegisterScrap(scrapItem, modRarity, Levels.LevelTypes.AssuranceLevel | Levels.LevelTypes.VowLevel);
            Items.RegisterScrap(scrapItem, (modRarity + 1), Levels.LevelTypes.ExperimentationLevel | Levels.LevelTypes.MarchLevel | Levels.LevelTypes.TitanLevel);
        }
        /// <summary>
        /// Sets the flask's mesh, placement, sounds and icon on the loaded assets.
        /// </summary>
        public static void SetGoldenFlaskRuntime() {
            string scrapName = "GoldenFlask";
            Item scrapItem = CustomGoldScrapAssets.LoadAsset<Item>("Assets/GoldScrapAssets/" + scrapName + "/" + scrapName + "LCGoldScrapMod.asset");
            GameObject scrapPrefab = CustomGoldScrapAssets.LoadAsset<GameObject>("Assets/GoldScrapAssets/" + scrapName + "/" + scrapName + "Prefab.prefab");
            MeshFilter scrapMeshFilter = scrapPrefab.GetComponent<MeshFilter>();
            // The silly mesh is used when silly mode is on or when GoldenFlaskMesh is null.
            if (GoldenFlaskMesh == null || Config.configSillyScrap.Value) {
                scrapMeshFilter.mesh = LoadSillyMesh(scrapName);
                // The flask is the only item here resting at a 25-degree tilt on X. Both meshes
                // share that tilt, the held rotation and the 0.21 verticalOffset.
                scrapItem.restingRotation.Set(25f, 0f, 0f);
                scrapItem.rotationOffset.Set(-7f, 96.1f, 0f);
                scrapItem.positionOffset.Set(-0.29f, 0.04f, 0.03f);
                scrapItem.verticalOffset = 0.21f;
            } else {
                scrapMeshFilter.mesh = GoldenFlaskMesh;
                scrapItem.restingRotation.Set(25f, 0f, 0f);
                scrapItem.rotationOffset.Set(-7f, 96.1f, 0f);
                // The regular mesh is held slightly higher (0.11 against 0.04) and with no Z
                // shift.
                scrapItem.positionOffset.Set(-0.29f, 0.11f, 0f);
                scrapItem.verticalOffset = 0.21f;
            }
            // Regular mode pairs the shared bottle grab clip with the shared glass drop clip.
            if (Config.configSillyScrap.Value) {
                scrapItem.grabSFX = LoadSillySFX("GrabBottle");
                scrapItem.dropSFX = LoadSillySFX("DropMetalObjectLight3");
            } else {
                scrapItem.grabSFX = SharedSFXGrabBottle;
                scrapItem.dropSFX = SharedSFXDropGlass1;
            }
            // The silly icon is used in silly mode or when the shared scrap icon is null.
            if (Config.configSillyScrap.Value || SharedItemIconScrap == null) {
                scrapItem.itemIcon = SillyItemIcon;
            } else {
                scrapItem.itemIcon = SharedItemIconScrap;
            }
        }

        /// <summary>
        /// Registers the duck with a weight of 3 on Vow and Dine, and 4 on Rend and Titan.
        /// </summary>
        public static void DuckOfGold() {
            string scrapName = "DuckOfGold";
            int modRarity = 3;
            Item scrapItem = CustomGoldScrapAssets.LoadAsset<Item>("Assets/GoldScrapAssets/" + scrapName + "/" + scrapName + "LCGoldScrapMod.asset");
            // Registers the spawn prefab with Netcode before the spawn-table registration.
            NetworkPrefabs.RegisterNetworkPrefab(scrapItem.spawnPrefab);
            Items.RegisterScrap(scrapItem, modRarity, Levels.LevelTypes.VowLevel | Levels.LevelTypes.DineLevel);
            Items.RegisterScrap(scrapItem, (modRarity + 1), Levels.LevelTypes.RendLevel | Levels.LevelTypes.TitanLevel);
        }
        /// <summary>
        /// Sets the duck's mesh, placement, sounds and icon. The drop clip is also copied onto the
        /// prefab's AnimatedItem component, so its dropAudio always matches the item's dropSFX.
        /// </summary>
        public static void SetDuckOfGoldRuntime() {
            string scrapName = "DuckOfGold";
            Item scrapItem = CustomGoldScrapAssets.LoadAsset<Item>("Assets/GoldScrapAssets/" + scrapName + "/" + scrapName + "LCGoldScrapMod.asset");
            GameObject scrapPrefab = CustomGoldScrapAssets.LoadAsset<GameObject>("Assets/GoldScrapAssets/" + scrapName + "/" + scrapName + "Prefab.prefab");
            MeshFilter scrapMeshFilter = scrapPrefab.GetComponent<MeshFilter>();
            // The prefab must carry an AnimatedItem component, because its dropAudio is written in
            // every sound branch below.
            AnimatedItem animatedItemScript = scrapPrefab.GetComponent<AnimatedItem>();
            // The silly mesh is used when silly mode is on or when DuckOfGoldMesh is null.
            if (DuckOfGoldMesh == null || Config.configSillyScrap.Value) {
                scrapMeshFilter.mesh = LoadSillyMesh(scrapName);
                scrapItem.restingRotation.Set(-90f, 0f, -90f);
                scrapItem.rotationOffset.Set(0f, 90f, 17.16f);
                scrapItem.positionOffset.Set(0.06f, 0.1f, -0.15f);
                // The silly duck sits lower in the hand but higher on the ground than the regular
                // one. Its verticalOffset is 0.1 against 0.01, and its Y position is 0.1 against
                // 0.19.
                scrapItem.verticalOffset = 0.1f;
            } else {
                scrapMeshFilter.mesh = DuckOfGoldMesh;
                scrapItem.restingRotation.Set(-90f, 0f, -90f);
                scrapItem.rotationOffset.Set(0f, 90f, 17.16f);
                scrapItem.positionOffset.Set(0.06f, 0.19f, -0.03f);
                scrapItem.verticalOffset = 0.01f;
            }
            // Exactly one of the four branches runs for any setting, as with the horn. Silly clips
            // are used when silly mode is on, replacement clips when replacement is requested or a
            // shared duck clip is missing, and shared clips otherwise.
            if (Config.configSillyScrap.Value) {
                scrapItem.grabSFX = LoadSillySFX("GrabDuck");
                scrapItem.dropSFX = LoadSillySFX("DropDuck");
                animatedItemScript.dropAudio = LoadSillySFX("DropDuck");
            } else if (!Config.configSillyScrap.Value && Config.configReplaceSFX.Value) {
                scrapItem.grabSFX = LoadReplaceSFX("DuckSFX");
                scrapItem.dropSFX = LoadReplaceSFX("DropSFX");
                animatedItemScript.dropAudio = LoadReplaceSFX("DropSFX");
            } else if (!Config.configSillyScrap.Value && !Config.configReplaceSFX.Value && (SharedSFXGrabDuck == null || SharedSFXDropDuck == null)) {
                scrapItem.grabSFX = LoadReplaceSFX("DuckSFX");
                scrapItem.dropSFX = LoadReplaceSFX("DropSFX");
                animatedItemScript.dropAudio = LoadReplaceSFX("DropSFX");
            } else if (!Config.configSillyScrap.Value && !Config.configReplaceSFX.Value && SharedSFXGrabDuck != null && SharedSFXDropDuck != null) {
                scrapItem.grabSFX = SharedSFXGrabDuck;
                scrapItem.dropSFX = SharedSFXDropDuck;
                animatedItemScript.dropAudio = SharedSFXDropDuck;
            }
            // The silly icon is used in silly mode or when the shared scrap icon is null.
            if (Config.configSillyScrap.Value || SharedItemIconScrap == null) {
                scrapItem.itemIcon = SillyItemIcon;
            } else {
                scrapItem.itemIcon = SharedItemIconScrap;
            }
        }

        /// <summary>
        /// Registers the sign with a weight of 1 on Assurance and Vow, and 2 on Offense, March and
        /// Titan.
        /// </summary>
        public static void GoldSign() {
            string scrapName = "GoldSign";
            int modRarity = 1;
            Item scrapItem = CustomGoldScrapAssets.LoadAsset<Item>("Assets/GoldScrapAssets/" + scrapName + "/" + scrapName + "LCGoldScrapMod.asset");
            // Registers the spawn prefab for networking before the spawn tables.
            NetworkPrefabs.RegisterNetworkPrefab(scrapItem.spawnPrefab);
            Items.RegisterScrap(scrapItem, modRarity, Levels.LevelTypes.AssuranceLevel | Levels.LevelTypes.VowLevel);
            Items.RegisterScrap(scrapItem, (modRarity + 1), Levels.LevelTypes.OffenseLevel | Levels.LevelTypes.MarchLevel | Levels.LevelTypes.TitanLevel);
        }
        /// <summary>
        /// Sets the sign's mesh, placement, sounds and icon. It also sets the swing, reel and hit
        /// sounds on the prefab's Shovel component.
        /// </summary>
        public static void SetGoldSignRuntime() {
            string scrapName = "GoldSign";
            Item scrapItem = CustomGoldScrapAssets.LoadAsset<Item>("Assets/GoldScrapAssets/" + scrapName + "/" + scrapName + "LCGoldScrapMod.asset");
            GameObject scrapPrefab = CustomGoldScrapAssets.LoadAsset<GameObject>("Assets/GoldScrapAssets/" + scrapName + "/" + scrapName + "Prefab.prefab");
            MeshFilter scrapMeshFilter = scrapPrefab.GetComponent<MeshFilter>();
            // The Shovel component's hitSFX array is written at indexes 0 and 1 below. The array
            // must therefore hold at least two entries, or the assignment throws.
            Shovel shovelScript = scrapPrefab.GetComponent<Shovel>();
            // The silly mesh is used when silly mode is on or when GoldSignMesh is null.
            if (GoldSignMesh == null || Config.configSillyScrap.Value) {
                scrapMeshFilter.mesh = LoadSillyMesh(scrapName);
                // Resting rotation differs between the meshes here, (0, 0, 168) for the silly mesh
                // against (0, 90, -90). The held rotationOffset stays the same.
                scrapItem.restingRotation.Set(0f, 0f, 168f);
                scrapItem.rotationOffset.Set(-12.3f, -166.2f, -521.3f);
                scrapItem.positionOffset.Set(-0.07f, -0.05f, 0.2f);
                scrapItem.verticalOffset = 0.15f;
            } else {
                // The regular mesh sits lower on the ground, with a verticalOffset of 0.07 against
                // 0.15.
                scrapMeshFilter.mesh = GoldSignMesh;
                scrapItem.restingRotation.Set(0f, 90f, -90f);
                scrapItem.rotationOffset.Set(-12.3f, -166.2f, -521.3f);
                scrapItem.positionOffset.Set(-0.04f, -0.1f, 0.22f);
                scrapItem.verticalOffset = 0.07f;
            }
            // Silly mode replaces all six clips by name. Regular mode uses six shared clips with
            // no null fallback, so those shared fields are assigned as they stand.
            if (Config.configSillyScrap.Value) {
                scrapItem.grabSFX = LoadSillySFX("ShovelPickUp1");
                scrapItem.dropSFX = LoadSillySFX("DropMetalObjectMid1");
                shovelScript.hitSFX[0] = LoadSillySFX("ShovelHit1");
                shovelScript.hitSFX[1] = LoadSillySFX("ShovelHit2");
                shovelScript.reelUp = LoadSillySFX("ShovelReel");
                shovelScript.swing = LoadSillySFX("ShovelSwing");
            } else {
                scrapItem.grabSFX = SharedSFXShovelPickUp;
                scrapItem.dropSFX = SharedSFXDropMetalObject2;
                shovelScript.hitSFX[0] = SharedSFXShovelHit0;
                shovelScript.hitSFX[1] = SharedSFXShovelHit1;
                shovelScript.reelUp = SharedSFXShovelReel;
                shovelScript.swing = SharedSFXShovelSwing;
            }
            // The silly icon is used in silly mode or when the shared scrap icon is null.
            if (Config.configSillyScrap.Value || SharedItemIconScrap == null) {
                scrapItem.itemIcon = SillyItemIcon;
            } else {
                scrapItem.itemIcon = SharedItemIconScrap;
            }
        }
        /// <summary>
        /// Registers the puzzle with a weight of 2 on Assurance, Vow, Rend and Dine, and 3 on
        /// Offense, March and Titan.
        /// </summary>
        public static void GoldPuzzle() {
            string scrapName = "GoldPuzzle";
            int modRarity = 2;
            Item scrapItem = CustomGoldScrapAssets.LoadAsset<Item>("Assets/GoldScrapAssets/" + scrapName + "/" + scrapName + "LCGoldScrapMod.asset");
            // Registers the spawn prefab with Netcode before the spawn-table registration.
            NetworkPrefabs.RegisterNetworkPrefab(scrapItem.spawnPrefab);
            Items.RegisterScrap(scrapItem, modRarity, Levels.LevelTypes.AssuranceLevel | Levels.LevelTypes.VowLevel | Levels.LevelTypes.RendLevel | Levels.LevelTypes.DineLevel);
            Items.RegisterScrap(scrapItem, (modRarity + 1), Levels.LevelTypes.OffenseLevel | Levels.LevelTypes.MarchLevel | Levels.LevelTypes.TitanLevel);
        }
        /// <summary>
        /// Sets the puzzle's mesh, placement, sounds and icon. This is the only item in the group
        /// whose pocket sound is written.
        /// </summary>
        public static void SetGoldPuzzleRuntime() {
            string scrapName = "GoldPuzzle";
            Item scrapItem = CustomGoldScrapAssets.LoadAsset<Item>("Assets/GoldScrapAssets/" + scrapName + "/" + scrapName + "LCGoldScrapMod.asset");
            GameObject scrapPrefab = CustomGoldScrapAssets.LoadAsset<GameObject>("Assets/GoldScrapAssets/" + scrapName + "/" + scrapName + "Prefab.prefab");
            MeshFilter scrapMeshFilter = scrapPrefab.GetComponent<MeshFilter>();
            // The silly mesh is used when silly mode is on or when GoldPuzzleMesh is null.
            if (GoldPuzzleMesh == null || Config.configSillyScrap.Value) {
                scrapMeshFilter.mesh = LoadSillyMesh(scrapName);
                scrapItem.restingRotation.Set(0f, 0f, 90f);
                scrapItem.rotationOffset.Set(0f, 0f, 0f);
                // Only positionOffset differs between the two meshes. The silly mesh is shifted
                // (0, 0.1, -0.33), while the regular mesh uses no offset at all.
                scrapItem.positionOffset.Set(0f, 0.1f, -0.33f);
                scrapItem.verticalOffset = 0.1f;
            } else {
                scrapMeshFilter.mesh = GoldPuzzleMesh;
                scrapItem.restingRotation.Set(0f, 0f, 90f);
                scrapItem.rotationOffset.Set(0f, 0f, 0f);
                scrapItem.positionOffset.Set(0f, 0f, 0f);
                scrapItem.verticalOffset = 0.1f;
            }
            // Silly mode gives the puzzle its own grab, drop and pocket clips.
            if (Config.configSillyScrap.Value) {
                scrapItem.grabSFX = LoadSillySFX("GrabGoldPuzzle");
                scrapItem.dropSFX = LoadSillySFX("DropGoldPuzzle");
                scrapItem.pocketSFX = LoadSillySFX("PocketGoldPuzzle");
            } else {
                scrapItem.grabSFX = SharedSFXShovelPickUp;
                scrapItem.dropSFX = SharedSFXDropMetalObject1;
                // Regular mode explicitly clears pocketSFX. A pocket clip left on the shared Item
                // asset by an earlier silly-mode call therefore does not carry over.
                scrapItem.pocketSFX = null;
            }
            // The silly icon is used in silly mode or when the shared scrap icon is null.
            if (Config.configSillyScrap.Value || SharedItemIconScrap == null) {
                scrapItem.itemIcon = SillyItemIcon;
            } else {
                scrapItem.itemIcon = SharedItemIconScrap;
            }
        }
    }
}
