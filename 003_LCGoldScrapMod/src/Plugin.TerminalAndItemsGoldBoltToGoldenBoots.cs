/*
 * Adds the mod's gold content to the game's terminal and scrap tables, loading every piece through
 * CustomGoldScrapAssets. The terminal methods splice keywords, buy and info nouns, unlockables and
 * buyable items into the game's arrays. For each array they copy it to a list, append, and write
 * the array back, then store the appended positions on the matching terminal nodes. The gold
 * nugget path rolls a value, may multiply it, and sends it to clients after a delay through the
 * network handler. Each gold scrap item has a registration method that adds it to the network
 * prefabs and level spawn tables, and a runtime method that picks its mesh, sounds and icon from
 * config flags and shared game assets. SetBuyAndInfoTerminal tests the same marker text that
 * AddGoldScrapKeywordsToTerminal writes, so it only adds its nouns when it runs first on a
 * terminal.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using HarmonyLib;
using UnityEngine;
using Unity.Netcode;
using LethalLib.Modules;
using BepInEx;
using BepInEx.Logging;
using BepInEx.Configuration;

namespace LCGoldScrapMod
{
    public partial class Plugin : BaseUnityPlugin
    {
        //TERMINAL FUNCTIONS
        public static void SetBuyAndInfoTerminal(Terminal __instance)
        {
            // KeywordBuy and KeywordInfo are static and are only filled when null, so they hold
            // the keywords taken from the first terminal this runs on. GoldScrapShopKeyword reads
            // KeywordBuy, so KeywordBuy has to be set before the loop below.
            if (KeywordBuy == null)
            {
                KeywordBuy = __instance.terminalNodes.allKeywords[0];
            }
            if (KeywordInfo == null)
            {
                KeywordInfo = __instance.terminalNodes.allKeywords[6];
            }
            // The marker is the text that AddGoldScrapKeywordsToTerminal appends to this same
            // keyword's result node. If that method has already run on this terminal, the nouns
            // below are never added.
            if (!__instance.terminalNodes.allKeywords[72].specialKeywordResult.displayText.Contains("LCGoldScrapMod")) //avoid this behavior if keywords were already added by this mod
            {
                // Arrays can't grow, so each one is copied to a list, extended, and assigned back
                // at the end. Until those three assignments, the terminal still uses the old
                // arrays.
                List<TerminalKeyword> allKeywords = __instance.terminalNodes.allKeywords.ToList();
                List<CompatibleNoun> buyCompatibleNouns = KeywordBuy.compatibleNouns.ToList();
                List<CompatibleNoun> infoCompatibleNouns = KeywordInfo.compatibleNouns.ToList();

                // Each name must match a folder and asset names under GoldScrapShopTerminal,
                // because the three helpers build their load paths from it. One pass adds the
                // item's keyword plus a buy noun and an info noun, each built around that item's
                // keyword.
                string[] ItemNames = new string[] { "GoldSuit", "GoldNugget", "GoldenThrone", "BronzeSuit", "SilverSuit" };
                foreach (string ItemName in ItemNames)
                {
                    allKeywords.Add(GoldScrapShopKeyword(ItemName));
                    buyCompatibleNouns.Add(GoldScrapShopCompatibleNoun(ItemName));
                    infoCompatibleNouns.Add(GoldScrapInfoCompatibleNoun(ItemName));
                }

                // KeywordBuy and KeywordInfo were read out of a keyword array, so their noun
                // arrays are replaced on those keyword objects directly and not through
                // allKeywords.
                __instance.terminalNodes.allKeywords = allKeywords.ToArray();
                KeywordBuy.compatibleNouns = buyCompatibleNouns.ToArray();
                KeywordInfo.compatibleNouns = infoCompatibleNouns.ToArray();
            }
        }
        /// <summary>
        /// Pairs an item's keyword with its purchase node. For GoldSuit the path becomes
        /// Assets/GoldScrapShop/GoldScrapShopTerminal/GoldSuit/GoldScrapShopGoldSuit.asset.
        /// </summary>
        public static CompatibleNoun GoldScrapShopCompatibleNoun(string ItemName)
        {
            CompatibleNoun compatibleNoun = new CompatibleNoun();
            compatibleNoun.noun = GoldScrapShopKeyword(ItemName);
            compatibleNoun.result = CustomGoldScrapAssets.LoadAsset<TerminalNode>("Assets/GoldScrapShop/GoldScrapShopTerminal/" + ItemName + "/GoldScrapShop" + ItemName + ".asset");
            return compatibleNoun;
        }
        /// <summary>
        /// Same pairing as the buy noun, but it resolves to the node whose asset name ends in Info,
        /// for GoldSuit GoldScrapShopGoldSuitInfo.asset.
        /// </summary>
        public static CompatibleNoun GoldScrapInfoCompatibleNoun(string ItemName)
        {
            CompatibleNoun compatibleNoun = new CompatibleNoun();
            compatibleNoun.noun = GoldScrapShopKeyword(ItemName);
            compatibleNoun.result = CustomGoldScrapAssets.LoadAsset<TerminalNode>($"Assets/GoldScrapShop/GoldScrapShopTerminal/{ItemName}/GoldScrapShop{ItemName}Info.asset");
            return compatibleNoun;
        }
        /// <summary>
        /// Loads the item's keyword asset and sets its default verb to whatever KeywordBuy holds at
        /// call time. Before SetBuyAndInfoTerminal has cached KeywordBuy, that value is null.
        /// </summary>
        public static TerminalKeyword GoldScrapShopKeyword(string ItemName)
        {
            TerminalKeyword keyword = CustomGoldScrapAssets.LoadAsset<TerminalKeyword>("Assets/GoldScrapShop/GoldScrapShopTerminal/" + ItemName + "/GoldScrapShop" + ItemName + "Keyword.asset");
            keyword.defaultVerb = KeywordBuy;
            return keyword;
        }

        //GOLDSCRAP TERMINAL ADD
        public static void AddGoldUnlockablesToShop(StartOfRound __instance)
        {
            // The unlockables list is the game's asset and outlives a lobby, so the entries are
            // added once per game session.
            if (AlreadyAddedUnlockables)
            {
                return;
            }
            // Each shop unlockable is patched before it is appended. Option 0 of its selection
            // node gets the shared confirm keyword and option 1 is replaced by the shared deny
            // noun, so every selection node needs at least two terminal options.
            UnlockableItem[] buyableUnlockables = CustomGoldScrapAssets.LoadAsset<UnlockablesList>("Assets/GoldScrapShop/GoldScrapShopUnlockablesList.asset").unlockables.ToArray();
            foreach (UnlockableItem unlockable in buyableUnlockables)
            {
                unlockable.shopSelectionNode.terminalOptions[0].noun = KeywordConfirm;
                unlockable.shopSelectionNode.terminalOptions[1] = CompatibleNounDeny;
                __instance.unlockablesList.unlockables.Add(unlockable);
                // The ID is Count - 1 read right after Add, which is the index of the entry just
                // appended. With 30 entries before the Add, the new one gets 30. The selection
                // node, its confirm node and the placeable object must all carry that same index.
                unlockable.shopSelectionNode.shipUnlockableID = __instance.unlockablesList.unlockables.Count - 1;
                unlockable.shopSelectionNode.terminalOptions[0].result.shipUnlockableID = __instance.unlockablesList.unlockables.Count - 1;
                // Placeable unlockables also carry the ID on the PlaceableShipObject found among
                // their prefab's children, and get the shared placement sound. If no such
                // component exists, GetComponentInChildren returns null and the next line throws.
                if (unlockable.IsPlaceable)
                {
                    PlaceableShipObject placeableShipObject = unlockable.prefabObject.GetComponentInChildren<PlaceableShipObject>();
                    placeableShipObject.unlockableID = __instance.unlockablesList.unlockables.Count - 1;
                    placeableShipObject.placeObjectSFX = SharedSFXPlaceShipObject;
                }
            }
            // The flag is static, so once it is set every later StartOfRound instance returns at
            // the top without touching its list.
            AlreadyAddedUnlockables = true;
        }
        public static void AddGoldItemsToShop(Terminal __instance, StartOfRound startofroundinstance)
        {
            // No check here looks for items already present in the terminal's list, so each call
            // appends all of them again and recomputes their indices from the new list length.
            Item[] buyableItems = CustomGoldScrapAssets.LoadAsset<AllItemsList>("Assets/GoldScrapShop/GoldScrapShopItemsList.asset").itemsList.ToArray();
            List<Item> newBuyableItemslist = __instance.buyableItemsList.ToList();
            foreach (Item item in buyableItems)
            {
                // The purchase node's folder name is the spawn prefab's name minus its last six
                // characters, so a prefab named FooPrefab gives Foo. A name shorter than six
                // characters makes Remove throw.
                string ItemName = item.spawnPrefab.name.Remove(item.spawnPrefab.name.Length - 6);
                TerminalNode node = CustomGoldScrapAssets.LoadAsset<TerminalNode>("Assets/GoldScrapShop/GoldScrapShopTerminal/" + ItemName + "/GoldScrapShop" + ItemName + ".asset");
                node.terminalOptions[0].noun = KeywordConfirm;
                node.terminalOptions[1] = CompatibleNounDeny;
                newBuyableItemslist.Add(item);
                // buyItemIndex is the item's position in the new buyable list, Count - 1 read
                // right after Add. With 12 items already in the terminal's list, the first gold
                // item gets 12 and the next gets 13. Both the selection node and its confirm
                // result carry that index.
                node.buyItemIndex = newBuyableItemslist.Count - 1;
                node.terminalOptions[0].result.buyItemIndex = newBuyableItemslist.Count - 1;
                if (!AlreadyAddedItems)
                {
                    startofroundinstance.allItemsList.itemsList.Add(item);
                    AlreadyAddedItems = true;
                }
            }
            // The appended items become visible to the terminal only with this assignment, and the
            // indices stored above are positions in this array.
            __instance.buyableItemsList = newBuyableItemslist.ToArray();
        }
        public static void AddGoldScrapKeywordsToTerminal(Terminal __instance)
        {
            //add main keyword (GOLDSTORE and GOLDSCRAP refers to the same keyword)
            if (!__instance.terminalNodes.allKeywords[72].specialKeywordResult.displayText.Contains("LCGoldScrapMod"))
            {
                // The appended text contains the mod's name, so after this line the check above
                // fails and a second call on the same terminal adds nothing. The same text also
                // stops SetBuyAndInfoTerminal from adding its nouns to this terminal.
                __instance.terminalNodes.allKeywords[72].specialKeywordResult.displayText += ">GOLDSTORE\nTo browse expensive gold items and cosmetics.\n\n>GOLDSCRAP\nTo answer possible questions you might have about the mod 'LCGoldScrapMod'.\n\n\n";
                List<TerminalKeyword> newkeys = __instance.terminalNodes.allKeywords.ToList();
                // The keyword assets are loaded by fixed paths and appended after all existing
                // keywords, keeping the game's own keywords at their original indices.
                newkeys.Add(CustomGoldScrapAssets.LoadAsset<TerminalKeyword>("Assets/GoldScrapShop/GoldScrapShopTerminal/GoldScrapShopKeyword.asset"));
                newkeys.Add(CustomGoldScrapAssets.LoadAsset<TerminalKeyword>("Assets/GoldScrapTerminal/GoldScrapHelpMainKeyword.asset"));
                newkeys.Add(CustomGoldScrapAssets.LoadAsset<TerminalKeyword>("Assets/GoldScrapTerminal/GoldScrapHelpMainKeywordAlt.asset"));
                newkeys.Add(CustomGoldScrapAssets.LoadAsset<TerminalKeyword>("Assets/GoldScrapTerminal/GoldScrapHelpMainKeywordAlt0.asset"));
                newkeys.Add(CustomGoldScrapAssets.LoadAsset<TerminalKeyword>("Assets/GoldScrapTerminal/GoldScrapHelpMainKeywordAlt1.asset"));
                newkeys.Add(CustomGoldScrapAssets.LoadAsset<TerminalKeyword>("Assets/GoldScrapTerminal/GoldScrapHelpIntroKeyword.asset"));
                newkeys.Add(CustomGoldScrapAssets.LoadAsset<TerminalKeyword>("Assets/GoldScrapTerminal/GoldScrapHelpExplainKeyword.asset"));
                newkeys.Add(CustomGoldScrapAssets.LoadAsset<TerminalKeyword>("Assets/GoldScrapTerminal/GoldScrapHelpSpawnKeyword.asset"));
                newkeys.Add(CustomGoldScrapAssets.LoadAsset<TerminalKeyword>("Assets/GoldScrapTerminal/GoldScrapHelpCompatibilityKeyword.asset"));
                newkeys.Add(CustomGoldScrapAssets.LoadAsset<TerminalKeyword>("Assets/GoldScrapTerminal/GoldScrapHelpVersionKeyword.asset"));
                newkeys.Add(CustomGoldScrapAssets.LoadAsset<TerminalKeyword>("Assets/GoldScrapTerminal/GoldScrapHelpTechKeyword.asset"));
                newkeys.Add(CustomGoldScrapAssets.LoadAsset<TerminalKeyword>("Assets/GoldScrapTerminal/GoldScrapHelpSaveKeyword.asset"));
                newkeys.Add(CustomGoldScrapAssets.LoadAsset<TerminalKeyword>("Assets/GoldScrapTerminal/GoldScrapHelpModsKeyword.asset"));
                newkeys.Add(CustomGoldScrapAssets.LoadAsset<TerminalKeyword>("Assets/GoldScrapTerminal/GoldScrapHelpModelsKeyword.asset"));
                newkeys.Add(CustomGoldScrapAssets.LoadAsset<TerminalKeyword>("Assets/GoldScrapTerminal/GoldScrapHelpMiscKeyword.asset"));
                newkeys.Add(CustomGoldScrapAssets.LoadAsset<TerminalKeyword>("Assets/GoldScrapTerminal/GoldScrapHelpSecretKeyword.asset"));
                newkeys.Add(CustomGoldScrapAssets.LoadAsset<TerminalKeyword>("Assets/GoldScrapTerminal/GoldScrapHelpSecretKeywordAlt.asset"));
                // The array is written back in one assignment, so the terminal goes straight from
                // none of these keywords to all of them.
                __instance.terminalNodes.allKeywords = newkeys.ToArray();
            }
        }

        //GOLDNUGGET MULTIPLIER STUFF
        public void RollForGoldNuggetMultiplier(GrabbableObject __instance)
        {
            // The method is an instance method because it logs through the plugin's Logger and
            // starts a coroutine on the plugin. The base value is a random float between minValue
            // / 2.5 and maxValue / 2.5, truncated by the int cast. With minValue 100 and maxValue
            // 250 the range is 40 to 100, and a roll of 73.9 becomes 73.
            int goldnuggetinitialvalue = (int)UnityEngine.Random.Range(__instance.itemProperties.minValue / 2.5f, __instance.itemProperties.maxValue / 2.5f);
            Logger.LogDebug($"goldnugget spawned, initial value: {goldnuggetinitialvalue}");
            TimeOfDay timeofday = FindObjectOfType<TimeOfDay>();
            // Days outside 0 to 3 skip the roll entirely. The nugget then keeps its base value and
            // FirstGoldNuggetThisGame is left unchanged.
            if (timeofday.daysUntilDeadline > 3 || timeofday.daysUntilDeadline < 0) //protect against some modded deadline ranges
            {
                Logger.LogWarning($"non-vanilla days until deadline detected, gold nugget does not get multiplier");
            }
            else
            {
                // The chance of the multiplier, in percent, is 5 + 6 × daysUntilDeadline: 23 with
                // three days left, 17 with two, 11 with one and 5 on the deadline day. The int
                // overload of Random.Range excludes its maximum, so rarity runs from 1 to 100 and
                // rarity <= totalweight succeeds totalweight times out of 100.
                int dayweight = 5;
                int deadlineweight = 6;
                int totalweight = dayweight + (deadlineweight * timeofday.daysUntilDeadline);
                int multipliervalue = 4;
                int rarity = UnityEngine.Random.Range(1, 101);
                // While FirstGoldNuggetThisGame is true, the nugget is multiplied whatever the
                // roll, and the flag is cleared only in this branch. With a multiplier of 4, a
                // base value of 50 becomes 200.
                if (FirstGoldNuggetThisGame || (rarity <= totalweight))
                {
                    goldnuggetinitialvalue = goldnuggetinitialvalue * multipliervalue;
                    Logger.LogDebug($"GOLDNUGGET DID YES GET MULTIPLIER, VALUE: {goldnuggetinitialvalue}");
                    FirstGoldNuggetThisGame = false;
                }
                else if (rarity > totalweight)
                {
                    Logger.LogDebug($"goldnugget did not get multiplier, value: {goldnuggetinitialvalue}");
                }
            }
            // The NetworkObject is converted to a NetworkObjectReference when it is passed to the
            // coroutine, so the value is sent to clients against a network reference and not the
            // component.
            NetworkObject item_nor = __instance.GetComponent<NetworkObject>();
            StartCoroutine(DelayGoldNuggetValueSync(item_nor, goldnuggetinitialvalue));
        }
        IEnumerator DelayGoldNuggetValueSync(NetworkObjectReference itemNOR, int itemValue)
        {
            // The RPC is sent only after the three-second wait, so
            // GoldScrapNetworkHandler.instance must exist at that moment rather than when the
            // value was rolled.
            yield return new WaitForSeconds(3);
            GoldScrapNetworkHandler.instance.SetGoldNuggetValueClientRpc(itemNOR, itemValue);
        }

        //GOLD ITEMS STUFF:
        //GOLD BOLT
        public static void GoldBolt()
        {
            // Registration loads the Item from
            // Assets/GoldScrapAssets/{name}/{name}LCGoldScrapMod.asset and registers its spawn
            // prefab as a network prefab before adding it to the scrap tables.
            string ItemName = "GoldBolt";

            int rarity = 4;                   //RARITY OF THE ITEM (set it lower for more rarity)
            Item ItemObject = CustomGoldScrapAssets.LoadAsset<Item>("Assets/GoldScrapAssets/" + ItemName + "/" + ItemName + "LCGoldScrapMod.asset");

            NetworkPrefabs.RegisterNetworkPrefab(ItemObject.spawnPrefab);
            // The same item is registered twice: weight 4 on the seven moons OR-ed together here,
            // and weight 5 on Titan alone. The level flags combine with |, so one call covers
            // every listed moon.
            Items.RegisterScrap(ItemObject, rarity, LethalLib.Modules.Levels.LevelTypes.ExperimentationLevel | LethalLib.Modules.Levels.LevelTypes.AssuranceLevel | LethalLib.Modules.Levels.LevelTypes.VowLevel | LethalLib.Modules.Levels.LevelTypes.OffenseLevel | LethalLib.Modules.Levels.LevelTypes.MarchLevel | LethalLib.Modules.Levels.LevelTypes.RendLevel | LethalLib.Modules.Levels.LevelTypes.DineLevel);
            Items.RegisterScrap(ItemObject, rarity + 1, LethalLib.Modules.Levels.LevelTypes.TitanLevel);
        }
        public static void SetGoldBoltRuntime()
        {
            string ItemName = "GoldBolt";

            // The edits below go onto the loaded Item and prefab objects, not onto any item
            // already spawned in a level.
            Item ItemObject = CustomGoldScrapAssets.LoadAsset<Item>("Assets/GoldScrapAssets/" + ItemName + "/" + ItemName + "LCGoldScrapMod.asset");

            GameObject itemprefab = CustomGoldScrapAssets.LoadAsset<GameObject>("Assets/GoldScrapAssets/" + ItemName + "/" + ItemName + "Prefab.prefab");
            MeshFilter itemmeshfilter0 = itemprefab.GetComponent<MeshFilter>();
            // The silly mesh is used when the silly config is on or when GoldBoltMesh is null, so
            // a null mesh falls back to the silly one instead of being assigned to the filter.
            if (GoldBoltMesh == null || Plugin.Config.configSillyScrap.Value)
            {
                itemmeshfilter0.mesh = LoadSillyMesh(ItemName);
            }
            else
            {
                itemmeshfilter0.mesh = GoldBoltMesh;
            }
            // The sound choice depends only on the config. The non-silly branch assigns the shared
            // game clips as they are.
            if (Plugin.Config.configSillyScrap.Value)
            {
                ItemObject.grabSFX = LoadSillySFX("ShovelPickUp3");
                ItemObject.dropSFX = LoadSillySFX("DropMetalObjectLight1");
            }
            else
            {
                ItemObject.grabSFX = SharedSFXShovelPickUp;
                ItemObject.dropSFX = SharedSFXDropMetalObject1;
            }
            // The icon falls back to SillyItemIcon under the same two conditions as the mesh:
            // silly mode, or SharedItemIconScrap being null.
            if ((Plugin.Config.configSillyScrap.Value) || (SharedItemIconScrap == null))
            {
                ItemObject.itemIcon = SillyItemIcon;
            }
            else
            {
                ItemObject.itemIcon = SharedItemIconScrap;
            }
        }


        //GOLDEN AIRHORN
        public static void GoldenAirhorn()
        {
            string ItemName = "GoldenAirhorn";

            int rarity = 2;                   //RARITY OF THE ITEM (set it lower for more rarity)
            Item ItemObject = CustomGoldScrapAssets.LoadAsset<Item>("Assets/GoldScrapAssets/" + ItemName + "/" + ItemName + "LCGoldScrapMod.asset");

            NetworkPrefabs.RegisterNetworkPrefab(ItemObject.spawnPrefab);
            // The airhorn gets weight 2 on the same seven moons as the bolt and 3 on Titan.
            Items.RegisterScrap(ItemObject, rarity, LethalLib.Modules.Levels.LevelTypes.ExperimentationLevel | LethalLib.Modules.Levels.LevelTypes.AssuranceLevel | LethalLib.Modules.Levels.LevelTypes.VowLevel | LethalLib.Modules.Levels.LevelTypes.OffenseLevel | LethalLib.Modules.Levels.LevelTypes.MarchLevel | LethalLib.Modules.Levels.LevelTypes.RendLevel | LethalLib.Modules.Levels.LevelTypes.DineLevel);
            Items.RegisterScrap(ItemObject, rarity + 1, LethalLib.Modules.Levels.LevelTypes.TitanLevel);
        }
        public static void SetGoldenAirhornRuntime()
        {
            string ItemName = "GoldenAirhorn";

            Item ItemObject = CustomGoldScrapAssets.LoadAsset<Item>("Assets/GoldScrapAssets/" + ItemName + "/" + ItemName + "LCGoldScrapMod.asset");

            GameObject itemprefab = CustomGoldScrapAssets.LoadAsset<GameObject>("Assets/GoldScrapAssets/" + ItemName + "/" + ItemName + "Prefab.prefab");
            MeshFilter itemmeshfilter0 = itemprefab.GetComponent<MeshFilter>();
            NoisemakerProp noisemakerprop0 = itemprefab.GetComponent<NoisemakerProp>();
            // The silly and gold meshes need their own held poses, so each branch sets the
            // rotation and offsets together with the mesh. The two poses differ only in
            // positionOffset z (-0.05 against 0.01) and verticalOffset (0.08 against 0.06).
            if (GoldenAirhornMesh == null || Plugin.Config.configSillyScrap.Value)
            {
                itemmeshfilter0.mesh = LoadSillyMesh(ItemName);
                ItemObject.restingRotation = new Vector3(0f, 90f, 90f);
                ItemObject.rotationOffset = new Vector3(-3.5f, 92.3f, 177.3f);
                ItemObject.positionOffset = new Vector3(-0.06f, 0.14f, -0.05f);
                ItemObject.verticalOffset = 0.08f;
            }
            else
            {
                itemmeshfilter0.mesh = GoldenAirhornMesh;
                ItemObject.restingRotation = new Vector3(0f, 90f, 90f);
                ItemObject.rotationOffset = new Vector3(-3.5f, 92.3f, 177.3f);
                ItemObject.positionOffset = new Vector3(-0.06f, 0.14f, 0.01f);
                ItemObject.verticalOffset = 0.06f;
            }
            // Four branches cover every combination: silly mode; replacement sounds on;
            // replacement off with either shared airhorn clip null; or both shared clips present.
            // The second and third branches load the same replacement clips and settings, so a
            // null game clip falls back to the mod's own sound. Only slot 0 of noiseSFX and
            // noiseSFXFar is overwritten, so those arrays need at least one element.
            if (Plugin.Config.configSillyScrap.Value)
            {
                ItemObject.grabSFX = LoadSillySFX("FlashlightGrab");
                ItemObject.dropSFX = LoadSillySFX("DropMetalObjectLight1");

                noisemakerprop0.noiseSFX[0] = LoadSillySFX("Airhorn");
                noisemakerprop0.noiseSFXFar[0] = LoadSillySFX("AirhornFar");
                noisemakerprop0.useCooldown = 2f;
                noisemakerprop0.maxLoudness = 1f;
                noisemakerprop0.minLoudness = 0.95f;
                noisemakerprop0.maxPitch = 1f;
                noisemakerprop0.minPitch = 0.8f;
            }
            else if ((!Plugin.Config.configSillyScrap.Value) && (Plugin.Config.configReplaceSFX.Value))
            {
                ItemObject.grabSFX = SharedSFXFlashlightGrab;
                ItemObject.dropSFX = SharedSFXDropMetalObject1;

                noisemakerprop0.noiseSFX[0] = LoadReplaceSFX("AirhornSFX");
                noisemakerprop0.noiseSFXFar[0] = LoadReplaceSFX("AirhornFarSFX");
                // The replacement clips get a 0.1 s cooldown, loudness 0.6 to 0.7 and a fixed
                // pitch of 1. The silly and game-clip branches use a 2 s cooldown, loudness 0.95
                // to 1 and pitch 0.8 to 1.
                noisemakerprop0.useCooldown = 0.1f;
                noisemakerprop0.maxLoudness = 0.7f;
                noisemakerprop0.minLoudness = 0.6f;
                noisemakerprop0.maxPitch = 1f;
                noisemakerprop0.minPitch = 1f;
            }
            else if ((!Plugin.Config.configSillyScrap.Value) && (!Plugin.Config.configReplaceSFX.Value) && ((SharedSFXAirhornNoise == null) || (SharedSFXAirhornFarNoise == null)))
            {
                ItemObject.grabSFX = SharedSFXFlashlightGrab;
                ItemObject.dropSFX = SharedSFXDropMetalObject1;

                noisemakerprop0.noiseSFX[0] = LoadReplaceSFX("AirhornSFX");
                noisemakerprop0.noiseSFXFar[0] = LoadReplaceSFX("AirhornFarSFX");
                noisemakerprop0.useCooldown = 0.1f;
                noisemakerprop0.maxLoudness = 0.7f;
                noisemakerprop0.minLoudness = 0.6f;
                noisemakerprop0.maxPitch = 1f;
                noisemakerprop0.minPitch = 1f;
            }
            else if ((!Plugin.Config.configSillyScrap.Value) && (!Plugin.Config.configReplaceSFX.Value) && (SharedSFXAirhornNoise != null) && (SharedSFXAirhornFarNoise != null))
            {
                ItemObject.grabSFX = SharedSFXFlashlightGrab;
                ItemObject.dropSFX = SharedSFXDropMetalObject1;

                noisemakerprop0.noiseSFX[0] = SharedSFXAirhornNoise;
                noisemakerprop0.noiseSFXFar[0] = SharedSFXAirhornFarNoise;
                noisemakerprop0.useCooldown = 2f;
                noisemakerprop0.maxLoudness = 1f;
                noisemakerprop0.minLoudness = 0.95f;
                noisemakerprop0.maxPitch = 1f;
                noisemakerprop0.minPitch = 0.8f;
            }
            if ((Plugin.Config.configSillyScrap.Value) || (SharedItemIconScrap == null))
            {
                ItemObject.itemIcon = SillyItemIcon;
            }
            else
            {
                ItemObject.itemIcon = SharedItemIconScrap;
            }
        }

        //GOLDEN EGGBEATER
        public static void GoldenEggbeater()
        {
            string ItemName = "GoldenEggbeater";

            int rarity = 3;                   //RARITY OF THE ITEM (set it lower for more rarity)
            Item ItemObject = CustomGoldScrapAssets.LoadAsset<Item>("Assets/GoldScrapAssets/" + ItemName + "/" + ItemName + "LCGoldScrapMod.asset");

            NetworkPrefabs.RegisterNetworkPrefab(ItemObject.spawnPrefab);
            // The eggbeater spawns only on Experimentation, Assurance and Vow at weight 3 and on
            // Titan at weight 4; other moons get no entry for it.
            Items.RegisterScrap(ItemObject, rarity, LethalLib.Modules.Levels.LevelTypes.ExperimentationLevel | LethalLib.Modules.Levels.LevelTypes.AssuranceLevel | LethalLib.Modules.Levels.LevelTypes.VowLevel);
            Items.RegisterScrap(ItemObject, rarity + 1, LethalLib.Modules.Levels.LevelTypes.TitanLevel);
        }
        public static void SetGoldenEggbeaterRuntime()
        {
            string ItemName = "GoldenEggbeater";

            Item ItemObject = CustomGoldScrapAssets.LoadAsset<Item>("Assets/GoldScrapAssets/" + ItemName + "/" + ItemName + "LCGoldScrapMod.asset");

            GameObject itemprefab = CustomGoldScrapAssets.LoadAsset<GameObject>("Assets/GoldScrapAssets/" + ItemName + "/" + ItemName + "Prefab.prefab");
            MeshFilter itemmeshfilter0 = itemprefab.GetComponent<MeshFilter>();
            // Only the mesh, sounds and icon change for this item. Its held pose stays whatever
            // the Item asset already holds.
            if (GoldenEggbeaterMesh == null || Plugin.Config.configSillyScrap.Value)
            {
                itemmeshfilter0.mesh = LoadSillyMesh(ItemName);
            }
            else
            {
                itemmeshfilter0.mesh = GoldenEggbeaterMesh;
            }
            if (Plugin.Config.configSillyScrap.Value)
            {
                ItemObject.grabSFX = LoadSillySFX("ShovelPickUp2");
                ItemObject.dropSFX = LoadSillySFX("DropMetalObjectMid3");
            }
            else
            {
                ItemObject.grabSFX = SharedSFXShovelPickUp;
                ItemObject.dropSFX = SharedSFXDropMetalObject1;
            }
            if ((Plugin.Config.configSillyScrap.Value) || (SharedItemIconScrap == null))
            {
                ItemObject.itemIcon = SillyItemIcon;
            }
            else
            {
                ItemObject.itemIcon = SharedItemIconScrap;
            }
        }

        //TALKATIVE GOLD BAR
        public static void TalkativeGoldBar()
        {
            string ItemName = "TalkativeGoldBar";

            int rarity = 2;                   //RARITY OF THE ITEM (set it lower for more rarity)
            Item ItemObject = CustomGoldScrapAssets.LoadAsset<Item>("Assets/GoldScrapAssets/" + ItemName + "/" + ItemName + "LCGoldScrapMod.asset");

            NetworkPrefabs.RegisterNetworkPrefab(ItemObject.spawnPrefab);
            Items.RegisterScrap(ItemObject, rarity, LethalLib.Modules.Levels.LevelTypes.AssuranceLevel | LethalLib.Modules.Levels.LevelTypes.VowLevel);
            // Titan shares the raised weight of 3 with Offense, Rend and Dine, while Assurance and
            // Vow get the base weight of 2.
            Items.RegisterScrap(ItemObject, rarity + 1, LethalLib.Modules.Levels.LevelTypes.OffenseLevel | LethalLib.Modules.Levels.LevelTypes.RendLevel | LethalLib.Modules.Levels.LevelTypes.DineLevel | LethalLib.Modules.Levels.LevelTypes.TitanLevel);
        }
        public static void SetTalkativeGoldBarRuntime()
        {
            string ItemName = "TalkativeGoldBar";

            Item ItemObject = CustomGoldScrapAssets.LoadAsset<Item>("Assets/GoldScrapAssets/" + ItemName + "/" + ItemName + "LCGoldScrapMod.asset");

            GameObject itemprefab = CustomGoldScrapAssets.LoadAsset<GameObject>("Assets/GoldScrapAssets/" + ItemName + "/" + ItemName + "Prefab.prefab");
            MeshFilter itemmeshfilter0 = itemprefab.GetComponent<MeshFilter>();
            // The AnimatedItem's grabAudio and noiseLoudness are set together with the grab and
            // drop sounds in each sound branch below.
            AnimatedItem animateditem0 = itemprefab.GetComponent<AnimatedItem>();
            // As with the airhorn, each mesh brings its own pose. The silly and gold poses differ
            // in rotationOffset x (120 against 145) and in positionOffset.
            if (TalkativeGoldBarMesh == null || Plugin.Config.configSillyScrap.Value)
            {
                itemmeshfilter0.mesh = LoadSillyMesh(ItemName);
                ItemObject.restingRotation = new Vector3(-90f, 0, -90f);
                ItemObject.rotationOffset = new Vector3(120f, -4.2f, -462.81f);
                ItemObject.positionOffset = new Vector3(0.15f, 0.16f, -0.08f);
                ItemObject.verticalOffset = 0.04f;
            }
            else
            {
                itemmeshfilter0.mesh = TalkativeGoldBarMesh;
                ItemObject.restingRotation = new Vector3(-90f, 0, -90f);
                ItemObject.rotationOffset = new Vector3(145f, -4.2f, -462.81f);
                ItemObject.positionOffset = new Vector3(0.11f, 0.15f, -0.04f);
                ItemObject.verticalOffset = 0.04f;
            }
            // This follows the same four-way pattern as the airhorn, keyed on
            // SharedSFXOldPhoneNoise alone. Only the branch that uses the game's clip lowers
            // noiseLoudness to 0.2; the other three use 0.5.
            if (Plugin.Config.configSillyScrap.Value)
            {
                ItemObject.grabSFX = LoadSillySFX("FlashlightGrab");
                ItemObject.dropSFX = LoadSillySFX("DropMetalObjectLight2");

                animateditem0.grabAudio = LoadSillySFX("OldPhone");
                animateditem0.noiseLoudness = 0.5f;
            }
            else if ((!Plugin.Config.configSillyScrap.Value) && (Plugin.Config.configReplaceSFX.Value))
            {
                ItemObject.grabSFX = SharedSFXShovelPickUp;
                ItemObject.dropSFX = SharedSFXDropMetalObject1;

                animateditem0.grabAudio = LoadReplaceSFX("OldPhoneSFX");
                animateditem0.noiseLoudness = 0.5f;
            }
            else if ((!Plugin.Config.configSillyScrap.Value) && (!Plugin.Config.configReplaceSFX.Value) && (SharedSFXOldPhoneNoise == null))
            {
                ItemObject.grabSFX = SharedSFXShovelPickUp;
                ItemObject.dropSFX = SharedSFXDropMetalObject1;

                animateditem0.grabAudio = LoadReplaceSFX("OldPhoneSFX");
                animateditem0.noiseLoudness = 0.5f;
            }
            else if ((!Plugin.Config.configSillyScrap.Value) && (!Plugin.Config.configReplaceSFX.Value) && (SharedSFXOldPhoneNoise != null))
            {
                ItemObject.grabSFX = SharedSFXShovelPickUp;
                ItemObject.dropSFX = SharedSFXDropMetalObject1;

                animateditem0.grabAudio = SharedSFXOldPhoneNoise;
                animateditem0.noiseLoudness = 0.2f;
            }
            if ((Plugin.Config.configSillyScrap.Value) || (SharedItemIconScrap == null))
            {
                ItemObject.itemIcon = SillyItemIcon;
            }
            else
            {
                ItemObject.itemIcon = SharedItemIconScrap;
            }
        }

        //GOLD REGISTER 
        public static void GoldRegister()
        {
            string ItemName = "GoldRegister";

            int rarity = 1;                   //RARITY OF THE ITEM (set it lower for more rarity)
            Item ItemObject = CustomGoldScrapAssets.LoadAsset<Item>("Assets/GoldScrapAssets/" + ItemName + "/" + ItemName + "LCGoldScrapMod.asset");

            NetworkPrefabs.RegisterNetworkPrefab(ItemObject.spawnPrefab);
            // The register has the lowest weight among these items: 1 on six moons, which leave
            // out Offense, and 2 on Titan.
            Items.RegisterScrap(ItemObject, rarity, LethalLib.Modules.Levels.LevelTypes.ExperimentationLevel | LethalLib.Modules.Levels.LevelTypes.AssuranceLevel | LethalLib.Modules.Levels.LevelTypes.VowLevel | LethalLib.Modules.Levels.LevelTypes.MarchLevel | LethalLib.Modules.Levels.LevelTypes.RendLevel | LethalLib.Modules.Levels.LevelTypes.DineLevel);
            Items.RegisterScrap(ItemObject, rarity + 1, LethalLib.Modules.Levels.LevelTypes.TitanLevel);
        }
        public static void SetGoldRegisterRuntime()
        {
            string ItemName = "GoldRegister";

            Item ItemObject = CustomGoldScrapAssets.LoadAsset<Item>("Assets/GoldScrapAssets/" + ItemName + "/" + ItemName + "LCGoldScrapMod.asset");

            GameObject itemprefab = CustomGoldScrapAssets.LoadAsset<GameObject>("Assets/GoldScrapAssets/" + ItemName + "/" + ItemName + "Prefab.prefab");
            // The child indices are fixed: child 1 receives GoldRegisterMainMesh, and children 0
            // and 1 of child 2 receive the crank and drawer meshes. If the prefab lacks that
            // hierarchy, GetChild throws.
            GameObject itemchildmesh0 = itemprefab.transform.GetChild(1).gameObject;
            GameObject itemchildmesh1 = itemprefab.transform.GetChild(2).GetChild(0).gameObject;
            GameObject itemchildmesh2 = itemprefab.transform.GetChild(2).GetChild(1).gameObject;
            NoisemakerProp noisemakerprop0 = itemprefab.GetComponent<NoisemakerProp>();
            MeshFilter itemmeshfilter0 = itemchildmesh0.GetComponent<MeshFilter>();
            MeshFilter itemmeshfilter1 = itemchildmesh1.GetComponent<MeshFilter>();
            MeshFilter itemmeshfilter2 = itemchildmesh2.GetComponent<MeshFilter>();
            // If any one of the three meshes is null, the fallback is used, and it replaces only
            // the mesh on child 1. The crank and drawer children then keep whatever meshes the
            // prefab already has.
            if ((GoldRegisterMainMesh == null) || (GoldRegisterCrankMesh == null) || (GoldRegisterDrawerMesh == null) || Plugin.Config.configSillyScrap.Value)
            {
                itemmeshfilter0.mesh = LoadSillyMesh(ItemName);
            }
            else
            {
                itemmeshfilter0.mesh = GoldRegisterMainMesh;
                itemmeshfilter1.mesh = GoldRegisterCrankMesh;
                itemmeshfilter2.mesh = GoldRegisterDrawerMesh;
            }
            // This uses the same four-way sound choice as the airhorn, keyed on
            // SharedSFXCashRegisterNoise. Every non-silly branch uses SharedSFXDropMetalObject3
            // for drops. The cooldown is 1.5 s in silly mode, 1.0 s with the replacement clip and
            // 2.2 s with the game's clip.
            if (Plugin.Config.configSillyScrap.Value)
            {
                ItemObject.grabSFX = LoadSillySFX("ShovelPickUp1");
                ItemObject.dropSFX = LoadSillySFX("DropMetalObjectHeavy2");

                noisemakerprop0.noiseSFX[0] = LoadSillySFX("CashRegister");
                noisemakerprop0.useCooldown = 1.5f;
                noisemakerprop0.maxLoudness = 1f;
                noisemakerprop0.minLoudness = 0.9f;
                noisemakerprop0.maxPitch = 1f;
                noisemakerprop0.minPitch = 0.95f;
            }
            else if ((!Plugin.Config.configSillyScrap.Value) && (Plugin.Config.configReplaceSFX.Value))
            {
                ItemObject.grabSFX = SharedSFXShovelPickUp;
                ItemObject.dropSFX = SharedSFXDropMetalObject3;

                noisemakerprop0.noiseSFX[0] = LoadReplaceSFX("CashRegisterSFX");
                noisemakerprop0.useCooldown = 1.0f;
                noisemakerprop0.maxLoudness = 1f;
                noisemakerprop0.minLoudness = 0.9f;
                noisemakerprop0.maxPitch = 1f;
                noisemakerprop0.minPitch = 1f;
            }
            else if ((!Plugin.Config.configSillyScrap.Value) && (!Plugin.Config.configReplaceSFX.Value) && (SharedSFXCashRegisterNoise == null))
            {
                ItemObject.grabSFX = SharedSFXShovelPickUp;
                ItemObject.dropSFX = SharedSFXDropMetalObject3;

                noisemakerprop0.noiseSFX[0] = LoadReplaceSFX("CashRegisterSFX");
                noisemakerprop0.useCooldown = 1.0f;
                noisemakerprop0.maxLoudness = 1f;
                noisemakerprop0.minLoudness = 0.9f;
                noisemakerprop0.maxPitch = 1f;
                noisemakerprop0.minPitch = 1f;
            }
            else if ((!Plugin.Config.configSillyScrap.Value) && (!Plugin.Config.configReplaceSFX.Value) && (SharedSFXCashRegisterNoise != null))
            {
                ItemObject.grabSFX = SharedSFXShovelPickUp;
                ItemObject.dropSFX = SharedSFXDropMetalObject3;

                noisemakerprop0.noiseSFX[0] = SharedSFXCashRegisterNoise;
                noisemakerprop0.useCooldown = 2.2f;
                noisemakerprop0.maxLoudness = 1f;
                noisemakerprop0.minLoudness = 0.9f;
                noisemakerprop0.maxPitch = 1f;
                noisemakerprop0.minPitch = 0.95f;
            }
            if ((Plugin.Config.configSillyScrap.Value) || (SharedItemIconScrap == null))
            {
                ItemObject.itemIcon = SillyItemIcon;
            }
            else
            {
                ItemObject.itemIcon = SharedItemIconScrap;
            }
        }

        //GOLDEN BOOTS
        public static void GoldenBoots()
        {
            string ItemName = "GoldenBoots";

            int rarity = 3;                   //RARITY OF THE ITEM (set it lower for more rarity)
            Item ItemObject = CustomGoldScrapAssets.LoadAsset<Item>("Assets/GoldScrapAssets/" + ItemName + "/" + ItemName + "LCGoldScrapMod.asset");

            NetworkPrefabs.RegisterNetworkPrefab(ItemObject.spawnPrefab);
            // The boots spawn only on Rend and Dine at weight 3, plus Titan at weight 4.
            Items.RegisterScrap(ItemObject, rarity, LethalLib.Modules.Levels.LevelTypes.RendLevel | LethalLib.Modules.Levels.LevelTypes.DineLevel);
            Items.RegisterScrap(ItemObject, rarity + 1, LethalLib.Modules.Levels.LevelTypes.TitanLevel);
        }
        public static void SetGoldenBootsRuntime()
        {
            string ItemName = "GoldenBoots";

            Item ItemObject = CustomGoldScrapAssets.LoadAsset<Item>("Assets/GoldScrapAssets/" + ItemName + "/" + ItemName + "LCGoldScrapMod.asset");

            GameObject itemprefab = CustomGoldScrapAssets.LoadAsset<GameObject>("Assets/GoldScrapAssets/" + ItemName + "/" + ItemName + "Prefab.prefab");
            MeshFilter itemmeshfilter0 = itemprefab.GetComponent<MeshFilter>();
            // Besides the mesh, the two poses differ: restingRotation z is 90 for the silly mesh
            // and 0 for the gold one. positionOffset also moves from (-0.2, -0.2, 0.2) to (0.2,
            // -0.1, 0.15).
            if (GoldenBootsMesh == null || Plugin.Config.configSillyScrap.Value)
            {
                itemmeshfilter0.mesh = LoadSillyMesh(ItemName);
                ItemObject.restingRotation = new Vector3(-90f, 0, 90f);
                ItemObject.rotationOffset = new Vector3(-70f, 90f, 180f);
                ItemObject.positionOffset = new Vector3(-0.2f, -0.2f, 0.2f);
                ItemObject.verticalOffset = 0.02f;
            }
            else
            {
                itemmeshfilter0.mesh = GoldenBootsMesh;
                ItemObject.restingRotation = new Vector3(-90f, 0, 0f);
                ItemObject.rotationOffset = new Vector3(-70f, 90f, 180f);
                ItemObject.positionOffset = new Vector3(0.2f, -0.1f, 0.15f);
                ItemObject.verticalOffset = 0.02f;
            }
            // Silly mode loads clips named after the boots. Otherwise the shared shovel pickup and
            // metal drop sounds are reused.
            if (Plugin.Config.configSillyScrap.Value)
            {
                ItemObject.grabSFX = LoadSillySFX("GrabGoldenBoots");
                ItemObject.dropSFX = LoadSillySFX("DropGoldenBoots");
            }
            else
            {
                ItemObject.grabSFX = SharedSFXShovelPickUp;
                ItemObject.dropSFX = SharedSFXDropMetalObject1;
            }
            // The icon uses the same fallback rule as the other items: SillyItemIcon in silly mode
            // or when the shared scrap icon is null.
            if ((Plugin.Config.configSillyScrap.Value) || (SharedItemIconScrap == null))
            {
                ItemObject.itemIcon = SillyItemIcon;
            }
            else
            {
                ItemObject.itemIcon = SharedItemIconScrap;
            }
        }
    }
}
