/*
 * Keeps this mod's gold scrap items that sit in the ship room matched to their gold meshes and
 * chosen sounds, and converts a set of shared sound clips to raw sample bytes and back.
 * PostSetExistingPrefabs walks the grabbables in the scene and picks a branch from each clone's
 * name; the branch swaps meshes and sets noise, cooldown and pitch values, reading the static
 * SharedSFX clip fields and the replace-sound setting. SetScrapItemIconOnceFound copies two icons
 * from other items into static fields as items pass through it. SetAllItemAudioClipBytes turns the
 * shared clips into byte arrays when asset saving is on. SetAllItemsAudioClips and
 * SetSavedAudioClips rebuild the clips from those arrays, so the bytes must be filled before the
 * clips are restored.
 */
using System.IO;
using BepInEx;
using BepInEx.Configuration;
using GameNetcodeStuff;
using HarmonyLib;
using LethalLib.Modules;
using UnityEngine;

namespace LCGoldScrapMod
{
    public partial class Plugin : BaseUnityPlugin
    {

        /// <summary>
        /// Restyles mod items already in the ship. Items elsewhere, items from other sources and
        /// items whose mesh field is still null are left as they are. Each call applies the same
        /// fixed values again, so calling it twice gives the same result as calling it once.
        /// </summary>
        public static void PostSetExistingPrefabs()
        {
            // With the silly scrap setting on, nothing in the scene is touched and the items keep
            // their current meshes and sounds.
            if (!Plugin.Config.configSillyScrap.Value)
            {
                // FindObjectsOfType returns only active objects, so disabled items are skipped.
                // The search covers the whole scene, which is why the ship-room test follows.
                GrabbableObject[] currentItemsInScene = FindObjectsOfType<GrabbableObject>();
                foreach (GrabbableObject obj in currentItemsInScene)
                {
                    // Both tests must pass: a mod item lying outside the ship, or a vanilla item
                    // in the ship, is skipped. The mod test is a substring match on the item
                    // properties name, so any item whose name contains the mod name counts.
                    if (obj.isInShipRoom && obj.itemProperties.name.Contains("LCGoldScrapMod"))
                    {
                        // Fetched once from the root for the branches that swap the root mesh. The
                        // GoldRegisterPrefab and JacobsLadderPrefab branches use child filters
                        // instead.
                        MeshFilter objMeshFilter = obj.GetComponent<MeshFilter>();
                        // Unity names an instantiated object after its prefab plus "(Clone)", so
                        // the exact name picks the branch. Each test also needs its mesh field
                        // set; if that field is null the chain falls through, no later name
                        // matches, and the item is left unchanged.
                        if (obj.gameObject.name == "GoldBoltPrefab(Clone)" && GoldBoltMesh != null)
                        {
                            objMeshFilter.mesh = GoldBoltMesh;
                        }
                        else if (obj.gameObject.name == "GoldenAirhornPrefab(Clone)" && GoldenAirhornMesh != null)
                        {
                            objMeshFilter.mesh = GoldenAirhornMesh;
                            NoisemakerProp objNoisemakerProp = obj.gameObject.GetComponent<NoisemakerProp>();
                            // The replacement sounds are used when the setting asks for them or
                            // when either shared airhorn clip is missing, so a half-restored pair
                            // never reaches the item.
                            if (Plugin.Config.configReplaceSFX.Value || SharedSFXAirhornNoise == null || SharedSFXAirhornFarNoise == null)
                            {
                                // This path fixes loudness and pitch at 1 and sets a cooldown of
                                // 0.1, so every press sounds the same and can repeat quickly.
                                obj.useCooldown = 0.1f;
                                objNoisemakerProp.maxLoudness = 1f;
                                objNoisemakerProp.minLoudness = 1f;
                                objNoisemakerProp.maxPitch = 1f;
                                objNoisemakerProp.minPitch = 1f;
                                // Only the first slot of each clip array is replaced; any further
                                // slots keep their earlier clips.
                                objNoisemakerProp.noiseSFX[0] = LoadReplaceSFX("AirhornSFX");
                                objNoisemakerProp.noiseSFXFar[0] = LoadReplaceSFX("AirhornFarSFX");
                            }
                            else
                            {
                                // With the shared clips, pitch varies between 0.8 and 1 and
                                // loudness between 0.95 and 1, and the cooldown rises from 0.1 to
                                // 2.
                                obj.useCooldown = 2f;
                                objNoisemakerProp.maxLoudness = 1f;
                                objNoisemakerProp.minLoudness = 0.95f;
                                objNoisemakerProp.maxPitch = 1f;
                                objNoisemakerProp.minPitch = 0.8f;
                                objNoisemakerProp.noiseSFX[0] = SharedSFXAirhornNoise;
                                objNoisemakerProp.noiseSFXFar[0] = SharedSFXAirhornFarNoise;
                            }
                        }
                        else if (obj.gameObject.name == "GoldenEggbeaterPrefab(Clone)" && GoldenEggbeaterMesh != null)
                        {
                            objMeshFilter.mesh = GoldenEggbeaterMesh;
                        }
                        else if (obj.gameObject.name == "TalkativeGoldBarPrefab(Clone)" && TalkativeGoldBarMesh != null)
                        {
                            objMeshFilter.mesh = TalkativeGoldBarMesh;
                            AnimatedItem objAnimatedItem = obj.gameObject.GetComponent<AnimatedItem>();
                            // A missing shared phone clip falls back to the replacement, the same
                            // as the setting being on. Loudness is 0.5 with the replacement ring
                            // and 0.2 with the shared clip, and either one plays through
                            // grabAudio.
                            if (Plugin.Config.configReplaceSFX.Value || SharedSFXOldPhoneNoise == null)
                            {
                                objAnimatedItem.grabAudio = LoadReplaceSFX("OldPhoneSFX");
                                objAnimatedItem.noiseLoudness = 0.5f;
                            }
                            else
                            {
                                objAnimatedItem.grabAudio = SharedSFXOldPhoneNoise;
                                objAnimatedItem.noiseLoudness = 0.2f;
                            }
                        }
                        else if (obj.gameObject.name == "GoldRegisterPrefab(Clone)" && GoldRegisterMainMesh != null && GoldRegisterCrankMesh != null && GoldRegisterDrawerMesh != null)
                        {
                            // The register's meshes sit on children: child 1 takes the main mesh,
                            // and children 0 and 1 of child 2 take the crank and the drawer. The
                            // branch test checks all three meshes, so either all three are swapped
                            // or none. These indices follow the prefab's child order, so
                            // reordering its children misplaces or breaks the swap.
                            MeshFilter objMeshFilterRegMain = obj.gameObject.transform.GetChild(1).GetComponent<MeshFilter>();
                            objMeshFilterRegMain.mesh = GoldRegisterMainMesh;
                            MeshFilter objMeshFilterRegCrank = obj.gameObject.transform.GetChild(2).GetChild(0).GetComponent<MeshFilter>();
                            objMeshFilterRegCrank.mesh = GoldRegisterCrankMesh;
                            MeshFilter objMeshFilterRegDrawer = obj.gameObject.transform.GetChild(2).GetChild(1).GetComponent<MeshFilter>();
                            objMeshFilterRegDrawer.mesh = GoldRegisterDrawerMesh;
                            NoisemakerProp objNoisemakerProp = obj.gameObject.GetComponent<NoisemakerProp>();
                            // The replacement path uses a cooldown of 1 with pitch fixed at 1. The
                            // shared path uses 2.2 with pitch between 0.95 and 1. Loudness spans
                            // 0.9 to 1 either way, and only noiseSFX[0] is set, with no far clip.
                            if (Plugin.Config.configReplaceSFX.Value || SharedSFXCashRegisterNoise == null)
                            {
                                obj.useCooldown = 1f;
                                objNoisemakerProp.maxLoudness = 1f;
                                objNoisemakerProp.minLoudness = 0.9f;
                                objNoisemakerProp.maxPitch = 1f;
                                objNoisemakerProp.minPitch = 1f;
                                objNoisemakerProp.noiseSFX[0] = LoadReplaceSFX("CashRegisterSFX");
                            }
                            else
                            {
                                obj.useCooldown = 2.2f;
                                objNoisemakerProp.maxLoudness = 1f;
                                objNoisemakerProp.minLoudness = 0.9f;
                                objNoisemakerProp.maxPitch = 1f;
                                objNoisemakerProp.minPitch = 0.95f;
                                objNoisemakerProp.noiseSFX[0] = SharedSFXCashRegisterNoise;
                            }

                        }
                        else if (obj.gameObject.name == "GoldenBootsPrefab(Clone)" && GoldenBootsMesh != null)
                        {
                            objMeshFilter.mesh = GoldenBootsMesh;
                        }
                        else if (obj.gameObject.name == "GoldenHornPrefab(Clone)" && GoldenHornMesh != null)
                        {
                            objMeshFilter.mesh = GoldenHornMesh;
                            NoisemakerProp objNoisemakerProp = obj.gameObject.GetComponent<NoisemakerProp>();
                            // Same choice as the airhorn: the setting, or a missing near or far
                            // clip, selects the replacement pair. Cooldown is 0.25 there and 1
                            // with the shared pair, where loudness may drop to 0.6 and pitch to
                            // 0.93.
                            if (Plugin.Config.configReplaceSFX.Value || SharedSFXClownhornNoise == null || SharedSFXClownhornFarNoise == null)
                            {
                                obj.useCooldown = 0.25f;
                                objNoisemakerProp.maxLoudness = 1f;
                                objNoisemakerProp.minLoudness = 0.9f;
                                objNoisemakerProp.maxPitch = 1f;
                                objNoisemakerProp.minPitch = 1f;
                                objNoisemakerProp.noiseSFX[0] = LoadReplaceSFX("ClownHornSFX");
                                objNoisemakerProp.noiseSFXFar[0] = LoadReplaceSFX("ClownHornFarSFX");
                            }
                            else
                            {
                                obj.useCooldown = 1f;
                                objNoisemakerProp.maxLoudness = 1f;
                                objNoisemakerProp.minLoudness = 0.6f;
                                objNoisemakerProp.maxPitch = 1f;
                                objNoisemakerProp.minPitch = 0.93f;
                                objNoisemakerProp.noiseSFX[0] = SharedSFXClownhornNoise;
                                objNoisemakerProp.noiseSFXFar[0] = SharedSFXClownhornFarNoise;
                            }

                        }
                        else if (obj.gameObject.name == "PurifiedMaskPrefab(Clone)" && PurifiedMaskMesh != null)
                        {
                            objMeshFilter.mesh = PurifiedMaskMesh;
                        }
                        else if (obj.gameObject.name == "GoldAxlePrefab(Clone)" && GoldAxleMesh != null)
                        {
                            objMeshFilter.mesh = GoldAxleMesh;
                        }
                        else if (obj.gameObject.name == "GoldJugPrefab(Clone)" && GoldJugMesh != null)
                        {
                            objMeshFilter.mesh = GoldJugMesh;
                        }
                        else if (obj.gameObject.name == "GoldenBellPrefab(Clone)" && GoldenBellMesh != null)
                        {
                            objMeshFilter.mesh = GoldenBellMesh;
                        }
                        else if (obj.gameObject.name == "GoldenGlassPrefab(Clone)" && GoldenGlassMesh != null)
                        {
                            objMeshFilter.mesh = GoldenGlassMesh;
                        }
                        else if (obj.gameObject.name == "GoldMugPrefab(Clone)" && GoldMugMesh != null)
                        {
                            objMeshFilter.mesh = GoldMugMesh;
                        }
                        else if (obj.gameObject.name == "GoldenFlaskPrefab(Clone)" && GoldenFlaskMesh != null)
                        {
                            objMeshFilter.mesh = GoldenFlaskMesh;
                        }
                        else if (obj.gameObject.name == "DuckOfGoldPrefab(Clone)" && DuckOfGoldMesh != null)
                        {
                            objMeshFilter.mesh = DuckOfGoldMesh;
                            AnimatedItem objAnimatedItem = obj.gameObject.GetComponent<AnimatedItem>();
                            if (Plugin.Config.configReplaceSFX.Value || SharedSFXGrabDuck == null || SharedSFXDropDuck == null)
                            {
                                // These two writes go to the item properties object rather than to
                                // a component on this clone, so anything else that holds the same
                                // object also gets the new grab and drop sounds. LoadReplaceSFX is
                                // called separately for each drop slot.
                                obj.itemProperties.grabSFX = LoadReplaceSFX("DuckSFX");
                                obj.itemProperties.dropSFX = LoadReplaceSFX("DropSFX");
                                objAnimatedItem.dropAudio = LoadReplaceSFX("DropSFX");
                            }
                            else
                            {
                                obj.itemProperties.grabSFX = SharedSFXGrabDuck;
                                obj.itemProperties.dropSFX = SharedSFXDropDuck;
                                // The one shared drop clip serves both the properties drop sound
                                // and the animated drop audio.
                                objAnimatedItem.dropAudio = SharedSFXDropDuck;
                            }
                        }
                        else if (obj.gameObject.name == "GoldSignPrefab(Clone)" && GoldSignMesh != null)
                        {
                            objMeshFilter.mesh = GoldSignMesh;
                            Shovel objShovel = obj.gameObject.GetComponent<Shovel>();
                            // No setting or null check is made here: the shovel hit, reel and
                            // swing slots always take the shared clips, whatever those fields hold
                            // at the time.
                            objShovel.hitSFX[0] = SharedSFXShovelHit0;
                            objShovel.hitSFX[1] = SharedSFXShovelHit1;
                            objShovel.reelUp = SharedSFXShovelReel;
                            objShovel.swing = SharedSFXShovelSwing;
                        }
                        else if (obj.gameObject.name == "GoldPuzzlePrefab(Clone)" && GoldPuzzleMesh != null)
                        {
                            objMeshFilter.mesh = GoldPuzzleMesh;
                        }
                        else if (obj.gameObject.name == "ComedyGoldPrefab(Clone)" && ComedyGoldMesh != null)
                        {
                            objMeshFilter.mesh = ComedyGoldMesh;
                            WhoopieCushionItem objWhoopieCushionItem = obj.gameObject.GetComponent<WhoopieCushionItem>();
                            // All four shared clips must be present to be used. If any one is
                            // missing, all four slots take the replacement sounds, so the two sets
                            // are never mixed.
                            if (Plugin.Config.configReplaceSFX.Value || SharedSFXWhoopieCushionNoise0 == null || SharedSFXWhoopieCushionNoise1 == null || SharedSFXWhoopieCushionNoise2 == null || SharedSFXWhoopieCushionNoise3 == null)
                            {
                                objWhoopieCushionItem.fartAudios[0] = LoadReplaceSFX("FartSFX1");
                                objWhoopieCushionItem.fartAudios[1] = LoadReplaceSFX("FartSFX2");
                                objWhoopieCushionItem.fartAudios[2] = LoadReplaceSFX("FartSFX3");
                                objWhoopieCushionItem.fartAudios[3] = LoadReplaceSFX("FartSFX4");
                            }
                            else
                            {
                                objWhoopieCushionItem.fartAudios[0] = SharedSFXWhoopieCushionNoise0;
                                objWhoopieCushionItem.fartAudios[1] = SharedSFXWhoopieCushionNoise1;
                                objWhoopieCushionItem.fartAudios[2] = SharedSFXWhoopieCushionNoise2;
                                objWhoopieCushionItem.fartAudios[3] = SharedSFXWhoopieCushionNoise3;
                            }
                        }
                        else if (obj.gameObject.name == "CookieGoldPanPrefab(Clone)" && CookieGoldPanMesh != null)
                        {
                            objMeshFilter.mesh = CookieGoldPanMesh;
                        }
                        else if (obj.gameObject.name == "GolderBarPrefab(Clone)" && GolderBarMesh != null)
                        {
                            objMeshFilter.mesh = GolderBarMesh;
                        }
                        else if (obj.gameObject.name == "CuddlyGoldPrefab(Clone)" && CuddlyGoldMesh != null)
                        {
                            objMeshFilter.mesh = CuddlyGoldMesh;
                        }
                        else if (obj.gameObject.name == "GoldenGruntPrefab(Clone)" && GoldenGruntMesh != null)
                        {
                            objMeshFilter.mesh = GoldenGruntMesh;
                        }
                        else if (obj.gameObject.name == "GoldkeeperPrefab(Clone)" && GoldkeeperMesh != null)
                        {
                            objMeshFilter.mesh = GoldkeeperMesh;
                        }
                        else if (obj.gameObject.name == "MarigoldPrefab(Clone)" && MarigoldMesh != null)
                        {
                            objMeshFilter.mesh = MarigoldMesh;
                        }
                        else if (obj.gameObject.name == "GoldSpringPrefab(Clone)" && GoldSpringMesh != null && GoldSpringHeadMesh != null)
                        {
                            objMeshFilter.mesh = GoldSpringMesh;
                            // Child 1 takes the head mesh while the root keeps the spring mesh,
                            // and the branch test requires both.
                            MeshFilter objMeshFilterGoldSpring = obj.gameObject.transform.GetChild(1).GetComponent<MeshFilter>();
                            objMeshFilterGoldSpring.mesh = GoldSpringHeadMesh;
                        }
                        else if (obj.gameObject.name == "GoldenGuardianPrefab(Clone)" && GoldenGuardianMesh != null)
                        {
                            objMeshFilter.mesh = GoldenGuardianMesh;
                        }
                        else if (obj.gameObject.name == "GoldTypeEnginePrefab(Clone)" && GoldTypeEngineMesh != null)
                        {
                            objMeshFilter.mesh = GoldTypeEngineMesh;
                        }
                        else if (obj.gameObject.name == "TiltControlsPrefab(Clone)" && TiltControlsMesh != null)
                        {
                            objMeshFilter.mesh = TiltControlsMesh;
                        }
                        else if (obj.gameObject.name == "JacobsLadderPrefab(Clone)" && JacobsLadderMesh != null)
                        {
                            // Here the mesh goes on child 3 instead of the root filter, and the
                            // branch test checks only that one mesh. Both flashlight toggle slots
                            // get the same shared clip.
                            MeshFilter objMeshFilterFlash = obj.gameObject.transform.GetChild(3).GetComponent<MeshFilter>();
                            FlashlightItem objFlashlightItem = obj.gameObject.GetComponent<FlashlightItem>();
                            objMeshFilterFlash.mesh = JacobsLadderMesh;
                            objFlashlightItem.flashlightClips[0] = SharedSFXFlashlightClip;
                            objFlashlightItem.flashlightClips[1] = SharedSFXFlashlightClip;
                            objFlashlightItem.flashlightFlicker = SharedSFXFlashlightFlicker;
                            objFlashlightItem.outOfBatteriesClip = SharedSFXFlashlightOut;
                        }
                        else if (obj.gameObject.name == "GoldToyRobotPrefab(Clone)" && GoldToyRobotMainMesh != null && GoldToyRobotRightMesh != null && GoldToyRobotLeftMesh != null)
                        {
                            objMeshFilter.mesh = GoldToyRobotMainMesh;
                            // Children 1 and 2 take the right and left meshes, and the branch test
                            // requires all three robot meshes.
                            MeshFilter objMeshFilterRobotRight = obj.gameObject.transform.GetChild(1).GetComponent<MeshFilter>();
                            objMeshFilterRobotRight.mesh = GoldToyRobotRightMesh;
                            MeshFilter objMeshFilterRobotLeft = obj.gameObject.transform.GetChild(2).GetComponent<MeshFilter>();
                            objMeshFilterRobotLeft.mesh = GoldToyRobotLeftMesh;
                            AnimatedItem objAnimatedItem = obj.gameObject.GetComponent<AnimatedItem>();
                            // Only the setting picks the branch here. When it is off, the shared
                            // cheer clip is assigned as it stands.
                            if (Plugin.Config.configReplaceSFX.Value)
                            {
                                objAnimatedItem.grabAudio = LoadReplaceSFX("ToyRobotSFX");
                            }
                            else
                            {
                                objAnimatedItem.grabAudio = SharedSFXRobotToyCheer;
                            }
                        }

                    }
                }
            }
        }

