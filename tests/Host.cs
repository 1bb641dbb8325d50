using System;
using System.IO;
using System.Linq;
using System.Reflection;
using BepInEx;
using BepInEx.Bootstrap;
using GameNetcodeStuff;
using HarmonyLib;
using LethalLib.Modules;
using Unity.Netcode;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Does the host's part for the tests, as the start does: a new game session each time (fresh
/// scene, game assets, plug-in statics and patches), the plug-ins loaded by the BepInEx stand-in's
/// loader, and the game's events in the game's order. What the plug-ins log is kept in Log.
/// </summary>
static class Host
{
    static readonly string folder = AppContext.BaseDirectory;
    public static readonly string SaveFile = Path.Combine(folder, "SaveData.xml");
    public static AssetBundle Game;
    public static StringWriter Log;

    // The plug-ins' statics as a new process has them, put back for each new game.
    static readonly (FieldInfo field, object value)[] initialStatics = new[] { typeof(LCGoldScrapMod.Plugin), typeof(LCGoldScrapMod.Plugin.Config), typeof(LCGoldScrapMod.GoldScrapNetworkHandler), typeof(GojoScrap.Plugin), typeof(RankFix.RankFixBase) }
        .SelectMany(type => type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
        .Where(field => !field.IsLiteral && !field.IsInitOnly).Select(field => (field, field.GetValue(null))).ToArray();

    public static string Setting(string section, string key, bool value) => $"[{section}]\n{key} = {value}\n";

    /// <summary>Starts the game as host or client with one player, then loads the plug-ins.</summary>
    public static PlayerControllerB StartGame(bool host = true, string settings = null, bool keepSave = false)
    {
        new Harmony("tests").UnpatchAll();
        foreach (GameObject gameObject in Object.FindObjectsOfType<GameObject>())
            Object.Destroy(gameObject);
        Items.scrapItems.Clear();
        foreach (var (field, value) in initialStatics)
            field.SetValue(null, value);
        Paths.ConfigPath = Path.Combine(folder, "config");
        if (Directory.Exists(Paths.ConfigPath))
            Directory.Delete(Paths.ConfigPath, true);
        if (settings != null)
        {
            Directory.CreateDirectory(Paths.ConfigPath);
            File.WriteAllText(Path.Combine(Paths.ConfigPath, "LCGoldScrapMod.cfg"), settings);
        }
        if (!keepSave)
            File.Delete(SaveFile);
        Log = new StringWriter();
        Console.SetOut(Log);
        Game = AssetBundle.LoadFromFile(Path.Combine(folder, "gamebundle"));

        var network = new GameObject("NetworkManager").AddComponent<NetworkManager>();
        if (host)
            network.StartHost();
        else
            network.StartClient();
        var gameNetworkManager = new GameObject("GameNetworkManager").AddComponent<GameNetworkManager>();
        GameObject player = Spawn("Player");
        player.name = "Player";
        gameNetworkManager.localPlayerController = player.GetComponent<PlayerControllerB>();
        Chainloader.Start(Path.Combine(folder, "plugins"));
        gameNetworkManager.Start();
        return gameNetworkManager.localPlayerController;
    }

    public static GameObject Spawn(string prefab) => Object.Instantiate(Game.LoadAsset<GameObject>($"Game/{prefab}.prefab"));

    /// <summary>A new lobby: the ship wakes and starts, then its terminal.</summary>
    public static StartOfRound StartRound()
    {
        GameObject ship = Spawn("Ship");
        var startOfRound = ship.GetComponent<StartOfRound>();
        startOfRound.Start();
        ship.GetComponentInChildren<Terminal>().Start();
        return startOfRound;
    }

    /// <summary>An item or enemy spawned on the network, then started, as the game does.</summary>
    public static T SpawnAndStart<T>(GameObject spawned, bool inShip = false) where T : NetworkBehaviour
    {
        T behaviour = spawned.GetComponent<T>();
        if (behaviour is GrabbableObject item)
            item.isInShipRoom = inShip;
        behaviour.NetworkObject.Spawn();
        (behaviour as GrabbableObject)?.Start();
        (behaviour as EnemyAI)?.Start();
        return behaviour;
    }

    public static GrabbableObject SpawnGold(string name, bool inShip = false) =>
        SpawnAndStart<GrabbableObject>(Object.Instantiate(GoldItem(name).spawnPrefab), inShip);

    public static Item GoldItem(string name) => LCGoldScrapMod.Plugin.CustomGoldScrapAssets.LoadAsset<Item>($"Assets/GoldScrapAssets/{name}/{name}LCGoldScrapMod.asset");

    /// <summary>The round's scrap spawns: the given vanilla items, then the game syncs their values.</summary>
    public static GrabbableObject[] SpawnScrap(params string[] vanilla)
    {
        GrabbableObject[] items = vanilla.Select(name => SpawnAndStart<GrabbableObject>(Spawn(name))).ToArray();
        Object.FindObjectOfType<RoundManager>().SyncScrapValuesClientRpc(
            items.Select(item => (NetworkObjectReference)item.NetworkObject).ToArray(), items.Select(item => item.itemProperties.maxValue).ToArray());
        return items;
    }

    public static bool InScene(Object obj) => Object.FindObjectsOfType<Object>().Contains(obj);
}
