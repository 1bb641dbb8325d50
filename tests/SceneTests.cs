/*
 * Checks what the gold plug-in takes from the running scene. Vanilla meshes, sounds and icons are
 * captured as items, enemies, the ship and the player start, then applied to gold prefabs and to
 * gold items already spawned. The tests also cover refusing a same-named mesh with the wrong
 * vertex count, the readable mesh copy, and host-only despawning of gold items that have no model
 * yet. They cover the host flag, the sound-choice settings, and silly scrap with save data off,
 * which skips every capture. Captured meshes are checked through AssertCopy as separate copies,
 * never the vanilla objects themselves.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Rendering;
using Xunit;
using GoldPlugin = LCGoldScrapMod.Plugin;

public class SceneTests
{
    /// <summary>
    /// A capture has to be a different Mesh object with equal vertex count, vertex bytes, index
    /// bytes and submeshes.
    /// </summary>
    static void AssertCopy(Mesh source, Mesh copy)
    {
        Assert.NotSame(source, copy);
        Assert.Equal(source.vertexCount, copy.vertexCount);
        Assert.Equal(source.vertexData, copy.vertexData);
        Assert.Equal(source.indexData, copy.indexData);
        Assert.Equal(source.subMeshes, copy.subMeshes);
    }

    static GameObject Prefab(string name) => Host.GoldItem(name).spawnPrefab;

    [Fact]
    public void VanillaAssetsInTheSceneAreCapturedAndApplied()
    {
        Host.StartGame();
        // Spawned in the ship before the round and before any capture, so the Same check below
        // shows the captured mesh also reaches items that are already in the scene.
        GrabbableObject goldInShip = Host.SpawnGold("GoldenAirhorn", inShip: true);
        Host.StartRound();

        // The shovel supplies the hit, reel and swing sounds checked at the end.
        Shovel shovel = Host.SpawnAndStart<Shovel>(Host.Spawn("ShovelItem"));
        // The airhorn gives the airhorn mesh and noise; the bolt's grab sound becomes the gold
        // bolt's shared pick-up sound.
        GrabbableObject[] vanilla = Host.SpawnScrap("Airhorn", "BigBolt");

        AssertCopy(vanilla[0].GetComponent<MeshFilter>().sharedMesh, GoldPlugin.GoldenAirhornMesh);
        Assert.Same(GoldPlugin.GoldenAirhornMesh, Prefab("GoldenAirhorn").GetComponent<MeshFilter>().sharedMesh);
        Assert.Same(GoldPlugin.GoldenAirhornMesh, goldInShip.GetComponent<MeshFilter>().sharedMesh);
        // Sounds are shared by reference, while meshes are copied.
        Assert.Same(vanilla[0].GetComponent<NoisemakerProp>().noiseSFX[0], GoldPlugin.SharedSFXAirhornNoise);
        Assert.Same(vanilla[1].itemProperties.grabSFX, GoldPlugin.SharedSFXShovelPickUp);
        Assert.Same(GoldPlugin.SharedSFXShovelPickUp, Host.GoldItem("GoldBolt").grabSFX);
        Assert.Equal(new[] { shovel.hitSFX[0], shovel.hitSFX[1], shovel.reelUp, shovel.swing }, new[] { GoldPlugin.SharedSFXShovelHit0, GoldPlugin.SharedSFXShovelHit1, GoldPlugin.SharedSFXShovelReel, GoldPlugin.SharedSFXShovelSwing });
        Assert.True(GoldPlugin.ShouldSaveThisRound);
    }

    [Fact]
    public void ModelWithTheRightNameButAnotherCountIsRefusedOnce()
    {
        Host.StartGame();
        Host.StartRound();
        // Has the name the plug-in looks for but 457 vertices, so it is refused because of the
        // count.
        var wrong = new Mesh { name = "BezierCircle" };
        wrong.SetVertexBufferParams(457, new VertexAttributeDescriptor(VertexAttribute.Position, VertexAttributeFormat.Float32, 3));
        GameObject bolt = Host.Spawn("BigBolt");
        bolt.GetComponent<MeshFilter>().sharedMesh = wrong;
        Host.SpawnAndStart<GrabbableObject>(bolt);

        // After the refusal, a normal bolt is not captured either, and the message is logged only
        // once across both spawns.
        Host.SpawnScrap();
        Host.SpawnScrap("BigBolt");

        Assert.Null(GoldPlugin.GoldBoltMesh);
        Assert.Single(Regex.Matches(Host.Log.ToString(), "Model was not recognized.*Model: Big Bolt"));
    }

    [Fact]
    public void ReadableCopyKeepsSixteenBitIndicesAndBackToBackSubmeshes()
    {
        var source = new Mesh { name = "Source" };
        // Each vertex is 20 bytes, three 32-bit floats (12) plus four 16-bit halves (8), hence 42
        // * 20 bytes of data.
        source.SetVertexBufferParams(42, new VertexAttributeDescriptor(VertexAttribute.Position, VertexAttributeFormat.Float32, 3), new VertexAttributeDescriptor(VertexAttribute.Normal, VertexAttributeFormat.Float16, 4));
        source.SetVertexBufferData(Enumerable.Range(0, 42 * 20).Select(i => (byte)i).ToArray(), 0, 0, 42 * 20);
        source.SetIndexBufferParams(42, IndexFormat.UInt16);
        // The indices run from 41 down to 0 in 16-bit form, and the copy must keep UInt16.
        source.SetIndexBufferData(Enumerable.Range(0, 42).Select(i => (ushort)(41 - i)).ToArray(), 0, 0, 42);
        source.subMeshCount = 2;
        // The submeshes cover indices 0-29 and 30-41 back to back, all 42 in total.
        source.SetSubMesh(0, new SubMeshDescriptor(0, 30));
        source.SetSubMesh(1, new SubMeshDescriptor(30, 12));

        Mesh copy = GoldPlugin.MakeReadableMeshCopy(source);

        AssertCopy(source, copy);
        Assert.Equal(IndexFormat.UInt16, copy.indexFormat);
        Assert.Equal(new[] { (0, 30), (30, 12) }, copy.subMeshes.Select(subMesh => (subMesh.indexStart, subMesh.indexCount)));
    }

    [Fact]
    public void EnemyModelsAreCapturedTheFirstTimeEachEnemyStarts()
    {
        Host.StartGame();
        Host.StartRound();

        EnemyAI bug = Host.SpawnAndStart<EnemyAI>(Host.Spawn("HoarderBug"));
        // Each of these enemies must yield its own mesh.
        foreach (string enemy in new[] { "NutcrackerEnemy", "ForestGiant", "SpringMan", "Flowerman" })
            Host.SpawnAndStart<EnemyAI>(Host.Spawn(enemy));
        Mesh cuddlyGold = GoldPlugin.CuddlyGoldMesh;
        // A second hoarding bug must not rebuild: the mesh stays the same object and the build
        // message appears once.
        Host.SpawnAndStart<EnemyAI>(Host.Spawn("HoarderBug"));

        // The bug's skinned mesh is at child 2, grandchild 0.
        AssertCopy(bug.transform.GetChild(2).GetChild(0).GetComponent<SkinnedMeshRenderer>().sharedMesh, cuddlyGold);
        Assert.Same(cuddlyGold, GoldPlugin.CuddlyGoldMesh);
        Assert.All(new[] { GoldPlugin.GoldenGuardianMesh, GoldPlugin.GoldkeeperMesh, GoldPlugin.GoldSpringMesh, GoldPlugin.GoldSpringHeadMesh, GoldPlugin.MarigoldMesh }, Assert.NotNull);
        Assert.Single(Regex.Matches(Host.Log.ToString(), "Trying to build CUDDLY GOLD"));
    }

    [Fact]
    public void BootsAndPlayerModelsAreCapturedAtRoundStart()
    {
        GameObject player = Host.StartGame().gameObject;

        StartOfRound ship = Host.StartRound();

        // The boots are ship child 1 and the player's body is child 0 then 2; both are copied once
        // StartRound has run.
        AssertCopy(ship.transform.GetChild(1).GetComponent<MeshFilter>().sharedMesh, GoldPlugin.GoldenBootsMesh);
        AssertCopy(player.transform.GetChild(0).GetChild(2).GetComponent<SkinnedMeshRenderer>().sharedMesh, GoldPlugin.GoldenGruntMesh);
        Assert.Same(GoldPlugin.GoldenBootsMesh, Prefab("GoldenBoots").GetComponent<MeshFilter>().sharedMesh);
    }

    [Fact]
    public void OnlyTheHostDespawnsUnbuiltGoldItemsOutsideTheShip()
    {
        Host.StartGame();
        Host.StartRound();
        GrabbableObject outside = Host.SpawnGold("GoldBolt");
        GrabbableObject inShip = Host.SpawnGold("GoldMug", inShip: true);
        // A gift box holding a gold prefab is treated like a gold item outside the ship.
        GrabbableObject gift = SpawnGift("GoldenBell");

        // On the host with no captured models, the gold bolt outside the ship and the gift are
        // despawned, while the one in the ship stays.
        Assert.False(Host.InScene(outside));
        Assert.False(Host.InScene(gift));
        Assert.True(Host.InScene(inShip));

        // A client never despawns them, and with silly scrap on, the host keeps them too.
        Host.StartGame(host: false);
        Host.StartRound();
        Assert.True(Host.InScene(Host.SpawnGold("GoldBolt")));
        Assert.True(Host.InScene(SpawnGift("GoldenBell")));

        Host.StartGame(settings: Host.Setting("Silly Scrap", "Use Silly Scrap", true));
        Host.StartRound();
        Assert.True(Host.InScene(Host.SpawnGold("GoldBolt")));
        Assert.True(Host.InScene(SpawnGift("GoldenBell")));
    }

    static GrabbableObject SpawnGift(string goldItem)
    {
        GameObject gift = Host.Spawn("GiftBox");
        gift.GetComponent<GiftBoxItem>().objectInPresent = Prefab(goldItem);
        return Host.SpawnAndStart<GrabbableObject>(gift);
    }

    [Fact]
    public void ScrapAndFlashlightIconsAreCapturedAndUsed()
    {
        Host.StartGame();
        Host.StartRound();

        GrabbableObject[] vanilla = Host.SpawnScrap("BigBolt", "FlashlightItem");

        // The gold bolt takes the vanilla bolt's icon object, and JacobsLadder the flashlight's.
        Assert.Equal("ScrapItemIcon2", Host.GoldItem("GoldBolt").itemIcon.name);
        Assert.Same(vanilla[0].itemProperties.itemIcon, Host.GoldItem("GoldBolt").itemIcon);
        Assert.Same(vanilla[1].itemProperties.itemIcon, Host.GoldItem("JacobsLadder").itemIcon);
    }

    [Fact]
    public void PlayerIsHostOnlyOnTheHost()
    {
        Host.StartGame();
        Host.StartRound();
        Assert.True(GoldPlugin.PlayerIsHost);

        Host.StartGame(host: false);
        Host.StartRound();
        Assert.False(GoldPlugin.PlayerIsHost);
    }

    /// <summary>
    /// Each row maps the two settings to the expected clip names, listed in the same order as the
    /// sounds array below.
    /// </summary>
    [Theory]
    [InlineData(true, false, "AirhornSFX ClownhornSFX CashRegisterSFX OldPhoneSFX DuckSFX FartSFX1 ToyRobotSFX")]
    [InlineData(false, false, "AirHorn1 ClownHorn1 CashRegisterDing PhoneScream DuckQuack Fart1 RobotToyCheer")]
    [InlineData(false, true, "Airhorn Clownhorn CashRegister OldPhone GrabDuck Fart1 RobotToyCheer")]
    public void SettingsChooseTheNoisyGoldItemsSounds(bool replaceSounds, bool silly, string expected)
    {
        Host.StartGame(settings: Host.Setting("Replace Sound Effects", "Replace Unique Sounds", replaceSounds) + Host.Setting("Silly Scrap", "Use Silly Scrap", silly));
        Host.StartRound();

        // Spawning these vanilla items runs the capture that the chosen sounds may come from.
        Host.SpawnScrap("Airhorn", "Clownhorn", "CashRegisterItem", "OldPhone", "RubberDucky", "WhoopieCushion", "RobotToy");

        AudioClip[] sounds =
        {
            Prefab("GoldenAirhorn").GetComponent<NoisemakerProp>().noiseSFX[0],
            Prefab("GoldenHorn").GetComponent<NoisemakerProp>().noiseSFX[0],
            Prefab("GoldRegister").GetComponent<NoisemakerProp>().noiseSFX[0],
            Prefab("TalkativeGoldBar").GetComponent<AnimatedItem>().grabAudio,
            Host.GoldItem("DuckOfGold").grabSFX,
            Prefab("ComedyGold").GetComponent<WhoopieCushionItem>().fartAudios[0],
            Prefab("GoldToyRobot").GetComponent<AnimatedItem>().grabAudio,
        };
        Assert.Equal(expected.Split(' '), sounds.Select(sound => sound.name));
    }

    [Fact]
    public void SillyScrapWithoutSaveDataScansNothing()
    {
        // With save data off and silly scrap on, nothing is captured: every captured field stays
        // null and the prefab keeps its silly mesh.
        Host.StartGame(settings: Host.Setting("Load and Save", "Use Save Data", false) + Host.Setting("Silly Scrap", "Use Silly Scrap", true));
        Host.StartRound();

        Host.SpawnScrap("Airhorn", "BigBolt");
        Host.SpawnAndStart<EnemyAI>(Host.Spawn("HoarderBug"));

        Assert.Null(GoldPlugin.GoldenAirhornMesh);
        Assert.Null(GoldPlugin.GoldenBootsMesh);
        Assert.Null(GoldPlugin.CuddlyGoldMesh);
        Assert.Null(GoldPlugin.SharedSFXAirhornNoise);
        Assert.Same(GoldPlugin.LoadSillyMesh("GoldenAirhorn"), Prefab("GoldenAirhorn").GetComponent<MeshFilter>().sharedMesh);
    }
}
