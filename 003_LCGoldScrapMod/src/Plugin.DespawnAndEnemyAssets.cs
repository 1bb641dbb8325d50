/*
 * Copies meshes out of vanilla game models so that gold scrap items can be built from them, and
 * removes spawned scrap whose mesh was never obtained. GetGameObjectsOnStart scans the loaded
 * scene for the boots and player models, while GetEnemyAssets runs once per enemy instance. Both
 * accept a source only when its mesh name and vertex count match expected values; they then store
 * a readable copy in a static mesh field and set a matching Checked flag. On the host,
 * DespawnUnbuiltMeshes reads those same fields and flags to despawn loose scrap, and asks
 * CheckForUnbuiltItemInGift whether a gift box holds an item that has no mesh.
 * GetConfirmAndDenyTerminal separately caches terminal nodes and a placement sound taken from
 * fixed indices of the ship's unlockables list.
 */
using System;
using BepInEx;
using BepInEx.Logging;
using UnityEngine;
using UnityEngine.Audio;
using Unity.Netcode;
using LethalLib.Modules;
using HarmonyLib;
using System.Runtime.CompilerServices;

namespace LCGoldScrapMod
{
    public partial class Plugin : BaseUnityPlugin
    {
        /// <summary>
        /// Despawns one grabbable object when it is a clone of a gold scrap prefab whose mesh field
        /// is still null. Each test needs three things: no mesh, the exact clone name, and the
        /// Checked flag still false. An item whose source has already been inspected therefore
        /// stays, even if the copy failed. Example: "GoldSpringPrefab(Clone)" with GoldSpringMesh
        /// null and CheckedGoldSpringMesh false is despawned; once GetEnemyAssets has set the flag,
        /// the same object is left alone.
        /// </summary>
        public static void DespawnUnbuiltMeshes(GrabbableObject __instance)
        {
            // Netcode only lets the server despawn network objects, hence the host test. With
            // configSillyScrap on, nothing here runs. Items already in the ship room are never
            // removed by these per-item checks.
            if (PlayerIsHost && !Plugin.Config.configSillyScrap.Value && !__instance.isInShipRoom)
            {
                // The tests are separate ifs rather than else-ifs, but every clone name differs,
                // so at most one of them can match a given object.
                if (GoldBoltMesh == null && __instance.gameObject.name == "GoldBoltPrefab(Clone)" && !CheckedGoldBoltMesh)
                {
                    Logger.LogDebug("Despawning unbuilt GOLD BOLT");
                    // No return follows the despawn, so execution falls through to the remaining
                    // checks and the gift box test, none of which can match the same name.
                    __instance.NetworkObject.Despawn();
                }
                if (GoldenAirhornMesh == null && __instance.gameObject.name == "GoldenAirhornPrefab(Clone)" && !CheckedGoldenAirhornMesh)
                {
                    Logger.LogDebug("Despawning unbuilt GOLDEN AIRHORN");
                    __instance.NetworkObject.Despawn();
                }
                if (GoldenEggbeaterMesh == null && __instance.gameObject.name == "GoldenEggbeaterPrefab(Clone)" && !CheckedGoldenEggbeaterMesh)
                {
                    Logger.LogDebug("Despawning unbuilt GOLDEN EGGBEATER");
                    __instance.NetworkObject.Despawn();
                }
                if (TalkativeGoldBarMesh == null && __instance.gameObject.name == "TalkativeGoldBarPrefab(Clone)" && !CheckedTalkativeGoldBarMesh)
                {
                    Logger.LogDebug("Despawning unbuilt TALKATIVE GOLD BAR");
                    __instance.NetworkObject.Despawn();
                }
                if (GoldRegisterMainMesh == null && __instance.gameObject.name == "GoldRegisterPrefab(Clone)" && !CheckedGoldRegisterMesh)
                {
                    Logger.LogDebug("Despawning unbuilt GOLD REGISTER");
                    __instance.NetworkObject.Despawn();
                }
                if (GoldenBootsMesh == null && __instance.gameObject.name == "GoldenBootsPrefab(Clone)" && !CheckedGoldenBootsMesh)
                {
                    Logger.LogDebug("Despawning unbuilt GOLDEN BOOTS");
                    __instance.NetworkObject.Despawn();
                }
                if (GoldenHornMesh == null && __instance.gameObject.name == "GoldenHornPrefab(Clone)" && !CheckedGoldenHornMesh)
                {
                    Logger.LogDebug("Despawning unbuilt GOLDEN HORN");
                    __instance.NetworkObject.Despawn();
                }
                if (PurifiedMaskMesh == null && __instance.gameObject.name == "PurifiedMaskPrefab(Clone)" && !CheckedPurifiedMaskMesh)
                {
                    Logger.LogDebug("Despawning unbuilt PURIFIED MASK");
                    __instance.NetworkObject.Despawn();
                }
                if (GoldAxleMesh == null && __instance.gameObject.name == "GoldAxlePrefab(Clone)" && !CheckedGoldAxleMesh)
                {
                    Logger.LogDebug("Despawning unbuilt GOLD AXLE");
                    __instance.NetworkObject.Despawn();
                }
                if (GoldJugMesh == null && __instance.gameObject.name == "GoldJugPrefab(Clone)" && !CheckedGoldJugMesh)
                {
                    Logger.LogDebug("Despawning unbuilt GOLD JUG");
                    __instance.NetworkObject.Despawn();
                }
                if (GoldenBellMesh == null && __instance.gameObject.name == "GoldenBellPrefab(Clone)" && !CheckedGoldenBellMesh)
                {
                    Logger.LogDebug("Despawning unbuilt GOLDEN BELL");
                    __instance.NetworkObject.Despawn();
                }
                if (GoldenGlassMesh == null && __instance.gameObject.name == "GoldenGlassPrefab(Clone)" && !CheckedGoldenGlassMesh)
                {
                    Logger.LogDebug("Despawning unbuilt GOLDEN GLASS");
                    __instance.NetworkObject.Despawn();
                }
                if (GoldMugMesh == null && __instance.gameObject.name == "GoldMugPrefab(Clone)" && !CheckedGoldMugMesh)
                {
                    Logger.LogDebug("Despawning unbuilt GOLD MUG");
                    __instance.NetworkObject.Despawn();
                }
                if (GoldenFlaskMesh == null && __instance.gameObject.name == "GoldenFlaskPrefab(Clone)" && !CheckedGoldenFlaskMesh)
                {
                    Logger.LogDebug("Despawning unbuilt GOLDEN FLASK");
                    __instance.NetworkObject.Despawn();
                }
                if (DuckOfGoldMesh == null && __instance.gameObject.name == "DuckOfGoldPrefab(Clone)" && !CheckedDuckOfGoldMesh)
                {
                    Logger.LogDebug("Despawning unbuilt DUCK OF GOLD");
                    __instance.NetworkObject.Despawn();
                }
                if (GoldSignMesh == null && __instance.gameObject.name == "GoldSignPrefab(Clone)" && !CheckedGoldSignMesh)
                {
                    Logger.LogDebug("Despawning unbuilt GOLD SIGN");
                    __instance.NetworkObject.Despawn();
                }
                if (GoldPuzzleMesh == null && __instance.gameObject.name == "GoldPuzzlePrefab(Clone)" && !CheckedGoldPuzzleMesh)
                {
                    Logger.LogDebug("Despawning unbuilt GOLD PUZZLE");
                    __instance.NetworkObject.Despawn();
                }
                if (ComedyGoldMesh == null && __instance.gameObject.name == "ComedyGoldPrefab(Clone)" && !CheckedComedyGoldMesh)
                {
                    Logger.LogDebug("Despawning unbuilt COMEDY GOLD");
                    __instance.NetworkObject.Despawn();
                }
                if (CookieGoldPanMesh == null && __instance.gameObject.name == "CookieGoldPanPrefab(Clone)" && !CheckedCookieGoldPanMesh)
                {
                    Logger.LogDebug("Despawning unbuilt COOKIE GOLD PAN");
                    __instance.NetworkObject.Despawn();
                }
                if (GolderBarMesh == null && __instance.gameObject.name == "GolderBarPrefab(Clone)" && !CheckedGolderBarMesh)
                {
                    Logger.LogDebug("Despawning unbuilt GOLDER BAR");
                    __instance.NetworkObject.Despawn();
                }
                if (MarigoldMesh == null && __instance.gameObject.name == "MarigoldPrefab(Clone)" && !CheckedMarigoldMesh)
                {
                    Logger.LogDebug("Despawning unbuilt MARIGOLD");
                    __instance.NetworkObject.Despawn();
                }
                if (GoldenGruntMesh == null && __instance.gameObject.name == "GoldenGruntPrefab(Clone)" && !CheckedGoldenGruntMesh)
                {
                    Logger.LogDebug("Despawning unbuilt GOLDEN GRUNT");
                    __instance.NetworkObject.Despawn();
                }
                if (CuddlyGoldMesh == null && __instance.gameObject.name == "CuddlyGoldPrefab(Clone)" && !CheckedCuddlyGoldMesh)
                {
                    Logger.LogDebug("Despawning unbuilt CUDDLY GOLD");
                    __instance.NetworkObject.Despawn();
                }
                if (GoldkeeperMesh == null && __instance.gameObject.name == "GoldkeeperPrefab(Clone)" && !CheckedGoldkeeperMesh)
                {
                    Logger.LogDebug("Despawning unbuilt GOLDKEEPER");
                    __instance.NetworkObject.Despawn();
                }
                if (GoldSpringMesh == null && __instance.gameObject.name == "GoldSpringPrefab(Clone)" && !CheckedGoldSpringMesh)
                {
                    Logger.LogDebug("Despawning unbuilt GOLD SPRING");
                    __instance.NetworkObject.Despawn();
                }
                if (GoldenGuardianMesh == null && __instance.gameObject.name == "GoldenGuardianPrefab(Clone)" && !CheckedGoldenGuardianMesh)
                {
                    Logger.LogDebug("Despawning unbuilt GOLDEN GUARDIAN");
                    __instance.NetworkObject.Despawn();
                }
                if (GoldTypeEngineMesh == null && __instance.gameObject.name == "GoldTypeEnginePrefab(Clone)" && !CheckedGoldTypeEngineMesh)
                {
                    Logger.LogDebug("Despawning unbuilt GOLD-TYPE ENGINE");
                    __instance.NetworkObject.Despawn();
                }
                if (TiltControlsMesh == null && __instance.gameObject.name == "TiltControlsPrefab(Clone)" && !CheckedTiltControlsMesh)
                {
                    Logger.LogDebug("Despawning unbuilt TILT CONTROLS");
                    __instance.NetworkObject.Despawn();
                }
                if (JacobsLadderMesh == null && __instance.gameObject.name == "JacobsLadderPrefab(Clone)" && !CheckedJacobsLadderMesh)
                {
                    Logger.LogDebug("Despawning unbuilt JACOB'S LADDER");
                    __instance.NetworkObject.Despawn();
                }
                if (GoldToyRobotMainMesh == null && __instance.gameObject.name == "GoldToyRobotPrefab(Clone)" && !CheckedGoldToyRobotMesh)
                {
                    Logger.LogDebug("Despawning unbuilt G.O.L.D.");
                    __instance.NetworkObject.Despawn();
                }
            }


            // The gift box check sits outside the ship room guard, so it runs for every GiftBox
            // clone, but like the checks above only on the host while configSillyScrap is off.
            if (PlayerIsHost && !Plugin.Config.configSillyScrap.Value && __instance.gameObject.name == "GiftBox(Clone)")
            {
                // GetComponent assumes every GiftBox clone carries a GiftBoxItem. objectInPresent
                // may be null, and the null test keeps an empty box from reaching
                // CheckForUnbuiltItemInGift.
                GameObject objInPresent = __instance.GetComponent<GiftBoxItem>().objectInPresent;
                // Unlike the loose-item checks, no Checked flag is consulted here, so a box is
                // removed whenever its contained prefab maps to a mesh field that is null.
                if (objInPresent != null && CheckForUnbuiltItemInGift(objInPresent))
                {
                    Logger.LogDebug("Despawning GIFT BOX with unbuilt gold item");
                    __instance.NetworkObject.Despawn();
                }
            }
        }

