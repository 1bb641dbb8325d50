/*
 * Holds the mod's shared plugin state, its user settings, a save/load path for captured game
 * assets, per-item setup and two conversion helpers. Load reads SaveData.xml from beside the
 * assembly and copies each stored mesh and sound byte array into the plugin's matching members;
 * Save writes the Data object back and clears ShouldSaveThisRound. The runtime setters then patch
 * the loaded item assets and prefabs, choosing the captured base-game mesh, sound or icon when it
 * is present and silly scrap is off, and a placeholder otherwise. The setters read the static
 * Config entries, so a Config must be built first. MakeReadableMeshCopy rebuilds a mesh from its
 * GPU buffers, and the two converters turn float samples into big-endian bytes and back.
 */
using System;
using System.Linq;
using BepInEx;
using BepInEx.Configuration;
using BepInEx.Logging;
using HarmonyLib;
using UnityEngine;
using UnityEngine.Rendering;
using System.IO;
using System.Reflection;
using System.Xml.Serialization;
using LethalLib.Modules;

namespace LCGoldScrapMod
{
    public partial class Plugin : BaseUnityPlugin
    {
        /// <summary>
        /// Folder holding the mod's assembly, taken from the executing assembly's path when the
        /// plugin instance is created.
        /// </summary>
        public string sAssemblyLocation = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
        public static bool AlreadyAddedUnlockables = false;
        public static bool AlreadyAddedItems = false;
        /// <summary>
        /// Save() sets this back to false once the XML file has been written.
        /// </summary>
        public static bool ShouldSaveThisRound = false;

        /// <summary>
        /// Wraps the mod's BepInEx settings; the entries are static but are only assigned by the
        /// constructor, so they stay null until one Config is built.
        /// </summary>
        public class Config
        {
            public static ConfigEntry<bool> configSaveAssets;
            public static ConfigEntry<bool> configFixScan;
            public static ConfigEntry<bool> configReplaceSFX;
            public static ConfigEntry<bool> configSillyScrap;

            /// <summary>
            /// Bind returns the entry for each section and key pair, creating it with the given
            /// default and description when the config file lacks it; a value already in the file
            /// takes the place of the default.
            /// </summary>
            public Config(ConfigFile cfg)
            {
                configSaveAssets = cfg.Bind(
                    "Load and Save",
                    "Use Save Data",
                    true,
                    "Save the Lethal Company models and sounds that are reused for gold scrap in this mod's folder and load them immediately the next time you play with the mod. Turning this option off saves a bit of memory and performance, but makes it so placeholder models and no sounds are used on gold scrap the next time you boot up the game, up until the moment the base game assets are found and applied again. (true = yes | false = no)"
                );
                configFixScan = cfg.Bind(
                    "Custom Terminal Scan",
                    "Fix Scan Command",
                    true,
                    "Choose whether the terminal's 'Scan' command uses a custom scan to search for scrap, or uses vanilla Lethal Company's scan, which has the possibility of breaking due to a bug. (true = yes | false = no)"
                );
                configReplaceSFX = cfg.Bind(
                    "Replace Sound Effects",
                    "Replace Unique Sounds",
                    true,
                    "Set whether gold scrap that makes unique noise, such as the Airhorn, uses new sounds or vanilla Lethal Company sounds. (true = yes | false = no)"
                );
                // Defaults to false; the runtime setters test this before Replace Unique Sounds,
                // so a true value here wins over that option.
                configSillyScrap = cfg.Bind(
                    "Silly Scrap",
                    "Use Silly Scrap",
                    false,
                    "Set whether gold scrap uses placeholder models and sounds, or switches to Lethal Company assets once loaded. Will overwrite [Replace Sound Effects]. (true = yes | false = no)"
                );
            }
        }
        
