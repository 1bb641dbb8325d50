/*
 * Entry point of a BepInEx plugin that adds gold-themed scrap items. On Awake it applies this
 * assembly's Harmony patches, reads config and invokes attributed initializer methods. It then
 * loads one asset bundle from the plugin's folder and builds every item in a fixed order: first
 * the awake setup, then an optional save-data load, then miscellaneous assets, audio clips and the
 * runtime setup. The many static fields are shared state for the partial class; the loaders here
 * need `CustomGoldScrapAssets` to be non-null before they are called.
 */
using BepInEx;
using BepInEx.Configuration;
using BepInEx.Logging;
using GameNetcodeStuff;
using HarmonyLib;
using HarmonyLib.Tools;
using Unity.Netcode;
using UnityEngine;
using LethalLib.Modules;

namespace LCGoldScrapMod
{
    [BepInPlugin("LCGoldScrapMod", "LCGoldScrapMod", "1.2.0")]
    [BepInDependency("evaisa.lethallib", BepInDependency.DependencyFlags.HardDependency)]
    public partial class Plugin : BaseUnityPlugin
    {
        /// <summary>
        /// Set to this component at the start of Awake, so static code can reach the plugin
        /// instance; it is null before Awake runs.
        /// </summary>
        public static Plugin instance;
        /// <summary>
        /// Hides the inherited instance logger with a static one so that static methods of this
        /// partial class can log; it is null until Awake copies `base.Logger` into it.
        /// </summary>
        internal new static ManualLogSource Logger;

        // Asset Bundle
        public static AssetBundle CustomGoldScrapAssets;

        // Save Data
        public static GoldScrapSaveData SaveData;

        // Multiplayer
        public static bool PlayerIsHost;

        // Assets & Stuff
        public static Sprite SharedItemIconScrap; // This is the icon used for gold and it's variants
        /// <summary>
        /// Sprites that several items share. `SharedItemIconScrap` and `SharedItemIconFlashlight`
        /// are not loaded in this file.
        /// </summary>
        public static Sprite SharedItemIconFlashlight; // This is the icon used for wind-up flashlights

        // Stock Audio
        public static AudioClip SharedSFXShovelPickUp;
        /// <summary>
        /// The shared stock-audio clips are not assigned in this file; Awake's
        /// `SetAllItemsAudioClips` step runs after the bundle and any save data have loaded.
        /// </summary>
        public static AudioClip SharedSFXGrabBottle;
        public static AudioClip SharedSFXGrabDuck;
        public static AudioClip SharedSFXDropMetalObject1;
        public static AudioClip SharedSFXDropMetalObject2;
        public static AudioClip SharedSFXDropMetalObject3;
        public static AudioClip SharedSFXDropGlass1;
        public static AudioClip SharedSFXDropBell;
        public static AudioClip SharedSFXDropThinMetal;
        public static AudioClip SharedSFXDropDuck;
        public static AudioClip SharedSFXCashRegisterNoise;
        public static AudioClip SharedSFXAirhornNoise;
        public static AudioClip SharedSFXAirhornFarNoise;
        public static AudioClip SharedSFXClownhornNoise;
        public static AudioClip SharedSFXClownhornFarNoise;
        public static AudioClip SharedSFXOldPhoneNoise;
        public static AudioClip SharedSFXWhoopieCushionNoise0;
        public static AudioClip SharedSFXWhoopieCushionNoise1;
        public static AudioClip SharedSFXWhoopieCushionNoise2;
        public static AudioClip SharedSFXWhoopieCushionNoise3;
        public static AudioClip SharedSFXShovelHit0;
        public static AudioClip SharedSFXShovelHit1;
        public static AudioClip SharedSFXShovelReel;
        public static AudioClip SharedSFXShovelSwing;
        public static AudioClip SharedSFXFlashlightClip;
        public static AudioClip SharedSFXFlashlightFlicker;
        public static AudioClip SharedSFXFlashlightOut;
        public static AudioClip SharedSFXFlashlightGrab;
        public static AudioClip SharedSFXFlashlightPocket;
        public static AudioClip SharedSFXRobotToyCheer;