        /// <summary>
        /// Called per enemy instance. When the instance is one of five source enemies, it tries
        /// once to copy that enemy's body mesh into the matching gold scrap mesh field.
        /// </summary>
        public static void GetEnemyAssets(EnemyAI __instance)
        {
            // Returns only for the single combination of configSaveAssets off and configSillyScrap
            // on. Any other combination goes on to copy meshes.
            if (!Plugin.Config.configSaveAssets.Value && Plugin.Config.configSillyScrap.Value)
                return;

            //Cuddly Gold
            if (CuddlyGoldMesh != null && __instance.gameObject.name == "HoarderBug(Clone)")
                return;

            // The early return just above ends the call once this enemy's mesh exists. Each
            // instance has one name, so returning skips only sections that could not match anyway.
            // The Checked flag is set whether or not the copy succeeds, so a mismatched model is
            // inspected once and then ignored.
            if (CuddlyGoldMesh == null && __instance.gameObject.name == "HoarderBug(Clone)" && !CheckedCuddlyGoldMesh)
            {
                Logger.LogDebug("Trying to build CUDDLY GOLD");
                // The child path assumes this prefab's vanilla hierarchy. A model with fewer
                // children, or without a SkinnedMeshRenderer at that spot, throws here, before the
                // name check and before the Checked flag is set.
                Mesh checkMesh = __instance.gameObject.transform.GetChild(2).GetChild(0).GetComponent<SkinnedMeshRenderer>().sharedMesh;
                // Both the mesh name and the exact vertex count must match. A replacement model
                // named "Cube" but with, say, 1200 vertices falls to the warning branch, and the
                // mesh field stays null.
                if (checkMesh.name == "Cube" && checkMesh.vertexCount == 1101)
                {
                    // The field holds the result of MakeReadableMeshCopy, not sharedMesh itself.
                    // ShouldSaveThisRound records that a new copy was produced during this round.
                    CuddlyGoldMesh = MakeReadableMeshCopy(checkMesh);
                    ShouldSaveThisRound = true;
                }
                else
                {
                    Logger.LogWarning("Model was not recognized. Only models from vanilla Lethal Company will be applied and saved. Model: Hoarding Bug");
                }
                // Set after either branch. This flag is what later stops DespawnUnbuiltMeshes from
                // removing loose Cuddly Gold items outside the ship.
                CheckedCuddlyGoldMesh = true;
            }

            //Golden Guardian
            if (GoldenGuardianMesh != null && __instance.gameObject.name == "NutcrackerEnemy(Clone)")
                return;

            if (GoldenGuardianMesh == null && __instance.gameObject.name == "NutcrackerEnemy(Clone)" && !CheckedGoldenGuardianMesh)
            {
                Logger.LogDebug("Trying to build GOLDEN GUARDIAN");
                Mesh checkMesh = __instance.gameObject.transform.GetChild(1).GetChild(1).GetComponent<SkinnedMeshRenderer>().sharedMesh;
                if (checkMesh.name == "LOD1" && checkMesh.vertexCount == 1111)
                {
                    GoldenGuardianMesh = MakeReadableMeshCopy(checkMesh);
                    ShouldSaveThisRound = true;
                }
                else
                {
                    Logger.LogWarning("Model was not recognized. Only models from vanilla Lethal Company will be applied and saved. Model: Nutcracker");
                }
                CheckedGoldenGuardianMesh = true;
            }

            //Goldkeeper
            if (GoldkeeperMesh != null && __instance.gameObject.name == "ForestGiant(Clone)")
                return;

            if (GoldkeeperMesh == null && __instance.gameObject.name == "ForestGiant(Clone)" && !CheckedGoldkeeperMesh)
            {
                Logger.LogDebug("Trying to build GOLDKEEPER");
                Mesh checkMesh = __instance.gameObject.transform.GetChild(0).GetChild(2).GetComponent<SkinnedMeshRenderer>().sharedMesh;
                if (checkMesh.name == "BodyLOD2" && checkMesh.vertexCount == 1075)
                {
                    GoldkeeperMesh = MakeReadableMeshCopy(checkMesh);
                    ShouldSaveThisRound = true;
                }
                else
                {
                    Logger.LogWarning("Model was not recognized. Only models from vanilla Lethal Company will be applied and saved. Model: Forest Keeper");
                }
                CheckedGoldkeeperMesh = true;
            }

            //Gold Spring
            if (GoldSpringMesh != null && __instance.gameObject.name == "SpringMan(Clone)")
                return;

            if (GoldSpringMesh == null && __instance.gameObject.name == "SpringMan(Clone)" && !CheckedGoldSpringMesh)
            {
                Logger.LogDebug("Trying to build GOLD SPRING");
                Mesh checkMesh = __instance.gameObject.transform.GetChild(0).GetChild(0).GetComponent<SkinnedMeshRenderer>().sharedMesh;
                // The head comes from a MeshFilter rather than a SkinnedMeshRenderer. It is
                // fetched before the body test, so a missing head child throws even when the body
                // would have been rejected.
                Mesh checkHeadMesh = __instance.gameObject.transform.GetChild(0).GetChild(1).GetComponent<MeshFilter>().sharedMesh;
                if (checkMesh.name == "Body" && checkMesh.vertexCount == 2411)
                {
                    GoldSpringMesh = MakeReadableMeshCopy(checkMesh);
                    // Only the body is validated. The head is copied alongside it without its own
                    // name or vertex test, so both fields are filled together or neither is.
                    GoldSpringHeadMesh = MakeReadableMeshCopy(checkHeadMesh);
                    ShouldSaveThisRound = true;
                }
                else
                {
                    Logger.LogWarning("Model was not recognized. Only models from vanilla Lethal Company will be applied and saved. Model: Coil-head");
                }
                CheckedGoldSpringMesh = true;
            }

            //Marigold
            if (MarigoldMesh != null && __instance.gameObject.name == "Flowerman(Clone)")
                return;

            if (MarigoldMesh == null && __instance.gameObject.name == "Flowerman(Clone)" && !CheckedMarigoldMesh)
            {
                Logger.LogDebug("Trying to build MARIGOLD");
                Mesh checkMesh = __instance.gameObject.transform.GetChild(1).GetChild(0).GetComponent<SkinnedMeshRenderer>().sharedMesh;
                if (checkMesh.name == "Plane" && checkMesh.vertexCount == 4866)
                {
                    // Marigold is the last section. Any enemy name other than the five sources
                    // passes through every section with no effect.
                    MarigoldMesh = MakeReadableMeshCopy(checkMesh);
                    ShouldSaveThisRound = true;
                }
                else
                {
                    Logger.LogWarning("Model was not recognized. Only models from vanilla Lethal Company will be applied and saved. Model: Bracken");
                }
                CheckedMarigoldMesh = true;
            }
        }

