// Stand-in for the AssetBundlesEx loader: only its load priority, which src passes to the game's own Assets loader.
namespace AssetBundlesEx
{
    public class AssetBundleManagerEx
    {
        public enum LoadPriority { Normal }
    }
}
