using System.Collections.Generic;

/// <summary>
/// The characters of the house. Each character's mCharacterIndex is its position in oCharList.
/// </summary>
public class CharacterManager : Singleton<CharacterManager>
{
    public List<CharacterBehavior> oCharList = new List<CharacterBehavior>();

    void Start()
    {
        for (int i = 0; i < oCharList.Count; i++)
        {
            oCharList[i].mCharacterIndex = i;
        }
    }
}
