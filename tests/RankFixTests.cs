/*
 * Checks the hooked HUDManager.SetSavedValues: on the host, saved level 7 reaches the local
 * player's playerLevelNumber, while on a client the player's level stays as it was.
 */
using UnityEngine;
using Xunit;

public class RankFixTests
{
    [Fact]
    public void HostTakesItsSavedLevel()
    {
        var player = Host.StartGame();
        var hud = new GameObject("HUDManager").AddComponent<HUDManager>();

        hud.SetSavedValues(7);

        Assert.Equal(7, player.playerLevelNumber);
    }

    [Fact]
    public void ClientLevelIsLeftAsItWas()
    {
        var player = Host.StartGame(host: false);
        player.playerLevelNumber = 2;
        var hud = new GameObject("HUDManager").AddComponent<HUDManager>();

        hud.SetSavedValues(7);

        Assert.Equal(2, player.playerLevelNumber);
    }
}
