using System.Collections.Generic;

/// <summary>
/// The furniture of the house, one per type.
/// </summary>
public class ItemsManager : Singleton<ItemsManager>
{
    public enum TYPE
    {
        none,
        Reward,
        TV,
        Sofa,
        Bookshelf,
        Pool,
        Bed,
        Weights
    }

    public List<FurnitureBehavior> oItemList = new List<FurnitureBehavior>();

    public FurnitureBehavior GetFurniture(TYPE i_Type)
    {
        return oItemList.Find(f => f._ItemType == i_Type);
    }
}