        /// <summary>
        /// Scans every loaded GameObject for the boots model and the player model and copies their
        /// meshes into GoldenBootsMesh and GoldenGruntMesh. It uses the same config gate as
        /// GetEnemyAssets, and returns before scanning when both meshes already exist.
        /// </summary>
        public static void GetGameObjectsOnStart()
        {
            if (!Plugin.Config.configSaveAssets.Value && Plugin.Config.configSillyScrap.Value)
                return;

            //Boots and Grunt
            if (GoldenBootsMesh != null && GoldenGruntMesh != null)
                return;
            // FindObjectsOfType without arguments returns active objects only, so an inactive
            // boots or player object is not found in this pass.
            GameObject[] sceneObjects = UnityEngine.Object.FindObjectsOfType<GameObject>();

            foreach (GameObject obj in sceneObjects)
            {
                // Breaking out once both meshes are set ends the scan early. If either source was
                // checked and rejected, its mesh stays null and the loop runs to the end of the
                // array.
                if (GoldenBootsMesh != null && GoldenGruntMesh != null)
                    break;

                // A name match alone picks the candidate, so the first object named "Circle.004"
                // reached is the one tested. If it fails, the Checked flag keeps any later object
                // of that name from being tried.
                if (GoldenBootsMesh == null && obj.gameObject.name == "Circle.004" && !CheckedGoldenBootsMesh)
                {
                    Logger.LogDebug("Trying to build GOLDEN BOOTS");
                    Mesh checkMesh = obj.gameObject.GetComponent<MeshFilter>().sharedMesh;
                    if (checkMesh.name == "Circle.004" && checkMesh.vertexCount == 875)
                    {
                        GoldenBootsMesh = MakeReadableMeshCopy(checkMesh);
                    }
                    else
                    {
                        Logger.LogWarning("Model was not recognized. Only models from vanilla Lethal Company will be applied and saved. Model: Boots");
                    }
                    CheckedGoldenBootsMesh = true;
                }
                else if (GoldenGruntMesh == null && obj.gameObject.name == "Player" && !CheckedGoldenGruntMesh)
                {
                    Logger.LogDebug("Trying to build GOLDEN GRUNT");
                    // The player branch is an else-if, so it is reached only when the boots test
                    // did not apply to this object. The child path assumes the vanilla player
                    // hierarchy.
                    Mesh checkMesh = obj.gameObject.transform.GetChild(0).GetChild(2).GetComponent<SkinnedMeshRenderer>().sharedMesh;
                    if (checkMesh.name == "Circle" && checkMesh.vertexCount == 2302)
                    {
                        // Unlike GetEnemyAssets, neither branch of this scan sets
                        // ShouldSaveThisRound.
                        GoldenGruntMesh = MakeReadableMeshCopy(checkMesh);
                    }
                    else
                    {
                        Logger.LogWarning("Model was not recognized. Only models from vanilla Lethal Company will be applied and saved. Model: Player");
                    }
                    CheckedGoldenGruntMesh = true;
                }
            }
        }

