// Stand-in for the game's own classes (the global namespace and GameNetcodeStuff): the fields the
// plug-ins use, and the game methods they hook, with plain bodies. Each hooked method is
// NoInlining, so a patch fires from every caller. The game's own assets (items, enemies, the
// player, the ship's terminal and unlockables) are in the placeholder bundle "gamebundle" beside it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using GameNetcodeStuff;
using Unity.Netcode;
using UnityEngine;

public class GrabbableObject : NetworkBehaviour
{
    public Item itemProperties;
    public bool isInShipRoom;
    public float useCooldown;
    public int scrapValue;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual void Start()
    {
    }

    public void SetScrapValue(int setValueTo)
    {
        scrapValue = setValueTo;
    }
}

public class Item : ScriptableObject
{
    public GameObject spawnPrefab;
    public bool isScrap;
    public int minValue;
    public int maxValue;
    public AudioClip grabSFX;
    public AudioClip dropSFX;
    public AudioClip pocketSFX;
    public Sprite itemIcon;
    public Vector3 restingRotation;
    public Vector3 rotationOffset;
    public Vector3 positionOffset;
    public float verticalOffset;
}

public class NoisemakerProp : GrabbableObject
{
    public AudioClip[] noiseSFX;
    public AudioClip[] noiseSFXFar;
    public float maxLoudness;
    public float minLoudness;
    public float maxPitch;
    public float minPitch;
}

public class AnimatedItem : GrabbableObject
{
    public AudioClip grabAudio;
    public AudioClip dropAudio;
    public float noiseLoudness;
}

public class Shovel : GrabbableObject
{
    public AudioClip[] hitSFX;
    public AudioClip reelUp;
    public AudioClip swing;
}

public class WhoopieCushionItem : GrabbableObject
{
    public AudioClip[] fartAudios;
}

public class WhoopieCushionTrigger : MonoBehaviour
{
    public WhoopieCushionItem itemScript;
}

public class FlashlightItem : GrabbableObject
{
    public AudioClip outOfBatteriesClip;
    public AudioClip flashlightFlicker;
    public AudioClip[] flashlightClips;
    public Light flashlightBulb;
    public Light flashlightBulbGlow;
    public float initialIntensity;
}

public class HauntedMaskItem : GrabbableObject
{
    public bool maskIsHaunted;
}

public class GiftBoxItem : GrabbableObject
{
    public GameObject objectInPresent;
}

public class EnemyAI : NetworkBehaviour
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual void Start()
    {
    }
}

public class StartOfRound : NetworkBehaviour
{
    public UnlockablesList unlockablesList;
    public AllItemsList allItemsList;

    [MethodImpl(MethodImplOptions.NoInlining)]
    void Awake()
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Start()
    {
    }

    /// <summary>The end of a round.</summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void EndOfGame()
    {
    }
}

public class RoundManager : NetworkBehaviour
{
    /// <summary>Sets the values of the scrap spawned for the round.</summary>
    [ClientRpc]
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SyncScrapValuesClientRpc(NetworkObjectReference[] spawnedScrap, int[] allScrapValue)
    {
        for (int i = 0; i < spawnedScrap.Length; i++)
        {
            if (spawnedScrap[i].TryGet(out NetworkObject networkObject))
                networkObject.GetComponent<GrabbableObject>().SetScrapValue(allScrapValue[i]);
        }
    }
}

public class UnlockablesList : ScriptableObject
{
    public List<UnlockableItem> unlockables;
}

[Serializable]
public class UnlockableItem
{
    public TerminalNode shopSelectionNode;
    public bool IsPlaceable;
    public GameObject prefabObject;
}

public class AllItemsList : ScriptableObject
{
    public List<Item> itemsList;
}

public class Terminal : MonoBehaviour
{
    public TerminalNodesList terminalNodes;
    public Item[] buyableItemsList;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Start()
    {
    }

    /// <summary>Fills in the game's own results, such as [scanForItems], in a node's text.</summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public string TextPostProcess(string modifiedDisplayText, TerminalNode node)
    {
        // Only the [scanForItems] placeholder is filled in here, with the exact sum of the scrap
        // values; the game's own method fills in more placeholders than this stub does.
        if (modifiedDisplayText.Contains("[scanForItems]"))
        {
            GrabbableObject[] outside = FindObjectsOfType<GrabbableObject>().Where(item => item.itemProperties.isScrap && !item.isInShipRoom).ToArray();
            modifiedDisplayText = modifiedDisplayText.Replace("[scanForItems]", $"There are {outside.Length} objects outside the ship, totalling at an approximate value of ${outside.Sum(item => item.scrapValue)}.");
        }
        return modifiedDisplayText;
    }
}

public class TerminalNodesList : ScriptableObject
{
    public TerminalKeyword[] allKeywords;
}

public class TerminalKeyword : ScriptableObject
{
    public string word;
    public TerminalNode specialKeywordResult;
    public CompatibleNoun[] compatibleNouns;
    public TerminalKeyword defaultVerb;
}

public class TerminalNode : ScriptableObject
{
    public string displayText;
    public CompatibleNoun[] terminalOptions;
    public int shipUnlockableID;
    public int buyItemIndex;
}

[Serializable]
public class CompatibleNoun
{
    public TerminalKeyword noun;
    public TerminalNode result;
}

public class PlaceableShipObject : MonoBehaviour
{
    public AudioClip placeObjectSFX;
    public int unlockableID;
}

public class TimeOfDay : MonoBehaviour
{
    public int daysUntilDeadline;
}

public class HUDManager : NetworkBehaviour
{
    public int localPlayerLevel;

    /// <summary>Restores the local player's level from the host's saved value.</summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetSavedValues(int savedPlayerLevel)
    {
        localPlayerLevel = savedPlayerLevel;
    }
}

public class GameNetworkManager : MonoBehaviour
{
    public static GameNetworkManager Instance;
    public PlayerControllerB localPlayerController;

    void Awake()
    {
        Instance = this;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Start()
    {
    }
}

namespace GameNetcodeStuff
{
    public class PlayerControllerB : NetworkBehaviour
    {
        public int playerLevelNumber;
    }
}
