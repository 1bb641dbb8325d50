// Small working replacement for LethalLib (LethalLib.Modules): scrap registered per moon, network
// prefabs handed to Netcode, and prefab audio pointed at the game's mixer groups.
using System;
using System.Collections.Generic;
using System.Linq;
using Unity.Netcode;
using UnityEngine;
using UnityEngine.Audio;

namespace LethalLib.Modules
{
    public class Levels
    {
        [Flags]
        public enum LevelTypes
        {
            ExperimentationLevel = 1,
            AssuranceLevel = 2,
            VowLevel = 4,
            OffenseLevel = 8,
            MarchLevel = 16,
            RendLevel = 32,
            DineLevel = 64,
            TitanLevel = 128,
            All = 255
        }
    }

    public class Items
    {
        public class ScrapItem
        {
            public Item item;

            /// <summary>The spawn weight on each moon where the item spawns.</summary>
            public Dictionary<Levels.LevelTypes, int> rarity = new Dictionary<Levels.LevelTypes, int>();
        }

        public static List<ScrapItem> scrapItems = new List<ScrapItem>();

        /// <summary>The item spawns with this weight on each moon in levelFlags; a later call for other moons adds to it.</summary>
        public static void RegisterScrap(Item spawnableItem, int rarity, Levels.LevelTypes levelFlags)
        {
            ScrapItem scrap = scrapItems.Find(s => s.item == spawnableItem);
            if (scrap == null)
                scrapItems.Add(scrap = new ScrapItem { item = spawnableItem });
            foreach (Levels.LevelTypes moon in Enum.GetValues(typeof(Levels.LevelTypes)))
            {
                if (moon != Levels.LevelTypes.All && levelFlags.HasFlag(moon))
                    scrap.rarity[moon] = rarity;
            }
        }
    }

    public class NetworkPrefabs
    {
        public static void RegisterNetworkPrefab(GameObject prefab)
        {
            NetworkManager.Singleton.NetworkPrefabs.Add(prefab);
        }
    }

    public class Utilities
    {
        /// <summary>Points each AudioSource in the prefab at the game's mixer group of the same name.</summary>
        public static void FixMixerGroups(GameObject prefab)
        {
            AudioMixerGroup[] gameGroups = UnityEngine.Object.FindObjectsOfType<AudioSource>().Select(source => source.outputAudioMixerGroup).Where(group => group != null).ToArray();
            foreach (AudioSource source in prefab.GetComponentsInChildren<AudioSource>())
            {
                AudioMixerGroup gameGroup = gameGroups.FirstOrDefault(group => group.name == source.outputAudioMixerGroup?.name);
                if (gameGroup != null)
                    source.outputAudioMixerGroup = gameGroup;
            }
        }
    }
}
