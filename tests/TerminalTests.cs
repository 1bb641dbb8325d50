/*
 * Tests that the gold shop adds its terminal keywords, buyable nugget and ship unlockables at
 * fixed positions, that starting a second round adds none of them again, and that scan text
 * follows a setting. Each test starts a game through Host, then reads the Terminal and lists from
 * the round's object tree.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class TerminalTests
{
    /// <summary>
    /// Expected order of the new nouns, both as keywords 73 to 77 and as compatible nouns of
    /// keywords 0 and 6.
    /// </summary>
    static readonly string[] shopNouns = { "goldsuit", "goldnugget", "goldenthrone", "bronzesuit", "silversuit" };

    /// <summary>
    /// Returns the node a noun leads to under keyword 0; Single throws if the noun is missing or
    /// listed twice.
    /// </summary>
    static TerminalNode BuyNode(Terminal terminal, string noun) =>
        terminal.terminalNodes.allKeywords[0].compatibleNouns.Single(compatible => compatible.noun.word == noun).result;

    [Fact]
    public void TerminalKnowsTheGoldStoreKeywords()
    {
        Host.StartGame();

        TerminalKeyword[] keywords = Host.StartRound().gameObject.GetComponentInChildren<Terminal>().terminalNodes.allKeywords;

        // The text of keyword 72's special result must list each new command exactly once.
        string help = keywords[72].specialKeywordResult.displayText;
        Assert.Single(Regex.Matches(help, ">GOLDSTORE"));
        Assert.Single(Regex.Matches(help, ">GOLDSCRAP"));
        // 73 keywords come before the five nouns, and 17 more follow them, giving 95; the nouns
        // sit at 73 to 77 and goldstore and goldscrap at 78 and 79.
        Assert.Equal(73 + 5 + 17, keywords.Length);
        Assert.Equal(shopNouns, keywords.Skip(73).Take(5).Select(keyword => keyword.word));
        Assert.Equal(new[] { "goldstore", "goldscrap" }, keywords.Skip(78).Take(2).Select(keyword => keyword.word));
        Assert.Equal(shopNouns, keywords[0].compatibleNouns.Select(compatible => compatible.noun.word));
        Assert.Equal(shopNouns, keywords[6].compatibleNouns.Select(compatible => compatible.noun.word));
        // Each new noun's default verb must be the very object at keyword 0, not an equal copy.
        Assert.All(keywords.Skip(73).Take(5), noun => Assert.Same(keywords[0], noun.defaultVerb));
        Assert.Equal("GoldScrapShopGoldSuitInfo", keywords[6].compatibleNouns[0].result.name);
    }

    [Fact]
    public void GoldNuggetIsBuyableAtItsIndex()
    {
        Host.StartGame();

        StartOfRound round = Host.StartRound();

        Terminal terminal = round.gameObject.GetComponentInChildren<Terminal>();
        Item nugget = terminal.buyableItemsList.Single(item => item.name == "GoldNuggetGoldScrapShop");
        // The buy node and its first option's result must both carry this position, so buying by
        // index lands on the nugget.
        int index = Array.IndexOf(terminal.buyableItemsList, nugget);
        TerminalNode buy = BuyNode(terminal, "goldnugget");
        Assert.Equal(index, buy.buyItemIndex);
        Assert.Equal(index, buy.terminalOptions[0].result.buyItemIndex);
        Assert.Contains(nugget, round.allItemsList.itemsList);
    }

    [Fact]
    public void GoldUnlockablesJoinTheShipsList()
    {
        Host.StartGame();

        StartOfRound round = Host.StartRound();

        var unlockables = round.unlockablesList.unlockables;
        CompatibleNoun[] gameOptions = unlockables[1].shopSelectionNode.terminalOptions;
        // Child path 0 then 4 of unlockable 5's prefab supplies the sound the throne must share by
        // reference.
        AudioClip placeSound = unlockables[5].prefabObject.transform.GetChild(0).GetChild(4).GetComponent<PlaceableShipObject>().placeObjectSFX;
        Assert.Equal(new[] { "GoldScrapShopGoldSuit", "GoldScrapShopGoldenThrone", "GoldScrapShopBronzeSuit", "GoldScrapShopSilverSuit" }, unlockables.Skip(6).Select(unlockable => unlockable.shopSelectionNode.name));
        // Gold unlockables fill ids 6 to 9; each node's id must equal its list position, and its
        // options must reuse unlockable 1's noun and second option objects.
        for (int id = 6; id < 10; id++)
        {
            TerminalNode node = unlockables[id].shopSelectionNode;
            Assert.Equal(id, node.shipUnlockableID);
            Assert.Equal(id, node.terminalOptions[0].result.shipUnlockableID);
            Assert.Same(gameOptions[0].noun, node.terminalOptions[0].noun);
            Assert.Same(gameOptions[1], node.terminalOptions[1]);
        }
        var throne = unlockables[7].prefabObject.GetComponentInChildren<PlaceableShipObject>();
        Assert.Equal(7, throne.unlockableID);
        Assert.Same(placeSound, throne.placeObjectSFX);
    }

    [Fact]
    public void SecondLobbyAddsNothingTwice()
    {
        Host.StartGame();
        // Destroying the first round and starting another must leave counts as after one round: 95
        // keywords, 10 unlockables, one nugget in each list.
        Object.Destroy(Host.StartRound().gameObject);

        StartOfRound round = Host.StartRound();

        Terminal terminal = round.gameObject.GetComponentInChildren<Terminal>();
        Assert.Equal(95, terminal.terminalNodes.allKeywords.Length);
        Assert.Single(Regex.Matches(terminal.terminalNodes.allKeywords[72].specialKeywordResult.displayText, ">GOLDSTORE"));
        Assert.Equal(shopNouns, terminal.terminalNodes.allKeywords[0].compatibleNouns.Select(compatible => compatible.noun.word));
        Assert.Equal(10, round.unlockablesList.unlockables.Count);
        Assert.Single(round.allItemsList.itemsList, item => item.name == "GoldNuggetGoldScrapShop");
        Assert.Single(terminal.buyableItemsList, item => item.name == "GoldNuggetGoldScrapShop");
    }

    [Theory]
    [InlineData(true, "There are 2 scrap objects outside the ship, with a total value of $120.")]
    [InlineData(false, "There are 2 objects outside the ship, totalling at an approximate value of $120.")]
    public void ScanFollowsFixScanCommand(bool fixScan, string expected)
    {
        // The ship's gold mug is excluded, so both messages count only the two outside objects.
        Host.StartGame(settings: Host.Setting("Custom Terminal Scan", "Fix Scan Command", fixScan));
        Terminal terminal = Host.StartRound().gameObject.GetComponentInChildren<Terminal>();
        Host.SpawnScrap("BigBolt", "Airhorn");
        Host.SpawnGold("GoldMug", inShip: true);

        TerminalNode scan = terminal.terminalNodes.allKeywords.Single(keyword => keyword.word == "scan").specialKeywordResult;

        // Trim drops whitespace around the processed text so only the sentence is compared.
        Assert.Equal(expected, terminal.TextPostProcess(scan.displayText, scan).Trim());
    }
}
