/*
 * Loads the stub mods with the plugin and prints Hooks.Active(true) with the recycle tab closed,
 * then open, then after OnDestroy.
 */
using System;
using System.Reflection;
using BepInEx;
using BepInEx.Bootstrap;
using CraftFromStorage;

var plugin=new TaltaRen();
Host.Load(new StoragePlugin(), new ReclaimPlugin(), plugin);
var holder=new TabHolder();
ReclaimPlugin.RecyclingTabButtonHolder=holder;
Console.WriteLine($"Tab closed: {Hooks.Active(true)}");
holder.Open=true;
Console.WriteLine($"Tab open: {Hooks.Active(true)}");
Host.Call(plugin, "OnDestroy");
Console.WriteLine($"Unloaded, tab open: {Hooks.Active(true)}");

// Plays BepInEx's part: lists the plugins under their ids and calls their Unity messages.
public static class Host
{
    public static void Load(params BaseUnityPlugin[] plugins)
    {
        // Cleared first so that repeated loads in one process start from an empty list.
        Chainloader.PluginInfos.Clear();
        foreach(var plugin in plugins)
            Chainloader.PluginInfos[plugin.GetType().GetCustomAttribute<BepInPlugin>().GUID]=new PluginInfo{ Instance=plugin };
        // Runs after all plugins are listed, so each Awake can find the others in any order.
        foreach(var plugin in plugins) Call(plugin, "Awake");
    }
    public static void Call(BaseUnityPlugin plugin, string message)
    {
        // Finds only non-public instance methods, and a plugin without the message is skipped.
        plugin.GetType().GetMethod(message, BindingFlags.Instance|BindingFlags.NonPublic)?.Invoke(plugin, null);
    }
}
