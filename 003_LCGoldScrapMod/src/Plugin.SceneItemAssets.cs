/*
 * Walks every loaded GrabbableObject in the scene and stores selected sound clips and meshes from
 * other items in static Plugin fields. A candidate is accepted only when its name and its sample
 * count or vertex count both match fixed values. Sounds from component fields and every mesh log a
 * warning when they don't match. A null test on each field keeps the first accepted asset.
 * Per-asset Checked flags stop a rejected source from being examined again. Whenever something new
 * is stored, ShouldSaveThisRound is raised, and once the scan ends SetAllItemAudioClipBytes and
 * then SetAllItemsRuntime run.
 */
using BepInEx;
using BepInEx.Configuration;
using BepInEx.Logging;
using HarmonyLib;
using System;
using UnityEngine;
using GameNetcodeStuff;
using System.Linq;
using BepInEx.Bootstrap;
using System.Xml.Serialization;
using Unity.Netcode;
using UnityEngine.Rendering;
using LethalLib.Modules;
using Random = UnityEngine.Random;


namespace LCGoldScrapMod
{
    public partial class Plugin : BaseUnityPlugin
    {
        /// <summary>
        /// Takes no arguments and returns nothing; all of its results land in static fields,
        /// because a static method can only reach static members without an instance. Those fields
        /// keep their values between calls, so a later call only fills the slots that are still
        /// null and skips sources whose Checked flag is already set. Calling it twice in the same
        /// scene therefore stores nothing new the second time, although the two follow-up calls at
        /// the end still run.
        /// </summary>
        public static void SetNewAssets()
        {
            // The scan runs unless configSaveAssets is off and configSillyScrap is on at the same
            // time. In that one combination the method does nothing at all: no scan, no
            // ShouldSaveThisRound change, and neither follow-up call. For example, save on with
            // silly off scans; save off with silly off also scans, because the second operand is
            // false.
            if (!Plugin.Config.configSaveAssets.Value && Plugin.Config.configSillyScrap.Value)
            {
            }
            else
            {
                // FindObjectsOfType returns the loaded, active GrabbableObject components, in no
                // guaranteed order. When two items could supply the same asset, which one wins
                // depends on that order. Inactive items are not returned and can't be sources.
                GrabbableObject[] currentItemsInScene = FindObjectsOfType<GrabbableObject>();
                // Each item goes through every sound test below as independent ifs. It then enters
                // at most one branch of the mesh else-if chain, so a single item can supply
                // several sounds and one mesh in the same pass.
                foreach (GrabbableObject grabbableObject in currentItemsInScene)
                {
                    // Items whose itemProperties name contains this string are skipped entirely,
                    // so items that carry the mod's own name never serve as sources. The test is a
                    // plain case-sensitive substring match on the item-properties asset name, not
                    // on the GameObject name.
                    if (!grabbableObject.itemProperties.name.Contains("LCGoldScrapMod"))
                    {
                        // The checks on the Item asset's own clips follow one pattern. First, the
                        // target field must still be null. Second, the clip must exist. Third, its
                        // name and sample count must both match. They have no Checked flag and log
                        // no warning, so a mismatch is skipped silently and retried on every later
                        // item and call. For example, a grabSFX named ShovelPickUp with 19923
                        // samples fills the field, and a second such item later fails the null
                        // test.
                        if (SharedSFXShovelPickUp == null && grabbableObject.itemProperties.grabSFX != null && grabbableObject.itemProperties.grabSFX.name == "ShovelPickUp" && grabbableObject.itemProperties.grabSFX.samples == 19923)
                        {
                            // AudioClip is a reference type, so this keeps a reference to the clip
                            // the item already uses rather than building a new one.
                            SharedSFXShovelPickUp = grabbableObject.itemProperties.grabSFX;
                            // This method only ever sets the flag to true. It marks that at least
                            // one asset was newly stored during this call; nothing here clears it.
                            ShouldSaveThisRound = true;
                        }
                        // This is a second grabSFX test. Because the name strings differ, one
                        // item's grabSFX can satisfy at most one of the grab tests, though other
                        // tests still run.
                        if (SharedSFXGrabBottle == null && grabbableObject.itemProperties.grabSFX != null && grabbableObject.itemProperties.grabSFX.name == "GrabBottle" && grabbableObject.itemProperties.grabSFX.samples == 25564)
                        {
                            SharedSFXGrabBottle = grabbableObject.itemProperties.grabSFX;
                            ShouldSaveThisRound = true;
                        }
                        // The flashlight grab sound is taken from grabSFX by name and count,
                        // independent of the FlashlightItem component tests further down.
                        if (SharedSFXFlashlightGrab == null && grabbableObject.itemProperties.grabSFX != null && grabbableObject.itemProperties.grabSFX.name == "GrabFlashlight" && grabbableObject.itemProperties.grabSFX.samples == 27864)
                        {
                            SharedSFXFlashlightGrab = grabbableObject.itemProperties.grabSFX;
                            ShouldSaveThisRound = true;
                        }
                        // The three metal drop sounds are separate fields, each with its own name
                        // and sample count. An item whose dropSFX is DropMetalObject2 fills only
                        // the second field and leaves the others for other items.
                        if (SharedSFXDropMetalObject1 == null && grabbableObject.itemProperties.dropSFX != null && grabbableObject.itemProperties.dropSFX.name == "DropMetalObject1" && grabbableObject.itemProperties.dropSFX.samples == 37878)
                        {
                            SharedSFXDropMetalObject1 = grabbableObject.itemProperties.dropSFX;
                            ShouldSaveThisRound = true;
                        }
                        // This needs DropMetalObject2 with 28710 samples; any other count for that
                        // name is ignored without a warning.
                        if (SharedSFXDropMetalObject2 == null && grabbableObject.itemProperties.dropSFX != null && grabbableObject.itemProperties.dropSFX.name == "DropMetalObject2" && grabbableObject.itemProperties.dropSFX.samples == 28710)
                        {
                            SharedSFXDropMetalObject2 = grabbableObject.itemProperties.dropSFX;
                            ShouldSaveThisRound = true;
                        }
                        // This needs DropMetalObject3 with 60666 samples. It has the same
                        // silent-retry behaviour as the other Item-asset checks.
                        if (SharedSFXDropMetalObject3 == null && grabbableObject.itemProperties.dropSFX != null && grabbableObject.itemProperties.dropSFX.name == "DropMetalObject3" && grabbableObject.itemProperties.dropSFX.samples == 60666)
                        {
                            SharedSFXDropMetalObject3 = grabbableObject.itemProperties.dropSFX;
                            ShouldSaveThisRound = true;
                        }
                        // The thin-metal drop sound is read from dropSFX, tested like the metal
                        // drop sounds.
                        if (SharedSFXDropThinMetal == null && grabbableObject.itemProperties.dropSFX != null && grabbableObject.itemProperties.dropSFX.name == "DropThinMetal" && grabbableObject.itemProperties.dropSFX.samples == 62415)
                        {
                            SharedSFXDropThinMetal = grabbableObject.itemProperties.dropSFX;
                            ShouldSaveThisRound = true;
                        }
                        // The glass drop sound needs the name DropGlass1 and 13562 samples.
                        if (SharedSFXDropGlass1 == null && grabbableObject.itemProperties.dropSFX != null && grabbableObject.itemProperties.dropSFX.name == "DropGlass1" && grabbableObject.itemProperties.dropSFX.samples == 13562)
                        {
                            SharedSFXDropGlass1 = grabbableObject.itemProperties.dropSFX;
                            ShouldSaveThisRound = true;
                        }
                        // The bell drop sound is read from dropSFX. The hand bell mesh further
                        // down is a separate test keyed on the GameObject name.
                        if (SharedSFXDropBell == null && grabbableObject.itemProperties.dropSFX != null && grabbableObject.itemProperties.dropSFX.name == "DropBell" && grabbableObject.itemProperties.dropSFX.samples == 64499)
                        {
                            SharedSFXDropBell = grabbableObject.itemProperties.dropSFX;
                            ShouldSaveThisRound = true;
                        }
                        // This is the only check on pocketSFX. Items whose pocket sound is missing
                        // or named differently are passed over.
                        if (SharedSFXFlashlightPocket == null && grabbableObject.itemProperties.pocketSFX != null && grabbableObject.itemProperties.pocketSFX.name == "PocketFlashlight" && grabbableObject.itemProperties.pocketSFX.samples == 13853)
                        {
                            SharedSFXFlashlightPocket = grabbableObject.itemProperties.pocketSFX;
                            ShouldSaveThisRound = true;
                        }
                        // The duck grab sound is matched on grabSFX under the name DuckQuack, so
                        // it is found on whatever item uses that clip as its grab sound.
                        if (SharedSFXGrabDuck == null && grabbableObject.itemProperties.grabSFX != null && grabbableObject.itemProperties.grabSFX.name == "DuckQuack" && grabbableObject.itemProperties.grabSFX.samples == 8562)
                        {
                            SharedSFXGrabDuck = grabbableObject.itemProperties.grabSFX;
                            ShouldSaveThisRound = true;
                        }
                        // This is the last Item-asset sound. After it, sounds are read from
                        // components on the item's GameObject, keyed by the GameObject name.
                        if (SharedSFXDropDuck == null && grabbableObject.itemProperties.dropSFX != null && grabbableObject.itemProperties.dropSFX.name == "DropRubberDuck" && grabbableObject.itemProperties.dropSFX.samples == 24925)
                        {
                            SharedSFXDropDuck = grabbableObject.itemProperties.dropSFX;
                            ShouldSaveThisRound = true;
                        }

                        // The component-based sounds are keyed on the instantiated GameObject
                        // name, which Unity gives a "(Clone)" suffix. The Checked flag is set
                        // after the first look whether or not the clip matched. So a rejected clip
                        // logs exactly one warning and that sound is never tried again from a
                        // later airhorn, in this call or later ones.
                        if (SharedSFXAirhornNoise == null && grabbableObject.gameObject.name == "Airhorn(Clone)" && !CheckedAirhornSound)
                        {
                            // The component is fetched separately in each block, so the near and
                            // far airhorn checks don't depend on each other's state.
                            NoisemakerProp noisemakerProp = grabbableObject.gameObject.GetComponent<NoisemakerProp>();

                            // Only the first entry of noiseSFX is examined. It must be named
                            // AirHorn1 with 70913 samples; other entries in the array are never
                            // looked at.
                            if (noisemakerProp.noiseSFX[0].name == "AirHorn1" && noisemakerProp.noiseSFX[0].samples == 70913)
                            {
                                SharedSFXAirhornNoise = noisemakerProp.noiseSFX[0];
                                ShouldSaveThisRound = true;
                            }
                            else
                            {
                                // The quoted clip name is the expected one, not the clip that was
                                // actually found.
                                Logger.LogWarning("Sound was not recognized. Only sounds from vanilla Lethal Company will be applied and saved. Sound: " + "AirHorn1");
                            }

                            // This is set on both outcomes, which keeps one airhorn's rejection
                            // from producing a warning for every airhorn in the scene.
                            CheckedAirhornSound = true;
                        }

                        // The far sound comes from noiseSFXFar[0] of the same kind of object and
                        // has its own Checked flag. A failed near check doesn't block this one,
                        // nor the reverse.
                        if (SharedSFXAirhornFarNoise == null && grabbableObject.gameObject.name == "Airhorn(Clone)" && !CheckedAirhornFarSound)
                        {
                            NoisemakerProp noisemakerProp = grabbableObject.gameObject.GetComponent<NoisemakerProp>();

                            // The far clip must be named AirHornFar and also have 70913 samples;
                            // the near and far clips are required to match that same count.
                            if (noisemakerProp.noiseSFXFar[0].name == "AirHornFar" && noisemakerProp.noiseSFXFar[0].samples == 70913)
                            {
                                SharedSFXAirhornFarNoise = noisemakerProp.noiseSFXFar[0];
                                ShouldSaveThisRound = true;
                            }
                            else
                            {
                                Logger.LogWarning("Sound was not recognized. Only sounds from vanilla Lethal Company will be applied and saved. Sound: " + "AirHornFar");
                            }

                            // This marks the far-sound check as done, regardless of whether the
                            // clip was stored.
                            CheckedAirhornFarSound = true;
                        }

                        // The old phone sound is the grabAudio field of its AnimatedItem
                        // component, not an entry in a sound array.
                        if (SharedSFXOldPhoneNoise == null && grabbableObject.gameObject.name == "OldPhone(Clone)" && !CheckedOldPhoneSound)
                        {
                            AnimatedItem animatedItem = grabbableObject.gameObject.GetComponent<AnimatedItem>();

                            // This requires PhoneScream with 310290 samples. It is a single clip,
                            // so there is no index to pick.
                            if (animatedItem.grabAudio.name == "PhoneScream" && animatedItem.grabAudio.samples == 310290)
                            {
                                SharedSFXOldPhoneNoise = animatedItem.grabAudio;
                                ShouldSaveThisRound = true;
                            }
                            else
                            {
                                Logger.LogWarning("Sound was not recognized. Only sounds from vanilla Lethal Company will be applied and saved. Sound: " + "PhoneScream");
                            }

                            // Once set, no later OldPhone instance is inspected for this sound,
                            // even if the first one held an unrecognized clip.
                            CheckedOldPhoneSound = true;


                        }

                        // The cash register ding is read from noiseSFX[0] of its NoisemakerProp,
                        // following the same one-look rule as the airhorn.
                        if (SharedSFXCashRegisterNoise == null && grabbableObject.gameObject.name == "CashRegisterItem(Clone)" && !CheckedCashRegisterSound)
                        {
                            // Calling GetComponent through the transform searches the same
                            // GameObject, so this finds the same NoisemakerProp as the other
                            // blocks do.
                            NoisemakerProp noisemakerProp = grabbableObject.gameObject.transform.GetComponent<NoisemakerProp>();

                            if (noisemakerProp.noiseSFX[0].name == "CashRegisterDing" && noisemakerProp.noiseSFX[0].samples == 135976)
                            {
                                SharedSFXCashRegisterNoise = noisemakerProp.noiseSFX[0];
                                ShouldSaveThisRound = true;
                            }
                            else
                            {
                                Logger.LogWarning("Sound was not recognized. Only sounds from vanilla Lethal Company will be applied and saved. Sound: " + "CashRegisterDing");
                            }

                            CheckedCashRegisterSound = true;
                        }

                        // The clown horn near sound uses noiseSFX[0] and needs ClownHorn1 with
                        // 22081 samples.
                        if (SharedSFXClownhornNoise == null && grabbableObject.gameObject.name == "Clownhorn(Clone)" && !CheckedClownhornSound)
                        {
                            NoisemakerProp noisemakerProp = grabbableObject.gameObject.GetComponent<NoisemakerProp>();

                            if (noisemakerProp.noiseSFX[0].name == "ClownHorn1" && noisemakerProp.noiseSFX[0].samples == 22081)
                            {
                                SharedSFXClownhornNoise = noisemakerProp.noiseSFX[0];
                                ShouldSaveThisRound = true;
                            }
                            else
                            {
                                Logger.LogWarning("Sound was not recognized. Only sounds from vanilla Lethal Company will be applied and saved. Sound: " + "ClownHorn1");
                            }

                            CheckedClownhornSound = true;
                        }

                        // The far clown horn clip is matched separately with its own count, 63795,
                        // so near and far can each be accepted or rejected on their own.
                        if (SharedSFXClownhornFarNoise == null && grabbableObject.gameObject.name == "Clownhorn(Clone)" && !CheckedClownhornFarSound)
                        {
                            NoisemakerProp noisemakerProp = grabbableObject.gameObject.GetComponent<NoisemakerProp>();

                            if (noisemakerProp.noiseSFXFar[0].name == "ClownHornFar" && noisemakerProp.noiseSFXFar[0].samples == 63795)
                            {
                                SharedSFXClownhornFarNoise = noisemakerProp.noiseSFXFar[0];
                                ShouldSaveThisRound = true;
                            }
                            else
                            {
                                Logger.LogWarning("Sound was not recognized. Only sounds from vanilla Lethal Company will be applied and saved. Sound: " + "ClownHornFar");
                            }

                            CheckedClownhornFarSound = true;
                        }

                        // Shovel, stop sign and yield sign all carry a Shovel component and are
                        // accepted as sources for the four shovel sounds. Each of the three item
                        // kinds has its own Checked flag. It is read once here, before the first
                        // block marks the kind, so all four sounds are read from the same item.
                        bool shovelUnchecked = grabbableObject.gameObject.name == "ShovelItem(Clone)" && !CheckedShovel || grabbableObject.gameObject.name == "StopSign(Clone)" && !CheckedStopSign || grabbableObject.gameObject.name == "YieldSign(Clone)" && !CheckedYieldSign;
                        // The cached shovelUnchecked is used so that setting the Checked flag
                        // inside this block doesn't turn off the three sound blocks that follow
                        // for the same item. Each block still skips when its own field is already
                        // filled.
                        if (SharedSFXShovelHit0 == null && shovelUnchecked)
                        {
                            // The Shovel component is looked up again in each of the four blocks.
                            // Any of the three item kinds must carry it for the indexing below to
                            // work.
                            Shovel shovel = grabbableObject.gameObject.GetComponent<Shovel>();

                            // The first hit sound is hitSFX[0] and must be ShovelHitDefault with
                            // 60486 samples. A stop sign or yield sign whose clip differs is
                            // rejected here.
                            if (shovel.hitSFX[0].name == "ShovelHitDefault" && shovel.hitSFX[0].samples == 60486)
                            {
                                SharedSFXShovelHit0 = shovel.hitSFX[0];
                                ShouldSaveThisRound = true;
                            }
                            else
                            {
                                Logger.LogWarning("Sound was not recognized. Only sounds from vanilla Lethal Company will be applied and saved. Sound: " + "ShovelHitDefault");
                            }

                            // This records which of the three kinds was examined. The other two
                            // kinds stay unchecked and can still supply any shovel sound that is
                            // null. For example, if a StopSign's hit clip is rejected, a later
                            // ShovelItem can still provide it.
                            if (grabbableObject.gameObject.name == "ShovelItem(Clone)")
                            {
                                CheckedShovel = true;
                            }
                            else if (grabbableObject.gameObject.name == "StopSign(Clone)")
                            {
                                CheckedStopSign = true;
                            }
                            else if (grabbableObject.gameObject.name == "YieldSign(Clone)")
                            {
                                CheckedYieldSign = true;
                            }
                        }

                        // The second hit sound comes from hitSFX[1] of the same component. It is
                        // accepted on its own, so an item can supply one hit clip and be rejected
                        // for the other.
                        if (SharedSFXShovelHit1 == null && shovelUnchecked)
                        {
                            Shovel shovel = grabbableObject.gameObject.GetComponent<Shovel>();

                            if (shovel.hitSFX[1].name == "ShovelHitDefault2" && shovel.hitSFX[1].samples == 78795)
                            {
                                SharedSFXShovelHit1 = shovel.hitSFX[1];
                                ShouldSaveThisRound = true;
                            }
                            else
                            {
                                Logger.LogWarning("Sound was not recognized. Only sounds from vanilla Lethal Company will be applied and saved. Sound: " + "ShovelHitDefault2");
                            }

                            if (grabbableObject.gameObject.name == "ShovelItem(Clone)")
                            {
                                CheckedShovel = true;
                            }
                            else if (grabbableObject.gameObject.name == "StopSign(Clone)")
                            {
                                CheckedStopSign = true;
                            }
                            else if (grabbableObject.gameObject.name == "YieldSign(Clone)")
                            {
                                CheckedYieldSign = true;
                            }
                        }

                        // The reel-up sound comes from the reelUp field rather than hitSFX, and
                        // needs ShovelReelUp with 26610 samples.
                        if (SharedSFXShovelReel == null && shovelUnchecked)
                        {
                            Shovel shovel = grabbableObject.gameObject.GetComponent<Shovel>();

                            if (shovel.reelUp.name == "ShovelReelUp" && shovel.reelUp.samples == 26610)
                            {
                                SharedSFXShovelReel = shovel.reelUp;
                                ShouldSaveThisRound = true;
                            }
                            else
                            {
                                Logger.LogWarning("Sound was not recognized. Only sounds from vanilla Lethal Company will be applied and saved. Sound: " + "ShovelReelUp");
                            }

                            if (grabbableObject.gameObject.name == "ShovelItem(Clone)")
                            {
                                CheckedShovel = true;
                            }
                            else if (grabbableObject.gameObject.name == "StopSign(Clone)")
                            {
                                CheckedStopSign = true;
                            }
                            else if (grabbableObject.gameObject.name == "YieldSign(Clone)")
                            {
                                CheckedYieldSign = true;
                            }
                        }

                        // The swing sound is the last of the four drawn from the same item, under
                        // the same cached condition.
                        if (SharedSFXShovelSwing == null && shovelUnchecked)
                        {
                            Shovel shovel = grabbableObject.gameObject.GetComponent<Shovel>();

                            if (shovel.swing.name == "ShovelSwing" && shovel.swing.samples == 19784)
                            {
                                SharedSFXShovelSwing = shovel.swing;
                                ShouldSaveThisRound = true;
                            }
                            else
                            {
                                Logger.LogWarning("Sound was not recognized. Only sounds from vanilla Lethal Company will be applied and saved. Sound: " + "ShovelSwing");
                            }

                            if (grabbableObject.gameObject.name == "ShovelItem(Clone)")
                            {
                                CheckedShovel = true;
                            }
                            else if (grabbableObject.gameObject.name == "StopSign(Clone)")
                            {
                                CheckedStopSign = true;
                            }
                            else if (grabbableObject.gameObject.name == "YieldSign(Clone)")
                            {
                                CheckedYieldSign = true;
                            }
                        }

                        // The whoopie cushion sounds come from fartAudios indices 0 to 3, each
                        // with its own field and Checked flag, so one bad clip doesn't block the
                        // other three.
                        if (SharedSFXWhoopieCushionNoise0 == null && grabbableObject.gameObject.name == "WhoopieCushion(Clone)" && !CheckedWhoopieCushion0Sound)
                        {
                            WhoopieCushionItem whoopieCushionItem = grabbableObject.gameObject.GetComponent<WhoopieCushionItem>();

                            if (whoopieCushionItem.fartAudios[0].name == "Fart1" && whoopieCushionItem.fartAudios[0].samples == 13357)
                            {
                                SharedSFXWhoopieCushionNoise0 = whoopieCushionItem.fartAudios[0];
                                ShouldSaveThisRound = true;
                            }
                            else
                            {
                                Logger.LogWarning("Sound was not recognized. Only sounds from vanilla Lethal Company will be applied and saved. Sound: " + "Fart1");
                            }

                            CheckedWhoopieCushion0Sound = true;
                        }

                        // Index 1 must be named Fart2 with 10101 samples.
                        if (SharedSFXWhoopieCushionNoise1 == null && grabbableObject.gameObject.name == "WhoopieCushion(Clone)" && !CheckedWhoopieCushion1Sound)
                        {
                            WhoopieCushionItem whoopieCushionItem = grabbableObject.gameObject.GetComponent<WhoopieCushionItem>();

                            if (whoopieCushionItem.fartAudios[1].name == "Fart2" && whoopieCushionItem.fartAudios[1].samples == 10101)
                            {
                                SharedSFXWhoopieCushionNoise1 = whoopieCushionItem.fartAudios[1];
                                ShouldSaveThisRound = true;
                            }
                            else
                            {
                                Logger.LogWarning("Sound was not recognized. Only sounds from vanilla Lethal Company will be applied and saved. Sound: " + "Fart2");
                            }

                            CheckedWhoopieCushion1Sound = true;
                        }

                        // Index 2 must be named Fart3 with 33781 samples.
                        if (SharedSFXWhoopieCushionNoise2 == null && grabbableObject.gameObject.name == "WhoopieCushion(Clone)" && !CheckedWhoopieCushion2Sound)
                        {
                            WhoopieCushionItem whoopieCushionItem = grabbableObject.gameObject.GetComponent<WhoopieCushionItem>();

                            if (whoopieCushionItem.fartAudios[2].name == "Fart3" && whoopieCushionItem.fartAudios[2].samples == 33781)
                            {
                                SharedSFXWhoopieCushionNoise2 = whoopieCushionItem.fartAudios[2];
                                ShouldSaveThisRound = true;
                            }
                            else
                            {
                                Logger.LogWarning("Sound was not recognized. Only sounds from vanilla Lethal Company will be applied and saved. Sound: " + "Fart3");
                            }

                            CheckedWhoopieCushion2Sound = true;
                        }

                        // Index 3 is matched against the name Fart5, not Fart4. With any other
                        // clip at that index, the sound is rejected and logged.
                        if (SharedSFXWhoopieCushionNoise3 == null && grabbableObject.gameObject.name == "WhoopieCushion(Clone)" && !CheckedWhoopieCushion3Sound)
                        {
                            WhoopieCushionItem whoopieCushionItem = grabbableObject.gameObject.GetComponent<WhoopieCushionItem>();

                            if (whoopieCushionItem.fartAudios[3].name == "Fart5" && whoopieCushionItem.fartAudios[3].samples == 14280)
                            {
                                SharedSFXWhoopieCushionNoise3 = whoopieCushionItem.fartAudios[3];
                                ShouldSaveThisRound = true;
                            }
                            else
                            {
                                Logger.LogWarning("Sound was not recognized. Only sounds from vanilla Lethal Company will be applied and saved. Sound: " + "Fart5");
                            }

                            CheckedWhoopieCushion3Sound = true;
                        }

                        // The FlashlightItem component supplies three separate sounds, each with
                        // its own Checked flag. The first is outOfBatteriesClip.
                        if (SharedSFXFlashlightOut == null && grabbableObject.gameObject.name == "FlashlightItem(Clone)" && !CheckedFlashlightOutSound)
                        {
                            FlashlightItem flashlightItem = grabbableObject.gameObject.GetComponent<FlashlightItem>();

                            if (flashlightItem.outOfBatteriesClip.name == "FlashlightOutOfBatteries" && flashlightItem.outOfBatteriesClip.samples == 22745)
                            {
                                SharedSFXFlashlightOut = flashlightItem.outOfBatteriesClip;
                                ShouldSaveThisRound = true;
                            }
                            else
                            {
                                Logger.LogWarning("Sound was not recognized. Only sounds from vanilla Lethal Company will be applied and saved. Sound: " + "FlashlightOutOfBatteries");
                            }

                            CheckedFlashlightOutSound = true;
                        }

                        // The flicker sound is read from the flashlightFlicker field and tested
                        // independently of the out-of-batteries clip.
                        if (SharedSFXFlashlightFlicker == null && grabbableObject.gameObject.name == "FlashlightItem(Clone)" && !CheckedFlashlightFlickerSound)
                        {
                            FlashlightItem flashlightItem = grabbableObject.gameObject.GetComponent<FlashlightItem>();

                            if (flashlightItem.flashlightFlicker.name == "FlashlightFlicker" && flashlightItem.flashlightFlicker.samples == 38174)
                            {
                                SharedSFXFlashlightFlicker = flashlightItem.flashlightFlicker;
                                ShouldSaveThisRound = true;
                            }
                            else
                            {
                                Logger.LogWarning("Sound was not recognized. Only sounds from vanilla Lethal Company will be applied and saved. Sound: " + "FlashlightFlicker");
                            }

                            CheckedFlashlightFlickerSound = true;
                        }

                        // Only flashlightClips[0] is tested, and it must be FlashlightClick with
                        // 13375 samples.
                        if (SharedSFXFlashlightClip == null && grabbableObject.gameObject.name == "FlashlightItem(Clone)" && !CheckedFlashlightClipSound)
                        {
                            FlashlightItem flashlightItem = grabbableObject.gameObject.GetComponent<FlashlightItem>();

                            if (flashlightItem.flashlightClips[0].name == "FlashlightClick" && flashlightItem.flashlightClips[0].samples == 13375)
                            {
                                SharedSFXFlashlightClip = flashlightItem.flashlightClips[0];
                                ShouldSaveThisRound = true;
                            }
                            else
                            {
                                Logger.LogWarning("Sound was not recognized. Only sounds from vanilla Lethal Company will be applied and saved. Sound: " + "FlashlightClick");
                            }

                            CheckedFlashlightClipSound = true;
                        }

                        // The robot toy's cheer sound is its AnimatedItem grabAudio, the same
                        // field the old phone uses, but with a different expected name and count.
                        if (SharedSFXRobotToyCheer == null && grabbableObject.gameObject.name == "RobotToy(Clone)" && !CheckedRobotToyCheerSound)
                        {
                            AnimatedItem animatedItem = grabbableObject.gameObject.GetComponent<AnimatedItem>();

                            if (animatedItem.grabAudio.name == "RobotToyCheer" && animatedItem.grabAudio.samples == 375606)
                            {
                                SharedSFXRobotToyCheer = animatedItem.grabAudio;
                                ShouldSaveThisRound = true;
                            }
                            else
                            {
                                Logger.LogWarning("Sound was not recognized. Only sounds from vanilla Lethal Company will be applied and saved. Sound: " + "RobotToyCheer");
                            }

                            CheckedRobotToyCheerSound = true;


                        }


                        //Mesh Stuff


                        if (GoldBoltMesh == null && grabbableObject.gameObject.name == "BigBolt(Clone)" && !CheckedGoldBoltMesh)
                        {
                            //Use individual objects that exist in vanilla to compose custom meshes.
                            Logger.LogDebug("Trying to build GOLD BOLT");

                            // This is the first branch of the mesh chain. Each branch tests a
                            // different GameObject name, so in practice the chain picks a branch
                            // by name. It reads the sharedMesh of the root MeshFilter, which is
                            // the asset the renderer uses, not a per-instance copy.
                            Mesh grabbableCheck = grabbableObject.gameObject.GetComponent<MeshFilter>().sharedMesh;

                            // A name alone isn't enough; the vertex count must also match, so a
                            // different model that reuses the name is rejected.
                            if (grabbableCheck.name == "BezierCircle" && grabbableCheck.vertexCount == 458)
                            {
                                // The shared mesh is handed to MakeReadableMeshCopy, and its
                                // return value is what gets stored, not the shared mesh itself.
                                GoldBoltMesh = MakeReadableMeshCopy(grabbableCheck);
                                ShouldSaveThisRound = true;
                            }
                            else
                            {
                                Logger.LogWarning("Model was not recognized. Only models from vanilla Lethal Company will be applied and saved. Model: " + "Big Bolt");
                            }

                            // As with the component sounds, the first Big Bolt examined decides
                            // the outcome for good; a rejected mesh logs once and is not retried.
                            CheckedGoldBoltMesh = true;
                        }

                        else if (GoldenAirhornMesh == null && grabbableObject.gameObject.name == "Airhorn(Clone)" && !CheckedGoldenAirhornMesh)
                        {
                            //Use individual objects that exist in vanilla to compose custom meshes.
                            Logger.LogDebug("Trying to build GOLDEN AIRHORN");

                            // The Airhorn supplies its two sounds above and this mesh in the same
                            // pass, because the sound tests are plain ifs outside this chain.
                            Mesh grabbableCheck = grabbableObject.gameObject.GetComponent<MeshFilter>().sharedMesh;

                            if (grabbableCheck.name == "Airhorn" && grabbableCheck.vertexCount == 496)
                            {
                                GoldenAirhornMesh = MakeReadableMeshCopy(grabbableCheck);
                                ShouldSaveThisRound = true;
                            }
                            else
                            {
                                Logger.LogWarning("Model was not recognized. Only models from vanilla Lethal Company will be applied and saved. Model: " + "Airhorn");
                            }

                            CheckedGoldenAirhornMesh = true;
                        }

                        else if (GoldenEggbeaterMesh == null && grabbableObject.gameObject.name == "EggBeater(Clone)" && !CheckedGoldenEggbeaterMesh)
                        {
                            //Use individual objects that exist in vanilla to compose custom meshes.
                            Logger.LogDebug("Trying to build GOLDEN EGGBEATER");

                            // The egg beater mesh must be named BezierCurve.008 with 269 vertices.
                            Mesh grabbableCheck = grabbableObject.gameObject.GetComponent<MeshFilter>().sharedMesh;

                            if (grabbableCheck.name == "BezierCurve.008" && grabbableCheck.vertexCount == 269)
                            {
                                GoldenEggbeaterMesh = MakeReadableMeshCopy(grabbableCheck);
                                ShouldSaveThisRound = true;
                            }
                            else
                            {
                                Logger.LogWarning("Model was not recognized. Only models from vanilla Lethal Company will be applied and saved. Model: " + "Eggbeater");
                            }

                            CheckedGoldenEggbeaterMesh = true;
                        }

                        else if (TalkativeGoldBarMesh == null && grabbableObject.gameObject.name == "OldPhone(Clone)" && !CheckedTalkativeGoldBarMesh)
                        {
                            //Use individual objects that exist in vanilla to compose custom meshes.
                            Logger.LogDebug("Trying to build TALKATIVE GOLD BAR");

                            // The old phone supplies both the scream sound above and this
                            // BrickPhone mesh, which needs 629 vertices.
                            Mesh grabbableCheck = grabbableObject.gameObject.GetComponent<MeshFilter>().sharedMesh;

                            if (grabbableCheck.name == "BrickPhone" && grabbableCheck.vertexCount == 629)
                            {
                                TalkativeGoldBarMesh = MakeReadableMeshCopy(grabbableCheck);
                                ShouldSaveThisRound = true;
                            }
                            else
                            {
                                Logger.LogWarning("Model was not recognized. Only models from vanilla Lethal Company will be applied and saved. Model: " + "Old Phone");
                            }

                            CheckedTalkativeGoldBarMesh = true;
                        }

                        else if (GoldRegisterMainMesh == null && grabbableObject.gameObject.name == "CashRegisterItem(Clone)" && !CheckedGoldRegisterMesh)
                        {
                            //Use individual objects that exist in vanilla to compose custom meshes.
                            Logger.LogDebug("Trying to build GOLD REGISTER");

                            // The register's meshes come from fixed child positions. The main body
                            // is child 0, and the crank and drawer are children 0 and 1 of child
                            // 1.
                            GameObject mainObject = grabbableObject.gameObject.transform.GetChild(0).gameObject;

                            // These child lookups run before the recognition test, so the
                            // hierarchy must have these children even when the mesh is going to be
                            // rejected.
                            GameObject crankChild = grabbableObject.gameObject.transform.GetChild(1).GetChild(0).gameObject;

                            GameObject drawerObject = grabbableObject.gameObject.transform.GetChild(1).GetChild(1).gameObject;


                            Mesh grabbableCheck = mainObject.GetComponent<MeshFilter>().sharedMesh;

                            Mesh grabbableCrankCheck = crankChild.GetComponent<MeshFilter>().sharedMesh;

                            Mesh grabbableDrawerCheck = drawerObject.GetComponent<MeshFilter>().sharedMesh;


                            // Only the main mesh is tested. When it passes, the crank and drawer
                            // meshes are copied along with it without checks of their own.
                            if (grabbableCheck.name == "CashRegister" && grabbableCheck.vertexCount == 997)
                            {
                                GoldRegisterMainMesh = MakeReadableMeshCopy(grabbableCheck);
                                GoldRegisterCrankMesh = MakeReadableMeshCopy(grabbableCrankCheck);
                                GoldRegisterDrawerMesh = MakeReadableMeshCopy(grabbableDrawerCheck);
                                ShouldSaveThisRound = true;
                            }
                            else
                            {
                                Logger.LogWarning("Model was not recognized. Only models from vanilla Lethal Company will be applied and saved. Model: " + "Cash Register");
                            }

                            // A single flag covers all three register meshes, so they are accepted
                            // or given up on together.
                            CheckedGoldRegisterMesh = true;
                        }

                        else if (GoldenHornMesh == null && grabbableObject.gameObject.name == "Clownhorn(Clone)" && !CheckedGoldenHornMesh)
                        {
                            //Use individual objects that exist in vanilla to compose custom meshes.
                            Logger.LogDebug("Trying to build GOLDEN HORN");

                            // The clown horn mesh needs the name ClownHorn and 269 vertices, the
                            // same count as the egg beater mesh but under a different name.
                            Mesh grabbableCheck = grabbableObject.gameObject.GetComponent<MeshFilter>().sharedMesh;

                            if (grabbableCheck.name == "ClownHorn" && grabbableCheck.vertexCount == 269)
                            {
                                GoldenHornMesh = MakeReadableMeshCopy(grabbableCheck);
                                ShouldSaveThisRound = true;
                            }
                            else
                            {
                                Logger.LogWarning("Model was not recognized. Only models from vanilla Lethal Company will be applied and saved. Model: " + "Clown Horn");
                            }

                            CheckedGoldenHornMesh = true;
                        }

                        else if (PurifiedMaskMesh == null && grabbableObject.gameObject.name == "ComedyMask(Clone)" && !CheckedPurifiedMaskMesh)
                        {
                            //Use individual objects that exist in vanilla to compose custom meshes.
                            Logger.LogDebug("Trying to build PURIFIED MASK");

                            // The mask mesh is taken from the first child of the second child of
                            // the root, not from the root, and must be ComedyMaskLOD1 with 624
                            // vertices.
                            Mesh grabbableCheck = grabbableObject.gameObject.transform.GetChild(1).GetChild(0).GetComponent<MeshFilter>().sharedMesh;

                            if (grabbableCheck.name == "ComedyMaskLOD1" && grabbableCheck.vertexCount == 624)
                            {
                                PurifiedMaskMesh = MakeReadableMeshCopy(grabbableCheck);
                                ShouldSaveThisRound = true;
                            }
                            else
                            {
                                Logger.LogWarning("Model was not recognized. Only models from vanilla Lethal Company will be applied and saved. Model: " + "Comedy");
                            }

                            CheckedPurifiedMaskMesh = true;
                        }

                        else if (GoldAxleMesh == null && grabbableObject.gameObject.name == "Cog(Clone)" && !CheckedGoldAxleMesh)
                        {
                            //Use individual objects that exist in vanilla to compose custom meshes.
                            Logger.LogDebug("Trying to build GOLD AXLE");

                            Mesh grabbableCheck = grabbableObject.gameObject.GetComponent<MeshFilter>().sharedMesh;

                            // Several sources share the mesh name Cylinder, so the vertex count is
                            // what tells them apart. The counts are 1400 here, 320 for the
                            // chemical jug, 97 for the whoopie cushion and 3150 for the flashlight
                            // child.
                            if (grabbableCheck.name == "Cylinder" && grabbableCheck.vertexCount == 1400)
                            {
                                GoldAxleMesh = MakeReadableMeshCopy(grabbableCheck);
                                ShouldSaveThisRound = true;
                            }
                            else
                            {
                                Logger.LogWarning("Model was not recognized. Only models from vanilla Lethal Company will be applied and saved. Model: " + "Large Axle");
                            }

                            CheckedGoldAxleMesh = true;
                        }

                        else if (GoldJugMesh == null && grabbableObject.gameObject.name == "ChemicalJug(Clone)" && !CheckedGoldJugMesh)
                        {
                            //Use individual objects that exist in vanilla to compose custom meshes.
                            Logger.LogDebug("Trying to build GOLD JUG");

                            Mesh grabbableCheck = grabbableObject.gameObject.GetComponent<MeshFilter>().sharedMesh;

                            // This accepts a Cylinder mesh only at 320 vertices. A Cylinder with
                            // another count on a ChemicalJug is rejected.
                            if (grabbableCheck.name == "Cylinder" && grabbableCheck.vertexCount == 320)
                            {
                                GoldJugMesh = MakeReadableMeshCopy(grabbableCheck);
                                ShouldSaveThisRound = true;
                            }
                            else
                            {
                                Logger.LogWarning("Model was not recognized. Only models from vanilla Lethal Company will be applied and saved. Model: " + "Chemical Jug");
                            }

                            CheckedGoldJugMesh = true;
                        }

                        else if (GoldenBellMesh == null && grabbableObject.gameObject.name == "HandBell(Clone)" && !CheckedGoldenBellMesh)
                        {
                            //Use individual objects that exist in vanilla to compose custom meshes.
                            Logger.LogDebug("Trying to build GOLDEN BELL");

                            Mesh grabbableCheck = grabbableObject.gameObject.GetComponent<MeshFilter>().sharedMesh;

                            // The hand bell mesh is read here; its drop sound was already picked
                            // up from dropSFX in the sound section.
                            if (grabbableCheck.name == "HandBell" && grabbableCheck.vertexCount == 469)
                            {
                                GoldenBellMesh = MakeReadableMeshCopy(grabbableCheck);
                                ShouldSaveThisRound = true;
                            }
                            else
                            {
                                Logger.LogWarning("Model was not recognized. Only models from vanilla Lethal Company will be applied and saved. Model: " + "Brass Bell");
                            }

                            CheckedGoldenBellMesh = true;
                        }

                        else if (GoldenGlassMesh == null && grabbableObject.gameObject.name == "MagnifyingGlass(Clone)" && !CheckedGoldenGlassMesh)
                        {
                            //Use individual objects that exist in vanilla to compose custom meshes.
                            Logger.LogDebug("Trying to build GOLDEN GLASS");

                            Mesh grabbableCheck = grabbableObject.gameObject.GetComponent<MeshFilter>().sharedMesh;

                            // The magnifying glass mesh must be named MagnifyingGlass with 551
                            // vertices.
                            if (grabbableCheck.name == "MagnifyingGlass" && grabbableCheck.vertexCount == 551)
                            {
                                GoldenGlassMesh = MakeReadableMeshCopy(grabbableCheck);
                                ShouldSaveThisRound = true;
                            }
                            else
                            {
                                Logger.LogWarning("Model was not recognized. Only models from vanilla Lethal Company will be applied and saved. Model: " + "Magnifying Glass");
                            }

                            CheckedGoldenGlassMesh = true;
                        }

                        else if (GoldMugMesh == null && grabbableObject.gameObject.name == "Mug(Clone)" && !CheckedGoldMugMesh)
                        {
                            //Use individual objects that exist in vanilla to compose custom meshes.
                            Logger.LogDebug("Trying to build GOLD MUG");

                            Mesh grabbableCheck = grabbableObject.gameObject.GetComponent<MeshFilter>().sharedMesh;

                            // Mug is the smallest match in the chain so far, at 146 vertices.
                            if (grabbableCheck.name == "Mug" && grabbableCheck.vertexCount == 146)
                            {
                                GoldMugMesh = MakeReadableMeshCopy(grabbableCheck);
                                ShouldSaveThisRound = true;
                            }
                            else
                            {
                                Logger.LogWarning("Model was not recognized. Only models from vanilla Lethal Company will be applied and saved. Model: " + "Mug");
                            }

                            CheckedGoldMugMesh = true;
                        }

                        else if (GoldenFlaskMesh == null && grabbableObject.gameObject.name == "Flask(Clone)" && !CheckedGoldenFlaskMesh)
                        {
                            //Use individual objects that exist in vanilla to compose custom meshes.
                            Logger.LogDebug("Trying to build GOLDEN FLASK");

                            Mesh grabbableCheck = grabbableObject.gameObject.GetComponent<MeshFilter>().sharedMesh;

                            // Two different models are accepted for the same field: RoundFlask
                            // with 176 vertices or ErlenmeyerFlask with 128. Whichever Flask is
                            // found first fills GoldenFlaskMesh, and after that the flag blocks
                            // the other.
                            if ((grabbableCheck.name == "RoundFlask" && grabbableCheck.vertexCount == 176) || (grabbableCheck.name == "ErlenmeyerFlask" && grabbableCheck.vertexCount == 128))
                            {
                                GoldenFlaskMesh = MakeReadableMeshCopy(grabbableCheck);
                                ShouldSaveThisRound = true;
                            }
                            else
                            {
                                Logger.LogWarning("Model was not recognized. Only models from vanilla Lethal Company will be applied and saved. Model: " + "Flask");
                            }

                            CheckedGoldenFlaskMesh = true;
                        }

                        else if (DuckOfGoldMesh == null && grabbableObject.gameObject.name == "RubberDucky(Clone)" && !CheckedDuckOfGoldMesh)
                        {
                            //Use individual objects that exist in vanilla to compose custom meshes.
                            Logger.LogDebug("Trying to build DUCK OF GOLD");

                            Mesh grabbableCheck = grabbableObject.gameObject.GetComponent<MeshFilter>().sharedMesh;

                            // The rubber duck mesh is read here, separately from the duck grab and
                            // drop sounds matched on item sounds above.
                            if (grabbableCheck.name == "RubberDucky" && grabbableCheck.vertexCount == 257)
                            {
                                DuckOfGoldMesh = MakeReadableMeshCopy(grabbableCheck);
                                ShouldSaveThisRound = true;
                            }
                            else
                            {
                                Logger.LogWarning("Model was not recognized. Only models from vanilla Lethal Company will be applied and saved. Model: " + "Rubber Ducky");
                            }

                            CheckedDuckOfGoldMesh = true;
                        }

                        else if (GoldSignMesh == null && grabbableObject.gameObject.name == "StopSign(Clone)" && !CheckedGoldSignMesh)
                        {
                            //Use individual objects that exist in vanilla to compose custom meshes.
                            Logger.LogDebug("Trying to build GOLD SIGN");

                            Mesh grabbableCheck = grabbableObject.gameObject.GetComponent<MeshFilter>().sharedMesh;

                            // A StopSign can also feed the shovel sounds above. Both happen in the
                            // same pass, since those tests sit outside this chain.
                            if (grabbableCheck.name == "StopSign" && grabbableCheck.vertexCount == 246)
                            {
                                GoldSignMesh = MakeReadableMeshCopy(grabbableCheck);
                                ShouldSaveThisRound = true;
                            }
                            else
                            {
                                Logger.LogWarning("Model was not recognized. Only models from vanilla Lethal Company will be applied and saved. Model: " + "Stop Sign");
                            }

                            CheckedGoldSignMesh = true;
                        }

                        else if (GoldPuzzleMesh == null && grabbableObject.gameObject.name == "ToyCube(Clone)" && !CheckedGoldPuzzleMesh)
                        {
                            //Use individual objects that exist in vanilla to compose custom meshes.
                            Logger.LogDebug("Trying to build GOLD PUZZLE");

                            Mesh grabbableCheck = grabbableObject.gameObject.GetComponent<MeshFilter>().sharedMesh;

                            // ToyCube's mesh is named Cube and must have 112 vertices; other Cube
                            // meshes fail on the count.
                            if (grabbableCheck.name == "Cube" && grabbableCheck.vertexCount == 112)
                            {
                                GoldPuzzleMesh = MakeReadableMeshCopy(grabbableCheck);
                                ShouldSaveThisRound = true;
                            }
                            else
                            {
                                Logger.LogWarning("Model was not recognized. Only models from vanilla Lethal Company will be applied and saved. Model: " + "Toy Cube");
                            }

                            CheckedGoldPuzzleMesh = true;
                        }

                        else if (ComedyGoldMesh == null && grabbableObject.gameObject.name == "WhoopieCushion(Clone)" && !CheckedComedyGoldMesh)
                        {
                            //Use individual objects that exist in vanilla to compose custom meshes.
                            Logger.LogDebug("Trying to build COMEDY GOLD");

                            Mesh grabbableCheck = grabbableObject.gameObject.GetComponent<MeshFilter>().sharedMesh;

                            // The whoopie cushion mesh is a Cylinder with 97 vertices. The same
                            // item also feeds the four sounds tested above.
                            if (grabbableCheck.name == "Cylinder" && grabbableCheck.vertexCount == 97)
                            {
                                ComedyGoldMesh = MakeReadableMeshCopy(grabbableCheck);
                                ShouldSaveThisRound = true;
                            }
                            else
                            {
                                Logger.LogWarning("Model was not recognized. Only models from vanilla Lethal Company will be applied and saved. Model: " + "Whoopie Cushion");
                            }

                            CheckedComedyGoldMesh = true;
                        }

                        else if (CookieGoldPanMesh == null && grabbableObject.gameObject.name == "CookieMoldPan(Clone)" && !CheckedCookieGoldPanMesh)
                        {
                            //Use individual objects that exist in vanilla to compose custom meshes.
                            Logger.LogDebug("Trying to build COOKIE GOLD PAN");

                            Mesh grabbableCheck = grabbableObject.gameObject.GetComponent<MeshFilter>().sharedMesh;

                            // The cookie mold pan mesh needs 1108 vertices.
                            if (grabbableCheck.name == "CookieMoldPan" && grabbableCheck.vertexCount == 1108)
                            {
                                CookieGoldPanMesh = MakeReadableMeshCopy(grabbableCheck);
                                ShouldSaveThisRound = true;
                            }
                            else
                            {
                                Logger.LogWarning("Model was not recognized. Only models from vanilla Lethal Company will be applied and saved. Model: " + "Cookie Mold Pan");
                            }

                            CheckedCookieGoldPanMesh = true;
                        }

                        else if (GolderBarMesh == null && grabbableObject.gameObject.name == "GoldBar(Clone)" && !CheckedGolderBarMesh)
                        {
                            //Use individual objects that exist in vanilla to compose custom meshes.
                            Logger.LogDebug("Trying to build GOLDER BAR");

                            Mesh grabbableCheck = grabbableObject.gameObject.GetComponent<MeshFilter>().sharedMesh;

                            // The GoldBar source needs the mesh name Cube.001 and 74 vertices.
                            if (grabbableCheck.name == "Cube.001" && grabbableCheck.vertexCount == 74)
                            {
                                GolderBarMesh = MakeReadableMeshCopy(grabbableCheck);
                                ShouldSaveThisRound = true;
                            }
                            else
                            {
                                Logger.LogWarning("Model was not recognized. Only models from vanilla Lethal Company will be applied and saved. Model: " + "Gold Bar");
                            }

                            CheckedGolderBarMesh = true;
                        }

                        else if (GoldTypeEngineMesh == null && grabbableObject.gameObject.name == "EnginePart(Clone)" && !CheckedGoldTypeEngineMesh)
                        {
                            //Use individual objects that exist in vanilla to compose custom meshes.
                            Logger.LogDebug("Trying to build GOLD-TYPE ENGINE");

                            Mesh grabbableCheck = grabbableObject.gameObject.GetComponent<MeshFilter>().sharedMesh;

                            // The engine part mesh is the largest match in the chain, at 4972
                            // vertices, under the name Cylinder.005.
                            if (grabbableCheck.name == "Cylinder.005" && grabbableCheck.vertexCount == 4972)
                            {
                                GoldTypeEngineMesh = MakeReadableMeshCopy(grabbableCheck);
                                ShouldSaveThisRound = true;
                            }
                            else
                            {
                                Logger.LogWarning("Model was not recognized. Only models from vanilla Lethal Company will be applied and saved. Model: " + "V-Type Engine");
                            }

                            CheckedGoldTypeEngineMesh = true;
                        }

                        else if (TiltControlsMesh == null && grabbableObject.gameObject.name == "SteeringWheel(Clone)" && !CheckedTiltControlsMesh)
                        {
                            //Use individual objects that exist in vanilla to compose custom meshes.
                            Logger.LogDebug("Trying to build TILT CONTROLS");

                            Mesh grabbableCheck = grabbableObject.gameObject.GetComponent<MeshFilter>().sharedMesh;

                            // The steering wheel mesh must be Torus.001 with 462 vertices.
                            if (grabbableCheck.name == "Torus.001" && grabbableCheck.vertexCount == 462)
                            {
                                TiltControlsMesh = MakeReadableMeshCopy(grabbableCheck);
                                ShouldSaveThisRound = true;
                            }
                            else
                            {
                                Logger.LogWarning("Model was not recognized. Only models from vanilla Lethal Company will be applied and saved. Model: " + "Steering Wheel");
                            }

                            CheckedTiltControlsMesh = true;
                        }

                        else if (JacobsLadderMesh == null && grabbableObject.gameObject.name == "FlashlightItem(Clone)" && !CheckedJacobsLadderMesh)
                        {
                            //Use individual objects that exist in vanilla to compose custom meshes.
                            Logger.LogDebug("Trying to build JACOB'S LADDER");

                            // This mesh comes from child 2 of FlashlightItem(Clone), not the root.
                            // The same object also supplies the three flashlight sounds above.
                            Mesh grabbableCheck = grabbableObject.gameObject.transform.GetChild(2).GetComponent<MeshFilter>().sharedMesh;

                            if (grabbableCheck.name == "Cylinder" && grabbableCheck.vertexCount == 3150)
                            {
                                JacobsLadderMesh = MakeReadableMeshCopy(grabbableCheck);
                                ShouldSaveThisRound = true;
                            }
                            else
                            {
                                Logger.LogWarning("Model was not recognized. Only models from vanilla Lethal Company will be applied and saved. Model: " + "Pro-Flashlight");
                            }

                            CheckedJacobsLadderMesh = true;
                        }

                        else if (GoldToyRobotMainMesh == null && grabbableObject.gameObject.name == "RobotToy(Clone)" && !CheckedGoldToyRobotMesh)
                        {
                            //Use individual objects that exist in vanilla to compose custom meshes.
                            Logger.LogDebug("Trying to build G.O.L.D.");

                            // Three meshes are gathered: the root body, child 0 stored as the
                            // right part and child 2 stored as the left part. Child 1 is not used.
                            Mesh grabbableCheck = grabbableObject.gameObject.GetComponent<MeshFilter>().sharedMesh;

                            Mesh grabbableRightCheck = grabbableObject.gameObject.transform.GetChild(0).GetComponent<MeshFilter>().sharedMesh;

                            Mesh grabbableLeftCheck = grabbableObject.gameObject.transform.GetChild(2).GetComponent<MeshFilter>().sharedMesh;

                            // The body passes under either of two name and count pairs. With a
                            // mesh named RobotToy(Clone) it needs 436 vertices, and with
                            // RobotToyFrown it needs 440. The two side meshes are copied unchecked
                            // once the body passes.
                            if ((grabbableCheck.name == "RobotToy(Clone)" && grabbableCheck.vertexCount == 436) || (grabbableCheck.name == "RobotToyFrown" && grabbableCheck.vertexCount == 440))
                            {
                                GoldToyRobotMainMesh = MakeReadableMeshCopy(grabbableCheck);
                                GoldToyRobotRightMesh = MakeReadableMeshCopy(grabbableRightCheck);
                                GoldToyRobotLeftMesh = MakeReadableMeshCopy(grabbableLeftCheck);
                                ShouldSaveThisRound = true;
                            }
                            else
                            {
                                Logger.LogWarning("Model was not recognized. Only models from vanilla Lethal Company will be applied and saved. Model: " + "Robot Toy");
                            }

                            // One flag covers the body and both side meshes, so all three are
                            // accepted or abandoned together.
                            CheckedGoldToyRobotMesh = true;
                        }


                    }
                }

                // This runs after the loop, so it sees every asset stored in this pass. It runs on
                // every call that scans, even when nothing new was stored.
                SetAllItemAudioClipBytes();

                // This is called last, after SetAllItemAudioClipBytes, and like that call it runs
                // whenever the scan ran.
                SetAllItemsRuntime();
            };
        }
    }
}
