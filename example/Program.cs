// The example start. It plays Unity's part and no more: it builds the house scene in code, runs frames
// of a tenth of a second for five minutes of game time, and plays the player, who answers each need
// bubble a moment after it shows. The game's classes print what happens.
using System.Collections.Generic;
using UnityEngine;
using static ActivityManager.ACTION;
using static CharacterBehavior.ANIMATION;
using static FabricManagerID.SoundEvent;
using Clothes = CharacterBehavior.CLOTHES_SPECIAL;
using Item = ItemsManager.TYPE;
using Step = ActivityManager.Activity.Action;

public static class House
{
    /// <summary>
    /// Makes a named GameObject that starts inactive, so the bubble, the special outfits, the
    /// suits, the hand props and the splash all begin hidden until something calls SetActive(true)
    /// on them.
    /// </summary>
    static GameObject Hidden(string i_Name)
    {
        GameObject lObject = new GameObject(i_Name);
        lObject.SetActive(false);
        return lObject;
    }

    /// <summary>
    /// A character with its Animation, need bubble, outfits and hand props, in CharacterManager's list.
    /// </summary>
    public static CharacterBehavior AddCharacter(string i_Name)
    {
        // Adding CharacterBehavior registers it with EngineLoop, which runs its Awake now and its
        // Start and Update from the first frame on. The Animation added next on the same object is
        // what PlayAnim and StopAnim fetch with GetComponent.
        CharacterBehavior lChar = new GameObject(i_Name).AddComponent<CharacterBehavior>();
        lChar.gameObject.AddComponent<Animation>();
        lChar.m_NeedBubble = Hidden("Bubble");
        // m_Clothes is the everyday outfit and the only one created active; Wear switches between
        // it and the hidden ones.
        lChar.m_Clothes = new GameObject("Clothes");
        lChar.m_SwimmingClothes = Hidden("Swimsuit");
        lChar.m_SleepingClothes = Hidden("Pyjamas");
        lChar.m_TrainingClothes = Hidden("Tracksuit");
        lChar.m_Suits = new[] { Hidden("Suit"), Hidden("Dress") };
        // One hidden prop per name from GetArrayItem, in its order. The NameLists test checks that
        // those names match ActivityManager.ITEMS, so ActiveItem can index m_Items with
        // (int)ITEMS.
        lChar.m_Items = System.Array.ConvertAll(ActivityManager.GetArrayItem(), Hidden);
        // The first time a scene reaches Singleton<CharacterManager>.Instance, it creates the
        // manager's GameObject, since FindObjectOfType finds none after NewScene.
        Singleton<CharacterManager>.Instance.oCharList.Add(lChar);
        return lChar;
    }

    /// <summary>
    /// Adds one FurnitureBehavior to ItemsManager's list. IsUpgrade is derived from the upgrade
    /// type: AddFurniture(TV, false, Less_Time) gives true, and the default None gives false.
    /// </summary>
    public static FurnitureBehavior AddFurniture(Item i_Type, bool i_InBox = false, UpgradeManager.TYPE i_Upgrade = UpgradeManager.TYPE.None)
    {
        FurnitureBehavior lFurniture = new GameObject(i_Type.ToString()).AddComponent<FurnitureBehavior>();
        lFurniture.gameObject.AddComponent<Animation>();
        lFurniture._ItemType = i_Type;
        lFurniture.IsInBox = i_InBox;
        lFurniture.m_TypeUpgrade = i_Upgrade;
        lFurniture.IsUpgrade = i_Upgrade != UpgradeManager.TYPE.None;
        Singleton<ItemsManager>.Instance.oItemList.Add(lFurniture);
        return lFurniture;
    }

    public static ActivityManager.Activity Activity(ActivityManager.TYPE i_Type, int i_Reward, params Step[] i_Steps)
    {
        // The steps are copied into a new list, so later changes to the caller's array do not
        // reach the activity.
        return new ActivityManager.Activity { m_ActivityType = i_Type, m_ActivityReward = i_Reward, m_Action = new List<Step>(i_Steps) };
    }