        // Meshes to be loaded
        public static Mesh GoldBoltMesh;
        /// <summary>
        /// Mesh fields, one per item or per item part. The register, spring and toy robot each have
        /// several fields because their models are split into separate meshes.
        /// </summary>
        public static Mesh GoldenAirhornMesh;
        public static Mesh GoldenEggbeaterMesh;
        public static Mesh TalkativeGoldBarMesh;
        public static Mesh GoldRegisterMainMesh;
        public static Mesh GoldRegisterCrankMesh;
        public static Mesh GoldRegisterDrawerMesh;
        public static Mesh GoldenBootsMesh;
        public static Mesh GoldenHornMesh;
        public static Mesh PurifiedMaskMesh;
        public static Mesh GoldAxleMesh;
        public static Mesh GoldJugMesh;
        public static Mesh GoldenBellMesh;
        public static Mesh GoldenGlassMesh;
        public static Mesh GoldMugMesh;
        public static Mesh GoldenFlaskMesh;
        public static Mesh DuckOfGoldMesh;
        public static Mesh GoldSignMesh;
        public static Mesh GoldPuzzleMesh;
        public static Mesh ComedyGoldMesh;
        public static Mesh CookieGoldPanMesh;
        public static Mesh GolderBarMesh;
        public static Mesh MarigoldMesh;
        public static Mesh GoldenGruntMesh;
        public static Mesh CuddlyGoldMesh;
        public static Mesh GoldkeeperMesh;
        public static Mesh GoldSpringMesh;
        public static Mesh GoldSpringHeadMesh;
        public static Mesh GoldenGuardianMesh;
        public static Mesh GoldTypeEngineMesh;
        public static Mesh TiltControlsMesh;
        public static Mesh JacobsLadderMesh;
        public static Mesh GoldToyRobotMainMesh;
        public static Mesh GoldToyRobotRightMesh;
        public static Mesh GoldToyRobotLeftMesh;

        // Byte Arrays for the SFX
        public static byte[] SharedSFXShovelPickUpBytes;
        /// <summary>
        /// Each byte array is named after the AudioClip field above it, with a Bytes suffix;
        /// nothing in this file reads or writes them.
        /// </summary>
        public static byte[] SharedSFXGrabBottleBytes;
        public static byte[] SharedSFXGrabDuckBytes;
        public static byte[] SharedSFXDropMetalObject1Bytes;
        public static byte[] SharedSFXDropMetalObject2Bytes;
        public static byte[] SharedSFXDropMetalObject3Bytes;
        public static byte[] SharedSFXDropGlass1Bytes;
        public static byte[] SharedSFXDropBellBytes;
        public static byte[] SharedSFXDropThinMetalBytes;
        public static byte[] SharedSFXDropDuckBytes;
        public static byte[] SharedSFXCashRegisterNoiseBytes;
        public static byte[] SharedSFXAirhornNoiseBytes;
        public static byte[] SharedSFXAirhornFarNoiseBytes;
        public static byte[] SharedSFXClownhornNoiseBytes;
        public static byte[] SharedSFXClownhornFarNoiseBytes;
        public static byte[] SharedSFXOldPhoneNoiseBytes;
        public static byte[] SharedSFXWhoopieCushionNoise0Bytes;
        public static byte[] SharedSFXWhoopieCushionNoise1Bytes;
        public static byte[] SharedSFXWhoopieCushionNoise2Bytes;
        public static byte[] SharedSFXWhoopieCushionNoise3Bytes;
        public static byte[] SharedSFXShovelHit0Bytes;
        public static byte[] SharedSFXShovelHit1Bytes;
        public static byte[] SharedSFXShovelReelBytes;
        public static byte[] SharedSFXShovelSwingBytes;
        public static byte[] SharedSFXFlashlightClipBytes;
        public static byte[] SharedSFXFlashlightFlickerBytes;
        public static byte[] SharedSFXFlashlightOutBytes;
        public static byte[] SharedSFXFlashlightGrabBytes;
        public static byte[] SharedSFXFlashlightPocketBytes;
        public static byte[] SharedSFXRobotToyCheerBytes;

        // Misc
        public static Sprite SillyItemIcon; // This sprite doesn't matter, it's a placeholder to keep my sanity
        public static AudioClip SharedSFXPlaceShipObject;

