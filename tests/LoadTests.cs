/*
 * Checks what the plug-ins register at game start. For the Gojo figures that means 18 scrap items
 * with a weight on each of the eight moons, each prefab listed as a network prefab and sharing the
 * player's audio mixer group. For the gold plug-in it means 30 scrap items, a shop nugget kept out
 * of the scrap list, placeholder meshes and icons, and the default settings written to
 * LCGoldScrapMod.cfg. The last test starts a second game with the gold bundle moved away and
 * checks the logged failures and that nothing from that plug-in is registered.
 */
using System.IO;
using System.Linq;
using LethalLib.Modules;
using Unity.Netcode;
using UnityEngine;
using UnityEngine.Audio;
using Xunit;
using GoldPlugin = LCGoldScrapMod.Plugin;

public class LoadTests
{
    /// <summary>
    /// The eight moons each check walks, with Titan last, so Take(7) leaves it out.
    /// </summary>
    static readonly Levels.LevelTypes[] moons = { Levels.LevelTypes.ExperimentationLevel, Levels.LevelTypes.AssuranceLevel, Levels.LevelTypes.VowLevel, Levels.LevelTypes.OffenseLevel, Levels.LevelTypes.MarchLevel, Levels.LevelTypes.RendLevel, Levels.LevelTypes.DineLevel, Levels.LevelTypes.TitanLevel };

    [Fact]
    public void GojoScrapRegistersItsFiguresOnEveryMoon()
    {
        Host.StartGame();

        // Figures are picked by name prefix or by exact name, and exactly 18 must match.
        var gojo = Items.scrapItems.Where(scrap => scrap.item.name.StartsWith("Gojo") || scrap.item.name.StartsWith("Itadori") || scrap.item.name.StartsWith("Megumi") || scrap.item.name.StartsWith("Nobara") || scrap.item.name == "Glasses" || scrap.item.name == "NahIdWin").ToList();
        Assert.Equal(18, gojo.Count);
        // Every figure's AudioSource must use the same mixer group object as the game's player.
        AudioMixerGroup gameGroup = Host.Spawn("Player").GetComponent<AudioSource>().outputAudioMixerGroup;
        foreach (var scrap in gojo)
        {
            // Expected weight for each name: the two special names first, then by suffix; for
            // example, a name ending in Silver expects 10, and one with none of these endings
            // expects 20.
            int weight = scrap.item.name switch { "Glasses" => 25, "NahIdWin" => 15, var name when name.EndsWith("Bronze") => 15, var name when name.EndsWith("Silver") => 10, var name when name.EndsWith("Gold") => 5, _ => 20 };
            Assert.All(moons, moon => Assert.Equal(weight, scrap.rarity[moon]));
            Assert.Contains(scrap.item.spawnPrefab, NetworkManager.Singleton.NetworkPrefabs);
            Assert.Same(gameGroup, scrap.item.spawnPrefab.GetComponent<AudioSource>().outputAudioMixerGroup);
        }
        Assert.Contains("Domain Expansion. Infinite Load.", Host.Log.ToString());
    }

    [Fact]
    public void GoldScrapLoadRegistersItsItemsAndAppliesPlaceholders()
    {
        Host.StartGame();

        var goldScrap = Items.scrapItems.Where(scrap => scrap.item.name.Contains("LCGoldScrapMod")).ToList();
        Assert.Equal(30, goldScrap.Count);
        var bolt = goldScrap.Single(scrap => scrap.item.name == "GoldBoltLCGoldScrapMod");
        // The gold bolt weighs 4 on the first seven moons and 5 on Titan.
        Assert.All(moons.Take(7), moon => Assert.Equal(4, bolt.rarity[moon]));
        Assert.Equal(5, bolt.rarity[Levels.LevelTypes.TitanLevel]);
        // The nugget is loaded straight from the gold bundle because it is registered as a network
        // prefab and shop item but not as scrap, as the next two checks show.
        Item nugget = GoldPlugin.CustomGoldScrapAssets.LoadAsset<Item>("Assets/GoldScrapShop/GoldScrapShopTerminal/GoldNugget/GoldNuggetGoldScrapShop.asset");
        Assert.All(goldScrap.Select(scrap => scrap.item).Append(nugget), item => Assert.Contains(item.spawnPrefab, NetworkManager.Singleton.NetworkPrefabs));
        Assert.DoesNotContain(Items.scrapItems, scrap => scrap.item == nugget);

        // Before any round, placeholders stand in: the bolt's prefab must hold the very mesh
        // object LoadSillyMesh returns, and every gold item must share one icon.
        Assert.Same(GoldPlugin.LoadSillyMesh("GoldBolt"), Host.GoldItem("GoldBolt").spawnPrefab.GetComponent<MeshFilter>().sharedMesh);
        Assert.All(goldScrap, scrap => Assert.Same(GoldPlugin.SillyItemIcon, scrap.item.itemIcon));
        Assert.Equal("GoldScrapItemIconPlaceholder", GoldPlugin.SillyItemIcon.name);
        string settings = File.ReadAllText(Path.Combine(BepInEx.Paths.ConfigPath, "LCGoldScrapMod.cfg"));
        // Default values as they appear in the written config file.
        Assert.All(new[] { "Use Save Data = True", "Fix Scan Command = True", "Replace Unique Sounds = True", "Use Silly Scrap = False" }, line => Assert.Contains(line, settings));
    }

    [Fact]
    public void MissingBundlesAreReported()
    {
        Host.StartGame();

        // A missing resource name gives null and a log line, while a null assembly throws
        // ArgumentNullException.
        Assert.Null(GojoScrap.Plugin.LoadAssetBundleFromResources("nosuchbundle", typeof(GojoScrap.Plugin).Assembly));
        Assert.Contains("AssetBundle nosuchbundle not found in assembly manifest", Host.Log.ToString());
        Assert.Throws<System.ArgumentNullException>(() => GojoScrap.Plugin.LoadAssetBundleFromResources("gojofigureassetbundle", null));

        // The gold bundle file sits beside the plug-in's assembly; it is moved back in finally, so
        // later tests still find it even if the start throws.
        string bundle = Path.Combine(Path.GetDirectoryName(typeof(GoldPlugin).Assembly.Location), "goldscrapassetbundle");
        File.Move(bundle, bundle + ".away");
        try
        {
            Host.StartGame();
        }
        finally
        {
            File.Move(bundle + ".away", bundle);
        }
        // With the bundle missing, the gold plug-in logs the failure and registers no scrap and no
        // network prefab; the ?. skips prefabs that have no GrabbableObject.
        Assert.Contains("Failed to load LCGoldScrapMod asset bundle", Host.Log.ToString());
        Assert.DoesNotContain(Items.scrapItems, scrap => scrap.item.name.Contains("LCGoldScrapMod"));
        Assert.DoesNotContain(NetworkManager.Singleton.NetworkPrefabs, prefab => prefab.GetComponent<GrabbableObject>()?.itemProperties.name.Contains("LCGoldScrapMod") == true);
    }
}