        /// <summary>
        /// Shape written to and read from SaveData.xml by XmlSerializer, which handles public
        /// fields like these; the byte arrays are written as base64 text.
        /// </summary>
        [Serializable]
        public class DataToSave
        {
            public Mesh SavedGoldBoltMesh;
            public Mesh SavedGoldenAirhornMesh;
            public Mesh SavedGoldenEggbeaterMesh;
            public Mesh SavedTalkativeGoldBarMesh;
            public Mesh SavedGoldRegisterMainMesh;
            public Mesh SavedGoldRegisterCrankMesh;
            public Mesh SavedGoldRegisterDrawerMesh;
            public Mesh SavedGoldenBootsMesh;
            public Mesh SavedGoldenHornMesh;
            public Mesh SavedPurifiedMaskMesh;
            public Mesh SavedGoldAxleMesh;
            public Mesh SavedGoldJugMesh;
            public Mesh SavedGoldenBellMesh;
            public Mesh SavedGoldenGlassMesh;
            public Mesh SavedGoldMugMesh;
            public Mesh SavedGoldenFlaskMesh;
            public Mesh SavedDuckOfGoldMesh;
            public Mesh SavedGoldSignMesh;
            public Mesh SavedGoldPuzzleMesh;
            public Mesh SavedComedyGoldMesh;
            public Mesh SavedCookieGoldPanMesh;
            public Mesh SavedGolderBarMesh;
            public Mesh SavedMarigoldMesh;
            public Mesh SavedGoldenGruntMesh;
            public Mesh SavedCuddlyGoldMesh;
            public Mesh SavedGoldkeeperMesh;
            public Mesh SavedGoldSpringMesh;
            public Mesh SavedGoldSpringHeadMesh;
            public Mesh SavedGoldenGuardianMesh;
            public Mesh SavedGoldTypeEngineMesh;
            public Mesh SavedTiltControlsMesh;
            public Mesh SavedJacobsLadderMesh;
            public Mesh SavedGoldToyRobotMainMesh;
            public Mesh SavedGoldToyRobotRightMesh;
            public Mesh SavedGoldToyRobotLeftMesh;
            /// <summary>
            /// Sound data kept as raw bytes; each field pairs with a member of the same name minus
            /// the Saved prefix, which Load fills.
            /// </summary>
            public byte[] SavedSharedSFXShovelPickUpBytes;
            public byte[] SavedSharedSFXGrabBottleBytes;
            public byte[] SavedSharedSFXGrabDuckBytes;
            public byte[] SavedSharedSFXDropMetalObject1Bytes;
            public byte[] SavedSharedSFXDropMetalObject2Bytes;
            public byte[] SavedSharedSFXDropMetalObject3Bytes;
            public byte[] SavedSharedSFXDropGlass1Bytes;
            public byte[] SavedSharedSFXDropBellBytes;
            public byte[] SavedSharedSFXDropThinMetalBytes;
            public byte[] SavedSharedSFXDropDuckBytes;
            public byte[] SavedSharedSFXCashRegisterNoiseBytes;
            public byte[] SavedSharedSFXAirhornNoiseBytes;
            public byte[] SavedSharedSFXAirhornFarNoiseBytes;
            public byte[] SavedSharedSFXClownhornNoiseBytes;
            public byte[] SavedSharedSFXClownhornFarNoiseBytes;
            public byte[] SavedSharedSFXOldPhoneNoiseBytes;
            public byte[] SavedSharedSFXWhoopieCushionNoise0Bytes;
            public byte[] SavedSharedSFXWhoopieCushionNoise1Bytes;
            public byte[] SavedSharedSFXWhoopieCushionNoise2Bytes;
            public byte[] SavedSharedSFXWhoopieCushionNoise3Bytes;
            public byte[] SavedSharedSFXShovelHit0Bytes;
            public byte[] SavedSharedSFXShovelHit1Bytes;
            public byte[] SavedSharedSFXShovelReelBytes;
            public byte[] SavedSharedSFXShovelSwingBytes;
            public byte[] SavedSharedSFXFlashlightClipBytes;
            public byte[] SavedSharedSFXFlashlightFlickerBytes;
            public byte[] SavedSharedSFXFlashlightOutBytes;
            public byte[] SavedSharedSFXFlashlightGrabBytes;
            public byte[] SavedSharedSFXFlashlightPocketBytes;
            public byte[] SavedSharedSFXRobotToyCheerBytes;
        }
        public partial class GoldScrapSaveData
        {
            public void Save()
            {
                string location = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                // The same path is rebuilt in Load, so both methods always use SaveData.xml in the
                // assembly's folder.
                string file = Path.Combine(location, "SaveData.xml");

                XmlSerializer xml = new XmlSerializer(typeof(DataToSave));
                // FileMode.Create makes the file or empties an existing one before the new XML is
                // written.
                using (FileStream stream = new FileStream(file, System.IO.FileMode.Create))
                {
                    xml.Serialize(stream, Data);
                }
                // Reached only if serialization did not throw; on an exception the flag stays set.
                ShouldSaveThisRound = false;
            }