        // Confirm Purchase
        public static TerminalKeyword KeywordBuy;
        /// <summary>
        /// Terminal keyword and noun references for the buy, info and confirm flow; nothing in this
        /// file assigns them.
        /// </summary>
        public static TerminalKeyword KeywordInfo;
        public static TerminalKeyword KeywordConfirm;
        public static CompatibleNoun CompatibleNounDeny;

        // Config Options
        public static Config myConfig { get; internal set; }

        /// <summary>
        /// Order matters here: the logger must exist before the first log call, and the config must
        /// be read before the asset-bundle branch checks its values. The bundle must load before
        /// any of the item setup steps, because they draw assets from it.
        /// </summary>
        private void Awake()
        {
            // Set BepInEx Instance
            instance = this;

            // Assigned before the first LogInfo below; any logging through the static Logger
            // before this line would dereference null.
            Logger = base.Logger;

            Logger.LogInfo("Plugin LCGoldScrapMod is loaded!");
            // PatchAll applies every Harmony patch class in this assembly, under the id
            // "LCGoldScrapMod", before any assets exist. Harmony's file log is switched off only
            // after patching.
            Harmony harmony = new Harmony("LCGoldScrapMod");
            harmony.PatchAll();
            HarmonyFileLog.Enabled = false;

            // Grab Config Values
            myConfig = new Config(base.Config);

            // Scans every type in this assembly for methods marked `RuntimeInitializeOnLoadMethod`
            // and calls them by hand.
            System.Type[] types = System.Reflection.Assembly.GetExecutingAssembly().GetTypes();
            foreach (var type in types)
            {
                // Only non-public methods, static or instance, are searched. A public attributed
                // method is never found and so never invoked by this loop.
                var methods = type.GetMethods(System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance
                                                                         | System.Reflection.BindingFlags.Static);
                foreach (var method in methods)
                {
                    // Passing false means only attributes declared directly on the method count,
                    // not inherited ones.
                    var attributes = method.GetCustomAttributes(typeof(RuntimeInitializeOnLoadMethodAttribute), false);
                    if(attributes.Length > 0)
                    {
                        // Invoked with no target and no arguments, so each attributed method found
                        // must be static and take no parameters.
                        method.Invoke(null, null);
                    }
                }
            }

            // Make sure the asset bundle loads!
            CustomGoldScrapAssets = AssetBundle.LoadFromFile(System.IO.Path.Combine(sAssemblyLocation, "goldscrapassetbundle"));
            // LoadFromFile returns null when the file "goldscrapassetbundle" next to the assembly
            // can't be loaded. The early return then skips all item, save, audio and runtime
            // setup, leaving every asset field unset.
            if (CustomGoldScrapAssets == null)
            {
                Logger.LogError("Failed to load LCGoldScrapMod asset bundle");
                return;
            }
            else
			{
                // After a successful load the steps run in a set order: SetAllItemsAwake, the
                // save-data branch, LoadMiscellaneous, SetAllItemsAudioClips, then
                // SetAllItemsRuntime, which ends with PostSetExistingPrefabs.
                Logger.LogInfo("Loaded LCGoldScrapMod asset bundle");

                // Set Awake of all Gold Scraps
                SetAllItemsAwake();

                // If Config is set and save exists, load save
                if (Config.configSaveAssets.Value && !Config.configSillyScrap.Value)
                {
                    // The save file is looked up as "SaveData.xml" in the same folder as the
                    // assembly. It is only considered when saving assets is on and silly scrap is
                    // off.
                    string path = System.IO.Path.Combine(sAssemblyLocation, "SaveData.xml");
                    if(System.IO.File.Exists(path))
                    {
                        Logger.LogInfo("LOADING LCGOLDSCRAPMOD SAVEDATA...");
                        // SaveData is created and loaded only when that file exists; in every
                        // other branch it stays null, so code reading it must expect null.
                        SaveData = new GoldScrapSaveData();
                        SaveData.Load();
                    }
                    else
                    {
                        // A missing file is only a warning; setup continues without saved data.
                        Logger.LogWarning("No LCGoldScrapMod SaveData exists yet");
                    }
                }
                else if (Config.configSaveAssets.Value == false && !Config.configSillyScrap.Value)
                {
                    // The three branches cover all config combinations. Save on with silly off
                    // loads the save, save off with silly off only logs, and silly on only logs
                    // whatever the save setting is.
                    Logger.LogInfo("Config [Load and Save] is set to FALSE. Assets will not be loaded, but applied during gameplay.");
                }
                else if (Config.configSillyScrap.Value == true)
				{
                    // This branch loads nothing itself; it only logs before the shared steps below
                    // run.
                    Logger.LogInfo("Config [Silly Scrap] is set to TRUE. Loading silliness...");
                }

                // Misc
                LoadMiscellaneous();
                // Get and set Audio Clips for ALL Gold Scrap
                SetAllItemsAudioClips();
                // Set Runtime of all Gold Scrap
                SetAllItemsRuntime();
            }
        }