        /// <summary>
        /// The __instance parameter name follows Harmony's convention for the patched object. Each
        /// qualifying call overwrites a static icon, so the fields hold the icon of the last
        /// matching item seen; items that match neither test change nothing.
        /// </summary>
        public static void SetScrapItemIconOnceFound(GrabbableObject __instance)
        {
            // The scrap icon is taken only from items outside this mod, picked by the icon asset's
            // name. Because the flashlight test is an else branch, a flashlight whose icon also
            // has that name fills only the scrap field.
            if (!__instance.itemProperties.name.Contains("LCGoldScrapMod") && __instance.itemProperties.itemIcon.name == "ScrapItemIcon2")
            {
                SharedItemIconScrap = __instance.itemProperties.itemIcon;
            }
            else if (__instance.gameObject.name == "FlashlightItem(Clone)")
            {
                // Matched by the clone's object name rather than by its item properties, so only
                // objects named after that prefab count.
                SharedItemIconFlashlight = __instance.itemProperties.itemIcon;
            }
        }

        // All the below is used to convert the audioclip to byte and then back.

        public void SetAllItemsAudioClips()
        {

            // Each restore overwrites its clip field even when the bytes are null, and the field
            // then becomes null. The byte fields therefore need filling, for example by
            // SetAllItemAudioClipBytes, before this runs. The new clips are named with a Saved
            // prefix.
            SharedSFXShovelPickUp = this.SetSavedAudioClips(SharedSFXShovelPickUpBytes, "SavedSharedSFXShovelPickUp");
            SharedSFXGrabBottle = this.SetSavedAudioClips(SharedSFXGrabBottleBytes, "SavedSharedSFXGrabBottle");
            // The grab and drop duck fields, like the other noise fields here, are the ones
            // PostSetExistingPrefabs checks for null before choosing shared sounds, so a null
            // result here sends those items to the replacement sounds.
            SharedSFXGrabDuck = this.SetSavedAudioClips(SharedSFXGrabDuckBytes, "SavedSharedSFXGrabDuck");
            SharedSFXDropMetalObject1 = this.SetSavedAudioClips(SharedSFXDropMetalObject1Bytes, "SavedSharedSFXDropMetalObject1");
            SharedSFXDropMetalObject2 = this.SetSavedAudioClips(SharedSFXDropMetalObject2Bytes, "SavedSharedSFXDropMetalObject2");
            SharedSFXDropMetalObject3 = this.SetSavedAudioClips(SharedSFXDropMetalObject3Bytes, "SavedSharedSFXDropMetalObject3");
            SharedSFXDropGlass1 = this.SetSavedAudioClips(SharedSFXDropGlass1Bytes, "SavedSharedSFXDropGlass1");
            SharedSFXDropBell = this.SetSavedAudioClips(SharedSFXDropBellBytes, "SavedSharedSFXDropBell");
            SharedSFXDropThinMetal = this.SetSavedAudioClips(SharedSFXDropThinMetalBytes, "SavedSharedSFXDropThinMetal");
            SharedSFXDropDuck = this.SetSavedAudioClips(SharedSFXDropDuckBytes, "SavedSharedSFXDropDuck");
            SharedSFXCashRegisterNoise = this.SetSavedAudioClips(SharedSFXCashRegisterNoiseBytes, "SavedSharedSFXCashRegisterNoise");
            SharedSFXAirhornNoise = this.SetSavedAudioClips(SharedSFXAirhornNoiseBytes, "SavedSharedSFXAirhornNoise");
            SharedSFXAirhornFarNoise = this.SetSavedAudioClips(SharedSFXAirhornFarNoiseBytes, "SavedSharedSFXAirhornFarNoise");
            SharedSFXClownhornNoise = this.SetSavedAudioClips(SharedSFXClownhornNoiseBytes, "SavedSharedSFXClownhornNoise");
            SharedSFXClownhornFarNoise = this.SetSavedAudioClips(SharedSFXClownhornFarNoiseBytes, "SavedSharedSFXClownhornFarNoise");
            SharedSFXOldPhoneNoise = this.SetSavedAudioClips(SharedSFXOldPhoneNoiseBytes, "SavedSharedSFXOldPhoneNoise");
            SharedSFXWhoopieCushionNoise0 = this.SetSavedAudioClips(SharedSFXWhoopieCushionNoise0Bytes, "SavedSharedSFXWhoopieCushionNoise0");
            SharedSFXWhoopieCushionNoise1 = this.SetSavedAudioClips(SharedSFXWhoopieCushionNoise1Bytes, "SavedSharedSFXWhoopieCushionNoise1");
            SharedSFXWhoopieCushionNoise2 = this.SetSavedAudioClips(SharedSFXWhoopieCushionNoise2Bytes, "SavedSharedSFXWhoopieCushionNoise2");
            SharedSFXWhoopieCushionNoise3 = this.SetSavedAudioClips(SharedSFXWhoopieCushionNoise3Bytes, "SavedSharedSFXWhoopieCushionNoise3");
            SharedSFXShovelHit0 = this.SetSavedAudioClips(SharedSFXShovelHit0Bytes, "SavedSharedSFXShovelHit0");
            SharedSFXShovelHit1 = this.SetSavedAudioClips(SharedSFXShovelHit1Bytes, "SavedSharedSFXShovelHit1");
            SharedSFXShovelReel = this.SetSavedAudioClips(SharedSFXShovelReelBytes, "SavedSharedSFXShovelReel");
            SharedSFXShovelSwing = this.SetSavedAudioClips(SharedSFXShovelSwingBytes, "SavedSharedSFXShovelSwing");
            SharedSFXFlashlightClip = this.SetSavedAudioClips(SharedSFXFlashlightClipBytes, "SavedSharedSFXFlashlightClip");
            SharedSFXFlashlightFlicker = this.SetSavedAudioClips(SharedSFXFlashlightFlickerBytes, "SavedSharedSFXFlashlightFlicker");
            SharedSFXFlashlightOut = this.SetSavedAudioClips(SharedSFXFlashlightOutBytes, "SavedSharedSFXFlashlightOut");
            SharedSFXFlashlightGrab = this.SetSavedAudioClips(SharedSFXFlashlightGrabBytes, "SavedSharedSFXFlashlightGrab");
            SharedSFXFlashlightPocket = this.SetSavedAudioClips(SharedSFXFlashlightPocketBytes, "SavedSharedSFXFlashlightPocket");
            // Restored last. This is the field the GoldToyRobotPrefab branch assigns when the
            // replace setting is off.
            SharedSFXRobotToyCheer = this.SetSavedAudioClips(SharedSFXRobotToyCheerBytes, "SavedSharedSFXRobotToyCheer");
        }