    /// <summary>
    /// A started game whose ActivityManager holds these activities.
    /// </summary>
    public static ActivityManager AddActivities(params ActivityManager.Activity[] i_Activities)
    {
        // The tests show that launches wait for IsGameStart. oAllActivity is replaced, not
        // extended, so each call leaves only the given activities.
        Singleton<GameplayManager>.Instance.IsGameStart = true;
        Singleton<ActivityManager>.Instance.oAllActivity = new List<ActivityManager.Activity>(i_Activities);
        return Singleton<ActivityManager>.Instance;
    }

    /// <summary>
    /// The example's house: one furniture of each type (the pool still in its box, the bookshelf
    /// Coins-upgraded, the TV Less_Time-upgraded), two characters and five activities that use every step.
    /// </summary>
    public static void Build()
    {
        // Must come first: it clears EngineLoop's behaviours and the clock, so every Singleton
        // Instance looked up afterwards is a fresh manager with empty lists and zero coins.
        EngineLoop.NewScene();
        foreach (Item lType in System.Enum.GetValues<Item>())
        {
            // Skipping none and Reward leaves six furnitures: TV, Sofa, Bookshelf, Pool, Bed and
            // Weights.
            if (lType != Item.none && lType != Item.Reward)
            {
                // Only the Pool is boxed. Bookshelf gets Coins, TV gets Less_Time and every other
                // type gets None.
                AddFurniture(lType, lType == Item.Pool, lType == Item.Bookshelf ? UpgradeManager.TYPE.Coins : lType == Item.TV ? UpgradeManager.TYPE.Less_Time : UpgradeManager.TYPE.None);
            }
        }
        AddCharacter("Anna");
        AddCharacter("Ben");
        // The pool activity's splash FX: hidden and carrying an Animation, which the step test
        // shows ActivateFX plays as ON and OFF.
        GameObject lSplash = Hidden("Splash");
        lSplash.AddComponent<Animation>();
        // Apart from MovePlayerTo and the Weights outfit, which ends on a random suit, each thing
        // switched on is switched off again in reverse order before the Reward step. Nap has no
        // Reward step.
        AddActivities(
            Activity(ActivityManager.TYPE.WatchTV, 10,
                new Step { _Action = Trace, _Item = Item.TV },
                new Step { _Action = MovePlayerTo, _Item = Item.Sofa, m_MovePlayerToPos = new Vector3(2, 0, 1) },
                new Step { _Action = PlayAnim, _Item = Item.Sofa, _Animation = Sit },
                new Step { _Action = PlayFurnitureAnim, _Item = Item.TV, m_FurnitureAnim = "On" },
                new Step { _Action = PlayFurnitureSound, _Item = Item.TV, m_SoundEvent = io_tv_on },
                new Step { _Action = Wait, _Item = Item.TV, _WaitTime = 20 },
                new Step { _Action = StopFurnitureSound, _Item = Item.TV, m_SoundEvent = io_tv_on },
                new Step { _Action = StopFurnitureAnim, _Item = Item.TV, m_FurnitureAnim = "On" },
                new Step { _Action = StopAnim, _Item = Item.Sofa, _Animation = Sit },
                new Step { _Action = Reward, _Item = Item.TV }),
            Activity(ActivityManager.TYPE.Read, 8,
                new Step { _Action = Tap, _Item = Item.Bookshelf },
                new Step { _Action = ActivateItem, _Item = Item.Bookshelf, m_ItemToActivate = ActivityManager.ITEMS.BookOpen, m_ActivateItem = true },
                new Step { _Action = Wait, _Item = Item.Bookshelf, _WaitTime = 15 },
                new Step { _Action = ActivateItem, _Item = Item.Bookshelf, m_ItemToActivate = ActivityManager.ITEMS.BookOpen },
                new Step { _Action = Reward, _Item = Item.Bookshelf }),
            Activity(ActivityManager.TYPE.Pool, 15,
                new Step { _Action = Trace, _Item = Item.Pool },
                new Step { _Action = ChangeClothes, _Item = Item.Pool, m_ChangeClothingTo = Clothes.Swimming },
                new Step { _Action = SetInUse, _Item = Item.Pool, m_ActivateItem = true },
                new Step { _Action = ActivateFX, _Item = Item.Pool, m_FxToActivate = lSplash, m_ActivateItem = true },
                new Step { _Action = Wait, _Item = Item.Pool, _WaitTime = 20 },
                new Step { _Action = ActivateFX, _Item = Item.Pool, m_FxToActivate = lSplash },
                new Step { _Action = SetInUse, _Item = Item.Pool },
                new Step { _Action = ChangeClothes, _Item = Item.Pool, m_ChangeClothingTo = Clothes.None },
                new Step { _Action = Reward, _Item = Item.Pool }),
            Activity(ActivityManager.TYPE.Weights, 12,
                new Step { _Action = Tap, _Item = Item.Weights },
                new Step { _Action = ChangeClothes, _Item = Item.Weights, m_ChangeClothingTo = Clothes.Training },
                new Step { _Action = ActivateItem, _Item = Item.Weights, m_ItemToActivate = ActivityManager.ITEMS.Dumbell_Right, m_ActivateItem = true },
                new Step { _Action = Wait, _Item = Item.Weights, _WaitTime = 15 },
                new Step { _Action = ActivateItem, _Item = Item.Weights, m_ItemToActivate = ActivityManager.ITEMS.Dumbell_Right },
                new Step { _Action = ChangeClothes, _Item = Item.Weights, m_ChangeClothingTo = Clothes.RandomSuit },
                new Step { _Action = Reward, _Item = Item.Weights }),
            Activity(ActivityManager.TYPE.Nap, 6,
                new Step { _Action = Trace, _Item = Item.Bed },
                new Step { _Action = ChangeClothes, _Item = Item.Bed, m_ChangeClothingTo = Clothes.Sleeping },
                new Step { _Action = Wait, _Item = Item.Bed, _WaitTime = 25 },
                new Step { _Action = ChangeClothes, _Item = Item.Bed, m_ChangeClothingTo = Clothes.None }));
    }

