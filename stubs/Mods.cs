// Stand-ins for the storage and reclaim mods loaded beside the plugin: only the members it reaches.
using System.Runtime.CompilerServices;
using BepInEx;
[BepInPlugin("s992.CraftFromStorage", "CraftFromStorage", "1.0")]
public class StoragePlugin : BaseUnityPlugin { }
namespace CraftFromStorage
{
    public static class Hooks
    {
        // Not inlined, so that callers see the patch.
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Active(bool active) { return active; }
    }
}
[BepInPlugin("Azumatt.Recycle_N_Reclaim", "Recycle_N_Reclaim", "1.0")]
public class ReclaimPlugin : BaseUnityPlugin
{
    public static TabHolder RecyclingTabButtonHolder { get; set; }
}
public class TabHolder
{
    public bool Open;
    public bool InRecycleTab() { return Open; }
}
