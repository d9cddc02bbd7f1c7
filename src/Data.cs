/// <summary>
/// Forwards each resource load request, with its category, name, type, callback, load id and
/// bundle-closing flag, unchanged to the ResourcesManager singleton.
/// </summary>
public static class Data
{    
    public static void Load( string i_Category, string i_Name, System.Type i_Type, ResourcesManager.GetResourceCallback i_Callback, string i_LoadID, bool i_ForceCloseBundle = false )
    {
        Singleton< ResourcesManager >.Instance.GetResource( i_Category, i_Name, i_Type, i_Callback, i_LoadID, i_ForceCloseBundle );        
    }
}
