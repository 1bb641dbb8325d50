// Stand-in for BepInEx, the host's plug-in loader: the plug-in base class and attributes, logging to
// the console, .cfg config files, and the loader that creates the plug-ins (BepInEx.Bootstrap). It
// also carries the two members of HarmonyX, the Harmony that BepInEx ships, that Lib.Harmony lacks.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using BepInEx.Configuration;
using BepInEx.Logging;
using UnityEngine;

namespace BepInEx
{
    public static class Paths
    {
        /// <summary>Where the .cfg files go; the host may point it elsewhere.</summary>
        public static string ConfigPath { get; set; } = Path.Combine(Directory.GetCurrentDirectory(), "BepInEx", "config");
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class BepInPlugin : Attribute
    {
        public BepInPlugin(string GUID, string Name, string Version)
        {
            this.GUID = GUID;
            this.Name = Name;
            this.Version = Version;
        }

        public string GUID { get; }
        public string Name { get; }
        public string Version { get; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class BepInDependency : Attribute
    {
        [Flags]
        public enum DependencyFlags
        {
            HardDependency = 1,
            SoftDependency = 2
        }

        public BepInDependency(string DependencyGUID, DependencyFlags Flags = DependencyFlags.HardDependency)
        {
        }
    }

    public abstract class BaseUnityPlugin : MonoBehaviour
    {
        protected BaseUnityPlugin()
        {
            BepInPlugin info = GetType().GetCustomAttribute<BepInPlugin>();
            Logger = new ManualLogSource(info.Name);
            Config = new ConfigFile(Path.Combine(Paths.ConfigPath, info.GUID + ".cfg"));
        }

        protected ManualLogSource Logger { get; }
        public ConfigFile Config { get; }
    }
}

namespace BepInEx.Logging
{
    public class ManualLogSource
    {
        public ManualLogSource(string sourceName)
        {
            SourceName = sourceName;
        }

        public string SourceName { get; }

        public void LogInfo(object data) => Log("Info", data);
        public void LogWarning(object data) => Log("Warning", data);
        public void LogDebug(object data) => Log("Debug", data);
        public void LogError(object data) => Log("Error", data);

        void Log(string level, object data) => Console.WriteLine($"[{level,-7}: {SourceName}] {data}");
    }
}

namespace BepInEx.Configuration
{
    /// <summary>A .cfg text file of [Section] headers and "Key = value" lines, which a user can edit.</summary>
    public class ConfigFile
    {
        readonly string path;

        public ConfigFile(string configPath)
        {
            path = configPath;
        }

        /// <summary>
        /// Returns the value stored in the file; when the key is missing, writes it with its
        /// default and description and returns the default.
        /// </summary>
        public ConfigEntry<T> Bind<T>(string section, string key, T defaultValue, string description)
        {
            List<string> lines = File.Exists(path) ? File.ReadAllLines(path).ToList() : new List<string>();
            int start = lines.IndexOf($"[{section}]");
            if (start < 0)
            {
                lines.AddRange(new[] { $"[{section}]", "" });
                start = lines.Count - 2;
            }
            int end = lines.FindIndex(start + 1, line => line.StartsWith("["));
            end = end < 0 ? lines.Count : end;
            string saved = lines.Skip(start + 1).Take(end - start - 1)
                .Where(line => !line.StartsWith("#") && line.Contains("=") && line.Substring(0, line.IndexOf('=')).Trim() == key)
                .Select(line => line.Substring(line.IndexOf('=') + 1).Trim()).FirstOrDefault();
            if (saved != null)
                return new ConfigEntry<T>((T)Convert.ChangeType(saved, typeof(T), CultureInfo.InvariantCulture));
            string text = Convert.ToString(defaultValue, CultureInfo.InvariantCulture);
            lines.InsertRange(end, new[] { "## " + description, $"# Setting type: {typeof(T).Name}", $"# Default value: {text}", $"{key} = {text}", "" });
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllLines(path, lines);
            return new ConfigEntry<T>(defaultValue);
        }
    }

    public class ConfigEntry<T>
    {
        internal ConfigEntry(T value)
        {
            Value = value;
        }

        public T Value { get; }
    }
}

namespace BepInEx.Bootstrap
{
    public static class Chainloader
    {
        /// <summary>
        /// As BepInEx does at game start: creates each [BepInPlugin] class found in the DLLs of the
        /// folder on one GameObject, so that its Awake runs.
        /// </summary>
        public static void Start(string pluginPath)
        {
            var log = new ManualLogSource("BepInEx");
            var manager = new GameObject("BepInEx_Manager");
            foreach (string file in Directory.GetFiles(pluginPath, "*.dll").OrderBy(file => file))
            {
                foreach (Type type in Assembly.LoadFrom(file).GetTypes().Where(type => typeof(BaseUnityPlugin).IsAssignableFrom(type)))
                {
                    BepInPlugin info = type.GetCustomAttribute<BepInPlugin>();
                    if (info == null)
                        continue;
                    log.LogInfo($"Loading [{info.Name} {info.Version}]");
                    manager.AddComponent(type);
                }
            }
        }
    }
}

namespace HarmonyLib
{
    public static class HarmonyXExtensions
    {
        /// <summary>HarmonyX's Harmony.PatchAll(Type): applies the patches of that one class.</summary>
        public static void PatchAll(this Harmony harmony, Type type) => harmony.CreateClassProcessor(type).Patch();
    }
}

namespace HarmonyLib.Tools
{
    public static class HarmonyFileLog
    {
        public static bool Enabled { get; set; }
    }
}