            /// <summary>
            /// FileMode.Open throws when SaveData.xml does not exist, so the caller must check for
            /// the file or handle the exception.
            /// </summary>
            public void Load()
            {
                string location = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                string file = Path.Combine(location, "SaveData.xml");

                XmlSerializer xml = new XmlSerializer(typeof(DataToSave));
                using (FileStream stream = new FileStream(file, System.IO.FileMode.Open))
                {
                    // An element missing from the XML leaves its field null, and that null is
                    // copied across; the runtime setters treat a null mesh as not yet captured and
                    // use the placeholder instead.
                    DataToSave output = (DataToSave)xml.Deserialize(stream);
                    GoldBoltMesh = output.SavedGoldBoltMesh;
                    GoldenAirhornMesh = output.SavedGoldenAirhornMesh;
                    GoldenEggbeaterMesh = output.SavedGoldenEggbeaterMesh;
                    TalkativeGoldBarMesh = output.SavedTalkativeGoldBarMesh;
                    GoldRegisterMainMesh = output.SavedGoldRegisterMainMesh;
                    GoldRegisterCrankMesh = output.SavedGoldRegisterCrankMesh;
                    GoldRegisterDrawerMesh = output.SavedGoldRegisterDrawerMesh;
                    GoldenBootsMesh = output.SavedGoldenBootsMesh;
                    GoldenHornMesh = output.SavedGoldenHornMesh;
                    PurifiedMaskMesh = output.SavedPurifiedMaskMesh;
                    GoldAxleMesh = output.SavedGoldAxleMesh;
                    GoldJugMesh = output.SavedGoldJugMesh;
                    GoldenBellMesh = output.SavedGoldenBellMesh;
                    GoldenGlassMesh = output.SavedGoldenGlassMesh;
                    GoldMugMesh = output.SavedGoldMugMesh;
                    GoldenFlaskMesh = output.SavedGoldenFlaskMesh;
                    DuckOfGoldMesh = output.SavedDuckOfGoldMesh;
                    GoldSignMesh = output.SavedGoldSignMesh;
                    GoldPuzzleMesh = output.SavedGoldPuzzleMesh;
                    ComedyGoldMesh = output.SavedComedyGoldMesh;
                    CookieGoldPanMesh = output.SavedCookieGoldPanMesh;
                    GolderBarMesh = output.SavedGolderBarMesh;
                    MarigoldMesh = output.SavedMarigoldMesh;
                    GoldenGruntMesh = output.SavedGoldenGruntMesh;
                    CuddlyGoldMesh = output.SavedCuddlyGoldMesh;
                    GoldkeeperMesh = output.SavedGoldkeeperMesh;
                    GoldSpringMesh = output.SavedGoldSpringMesh;
                    GoldSpringHeadMesh = output.SavedGoldSpringHeadMesh;
                    GoldenGuardianMesh = output.SavedGoldenGuardianMesh;
                    GoldTypeEngineMesh = output.SavedGoldTypeEngineMesh;
                    TiltControlsMesh = output.SavedTiltControlsMesh;
                    JacobsLadderMesh = output.SavedJacobsLadderMesh;
                    GoldToyRobotMainMesh = output.SavedGoldToyRobotMainMesh;
                    GoldToyRobotRightMesh = output.SavedGoldToyRobotRightMesh;
                    GoldToyRobotLeftMesh = output.SavedGoldToyRobotLeftMesh;
                    // From here on the sound byte arrays are restored the same way as the meshes
                    // above.
                    SharedSFXShovelPickUpBytes = output.SavedSharedSFXShovelPickUpBytes;
                    SharedSFXGrabBottleBytes = output.SavedSharedSFXGrabBottleBytes;
                    SharedSFXGrabDuckBytes = output.SavedSharedSFXGrabDuckBytes;
                    SharedSFXDropMetalObject1Bytes = output.SavedSharedSFXDropMetalObject1Bytes;
                    SharedSFXDropMetalObject2Bytes = output.SavedSharedSFXDropMetalObject2Bytes;
                    SharedSFXDropMetalObject3Bytes = output.SavedSharedSFXDropMetalObject3Bytes;
                    SharedSFXDropGlass1Bytes = output.SavedSharedSFXDropGlass1Bytes;
                    SharedSFXDropBellBytes = output.SavedSharedSFXDropBellBytes;
                    SharedSFXDropThinMetalBytes = output.SavedSharedSFXDropThinMetalBytes;
                    SharedSFXDropDuckBytes = output.SavedSharedSFXDropDuckBytes;
                    SharedSFXCashRegisterNoiseBytes = output.SavedSharedSFXCashRegisterNoiseBytes;
                    SharedSFXAirhornNoiseBytes = output.SavedSharedSFXAirhornNoiseBytes;
                    SharedSFXAirhornFarNoiseBytes = output.SavedSharedSFXAirhornFarNoiseBytes;
                    SharedSFXClownhornNoiseBytes = output.SavedSharedSFXClownhornNoiseBytes;
                    SharedSFXClownhornFarNoiseBytes = output.SavedSharedSFXClownhornFarNoiseBytes;
                    SharedSFXOldPhoneNoiseBytes = output.SavedSharedSFXOldPhoneNoiseBytes;
                    SharedSFXWhoopieCushionNoise0Bytes = output.SavedSharedSFXWhoopieCushionNoise0Bytes;
                    SharedSFXWhoopieCushionNoise1Bytes = output.SavedSharedSFXWhoopieCushionNoise1Bytes;
                    SharedSFXWhoopieCushionNoise2Bytes = output.SavedSharedSFXWhoopieCushionNoise2Bytes;
                    SharedSFXWhoopieCushionNoise3Bytes = output.SavedSharedSFXWhoopieCushionNoise3Bytes;
                    SharedSFXShovelHit0Bytes = output.SavedSharedSFXShovelHit0Bytes;
                    SharedSFXShovelHit1Bytes = output.SavedSharedSFXShovelHit1Bytes;
                    SharedSFXShovelReelBytes = output.SavedSharedSFXShovelReelBytes;
                    SharedSFXShovelSwingBytes = output.SavedSharedSFXShovelSwingBytes;
                    SharedSFXFlashlightClipBytes = output.SavedSharedSFXFlashlightClipBytes;
                    SharedSFXFlashlightFlickerBytes = output.SavedSharedSFXFlashlightFlickerBytes;
                    SharedSFXFlashlightOutBytes = output.SavedSharedSFXFlashlightOutBytes;
                    SharedSFXFlashlightGrabBytes = output.SavedSharedSFXFlashlightGrabBytes;
                    SharedSFXFlashlightPocketBytes = output.SavedSharedSFXFlashlightPocketBytes;
                    SharedSFXRobotToyCheerBytes = output.SavedSharedSFXRobotToyCheerBytes;
                }
            }
        }

