/*
 * Checks the delayed value roll on a bought gold nugget. The first nugget of a round always gets
 * the multiplier; later ones get it by a chance tied to the days until the deadline. Days outside
 * 0 to 3 keep the base value, and a client rolls nothing. Time.Advance moves time past the roll,
 * which lands about three seconds after spawn.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class NuggetTests
{
    // The nugget's Item has minValue 100 and maxValue 200: a base value of 40 to 80, or 160 to 320 with the multiplier.
    static GrabbableObject BuyNugget(StartOfRound round) =>
        Host.SpawnAndStart<GrabbableObject>(Object.Instantiate(round.gameObject.GetComponentInChildren<Terminal>().buyableItemsList.Single(item => item.name == "GoldNuggetGoldScrapShop").spawnPrefab));

    [Fact]
    public void FirstNuggetGetsFourTimesItsValueThreeSecondsLater()
    {
        Host.StartGame();
        GrabbableObject nugget = BuyNugget(Host.StartRound());

        // At 2.9 s nothing is set yet; the extra 0.2 s crosses three seconds.
        Time.Advance(2.9f);
        Assert.Equal(0, nugget.scrapValue);
        Time.Advance(0.2f);

        Assert.InRange(nugget.scrapValue, 160, 320);
        Assert.Contains($"GOLDNUGGET DID YES GET MULTIPLIER, VALUE: {nugget.scrapValue}", Host.Log.ToString());
    }

    [Fact]
    public void LaterNuggetsGetTheMultiplierByTheChanceOfTheDaysLeft()
    {
        Host.StartGame();
        StartOfRound round = Host.StartRound();
        // The first nugget is bought and discarded, so the 2000 that follow are all later nuggets.
        BuyNugget(round);

        GrabbableObject[] nuggets = Enumerable.Range(0, 2000).Select(_ => BuyNugget(round)).ToArray();
        Time.Advance(3);

        Assert.All(nuggets, nugget => Assert.True(nugget.scrapValue is >= 40 and <= 80 or >= 160 and <= 320));
        // Roughly 23% of later nuggets are expected to get the multiplier with the round's default
        // days left, allowing ±0.04 for chance.
        Assert.InRange(nuggets.Count(nugget => nugget.scrapValue >= 160) / 2000.0, 0.23 - 0.04, 0.23 + 0.04);
    }

    [Fact]
    public void DaysLeftOutsideZeroToThreeKeepTheBaseValue()
    {
        Host.StartGame();
        StartOfRound round = Host.StartRound();
        // Outside 0 to 3, so the base range 40-80 is expected and a warning is logged.
        round.GetComponent<TimeOfDay>().daysUntilDeadline = 5;

        GrabbableObject nugget = BuyNugget(round);
        Time.Advance(3);

        Assert.InRange(nugget.scrapValue, 40, 80);
        Assert.Contains("non-vanilla days until deadline detected", Host.Log.ToString());
    }

    [Fact]
    public void ClientRollsNothing()
    {
        Host.StartGame(host: false);

        GrabbableObject nugget = BuyNugget(Host.StartRound());
        Time.Advance(3);

        // On a client the value stays 0 and the spawn is not even logged.
        Assert.Equal(0, nugget.scrapValue);
        Assert.DoesNotContain("goldnugget spawned", Host.Log.ToString());
    }
}
