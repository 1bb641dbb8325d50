// The start: does the host's part, as the game and BepInEx would, with the stand-ins in stubs/,
// then prints what the three plug-ins did. Run it twice to see SaveData.xml written, then loaded.
using System;
using System.IO;
using System.Linq;
using BepInEx;
using BepInEx.Bootstrap;
using GameNetcodeStuff;
using HarmonyLib;
using LethalLib.Modules;
using Unity.Netcode;
using UnityEngine;
using Object = UnityEngine.Object;

string folder = AppContext.BaseDirectory;
string pluginPath = Path.Combine(folder, "BepInEx", "plugins");
string saveFile = Path.Combine(pluginPath, "SaveData.xml");
// Set before Chainloader.Start, so a plug-in that reads the config path while loading already sees
// the folder beside the program.
Paths.ConfigPath = Path.Combine(folder, "BepInEx", "config");
AssetBundle game = AssetBundle.LoadFromFile(Path.Combine(folder, "gamebundle"));
// Loads a game prefab from the bundle by its path under Game/ and instantiates a copy; for
// example, Spawn("Player") instantiates Game/Player.prefab.
GameObject Spawn(string prefab) => Object.Instantiate(game.LoadAsset<GameObject>($"Game/{prefab}.prefab"));
// Takes the T component of an object that already exists, lets the caller set it up through
// beforeStart before anything else sees it, and only then spawns its NetworkObject.
T SpawnOnNetwork<T>(GameObject spawned, Action<T> beforeStart = null) where T : NetworkBehaviour
{
    T behaviour = spawned.GetComponent<T>();
    beforeStart?.Invoke(behaviour);
    behaviour.NetworkObject.Spawn();
    return behaviour;
}

// The game, as host, with one local player owned by the server.
new GameObject("NetworkManager").AddComponent<NetworkManager>().StartHost();
// The local player is wired into GameNetworkManager before the chainloader runs, so anything a
// plug-in later reaches through localPlayerController finds this player.
var gameNetworkManager = new GameObject("GameNetworkManager").AddComponent<GameNetworkManager>();
GameObject player = Spawn("Player");
player.name = "Player";
gameNetworkManager.localPlayerController = player.GetComponent<PlayerControllerB>();

// BepInEx loads the plug-ins at game start.
bool saveAtStart = File.Exists(saveFile);
// Both readings are taken before the plug-ins load, because loading may read the save; the last
// printout compares against them. When the file is missing, GetLastWriteTimeUtc returns the
// earliest file time instead of throwing, so any write during this run counts as newer.
DateTime savedAtStart = File.GetLastWriteTimeUtc(saveFile);
Chainloader.Start(pluginPath);
// Picks the first loaded plug-in whose class is in the LCGoldScrapMod namespace; First throws if
// that plug-in did not load.
Type gold = Object.FindObjectsOfType<BaseUnityPlugin>().Select(plugin => plugin.GetType()).First(type => type.Namespace == "LCGoldScrapMod");
// Reads a field of the gold plug-in by name with a null target, so the field has to be static.
object Static(string field) => gold.GetField(field).GetValue(null);
// Lists the names of the gold plug-in's fields of type T that hold a value, which shows what it
// has captured so far.
string Captured<T>() => string.Join(", ", gold.GetFields().Where(field => field.FieldType == typeof(T) && field.GetValue(null) != null).Select(field => field.Name));

// One round, in the game's order.
gameNetworkManager.Start();
// Each Start is called explicitly and in the order a round would run them, so every hooked method
// fires once and at a known point.
GameObject ship = Spawn("Ship");
var startOfRound = ship.GetComponent<StartOfRound>();
startOfRound.Start();
var terminal = ship.GetComponentInChildren<Terminal>();
terminal.Start();
// Level 7 goes through the hooked HUDManager method; the printout later shows whether the player's
// playerLevelNumber followed it.
ship.GetComponent<HUDManager>().SetSavedValues(7);

// Vanilla scrap whose models and sounds can be captured when each item starts.
string[] vanilla = { "BigBolt", "Airhorn", "Clownhorn", "CashRegisterItem", "OldPhone", "RubberDucky", "WhoopieCushion", "RobotToy" };
// Takes the first four gold items that have an ExperimentationLevel weight, to be spawned outside
// the ship.
var goldScrap = Items.scrapItems.Where(scrap => scrap.item.name.Contains("LCGoldScrapMod") && scrap.rarity.ContainsKey(Levels.LevelTypes.ExperimentationLevel)).Take(4).ToArray();
// Vanilla items come first in the array; the printout's Skip(vanilla.Length) relies on this order
// to find the gold ones.
GrabbableObject[] spawned = vanilla.Select(Spawn).Concat(goldScrap.Select(scrap => Object.Instantiate(scrap.item.spawnPrefab)))
    .Select(item => SpawnOnNetwork<GrabbableObject>(item)).ToArray();