        public static float MeshScaleMultiplier = 1.025f;
        /// <summary>
        /// One flag per base-game asset or sound the mod looks for; all start false as static
        /// fields and live for the whole process.
        /// </summary>
        public static bool CheckedGoldBoltMesh = false;
        public static bool CheckedGoldenAirhornMesh = false;
        public static bool CheckedGoldenEggbeaterMesh = false;
        public static bool CheckedTalkativeGoldBarMesh = false;
        public static bool CheckedGoldRegisterMesh = false;
        public static bool CheckedGoldenBootsMesh = false;
        public static bool CheckedGoldenHornMesh = false;
        public static bool CheckedPurifiedMaskMesh = false;
        public static bool CheckedGoldAxleMesh = false;
        public static bool CheckedGoldJugMesh = false;
        public static bool CheckedGoldenBellMesh = false;
        public static bool CheckedGoldenGlassMesh = false;
        public static bool CheckedGoldMugMesh = false;
        public static bool CheckedGoldenFlaskMesh = false;
        public static bool CheckedDuckOfGoldMesh = false;
        public static bool CheckedGoldSignMesh = false;
        public static bool CheckedGoldPuzzleMesh = false;
        public static bool CheckedComedyGoldMesh = false;
        public static bool CheckedCookieGoldPanMesh = false;
        public static bool CheckedGolderBarMesh = false;
        public static bool CheckedMarigoldMesh = false;
        public static bool CheckedGoldenGruntMesh = false;
        public static bool CheckedCuddlyGoldMesh = false;
        public static bool CheckedGoldkeeperMesh = false;
        public static bool CheckedGoldSpringMesh = false;
        public static bool CheckedGoldenGuardianMesh = false;
        public static bool CheckedGoldTypeEngineMesh = false;
        public static bool CheckedTiltControlsMesh = false;
        public static bool CheckedJacobsLadderMesh = false;
        public static bool CheckedGoldToyRobotMesh = false;
        public static bool CheckedAirhornSound = false;
        public static bool CheckedAirhornFarSound = false;
        public static bool CheckedOldPhoneSound = false;
        public static bool CheckedCashRegisterSound = false;
        public static bool CheckedClownhornSound = false;
        public static bool CheckedClownhornFarSound = false;
        public static bool CheckedShovel = false;
        public static bool CheckedStopSign = false;
        public static bool CheckedYieldSign = false;
        public static bool CheckedWhoopieCushion0Sound = false;
        public static bool CheckedWhoopieCushion1Sound = false;
        public static bool CheckedWhoopieCushion2Sound = false;
        public static bool CheckedWhoopieCushion3Sound = false;
        public static bool CheckedFlashlightOutSound = false;
        public static bool CheckedFlashlightFlickerSound = false;
        public static bool CheckedFlashlightClipSound = false;
        public static bool CheckedRobotToyCheerSound = false;
        /// <summary>
        /// Round-level gold nugget state; it starts at zero and true and is not changed by the
        /// methods shown here.
        /// </summary>
        public static int GoldNuggetValueThisRound = 0;
        public static bool FirstGoldNuggetThisGame = true;

