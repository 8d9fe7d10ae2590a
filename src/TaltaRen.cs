/*
 * While the Recycle_N_Reclaim tab is open, this plugin forces CraftFromStorage's
 * Hooks.Active(bool) to return false; otherwise the original runs. Awake finds both plugins and
 * the needed members by reflection, then installs a Harmony prefix. On each call, the prefix uses
 * IsReclaimTabOpen to check the tab, and Guard decides whether the original method runs.
 */
using System;
using System.Reflection;
using BepInEx;
using BepInEx.Bootstrap;
using HarmonyLib;
[BepInPlugin("tortario.v3.reclaimcompat", "TortaRio Reclaim compatibility", "1.0.0")]
[BepInDependency("s992.CraftFromStorage", BepInDependency.DependencyFlags.SoftDependency)]
[BepInDependency("Azumatt.Recycle_N_Reclaim", BepInDependency.DependencyFlags.SoftDependency)]
public class TaltaRen : BaseUnityPlugin
{
    static PropertyInfo holderProperty;
    static MethodInfo inTabMethod;
    static object cachedHolder;
    static Func<bool> cachedInTab;
    Harmony harmony;
    void Awake()
    {
        PluginInfo storage, reclaim;
        // Both plugins must be loaded; if either is missing, Awake returns without patching or
        // logging anything.
        if(!Chainloader.PluginInfos.TryGetValue("s992.CraftFromStorage", out storage) ||
            !Chainloader.PluginInfos.TryGetValue("Azumatt.Recycle_N_Reclaim", out reclaim)) return;
        Type storageHooks=storage.Instance.GetType().Assembly.GetType("CraftFromStorage.Hooks");
        MethodInfo storageActive=AccessTools.Method(storageHooks, "Active", new[]{ typeof(bool) });
        holderProperty=AccessTools.Property(reclaim.Instance.GetType(), "RecyclingTabButtonHolder");
        if(storageActive==null || holderProperty==null)
        {
            Logger.LogError("Unsupported storage/reclaim version; guard not installed.");
            return;
        }
        inTabMethod=AccessTools.Method(holderProperty.PropertyType, "InRecycleTab", Type.EmptyTypes);
        if(inTabMethod==null)
        {
            Logger.LogError("Reclaim tab detection unavailable; guard not installed.");
            return;
        }
        harmony=new Harmony("tortario.v3.reclaimcompat");
        harmony.Patch(storageActive,
            prefix:new HarmonyMethod(typeof(TaltaRen),"StoragePrefix"));
        Logger.LogInfo("Reclaim guard installed: chest crafting is bypassed only while Reclaim tab is open.");
    }
    static bool IsReclaimTabOpen()
    {
        // The null target reads the property as static.
        object holder=holderProperty.GetValue(null, null);
        if(holder==null)
        {
            cachedHolder=null;
            cachedInTab=null;
            return false;
        }
        // The delegate is rebuilt only when a different holder instance appears, so repeated calls
        // skip reflection.
        if(!ReferenceEquals(holder, cachedHolder))
        {
            cachedHolder=holder;
            cachedInTab=(Func<bool>)Delegate.CreateDelegate(typeof(Func<bool>), holder, inTabMethod);
        }
        return cachedInTab();
    }
    /// <summary>
    /// A Harmony prefix that returns false skips the original method and keeps result. For example,
    /// with the tab open, result becomes false and the original never runs.
    /// </summary>
    public static bool Guard(bool reclaimTabOpen, ref bool result)
    {
        if(!reclaimTabOpen) return true;
        result=false;
        return false;
    }
    static bool StoragePrefix(ref bool __result)
    {
        return Guard(IsReclaimTabOpen(), ref __result);
    }
    void OnDestroy()
    {
        // harmony stays null when Awake exits early, and only patches under this id are removed.
        if(harmony!=null) harmony.UnpatchAll(harmony.Id);
    }
}