        /// <summary>
        /// Scans all objects tagged "Player" and sets PlayerIsHost from the first one named
        /// "Player" whose PlayerControllerB is both owned by the server and the host.
        /// </summary>
        public static void GetCurrentPlayer()
		{
            // FindGameObjectsWithTag returns only active objects. With an empty array the loop
            // never runs and PlayerIsHost keeps whatever value it had before.
            GameObject[] players = GameObject.FindGameObjectsWithTag("Player");

            foreach(GameObject player in players)
			{
                PlayerControllerB playerController = player.gameObject.GetComponent<PlayerControllerB>();
                // Conditions are checked left to right: name first, then ownership, then host
                // status. All three must hold for a match.
                if (player.gameObject.name == "Player" && playerController.IsOwnedByServer && playerController.IsHost)
				{
                    // On a match the loop stops at once, so later objects can't reset the flag.
                    // For objects [A: no match, B: match], A sets false, then B sets true and the
                    // loop breaks.
                    PlayerIsHost = true;
                    break;
				}
                // Reached only for an object that did not match, so PlayerIsHost ends false only
                // when no object in the array matched.
                PlayerIsHost = false;
            }
        }

        // Misc
        public static void LoadMiscellaneous()
		{
            // Loads the placeholder icon from the bundle by full asset path; this must run after
            // the bundle has loaded, as Awake ensures.
            SillyItemIcon = CustomGoldScrapAssets.LoadAsset<Sprite>("Assets/GoldScrapVisuals/GoldScrapItemIconPlaceholder.png");
        }

        // Load Silly Gold Scrap Meshes
        public static Mesh LoadSillyMesh(string FileName)
        {
            // Builds the asset path from a fixed folder, the given name and ".blend". For example,
            // "Bolt" becomes "Assets/GoldScrapVisuals/SillyScrapModels/Bolt.blend". Unity's
            // LoadAsset returns null when no mesh has that path.
            return CustomGoldScrapAssets.LoadAsset<Mesh>("Assets/GoldScrapVisuals/SillyScrapModels/" + FileName + ".blend");
        }

        // Load Silly Gold Scrap SFX
        public static AudioClip LoadSillySFX(string FileName)
        {
            // Same pattern for silly sounds: the name is placed between the SillyScrapSFX folder
            // and ".ogg", and a null clip comes back when nothing matches.
            return CustomGoldScrapAssets.LoadAsset<AudioClip>("Assets/GoldScrapAudio/SillyScrapSFX/" + FileName + ".ogg");
        }

        // Load Replacement SFX for Certain Gold Scrap
        public static AudioClip LoadReplaceSFX(string FileName)
        {
            // Replacement sounds use the ReplaceSFX folder with the same name-plus-".ogg" rule; as
            // with the other loaders, the bundle must already be loaded.
            return CustomGoldScrapAssets.LoadAsset<AudioClip>("Assets/GoldScrapAudio/ReplaceSFX/" + FileName + ".ogg");
        }

