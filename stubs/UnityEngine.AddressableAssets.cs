// Stand-in for Unity Addressables (UnityEngine.AddressableAssets): a reference to a prefab asset, which nothing here loads.
namespace UnityEngine.AddressableAssets
{
    public class AssetReferenceGameObject { }
}