    /// <summary>
    /// Runs 3000 frames of 0.1 s, which is 300 s of game time. At frame 1500, 150 s in, it fires
    /// the day-cycle callback, which the tests show brings the next launch to about one second.
    /// </summary>
    static void Main()
    {
        Build();
        // When each character's bubble was first seen shown; an entry lives only while that bubble
        // stays up.
        Dictionary<CharacterBehavior, float> lNeedSince = new Dictionary<CharacterBehavior, float>();
        for (int lFrame = 1; lFrame <= 3000; lFrame++)
        {
            EngineLoop.RunFrame(0.1f);
            if (lFrame == 1500)
            {
                Debug.Log("A new day");
                Singleton<GameplayManager>.Instance.m_CallbackDayCycle();
            }
            // The player answers a need bubble 1.5 s after it shows.
            foreach (CharacterBehavior lChar in Singleton<CharacterManager>.Instance.oCharList)
            {
                if (!lChar.m_NeedBubble.activeSelf)
                {
                    // A hidden bubble drops the entry, so the next bubble is timed from when it
                    // appears.
                    lNeedSince.Remove(lChar);
                }
                else if (!lNeedSince.ContainsKey(lChar))
                {
                    lNeedSince[lChar] = Time.time;
                }
                else if (Time.time - lNeedSince[lChar] >= 1.5f)
                {
                    // Removed before EndTask so that a bubble shown again for a following Tap or
                    // Reward step is timed anew. If the old entry stayed, that bubble would be
                    // answered on the very next frame.
                    lNeedSince.Remove(lChar);
                    Singleton<ActivityManager>.Instance.EndTask(lChar.m_CurrentActivity);
                }
            }
        }
        // Coins and the count of completed activities after the five minutes.
        Debug.Log("Coins: " + Singleton<ProgressionManager>.Instance.Coins + ", activities completed: " + Singleton<GameplayManager>.Instance.m_ActivitiesComplete);
    }
}