        /// <summary>
        /// Patches the JacobsLadder item asset and prefab in memory, so everything spawned from
        /// them afterwards picks up these lights, meshes, sounds and icon; it can be called again
        /// to re-pick assets after new ones are captured.
        /// </summary>
        public static void SetJacobsLadderRuntime()
        {
            string ItemName = "JacobsLadder";
            Item Item = CustomGoldScrapAssets.LoadAsset<Item>($@"Assets/GoldScrapAssets/{ItemName}/{ItemName}LCGoldScrapMod.asset");
            GameObject ItemPrefab = CustomGoldScrapAssets.LoadAsset<GameObject>($@"Assets/GoldScrapAssets/{ItemName}/{ItemName}Prefab.prefab");

            FlashlightItem FlashlightScript = ItemPrefab.GetComponent<FlashlightItem>();
            // Depends on the prefab's child order: child 1 is the bulb light, child 2 its glow and
            // child 3 the rod mesh, so reordering the prefab breaks these lookups.
            MeshFilter RodMeshFilter = ItemPrefab.transform.GetChild(3).GetComponent<MeshFilter>();
            GameObject FlashlightBulbGameObject = ItemPrefab.transform.GetChild(1).gameObject;
            GameObject FlashlightBulbGlowGameObject = ItemPrefab.transform.GetChild(2).gameObject;

            FlashlightScript.flashlightBulb = FlashlightBulbGameObject.GetComponent<Light>();
            FlashlightScript.flashlightBulbGlow = FlashlightBulbGlowGameObject.GetComponent<Light>();
            FlashlightScript.flashlightBulb.intensity = 600;
            FlashlightScript.flashlightBulb.lightShadowCasterMode = LightShadowCasterMode.Everything;
            FlashlightScript.flashlightBulb.shadows = LightShadows.Hard;
            // Both lights begin switched off so the item starts unlit.
            FlashlightScript.flashlightBulb.enabled = false;
            FlashlightScript.flashlightBulbGlow.lightShadowCasterMode = LightShadowCasterMode.Everything;
            FlashlightScript.flashlightBulbGlow.shadows = LightShadows.Hard;
            FlashlightScript.flashlightBulbGlow.enabled = false;
            FlashlightScript.initialIntensity = FlashlightScript.flashlightBulb.intensity;

            // The placeholder is used either when no base-game mesh has been captured or when
            // silly scrap is on; otherwise the captured mesh is assigned.
            if (JacobsLadderMesh == null || Config.configSillyScrap.Value)
            {
                RodMeshFilter.mesh = LoadSillyMesh(ItemName);
            }
            else
            {
                RodMeshFilter.mesh = JacobsLadderMesh;
            }
            if (Config.configSillyScrap.Value)
            {
                Item.grabSFX = LoadSillySFX("FlashlightGrab");
                Item.dropSFX = LoadSillySFX("DropMetalObjectLight3");
                Item.pocketSFX = LoadSillySFX("FlashlightPocket");
                FlashlightScript.outOfBatteriesClip = LoadSillySFX("FlashlightOut");
                FlashlightScript.flashlightFlicker = LoadSillySFX("FlashlightFlicker");
                // flashlightClips must already hold at least two entries, since both slots are
                // written by index.
                FlashlightScript.flashlightClips[0] = LoadSillySFX("FlashlightClick1");
                FlashlightScript.flashlightClips[1] = LoadSillySFX("FlashlightClick2");
            }
            else
            {
                Item.grabSFX = SharedSFXFlashlightGrab;
                Item.dropSFX = SharedSFXDropMetalObject1;
                Item.pocketSFX = SharedSFXFlashlightPocket;
                FlashlightScript.outOfBatteriesClip = SharedSFXFlashlightOut;
                FlashlightScript.flashlightFlicker = SharedSFXFlashlightFlicker;
                // Both click slots get the same shared clip, whereas silly mode loads two separate
                // click sounds.
                FlashlightScript.flashlightClips[0] = SharedSFXFlashlightClip;
                FlashlightScript.flashlightClips[1] = SharedSFXFlashlightClip;
            }
            // The flashlight icon is used only when silly scrap is off and that icon has been
            // captured.
            if (Config.configSillyScrap.Value || SharedItemIconFlashlight == null)
            {
                Item.itemIcon = SillyItemIcon;
            }
            else
            {
                Item.itemIcon = SharedItemIconFlashlight;
            }
        }