        /// <summary>
        /// Creates a new clip on each call, so repeated restores produce separate clip objects
        /// rather than refilling one.
        /// </summary>
        public AudioClip SetSavedAudioClips(byte[] byteArray, string ClipName)
        {
            if (byteArray != null)
            {
                float[] samples = ConvertByteToFloat(byteArray);
                // The byte form holds only sample values, not the channel count or rate, so every
                // clip is rebuilt as a 2-channel clip at 48000 Hz whatever it was when saved. The
                // length passed is per channel, half the float count from the bytes. Changing the
                // rate or channels here changes the pitch and length of every restored sound.
                AudioClip audioClip = AudioClip.Create(ClipName, samples.Length / 2, 2, 48000, false);
                // Bytes that decode to 96000 floats give a clip of 48000 samples per channel,
                // which is one second at 48000 Hz. SetData starts at offset 0, so the array fills
                // the clip from its first sample.
                audioClip.SetData(samples, 0);
                return audioClip;
            }
            else
            {
                // Null bytes give a null clip, which the caller stores as is.
                return null;
            }
        }

        /// <summary>
        /// Unlike the restore method, this one is static. It does nothing when asset saving is off,
        /// and the byte fields then keep whatever they held before, which may be null.
        /// </summary>
        public static void SetAllItemAudioClipBytes()
        {
            if (Plugin.Config.configSaveAssets.Value)
            {
                // Each field is replaced in turn. A null clip field gives a null byte field, so
                // that sound later restores as null.
                SharedSFXShovelPickUpBytes = Plugin.ConvertAudioClipToByteArray(SharedSFXShovelPickUp);
                SharedSFXGrabBottleBytes = Plugin.ConvertAudioClipToByteArray(SharedSFXGrabBottle);
                SharedSFXGrabDuckBytes = Plugin.ConvertAudioClipToByteArray(SharedSFXGrabDuck);
                SharedSFXDropMetalObject1Bytes = Plugin.ConvertAudioClipToByteArray(SharedSFXDropMetalObject1);
                SharedSFXDropMetalObject2Bytes = Plugin.ConvertAudioClipToByteArray(SharedSFXDropMetalObject2);
                SharedSFXDropMetalObject3Bytes = Plugin.ConvertAudioClipToByteArray(SharedSFXDropMetalObject3);
                SharedSFXDropGlass1Bytes = Plugin.ConvertAudioClipToByteArray(SharedSFXDropGlass1);
                SharedSFXDropBellBytes = Plugin.ConvertAudioClipToByteArray(SharedSFXDropBell);
                SharedSFXDropThinMetalBytes = Plugin.ConvertAudioClipToByteArray(SharedSFXDropThinMetal);
                SharedSFXDropDuckBytes = Plugin.ConvertAudioClipToByteArray(SharedSFXDropDuck);
                SharedSFXCashRegisterNoiseBytes = Plugin.ConvertAudioClipToByteArray(SharedSFXCashRegisterNoise);
                SharedSFXAirhornNoiseBytes = Plugin.ConvertAudioClipToByteArray(SharedSFXAirhornNoise);
                SharedSFXAirhornFarNoiseBytes = Plugin.ConvertAudioClipToByteArray(SharedSFXAirhornFarNoise);
                SharedSFXClownhornNoiseBytes = Plugin.ConvertAudioClipToByteArray(SharedSFXClownhornNoise);
                SharedSFXClownhornFarNoiseBytes = Plugin.ConvertAudioClipToByteArray(SharedSFXClownhornFarNoise);
                SharedSFXOldPhoneNoiseBytes = Plugin.ConvertAudioClipToByteArray(SharedSFXOldPhoneNoise);
                SharedSFXWhoopieCushionNoise0Bytes = Plugin.ConvertAudioClipToByteArray(SharedSFXWhoopieCushionNoise0);
                SharedSFXWhoopieCushionNoise1Bytes = Plugin.ConvertAudioClipToByteArray(SharedSFXWhoopieCushionNoise1);
                SharedSFXWhoopieCushionNoise2Bytes = Plugin.ConvertAudioClipToByteArray(SharedSFXWhoopieCushionNoise2);
                SharedSFXWhoopieCushionNoise3Bytes = Plugin.ConvertAudioClipToByteArray(SharedSFXWhoopieCushionNoise3);
                SharedSFXShovelHit0Bytes = Plugin.ConvertAudioClipToByteArray(SharedSFXShovelHit0);
                SharedSFXShovelHit1Bytes = Plugin.ConvertAudioClipToByteArray(SharedSFXShovelHit1);
                SharedSFXShovelReelBytes = Plugin.ConvertAudioClipToByteArray(SharedSFXShovelReel);
                SharedSFXShovelSwingBytes = Plugin.ConvertAudioClipToByteArray(SharedSFXShovelSwing);
                SharedSFXFlashlightClipBytes = Plugin.ConvertAudioClipToByteArray(SharedSFXFlashlightClip);
                SharedSFXFlashlightFlickerBytes = Plugin.ConvertAudioClipToByteArray(SharedSFXFlashlightFlicker);
                SharedSFXFlashlightOutBytes = Plugin.ConvertAudioClipToByteArray(SharedSFXFlashlightOut);
                SharedSFXFlashlightGrabBytes = Plugin.ConvertAudioClipToByteArray(SharedSFXFlashlightGrab);
                SharedSFXFlashlightPocketBytes = Plugin.ConvertAudioClipToByteArray(SharedSFXFlashlightPocket);
                SharedSFXRobotToyCheerBytes = Plugin.ConvertAudioClipToByteArray(SharedSFXRobotToyCheer);
            }
        }

        /// <summary>
        /// Reads the clip's full sample data and passes it to ConvertFloatToByte. A null clip gives
        /// null rather than an empty array.
        /// </summary>
        public static byte[] ConvertAudioClipToByteArray(AudioClip audioClip)
        {
            if (audioClip != null)
            {
                // AudioClip.samples counts samples per channel while GetData fills an interleaved
                // array, so the buffer holds samples times channels: a stereo clip of 44100
                // samples needs 88200 floats. The channel count and rate are not kept, so a mono
                // clip of 24000 samples gives 24000 floats and comes back from SetSavedAudioClips
                // as a stereo clip of 12000 samples per channel.
                float[] samples = new float[audioClip.samples * audioClip.channels];
                // Offset 0 reads from the first sample, so the array covers the whole clip.
                audioClip.GetData(samples, 0);
                return ConvertFloatToByte(samples);
            }
            else
            {
                return null;
            }
        }
    }
}