foreach (GrabbableObject item in spawned)
    item.Start();
SpawnOnNetwork<EnemyAI>(Spawn("HoarderBug")).Start();
// Each item gets its maxValue, paired with its network reference by position in the two arrays.
ship.GetComponent<RoundManager>().SyncScrapValuesClientRpc(
    spawned.Select(item => (NetworkObjectReference)item.NetworkObject).ToArray(), spawned.Select(item => item.itemProperties.maxValue).ToArray());

// Taken as the last shop entry after terminal.Start, which is where the nugget is expected to be.
Item nuggetItem = terminal.buyableItemsList.Last();
var nugget = SpawnOnNetwork<GrabbableObject>(Object.Instantiate(nuggetItem.spawnPrefab));
nugget.Start();
// Read at once, before time moves; NuggetTests show the value lands about three seconds after
// spawn, so advancing 4 s passes that point.
int valueAtSpawn = nugget.scrapValue;
Time.Advance(4);

// The scan keyword's node is processed twice: first with the plug-in's prefix in place, then after
// removing it, so the second text is the game's own result.
TerminalNode scan = terminal.terminalNodes.allKeywords.First(keyword => keyword.word == "scan").specialKeywordResult;
string pluginScan = terminal.TextPostProcess(scan.displayText, scan).Trim();
// Unpatch with the owner id "LCGoldScrapMod" removes only that plug-in's prefixes on
// TextPostProcess; the "example" id only names the Harmony instance making the call.
new Harmony("example").Unpatch(AccessTools.Method(typeof(Terminal), nameof(Terminal.TextPostProcess)), HarmonyPatchType.Prefix, "LCGoldScrapMod");
string gameScan = terminal.TextPostProcess(scan.displayText, scan).Trim();
// Ending the round is when SaveData.xml is written, which the last printout checks.
startOfRound.EndOfGame();

Console.WriteLine();
Console.WriteLine("== What the plug-ins did ==");
// Every moon except All, each with the weight of every scrap registered there; the LCGoldScrapMod
// suffix is stripped from names to make them easier to read.
foreach (Levels.LevelTypes moon in Enum.GetValues<Levels.LevelTypes>().Where(moon => moon != Levels.LevelTypes.All))
    Console.WriteLine($"Scrap on {moon}: " + string.Join(", ", Items.scrapItems.Where(scrap => scrap.rarity.ContainsKey(moon)).Select(scrap => $"{scrap.item.name.Replace("LCGoldScrapMod", "")} {scrap.rarity[moon]}")));
Console.WriteLine($"Network prefabs registered: {NetworkManager.Singleton.NetworkPrefabs.Count}");
Console.WriteLine($"Player level after SetSavedValues(7): {player.GetComponent<PlayerControllerB>().playerLevelNumber}; PlayerIsHost: {Static("PlayerIsHost")}");
// These two lines treat the first 73 keywords as the game's and index 72 as the help keyword; a
// keyword with no word shows its asset name instead.
Console.WriteLine("New terminal keywords: " + string.Join(", ", terminal.terminalNodes.allKeywords.Skip(73).Select(keyword => keyword.word ?? keyword.name)));
Console.WriteLine("Help lists: " + string.Join(" ", terminal.terminalNodes.allKeywords[72].specialKeywordResult.displayText.Split('\n').Where(line => line.StartsWith(">"))));
Console.WriteLine("Buyable items: " + string.Join(", ", terminal.buyableItemsList.Select((item, index) => $"{index} {item.name}")));
Console.WriteLine("Ship unlockables: " + string.Join(", ", startOfRound.unlockablesList.unlockables.Select((unlockable, index) => $"{index} {unlockable.shopSelectionNode?.name ?? "-"}")));
Console.WriteLine("Captured meshes: " + Captured<Mesh>());
Console.WriteLine("Captured sounds: " + Captured<AudioClip>());
// A gold item counts as kept only while it can still be found among the scene's GrabbableObjects.
Console.WriteLine("Gold scrap spawned outside the ship: " + string.Join(", ", spawned.Skip(vanilla.Length).Select(item => item.gameObject.name + (Object.FindObjectsOfType<GrabbableObject>().Contains(item) ? " kept" : " despawned (model unknown)"))));
// The base range is the item range divided by 2.5, so 100-200 becomes 40-80.
Console.WriteLine($"Gold Nugget value: {valueAtSpawn} at spawn, {nugget.scrapValue} after 4 s (item range {nuggetItem.minValue}-{nuggetItem.maxValue}, /2.5)");
Console.WriteLine($"Scan with Fix Scan Command: {pluginScan}");
Console.WriteLine($"Scan by the game itself:    {gameScan}");
Console.WriteLine($"SaveData.xml: {(saveAtStart ? "loaded at start" : "none at start")}; {(File.GetLastWriteTimeUtc(saveFile) > savedAtStart ? "written at the end of the round" : "not written")}");