        /// <summary>
        /// Registers the robot's spawn prefab for networking and adds it to the scrap pools: rarity
        /// 3 on Assurance, Vow, March and Rend, and 4 (3 + 1) on Offense, Dine and Titan.
        /// </summary>
        public static void GoldToyRobot()
        {
            string ItemName = "GoldToyRobot";
            const int BaseItemRarity = 3;
            Item Item = CustomGoldScrapAssets.LoadAsset<Item>($@"Assets/GoldScrapAssets/{ItemName}/{ItemName}LCGoldScrapMod.asset");
            NetworkPrefabs.RegisterNetworkPrefab(Item.spawnPrefab);
            Items.RegisterScrap(Item, BaseItemRarity + 0, Levels.LevelTypes.AssuranceLevel | Levels.LevelTypes.VowLevel | Levels.LevelTypes.MarchLevel | Levels.LevelTypes.RendLevel);
            Items.RegisterScrap(Item, BaseItemRarity + 1, Levels.LevelTypes.OffenseLevel | Levels.LevelTypes.DineLevel | Levels.LevelTypes.TitanLevel);
        }

        /// <summary>
        /// Patches the GoldToyRobot asset and prefab at runtime; child 1 holds the right mesh,
        /// child 2 the left, and the root holds the main mesh.
        /// </summary>
        public static void SetGoldToyRobotRuntime()
        {
            string ItemName = "GoldToyRobot";
            Item Item = CustomGoldScrapAssets.LoadAsset<Item>($@"Assets/GoldScrapAssets/{ItemName}/{ItemName}LCGoldScrapMod.asset");
            GameObject ItemPrefab = CustomGoldScrapAssets.LoadAsset<GameObject>($@"Assets/GoldScrapAssets/{ItemName}/{ItemName}Prefab.prefab");

            GameObject RightMeshGameObject = ItemPrefab.transform.GetChild(1).gameObject;
            GameObject LeftMeshGameObject = ItemPrefab.transform.GetChild(2).gameObject;

            AnimatedItem AnimatedItem = ItemPrefab.GetComponent<AnimatedItem>();
            MeshFilter MainMeshFilter = ItemPrefab.GetComponent<MeshFilter>();
            MeshFilter RightMeshFilter = RightMeshGameObject.GetComponent<MeshFilter>();
            MeshFilter LeftMeshFilter = LeftMeshGameObject.GetComponent<MeshFilter>();

            // All three captured meshes are needed for the gold version; if any one is null, or
            // silly scrap is on, only the main filter gets the placeholder and the side filters
            // are left as they are.
            if (GoldToyRobotMainMesh == null || GoldToyRobotRightMesh == null || GoldToyRobotLeftMesh == null || Config.configSillyScrap.Value)
            {
                MainMeshFilter.mesh = LoadSillyMesh(ItemName);
                // The placeholder and the captured meshes use different hold offsets; for example
                // the vertical offset is 0.3 here and 0.44 in the other branch, while the resting
                // rotation is the same in both.
                Item.restingRotation.Set(-90, 0, 0);
                Item.rotationOffset.Set(-10, 89.46f, 110);
                Item.positionOffset.Set(-0.15f, 0.12f, -0.4f);
                Item.verticalOffset = 0.3f;
            }
            else
            {
                MainMeshFilter.mesh = GoldToyRobotMainMesh;
                RightMeshFilter.mesh = GoldToyRobotRightMesh;
                LeftMeshFilter.mesh = GoldToyRobotLeftMesh;
                Item.restingRotation.Set(-90, 0, 0);
                Item.rotationOffset.Set(8, 89.46f, 110);
                Item.positionOffset.Set(0, 0.09f, -0.15f);
                Item.verticalOffset = 0.44f;
            }
            // The four branches cover every combination of the two settings and whether the cheer
            // clip exists, so grabAudio is set in each case.
            if (Config.configSillyScrap.Value)
            {
                Item.grabSFX = LoadSillySFX("ShovelPickUp1");
                Item.dropSFX = LoadSillySFX("DropMetalObjectMid2");
                AnimatedItem.grabAudio = LoadSillySFX("RobotToyCheer");
            }
            else if (!Config.configSillyScrap.Value && Config.configReplaceSFX.Value)
            {
                // With Replace Unique Sounds on, the grab animation plays the mod's own
                // ToyRobotSFX, while grab and drop use the shared base-game clips.
                Item.grabSFX = SharedSFXShovelPickUp;
                Item.dropSFX = SharedSFXDropMetalObject2;
                AnimatedItem.grabAudio = LoadReplaceSFX("ToyRobotSFX");
            }
            else if (!Config.configSillyScrap.Value && !Config.configReplaceSFX.Value && SharedSFXRobotToyCheer == null)
            {
                // Replacement is off, but no base-game cheer has been captured, so the mod's own
                // sound fills in.
                Item.grabSFX = SharedSFXShovelPickUp;
                Item.dropSFX = SharedSFXDropMetalObject2;
                AnimatedItem.grabAudio = LoadReplaceSFX("ToyRobotSFX");
            }
            else if (!Config.configSillyScrap.Value && !Config.configReplaceSFX.Value && SharedSFXRobotToyCheer != null)
            {
                // Only in this case, with silly scrap off, replacement off and the cheer captured,
                // does the base-game cheer play.
                Item.grabSFX = SharedSFXShovelPickUp;
                Item.dropSFX = SharedSFXDropMetalObject2;
                AnimatedItem.grabAudio = SharedSFXRobotToyCheer;
            }
            // The generic scrap icon is used only when silly scrap is off and that icon has been
            // captured.
            if (Config.configSillyScrap.Value || SharedItemIconScrap == null)
            {
                Item.itemIcon = SillyItemIcon;
            }
            else
            {
                Item.itemIcon = SharedItemIconScrap;
            }
        }
        /// <summary>
        /// The nugget is loaded from the shop terminal asset path and only registered as a network
        /// prefab; it is not added to any level's scrap pool here.
        /// </summary>
        public static void GoldNugget()
        {
            string ItemName = "GoldNugget";
            Item Item = CustomGoldScrapAssets.LoadAsset<Item>($@"Assets/GoldScrapShop/GoldScrapShopTerminal/{ItemName}/{ItemName}GoldScrapShop.asset");
            NetworkPrefabs.RegisterNetworkPrefab(Item.spawnPrefab);
        }
        public static void SetGoldNuggetRuntime()
        {
            string ItemName = "GoldNugget";
            Item Item = CustomGoldScrapAssets.LoadAsset<Item>($@"Assets/GoldScrapShop/GoldScrapShopTerminal/{ItemName}/{ItemName}GoldScrapShop.asset");
            // Unlike the other items, the drop sound is set to the shared clip even when silly
            // scrap is on, and takes whatever value that clip holds at this moment.
            Item.dropSFX = SharedSFXDropMetalObject1;
            if (Config.configSillyScrap.Value || SharedItemIconScrap == null)
            {
                Item.itemIcon = SillyItemIcon;
            }
            else
            {
                Item.itemIcon = SharedItemIconScrap;
            }
        }

