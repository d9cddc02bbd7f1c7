/*
 * Holds one character's state (whether it is busy, its current and last activity, its need and its
 * unpacking job) and the visuals that activity steps switch. StartActivity and EndActivity bracket
 * an activity. StartUnBoxActivity marks the character busy until Update, once m_UnboxTimer reaches
 * m_UnboxTime, takes the furniture out of its box and frees the character. Wear keeps exactly one
 * outfit object active at a time.
 */
using System.Linq;
using UnityEngine;

/// <summary>
/// A character of the house: it takes the activities that ActivityManager hands it, shows its need
/// bubble, wears its outfits and hand props, and unpacks furniture boxes.
/// </summary>
public class CharacterBehavior : MonoBehaviour
{
    /// <summary>
    /// Clip names of the character's Animation.
    /// </summary>
    public enum ANIMATION
    {
        Idle,
        Sit,
        Swim,
        Sleep
    }

    public enum CLOTHES_SPECIAL
    {
        None,
        Swimming,
        Sleeping,
        Training,
        RandomSuit
    }

    public int mCharacterIndex;
    public bool bIsInActivity;
    public ActivityManager.TYPE LastActivity = ActivityManager.TYPE.none;
    public ActivityManager.Activity m_CurrentActivity;
    public GameObject m_NeedBubble;
    public ItemsManager.TYPE m_CurrentNeed = ItemsManager.TYPE.none;
    public GameObject m_Clothes;
    public GameObject m_SwimmingClothes;
    public GameObject m_SleepingClothes;
    public GameObject m_TrainingClothes;
    public GameObject[] m_Suits;
    /// <summary>
    /// The hand props, in the order of ActivityManager.ITEMS.
    /// </summary>
    public GameObject[] m_Items;
    /// <summary>
    /// Compared with m_UnboxTimer.elapsedTime each frame; in the box test the box is open after 5 s
    /// of frames.
    /// </summary>
    public float m_UnboxTime = 5;

    FurnitureBehavior m_UnboxFurniture;
    Timer m_UnboxTimer = new Timer();

    void Update()
    {
        // Runs only while a box is held; clearing m_UnboxFurniture stops later frames from
        // repeating the unpack.
        if (m_UnboxFurniture != null && m_UnboxTimer.elapsedTime >= m_UnboxTime)
        {
            m_UnboxFurniture.IsInBox = false;
            m_UnboxFurniture = null;
            bIsInActivity = false;
        }
    }

    public void StartActivity(ActivityManager.Activity i_Activity)
    {
        bIsInActivity = true;
        m_CurrentActivity = i_Activity;
        Debug.Log(name + " starts " + i_Activity.m_ActivityType);
    }

    public void EndActivity(bool i_Completed)
    {
        bIsInActivity = false;
        // EndActivity needs a current activity, because it reads m_CurrentActivity's type into
        // LastActivity. The random launch test shows that the next pick avoids that type.
        LastActivity = m_CurrentActivity.m_ActivityType;
        m_CurrentActivity = null;
        if (!i_Completed)
        {
            // Only an activity that ends without completing hides the bubble and clears the need;
            // a completed one leaves both as its last step set them.
            ShowNeed(false, ItemsManager.TYPE.none);
        }
    }

    public void StartUnBoxActivity(FurnitureBehavior i_Furniture)
    {
        i_Furniture.m_UnboxAssign = true;
        m_UnboxFurniture = i_Furniture;
        bIsInActivity = true;
        m_UnboxTimer.restart();
        Debug.Log(name + " unboxes " + i_Furniture._ItemType);
    }

    public void ShowNeed(bool i_Show, ItemsManager.TYPE i_Need)
    {
        m_NeedBubble.SetActive(i_Show);
        m_CurrentNeed = i_Need;
        if (i_Show)
        {
            Debug.Log(name + " needs " + i_Need);
        }
    }

    public void UpdateCharacterVisual() { Wear(m_Clothes); }
    public void EquipSwimmingClothes() { Wear(m_SwimmingClothes); }
    public void EquipSleepingClothes() { Wear(m_SleepingClothes); }
    public void EquipTrainingClothes() { Wear(m_TrainingClothes); }
    /// <summary>
    /// Random.Range on ints excludes the max, so with two suits this picks index 0 or 1.
    /// </summary>
    public void EquipRandomClothes() { Wear(m_Suits[Random.Range(0, m_Suits.Length)]); }

    void Wear(GameObject i_Outfit)
    {
        // Exactly the given outfit ends active: EquipSwimmingClothes shows Swimsuit and hides
        // Clothes, Suit, Dress, Pyjamas and Tracksuit. Every outfit field must be set, since each
        // one gets SetActive.
        foreach (GameObject lOutfit in m_Suits.Concat(new[] { m_Clothes, m_SwimmingClothes, m_SleepingClothes, m_TrainingClothes }))
        {
            lOutfit.SetActive(lOutfit == i_Outfit);
        }
    }

    public void ActiveItem(ActivityManager.ITEMS i_Item, bool i_On) { m_Items[(int)i_Item].SetActive(i_On); }

    public void MoveToPos(Vector3 i_Position) { transform.position = i_Position; }

    public void PlayAnim(ANIMATION i_Animation) { GetComponent<Animation>().Play(i_Animation.ToString()); }
    public void StopAnim(ANIMATION i_Animation) { GetComponent<Animation>().Stop(i_Animation.ToString()); }
}
