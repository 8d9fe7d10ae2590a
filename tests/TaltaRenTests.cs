/*
 * Loads the plugin through Host beside the stub mods and checks, through Hooks.Active(true), that
 * it turns false only while the reclaim holder's tab is open, that OnDestroy restores true, and
 * that unsupported reclaim plugins leave it untouched.
 */
using System;
using System.IO;
using BepInEx;
using CraftFromStorage;
using Xunit;

// One class: the plugin's statics, plugin list and patches are shared by the process.
public class TaltaRenTests
{
    /// <summary>
    /// These reuse the reclaim id, so Host lists them in its place: one lacks the holder property,
    /// and the other's holder has no InRecycleTab.
    /// </summary>
    [BepInPlugin("Azumatt.Recycle_N_Reclaim", "No holder", "0.1")]
    class NoHolderReclaim : BaseUnityPlugin { }
    [BepInPlugin("Azumatt.Recycle_N_Reclaim", "No InRecycleTab", "0.2")]
    class NoTabReclaim : BaseUnityPlugin { public static object RecyclingTabButtonHolder => null; }

    static string Load(TaltaRen plugin, params BaseUnityPlugin[] reclaim)
    {
        var log=new StringWriter();
        // Console stays redirected afterward, so the string holds only what the loggers print
        // during this load.
        Console.SetOut(log);
        Host.Load([new StoragePlugin(), .. reclaim, plugin]);
        return log.ToString();
    }

    [Fact]
    public void LoadAndPlay()
    {
        var plugin=new TaltaRen();
        ReclaimPlugin.RecyclingTabButtonHolder=null;
        Assert.Contains("Reclaim guard installed", Load(plugin, new ReclaimPlugin()));
        Assert.True(Hooks.Active(true));
        var holder=new TabHolder();
        ReclaimPlugin.RecyclingTabButtonHolder=holder;
        Assert.True(Hooks.Active(true));
        holder.Open=true;
        Assert.False(Hooks.Active(true));
        // A fresh closed holder gives true again, so the holder is read on every call.
        ReclaimPlugin.RecyclingTabButtonHolder=new TabHolder();
        Assert.True(Hooks.Active(true));
        Host.Call(plugin, "OnDestroy");
    }

    [Fact]
    public void UnloadRemovesPatch()
    {
        var plugin=new TaltaRen();
        Load(plugin, new ReclaimPlugin());
        ReclaimPlugin.RecyclingTabButtonHolder=new TabHolder{ Open=true };
        Assert.False(Hooks.Active(true));
        Host.Call(plugin, "OnDestroy");
        Assert.True(Hooks.Active(true));
    }

    [Fact]
    public void UnsupportedSetupsPatchNothing()
    {
        // An open tab here would make any installed patch return false.
        ReclaimPlugin.RecyclingTabButtonHolder=new TabHolder{ Open=true };
        // Without a reclaim plugin, nothing is logged.
        Assert.Equal("", Unsupported());
        Assert.Contains("Unsupported storage/reclaim version", Unsupported(new NoHolderReclaim()));
        Assert.Contains("Reclaim tab detection unavailable", Unsupported(new NoTabReclaim()));
    }

    static string Unsupported(params BaseUnityPlugin[] reclaim)
    {
        var plugin=new TaltaRen();
        var log=Load(plugin, reclaim);
        Assert.True(Hooks.Active(true));
        Host.Call(plugin, "OnDestroy");
        return log;
    }
}