        /// <summary>
        /// Builds a new, script-created mesh by copying the source's raw vertex and index bytes off
        /// the GPU, so its data can be read even when the source's cannot.
        /// </summary>
        public static Mesh MakeReadableMeshCopy(Mesh nonReadableMesh)
        {
            Mesh meshCopy = new Mesh();
            meshCopy.indexFormat = nonReadableMesh.indexFormat;

            GraphicsBuffer verticesBuffer = nonReadableMesh.GetVertexBuffer(0);
            // The byte size is stride times count; for example 100 vertices of 32 bytes each give
            // a 3200-byte buffer.
            int totalSize = verticesBuffer.stride * verticesBuffer.count;
            byte[] data = new byte[totalSize];
            verticesBuffer.GetData(data);
            // Giving the same vertex count and attribute layout lets the copied bytes be read as
            // the same vertices.
            meshCopy.SetVertexBufferParams(nonReadableMesh.vertexCount, nonReadableMesh.GetVertexAttributes());
            meshCopy.SetVertexBufferData(data, 0, 0, totalSize);
            // The GraphicsBuffer returned by GetVertexBuffer is released once its data has been
            // copied; the index buffer below is released the same way.
            verticesBuffer.Release();

            meshCopy.subMeshCount = nonReadableMesh.subMeshCount;
            GraphicsBuffer indexesBuffer = nonReadableMesh.GetIndexBuffer();
            // For a 16-bit index format the stride is 2, so 300 indices take 600 bytes; a 32-bit
            // format takes 4 bytes per index.
            int indicesTotalSize = indexesBuffer.stride * indexesBuffer.count;
            byte[] indexesData = new byte[indicesTotalSize];
            indexesBuffer.GetData(indexesData);
            meshCopy.SetIndexBufferParams(indexesBuffer.count, nonReadableMesh.indexFormat);
            meshCopy.SetIndexBufferData(indexesData, 0, 0, indicesTotalSize);
            indexesBuffer.Release();

            // Submeshes are laid out back to back in the copied index buffer: with 36 indices in
            // submesh 0 and 24 in submesh 1, they start at 0 and at 36.
            uint currentIndexOffset = 0;
            for (int i = 0; i < meshCopy.subMeshCount; i++)
            {
                uint subMeshIndexCount = nonReadableMesh.GetIndexCount(i);
                meshCopy.SetSubMesh(i, new SubMeshDescriptor((int)currentIndexOffset, (int)subMeshIndexCount));
                currentIndexOffset += subMeshIndexCount;
            }

            // Normals are rebuilt from the triangles, replacing any copied from the source, and
            // the bounds are rebuilt to fit the copied vertices.
            meshCopy.RecalculateNormals();
            meshCopy.RecalculateBounds();

            return meshCopy;
        }

