/*
 * Loads one asset by name from a bundle per category, caching each opened bundle under its
 * category name and handing the asset with the caller's load id to the callback before returning.
 * With i_ForceCloseBundle the bundle is unloaded after the callback and dropped from the cache, so
 * the next request for that category opens it again.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Loads assets from the category's bundle, which it opens once and keeps open.
/// </summary>
public class ResourcesManager : Singleton<ResourcesManager>
{
    public delegate void GetResourceCallback(Object i_Asset, string i_LoadID);

    Dictionary<string, AssetBundle> m_Bundles = new Dictionary<string, AssetBundle>();

    public void GetResource(string i_Category, string i_Name, System.Type i_Type, GetResourceCallback i_Callback, string i_LoadID, bool i_ForceCloseBundle)
    {
        AssetBundle lBundle;
        if (!m_Bundles.TryGetValue(i_Category, out lBundle))
        {
            lBundle = AssetBundle.LoadFromFile(Path.Combine(Application.streamingAssetsPath, i_Category));
            m_Bundles[i_Category] = lBundle;
        }
        i_Callback(lBundle.LoadAsset(i_Name, i_Type), i_LoadID);
        if (i_ForceCloseBundle)
        {
            lBundle.Unload(false);
            m_Bundles.Remove(i_Category);
        }
    }
}
