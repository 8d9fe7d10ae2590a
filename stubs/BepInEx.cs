// Stand-in for BepInEx 5, the host that loads plugins in the game: only the members the plugin uses.
using System;
using System.Collections.Generic;
using System.Reflection;
namespace BepInEx
{
    public class BepInPlugin : Attribute
    {
        public string GUID, Name;
        /// <summary>
        /// The version is dropped here, while BepInEx parses and keeps it.
        /// </summary>
        public BepInPlugin(string guid, string name, string version) { GUID=guid; Name=name; }
    }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple=true)]
    public class BepInDependency : Attribute
    {
        public enum DependencyFlags { SoftDependency }
        /// <summary>
        /// Both arguments are ignored, while BepInEx keeps the id and flags.
        /// </summary>
        public BepInDependency(string guid, DependencyFlags flags) { }
    }
    public class PluginInfo
    {
        public BaseUnityPlugin Instance;
    }
    public class ManualLogSource
    {
        public string Source;
        public void LogInfo(object data) { Console.WriteLine($"[Info :{Source}] {data}"); }
        public void LogError(object data) { Console.WriteLine($"[Error:{Source}] {data}"); }
    }
    public class BaseUnityPlugin
    {
        protected ManualLogSource Logger;
        protected BaseUnityPlugin() { Logger=new ManualLogSource{ Source=GetType().GetCustomAttribute<BepInPlugin>().Name }; }
    }
}
namespace BepInEx.Bootstrap
{
    public static class Chainloader
    {
        public static Dictionary<string, PluginInfo> PluginInfos=new();
    }
}