        // The Meat and Potatoes Right Here
        public static void SetAllItemsAwake()
        {
            // ---GOLD BOLT---
            GoldBolt();

            // ---GOLDEN AIRHORN---
            GoldenAirhorn();

            // ---GOLDEN EGGBEATER---
            GoldenEggbeater();

            // ---TALKATIVE GOLD BAR---
            TalkativeGoldBar();

            // GOLD REGISTER ---
            GoldRegister();

            // ---GOLDEN BOOTS---
            GoldenBoots();

            // ---GOLDEN HORN---
            GoldenHorn();

            // ---PURIFIED MASK---
            PurifiedMask();

            // ---GOLD AXLE---
            GoldAxle();

            // ---GOLD JUG---
            GoldJug();

            // ---GOLDEN BELL---
            GoldenBell();

            // ---GOLDEN GLASS---
            GoldenGlass();

            // ---GOLD MUG---
            GoldMug();

            // ---GOLDEN FLASK---
            GoldenFlask();

            // ---DUCK OF GOLD---
            DuckOfGold();

            // ---GOLD SIGN---
            GoldSign();

            // ---GOLD PUZZLE---
            GoldPuzzle();

            // ---COMEDY GOLD---
            ComedyGold();

            // ---COOKIE GOLD PAN---
            CookieGoldPan();

            // ---GOLDER BAR---
            GolderBar();

            // ---MARIGOLD---
            Marigold();

            // ---GOLDEN GRUNT---
            GoldenGrunt();

            // ---CUDDLY GOLD---
            CuddlyGold();

            // ---GOLDKEEPER---
            Goldkeeper();

            // ---GOLD SPRING---
            GoldSpring();

            // ---GOLDEN GUARDIAN---
            GoldenGuardian();

            // ---GOLD TYPE ENGINE---
            GoldTypeEngine();

            // ---TILT CONTROLS---
            TiltControls();

            // ---JACOBS LADDER---
            JacobsLadder();

            // ---GOLD TOY ROBOT---
            GoldToyRobot();

            // ---GOLD NUGGET---
            GoldNugget();
        }

        // Runtime Class Call
        public static void SetAllItemsRuntime()
        {
            // ---GOLD BOLT---
            SetGoldBoltRuntime();

            // ---GOLDEN AIRHORN---
            SetGoldenAirhornRuntime();

            // ---GOLDEN EGGBEATER---
            SetGoldenEggbeaterRuntime();

            // ---TALKATIVE GOLD BAR---
            SetTalkativeGoldBarRuntime();

            // GOLD REGISTER ---
            SetGoldRegisterRuntime();

            // ---GOLDEN BOOTS---
            SetGoldenBootsRuntime();

            // ---GOLDEN HORN---
            SetGoldenHornRuntime();

            // ---PURIFIED MASK---
            SetPurifiedMaskRuntime();

            // ---GOLD AXLE---
            SetGoldAxleRuntime();

            // ---GOLD JUG---
            SetGoldJugRuntime();

            // ---GOLDEN BELL---
            SetGoldenBellRuntime();

            // ---GOLDEN GLASS---
            SetGoldenGlassRuntime();

            // ---GOLD MUG---
            SetGoldMugRuntime();

            // ---GOLDEN FLASK---
            SetGoldenFlaskRuntime();

            // ---DUCK OF GOLD---
            SetDuckOfGoldRuntime();

            // ---GOLD SIGN---
            SetGoldSignRuntime();

            // ---GOLD PUZZLE---
            SetGoldPuzzleRuntime();

            // ---COMEDY GOLD---
            SetComedyGoldRuntime();

            // ---COOKIE GOLD PAN---
            SetCookieGoldPanRuntime();

            // ---GOLDER BAR---
            SetGolderBarRuntime();

            // ---MARIGOLD---
            SetMarigoldRuntime();

            // ---GOLDEN GRUNT---
            SetGoldenGruntRuntime();

            // ---CUDDLY GOLD---
            SetCuddlyGoldRuntime();

            // ---GOLDKEEPER---
            SetGoldkeeperRuntime();

            // ---GOLD SPRING---
            SetGoldSpringRuntime();

            // ---GOLDEN GUARDIAN---
            SetGoldenGuardianRuntime();

            // ---GOLD TYPE ENGINE---
            SetGoldTypeEngineRuntime();

            // ---TILT CONTROLS---
            SetTiltControlsRuntime();

            // ---JACOBS LADDER---
            SetJacobsLadderRuntime();

            // ---GOLD TOY ROBOT---
            SetGoldToyRobotRuntime();

            // ---GOLD NUGGET---
            SetGoldNuggetRuntime();

            // ---~ACTIONS~---
            PostSetExistingPrefabs();
        }
    }
}