        /// <summary>
        /// Reports whether a prefab held by a gift box belongs to a gold scrap item whose mesh
        /// field is still null. Names are compared without the "(Clone)" suffix that
        /// DespawnUnbuiltMeshes matches on spawned instances. The first matching name decides, and
        /// Checked flags play no part. Present must not be null; the caller shown tests for that.
        /// </summary>
        public static bool CheckForUnbuiltItemInGift(GameObject Present)
        {
            // Example: a gift holding "GoldenBootsPrefab" while GoldenBootsMesh is null returns
            // true at the boots branch. If GoldenBootsMesh is set, that condition fails, no later
            // name matches, and the final else returns false.
            if (Present.name == "GoldenAirhornPrefab" && GoldenAirhornMesh == null)
            {
                return true;
            }
            else if (Present.name == "GoldBoltPrefab" && GoldBoltMesh == null)
            {
                return true;
            }
            else if (Present.name == "GoldenEggbeaterPrefab" && GoldenEggbeaterMesh == null)
            {
                return true;
            }
            else if (Present.name == "TalkativeGoldBarPrefab" && TalkativeGoldBarMesh == null)
            {
                return true;
            }
            else if (Present.name == "GoldRegisterPrefab" && GoldRegisterMainMesh == null)
            {
                return true;
            }
            else if (Present.name == "GoldenBootsPrefab" && GoldenBootsMesh == null)
            {
                return true;
            }
            else if (Present.name == "GoldenHornPrefab" && GoldenHornMesh == null)
            {
                return true;
            }
            else if (Present.name == "PurifiedMaskPrefab" && PurifiedMaskMesh == null)
            {
                return true;
            }
            else if (Present.name == "GoldAxlePrefab" && GoldAxleMesh == null)
            {
                return true;
            }
            else if (Present.name == "GoldJugPrefab" && GoldJugMesh == null)
            {
                return true;
            }
            else if (Present.name == "GoldenBellPrefab" && GoldenBellMesh == null)
            {
                return true;
            }
            else if (Present.name == "GoldenGuardianPrefab" && GoldenGuardianMesh == null)
            {
                return true;
            }
            else if (Present.name == "GoldenGlassPrefab" && GoldenGlassMesh == null)
            {
                return true;
            }
            else if (Present.name == "GoldMugPrefab" && GoldMugMesh == null)
            {
                return true;
            }
            else if (Present.name == "GoldenFlaskPrefab" && GoldenFlaskMesh == null)
            {
                return true;
            }
            else if (Present.name == "DuckOfGoldPrefab" && DuckOfGoldMesh == null)
            {
                return true;
            }
            else if (Present.name == "GoldSignPrefab" && GoldSignMesh == null)
            {
                return true;
            }
            else if (Present.name == "GoldPuzzlePrefab" && GoldPuzzleMesh == null)
            {
                return true;
            }
            else if (Present.name == "ComedyGoldPrefab" && ComedyGoldMesh == null)
            {
                return true;
            }
            else if (Present.name == "CookieGoldPanPrefab" && CookieGoldPanMesh == null)
            {
                return true;
            }
            else if (Present.name == "GolderBarPrefab" && GolderBarMesh == null)
            {
                return true;
            }
            else if (Present.name == "MarigoldPrefab" && MarigoldMesh == null)
            {
                return true;
            }
            else if (Present.name == "GoldenGruntPrefab" && GoldenGruntMesh == null)
            {
                return true;
            }
            else if (Present.name == "CuddlyGoldPrefab" && CuddlyGoldMesh == null)
            {
                return true;
            }
            else if (Present.name == "GoldkeeperPrefab" && GoldkeeperMesh == null)
            {
                return true;
            }
            else if (Present.name == "GoldSpringPrefab" && GoldSpringMesh == null)
            {
                return true;
            }
            else if (Present.name == "GoldTypeEnginePrefab" && GoldTypeEngineMesh == null)
            {
                return true;
            }
            else if (Present.name == "TiltControlsPrefab" && TiltControlsMesh == null)
            {
                return true;
            }
            else if (Present.name == "JacobsLadderPrefab" && JacobsLadderMesh == null)
            {
                return true;
            }
            else if (Present.name == "GoldToyRobotPrefab" && GoldToyRobotMainMesh == null)
            {
                return true;
            }
            else
            {
                // Reached for any prefab outside the gold scrap list, so gifts with ordinary scrap
                // are kept.
                return false;
            }
        }

