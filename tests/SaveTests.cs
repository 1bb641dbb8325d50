/*
 * Checks the gold plug-in's SaveData.xml. A round that captures the airhorn and the bolt writes
 * their mesh and sound data when it ends, and a later start reads it back into the gold items.
 * With save data off or silly scrap on, nothing is written. The file is read with XmlSerializer
 * into DataToSave, and sounds are compared as float samples or through ConvertFloatToByte.
 */
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using UnityEngine;
using Xunit;
using GoldPlugin = LCGoldScrapMod.Plugin;

public class SaveTests
{
    /// <summary>A round that captures the airhorn's and the bolt's models and sounds, then ends.</summary>
    static GrabbableObject[] PlayCapturingRound(string settings = null)
    {
        Host.StartGame(settings: settings);
        StartOfRound round = Host.StartRound();
        GrabbableObject[] vanilla = Host.SpawnScrap("Airhorn", "BigBolt");
        round.EndOfGame();
        return vanilla;
    }

    static float[] Samples(AudioClip clip)
    {
        // GetData fills the samples interleaved across channels, so the buffer needs samples times
        // channels floats.
        var samples = new float[clip.samples * clip.channels];
        clip.GetData(samples, 0);
        return samples;
    }

    [Fact]
    public void RoundEndWritesTheCapturedAssets()
    {
        GrabbableObject airhorn = PlayCapturingRound()[0];

        using FileStream file = File.OpenRead(Host.SaveFile);
        var saved = (GoldPlugin.DataToSave)new XmlSerializer(typeof(GoldPlugin.DataToSave)).Deserialize(file);
        Mesh mesh = airhorn.GetComponent<MeshFilter>().sharedMesh;
        Assert.Equal(mesh.vertexData, saved.SavedGoldenAirhornMesh.vertexData);
        Assert.Equal(mesh.indexData, saved.SavedGoldenAirhornMesh.indexData);
        Assert.NotNull(saved.SavedGoldenBootsMesh);
        Assert.Equal(GoldPlugin.ConvertFloatToByte(Samples(airhorn.GetComponent<NoisemakerProp>().noiseSFX[0])), saved.SavedSharedSFXAirhornNoiseBytes);
        // Cleared once the write at round end has happened.
        Assert.False(GoldPlugin.ShouldSaveThisRound);
    }

    [Fact]
    public void NextStartLoadsAndAppliesTheSave()
    {
        GrabbableObject[] vanilla = PlayCapturingRound();
        Mesh mesh = vanilla[0].GetComponent<MeshFilter>().sharedMesh;

        // keepSave keeps the file from the first game, so this start loads it.
        Host.StartGame(keepSave: true);

        Assert.Contains("LOADING LCGOLDSCRAPMOD SAVEDATA...", Host.Log.ToString());
        Assert.Equal(mesh.vertexCount, GoldPlugin.GoldenAirhornMesh.vertexCount);
        Assert.Equal(mesh.vertexData, GoldPlugin.GoldenAirhornMesh.vertexData);
        Assert.Equal(mesh.indexData, GoldPlugin.GoldenAirhornMesh.indexData);
        Assert.Equal(mesh.subMeshes, GoldPlugin.GoldenAirhornMesh.subMeshes);
        Assert.Same(GoldPlugin.GoldenAirhornMesh, Host.GoldItem("GoldenAirhorn").spawnPrefab.GetComponent<MeshFilter>().sharedMesh);
        float[] grab = Samples(vanilla[1].itemProperties.grabSFX);
        float[] restored = Samples(GoldPlugin.SharedSFXShovelPickUp);
        Assert.Same(GoldPlugin.SharedSFXShovelPickUp, Host.GoldItem("GoldBolt").grabSFX);
        // The restored clip is the original's length rounded down to even, so 9 samples would come
        // back as 8; the kept samples match the start of the original.
        Assert.Equal(grab.Length / 2 * 2, restored.Length);
        Assert.Equal(grab.Take(restored.Length), restored);
        Assert.Equal(GoldPlugin.ConvertFloatToByte(grab), GoldPlugin.SharedSFXShovelPickUpBytes);
    }

    [Theory]
    [InlineData("Load and Save", "Use Save Data", false)]
    [InlineData("Silly Scrap", "Use Silly Scrap", true)]
    public void NothingIsWrittenWithoutSaveDataOrWithSillyScrap(string section, string key, bool value)
    {
        PlayCapturingRound(Host.Setting(section, key, value));

        // The round still captured, so the flag stays set, yet no file appears.
        Assert.True(GoldPlugin.ShouldSaveThisRound);
        Assert.False(File.Exists(Host.SaveFile));
    }
}
