using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Opens each tutorial the first time it is asked for, never again.
/// </summary>
public class TutorialManager : Singleton<TutorialManager>
{
    public enum TUTORIAL_ID
    {
        First_Request_Bubble,
        CameraControls,
        First_Tap_Interaction,
        First_Complete_Activity
    }

    public List<TUTORIAL_ID> m_Opened = new List<TUTORIAL_ID>();

    public void OpenTutorial(TUTORIAL_ID i_Id)
    {
        if (!m_Opened.Contains(i_Id))
        {
            m_Opened.Add(i_Id);
            Debug.Log("Tutorial " + i_Id);
        }
    }
}