        /// <summary>
        /// Scales each sample by int.MaxValue and writes the result as a 4-byte float in big-endian
        /// order; the output is four times the input's length.
        /// </summary>
        public static byte[] ConvertFloatToByte(float[] array)
        {
            byte[] bytes = new byte[array.Length * 4];
            for (int i = 0; i < array.Length; i++)
            {
                // The product is still a float, since int.MaxValue becomes 2147483648f, so
                // GetBytes yields 4 bytes; for example 0.5 becomes 1073741824.
                byte[] bytePart = BitConverter.GetBytes(array[i] * int.MaxValue);
                Array.Copy(bytePart, 0, bytes, (i * 4), bytePart.Length);
                // On little-endian machines each 4-byte group is reversed, so 1073741824f is
                // stored as 4E 80 00 00 on any machine.
                if (BitConverter.IsLittleEndian) Array.Reverse(bytes, (i * 4), 4);
            }               
            return bytes;
        }

        /// <summary>
        /// Inverse of ConvertFloatToByte; bytes 4E 80 00 00 decode to 1073741824, which divides
        /// back to 0.5.
        /// </summary>
        public static float[] ConvertByteToFloat(byte[] array)
        {
            // The length is rounded down to whole samples; 10 bytes give 2 floats, and the last 2
            // bytes are ignored. The bytes are reordered in a copy, so the caller's array is kept.
            array = (byte[])array.Clone();
            float[] floatArr = new float[array.Length / 4];
            for (int i = 0; i < floatArr.Length; i++)
            {
                // This undoes the big-endian order written by ConvertFloatToByte, so BitConverter
                // reads the float correctly on little-endian machines.
                if (BitConverter.IsLittleEndian) Array.Reverse(array, (i * 4), 4);
                floatArr[i] = BitConverter.ToSingle(array, (i * 4)) / int.MaxValue;
            }
            return floatArr;
        }
    }
}