        /// <summary>
        /// Caches three values the first time each is null. Two come from unlockable 1: the noun of
        /// its first terminal option and its whole second option. The third is the placement sound
        /// of a PlaceableShipObject found under unlockable 5's prefab. The fixed indices and child
        /// path assume the game's list order and prefab layout, so a shorter list or a different
        /// hierarchy throws here.
        /// </summary>
        public static void GetConfirmAndDenyTerminal(StartOfRound __instance)
        {
            if (KeywordConfirm == null)
            {
                // KeywordConfirm keeps only the noun of option 0, while CompatibleNounDeny below
                // keeps the whole option 1 entry.
                KeywordConfirm = __instance.unlockablesList.unlockables[1].shopSelectionNode.terminalOptions[0].noun;
            }
            if (CompatibleNounDeny == null)
            {
                CompatibleNounDeny = __instance.unlockablesList.unlockables[1].shopSelectionNode.terminalOptions[1];
            }
            if (SharedSFXPlaceShipObject == null)
            {
                // Each field is tested on its own, so a later call refills only those still null
                // and leaves cached values untouched.
                SharedSFXPlaceShipObject = __instance.unlockablesList.unlockables[5].prefabObject.transform.GetChild(0).GetChild(4).GetComponent<PlaceableShipObject>().placeObjectSFX;
            }
        }
    }
}
