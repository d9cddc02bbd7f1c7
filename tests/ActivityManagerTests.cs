/*
 * xUnit tests that drive ActivityManager through the shared EngineLoop. Each test builds a fresh
 * scene with House's helpers, runs 0.1 s frames, and checks launches, unpacking, step execution,
 * upgrades, payment, stopping and the day callbacks. Managers are found through the static
 * EngineLoop list and Time, so parallel test runs are turned off for the whole assembly.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static ActivityManager.ACTION;
using Item = ItemsManager.TYPE;
using Kind = ActivityManager.TYPE;
using Step = ActivityManager.Activity.Action;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ActivityManagerTests
{
    /// <summary>
    /// Builds a step with only an action and a furniture, which is enough for Trace, Tap and
    /// Reward.
    /// </summary>
    static Step S(ActivityManager.ACTION i_Action, Item i_Item) { return new Step { _Action = i_Action, _Item = i_Item }; }

    /// <summary>
    /// An activity worth 10 whose single Trace step is at the given furniture.
    /// </summary>
    static ActivityManager.Activity Need(Kind i_Kind, Item i_Item) { return House.Activity(i_Kind, 10, S(Trace, i_Item)); }

    static void Run(float i_Seconds)
    {
        // Frames of 0.1 s, rounded to a whole count: Run(1.5f) runs 15 frames and Run(2.1f) runs
        // 21.
        for (int i = 0; i < System.Math.Round(i_Seconds * 10); i++)
        {
            EngineLoop.RunFrame(0.1f);
        }
    }

    /// <summary>
    /// A started house with a TV, these characters and three activities at the TV.
    /// </summary>
    static ActivityManager TvHouse(params string[] i_Names)
    {
        EngineLoop.NewScene();
        House.AddFurniture(Item.TV);
        foreach (string lName in i_Names)
        {
            House.AddCharacter(lName);
        }
        // Three activities of different types, each a single Trace at the TV.
        return House.AddActivities(Need(Kind.WatchTV, Item.TV), Need(Kind.Read, Item.TV), Need(Kind.Nap, Item.TV));
    }

    static List<CharacterBehavior> Chars { get { return Singleton<CharacterManager>.Instance.oCharList; } }

    static int Coins { get { return Singleton<ProgressionManager>.Instance.Coins; } }

    /// <summary>
    /// Timing with mTimeBetweenActivity 10 and mTimeRandom 0. Nothing launches while the game is
    /// paused or while IsGameStart is false. The first launch lands between 0.5 s and 1.5 s after
    /// the game restarts, and the second between 10.5 s and 11.5 s after it.
    /// </summary>
    [Fact]
    public void Loop_ResetsOnStart_LaunchesAfterOneSecond_ThenOnItsTimer_AndNotWhilePausedOrStopped()
    {
        EngineLoop.NewScene();
        FurnitureBehavior lTv = House.AddFurniture(Item.TV);
        House.AddFurniture(Item.Sofa);
        CharacterBehavior lAnna = House.AddCharacter("Anna");
        CharacterBehavior lBen = House.AddCharacter("Ben");
        ActivityManager lManager = House.AddActivities(Need(Kind.WatchTV, Item.TV), Need(Kind.Nap, Item.Sofa));
        lManager.mTimeBetweenActivity = 10;
        lManager.mTimeRandom = 0;
        // Marked in use before the first frame, to check that the start of the loop frees it.
        lManager.oAllActivity[0].bIsInUse = true;
        Singleton<GameplayManager>.Instance.IsGamePaused = true;
        Run(2);
        Assert.False(lManager.oAllActivity[0].bIsInUse);
        // The activity's only step is at the TV, so its m_ActionFurniture holds just that
        // furniture.
        Assert.Same(lTv, lManager.oAllActivity[0].m_ActionFurniture.Single());
        Assert.False(lAnna.bIsInActivity || lBen.bIsInActivity);
        Singleton<GameplayManager>.Instance.IsGamePaused = false;
        Singleton<GameplayManager>.Instance.IsGameStart = false;
        Run(2);
        Assert.False(lAnna.bIsInActivity || lBen.bIsInActivity);
        Singleton<GameplayManager>.Instance.IsGameStart = true;
        Run(0.5f);
        Assert.False(lAnna.bIsInActivity || lBen.bIsInActivity);
        Run(1);
        // XOR: exactly one character has been launched.
        Assert.True(lAnna.bIsInActivity ^ lBen.bIsInActivity);
        Run(9);
        Assert.False(lAnna.bIsInActivity && lBen.bIsInActivity);
        Run(1);
        Assert.True(lAnna.bIsInActivity && lBen.bIsInActivity);
        Assert.NotSame(lAnna.m_CurrentActivity, lBen.m_CurrentActivity);
    }

    /// <summary>
    /// The Pool is boxed, so at 1.5 s one character is unpacking it with no activity, while the
    /// Pool activity is held back. A forced launch gives the other character WatchTV. Once 5 s of
    /// unpacking open the box, the freed character can take Pool.
    /// </summary>
    [Fact]
    public void BoxedFurniture_IsUnpackedFirst_AndItsActivitiesWaitForIt()
    {
        EngineLoop.NewScene();
        FurnitureBehavior lPool = House.AddFurniture(Item.Pool, true);
        House.AddFurniture(Item.TV);
        CharacterBehavior lAnna = House.AddCharacter("Anna");
        CharacterBehavior lBen = House.AddCharacter("Ben");
        ActivityManager lManager = House.AddActivities(Need(Kind.Pool, Item.Pool), Need(Kind.WatchTV, Item.TV));
        Run(1.5f);
        CharacterBehavior lUnboxer = lAnna.bIsInActivity ? lAnna : lBen;
        CharacterBehavior lOther = lUnboxer == lAnna ? lBen : lAnna;
        Assert.True(lPool.m_UnboxAssign && lPool.IsInBox && lUnboxer.bIsInActivity);
        // An unpacking character is busy but has no m_CurrentActivity.
        Assert.Null(lUnboxer.m_CurrentActivity);
        lManager.LaunchActivity();
        Assert.Equal(Kind.WatchTV, lOther.m_CurrentActivity.m_ActivityType);
        Run(5);
        Assert.False(lPool.IsInBox || lUnboxer.bIsInActivity);
        lManager.LaunchActivity(lUnboxer);
        Assert.Equal(Kind.Pool, lUnboxer.m_CurrentActivity.m_ActivityType);
    }

    [Fact]
    public void Steps_RunInstantOnes_WaitForThePlayer_AndWaitByThemselves()
    {
        EngineLoop.NewScene();
        FurnitureBehavior lTv = House.AddFurniture(Item.TV);
        CharacterBehavior lAnna = House.AddCharacter("Anna");
        GameObject lFx = new GameObject("Fx");
        lFx.SetActive(false);
        Animation lFxAnimation = lFx.AddComponent<Animation>();
        HashSet<(FabricManagerID.SoundEvent, GameObject)> lSounds = Singleton<FabricManager>.Instance.m_Playing;
        ActivityManager lManager = House.AddActivities(House.Activity(Kind.WatchTV, 10,
            S(Trace, Item.TV),
            new Step { _Action = PlayAnim, _Item = Item.TV, _Animation = CharacterBehavior.ANIMATION.Sit },
            new Step { _Action = ChangeClothes, _Item = Item.TV, m_ChangeClothingTo = CharacterBehavior.CLOTHES_SPECIAL.Swimming },
            new Step { _Action = ActivateItem, _Item = Item.TV, m_ItemToActivate = ActivityManager.ITEMS.Remote, m_ActivateItem = true },
            new Step { _Action = MovePlayerTo, _Item = Item.TV, m_MovePlayerToPos = new Vector3(1, 2, 3) },
            new Step { _Action = PlayFurnitureAnim, _Item = Item.TV, m_FurnitureAnim = "On" },
            new Step { _Action = PlayFurnitureSound, _Item = Item.TV, m_SoundEvent = FabricManagerID.SoundEvent.io_tv_on },
            new Step { _Action = ActivateFX, _Item = Item.TV, m_FxToActivate = lFx, m_ActivateItem = true },
            new Step { _Action = SetInUse, _Item = Item.TV, m_ActivateItem = true },
            new Step { _Action = Wait, _Item = Item.TV, _WaitTime = 2 },
            new Step { _Action = StopAnim, _Item = Item.TV, _Animation = CharacterBehavior.ANIMATION.Sit },
            new Step { _Action = StopFurnitureAnim, _Item = Item.TV, m_FurnitureAnim = "On" },
            new Step { _Action = StopFurnitureSound, _Item = Item.TV, m_SoundEvent = FabricManagerID.SoundEvent.io_tv_on },
            new Step { _Action = ActivateFX, _Item = Item.TV, m_FxToActivate = lFx },
            S(Tap, Item.TV),
            S(Reward, Item.TV)), House.Activity(Kind.Nap, 5, new Step { _Action = Wait, _Item = Item.TV, _WaitTime = 1 }));
        // With Nap as the last type, the random launch can only pick WatchTV.
        lAnna.LastActivity = Kind.Nap;
        Run(1.5f);
        ActivityManager.Activity lActivity = lAnna.m_CurrentActivity;
        Assert.True(lAnna.m_NeedBubble.activeSelf);
        Assert.Equal(Item.TV, lAnna.m_CurrentNeed);
        Assert.Contains(TutorialManager.TUTORIAL_ID.First_Request_Bubble, Singleton<TutorialManager>.Instance.m_Opened);
        // A Trace step waits for the player: 5 s later the activity is still at its first step.
        Run(5);
        Assert.Equal(0, lActivity.m_ActionIndex);

        // One EndTask answers the bubble and runs every instant step up to the Wait, all within
        // the same call.
        lManager.EndTask(lActivity);
        Assert.False(lAnna.m_NeedBubble.activeSelf);
        Assert.True(lAnna.GetComponent<Animation>().IsPlaying("Sit"));
        Assert.True(lAnna.m_SwimmingClothes.activeSelf && !lAnna.m_Clothes.activeSelf);
        Assert.True(lAnna.m_Items[(int)ActivityManager.ITEMS.Remote].activeSelf);
        // z is 3, from m_MovePlayerToPos (1, 2, 3).
        Assert.Equal(3, lAnna.transform.position.z);
        Assert.True(lTv.GetComponent<Animation>().IsPlaying("On"));
        Assert.Contains((FabricManagerID.SoundEvent.io_tv_on, lTv.gameObject), lSounds);
        Assert.True(lFx.activeSelf && lFxAnimation.IsPlaying("ON"));
        Assert.True(lTv.InUse);
        Assert.Equal(Wait, lActivity.m_Action[lActivity.m_ActionIndex]._Action);
        // The 2 s Wait is not over at 1.5 s but is at 2.5 s. The stop steps after it then run on
        // their own up to the Tap step.
        Run(1.5f);
        Assert.Equal(Wait, lActivity.m_Action[lActivity.m_ActionIndex]._Action);
        Run(1);
        Assert.Equal(Tap, lActivity.m_Action[lActivity.m_ActionIndex]._Action);
        Assert.False(lAnna.GetComponent<Animation>().IsPlaying("Sit") || lTv.GetComponent<Animation>().IsPlaying("On"));
        Assert.DoesNotContain((FabricManagerID.SoundEvent.io_tv_on, lTv.gameObject), lSounds);
        // A Tap step shows the bubble with need none and plays the whistle on the character.
        Assert.Contains((FabricManagerID.SoundEvent.io_pl_whislte, lAnna.gameObject), lSounds);
        Assert.True(lFxAnimation.IsPlaying("OFF"));
        Assert.True(lAnna.m_NeedBubble.activeSelf);
        Assert.Equal(Item.none, lAnna.m_CurrentNeed);

        // Answering the Tap runs Reward, which sets the need to Reward and opens the completion
        // tutorial.
        lManager.EndTask(lActivity);
        Assert.Equal(Item.Reward, lAnna.m_CurrentNeed);
        Assert.Contains(TutorialManager.TUTORIAL_ID.First_Complete_Activity, Singleton<TutorialManager>.Instance.m_Opened);
    }

    /// <summary>
    /// With m_Time_Multiplicator 0.5, the 4 s wait at the Less_Time TV becomes 2, while the 4 s
    /// wait at the Coins Sofa stays 4. After 2.1 s the first wait is done and the second is
    /// current.
    /// </summary>
    [Fact]
    public void LessTimeUpgrade_ShortensOnlyTheWaitsAtItsOwnFurniture()
    {
        EngineLoop.NewScene();
        House.AddFurniture(Item.TV, false, UpgradeManager.TYPE.Less_Time);
        House.AddFurniture(Item.Sofa, false, UpgradeManager.TYPE.Coins);
        CharacterBehavior lAnna = House.AddCharacter("Anna");
        ActivityManager lManager = House.AddActivities(House.Activity(Kind.WatchTV, 10,
            S(Trace, Item.TV),
            new Step { _Action = Wait, _Item = Item.TV, _WaitTime = 4 },
            new Step { _Action = Wait, _Item = Item.Sofa, _WaitTime = 4 },
            S(Tap, Item.Sofa)));
        Run(1.5f);
        ActivityManager.Activity lActivity = lAnna.m_CurrentActivity;
        lManager.EndTask(lActivity);
        Assert.Equal(2, lActivity.m_CurrentWait);
        Run(2.1f);
        Assert.Equal(4, lActivity.m_CurrentWait);
    }

    /// <summary>
    /// Read pays 8. The first EndTask answers the Tap and returns 0. The second runs Reward and
    /// returns 13, which is 8 plus m_Coins_Added 5 once: both furnitures carry the Coins type, but
    /// only the bookshelf also has IsUpgrade set. The coins, the HUD, the day totals and the next
    /// launch all come only after the 1 s Wait that follows.
    /// </summary>
    [Fact]
    public void Completing_PaysRewardPlusCoinUpgrades_CountsIt_ShowsIt_AndLaunchesTheNext()
    {
        EngineLoop.NewScene();
        House.AddFurniture(Item.Bookshelf, false, UpgradeManager.TYPE.Coins);
        House.AddFurniture(Item.TV).m_TypeUpgrade = UpgradeManager.TYPE.Coins;
        CharacterBehavior lAnna = House.AddCharacter("Anna");
        ActivityManager lManager = House.AddActivities(
            House.Activity(Kind.Read, 8, S(Tap, Item.Bookshelf), S(Reward, Item.TV), new Step { _Action = Wait, _Item = Item.TV, _WaitTime = 1 }),
            Need(Kind.WatchTV, Item.TV));
        // WatchTV as the last type makes the first launch Read.
        lAnna.LastActivity = Kind.WatchTV;
        Run(1.5f);
        ActivityManager.Activity lRead = lAnna.m_CurrentActivity;
        Assert.Equal(0, lManager.EndTask(lRead));
        Assert.Equal(13, lManager.EndTask(lRead));
        Assert.Equal(0, Coins);
        Run(1.5f);
        Assert.Equal(13, Coins);
        Assert.Equal(13, Singleton<HUDWindow>.Instance.m_ShownCoins);
        Assert.Equal(1, Singleton<GameplayManager>.Instance.m_ActivitiesComplete);
        Assert.Equal(13, Singleton<GameplayManager>.Instance.m_CoinsCollected);
        Assert.False(lRead.bIsInUse);
        Assert.Equal(Kind.Read, lAnna.LastActivity);
        Assert.Equal(Kind.WatchTV, lAnna.m_CurrentActivity.m_ActivityType);
    }

    /// <summary>
    /// StopTask frees the activity and the character and hides the bubble, paying and counting
    /// nothing.
    /// </summary>
    [Fact]
    public void StopTask_FreesActivityAndCharacter_AndPaysNothing()
    {
        ActivityManager lManager = TvHouse("Anna");
        CharacterBehavior lAnna = Chars[0];
        Run(1.5f);
        ActivityManager.Activity lActivity = lAnna.m_CurrentActivity;
        lManager.StopTask(lActivity);
        Assert.False(lActivity.bIsInUse || lAnna.bIsInActivity || lAnna.m_NeedBubble.activeSelf);
        Assert.Equal(0, Coins);
        Assert.Equal(0, Singleton<GameplayManager>.Instance.m_ActivitiesComplete);
    }

    /// <summary>
    /// Repeated ten times against the random picks. After Ben is forced and stopped, a random
    /// launch goes to Anna. Forcing Anna while she is busy changes nothing and puts no second
    /// activity in use.
    /// </summary>
    [Fact]
    public void ForcedLaunch_TakesTheCharacterOutOfTheBag_AndSkipsABusyOne()
    {
        ActivityManager lManager = TvHouse("Anna", "Ben");
        CharacterBehavior lAnna = Chars[0], lBen = Chars[1];
        Run(0.5f);
        for (int i = 0; i < 10; i++)
        {
            lManager.RestartActivityLoop();
            lManager.LaunchActivity(lBen);
            lManager.StopTask(lBen.m_CurrentActivity);
            lManager.LaunchActivity();
            ActivityManager.Activity lActivity = lAnna.m_CurrentActivity;
            lManager.LaunchActivity(lAnna);
            Assert.True(lAnna.bIsInActivity && !lBen.bIsInActivity);
            Assert.Same(lActivity, lAnna.m_CurrentActivity);
            Assert.Single(lManager.oAllActivity, a => a.bIsInUse);
            lManager.StopTask(lActivity);
        }
    }

    /// <summary>
    /// With Anna held busy, every launch goes to Ben. Over ten rounds his new type never equals his
    /// last one, and one activity is in use each time.
    /// </summary>
    [Fact]
    public void RandomLaunch_SkipsBusyCharacters_AndNeverRepeatsTheLastType()
    {
        ActivityManager lManager = TvHouse("Anna", "Ben");
        CharacterBehavior lAnna = Chars[0], lBen = Chars[1];
        Run(0.5f);
        lAnna.bIsInActivity = true;
        for (int i = 0; i < 10; i++)
        {
            Kind lLast = lBen.LastActivity;
            lManager.RestartCharacterLoop();
            lManager.RestartActivityLoop();
            lManager.LaunchActivity();
            Assert.NotEqual(lLast, lBen.m_CurrentActivity.m_ActivityType);
            Assert.Single(lManager.oAllActivity, a => a.bIsInUse);
            lManager.StopTask(lBen.m_CurrentActivity);
        }
    }

    /// <summary>
    /// With mTimeBetweenActivity 100, only one character is launched by 1.5 s. Each day callback
    /// brings the next launch to about a second later. The end-of-day one adds the second
    /// character, and the day-cycle one adds the third, not yet at 0.5 s but by 1.5 s.
    /// </summary>
    [Fact]
    public void DayCallbacks_BringTheNextLaunchToOneSecond()
    {
        ActivityManager lManager = TvHouse("Anna", "Ben", "Cleo");
        lManager.mTimeBetweenActivity = 100;
        Run(1.5f);
        Singleton<GameplayManager>.Instance.m_CallbackGameEndOfDay();
        Run(1.5f);
        Assert.Equal(2, Chars.Count(c => c.bIsInActivity));
        Singleton<GameplayManager>.Instance.m_CallbackDayCycle();
        Run(0.5f);
        Assert.Equal(2, Chars.Count(c => c.bIsInActivity));
        Run(1);
        Assert.Equal(3, Chars.Count(c => c.bIsInActivity));
    }

    /// <summary>
    /// The name arrays must list each enum's names in declaration order. House.AddCharacter builds
    /// m_Items from GetArrayItem, and ActiveItem indexes it by ITEMS.
    /// </summary>
    [Fact]
    public void NameLists_FollowTheEnums()
    {
        Assert.Equal(System.Enum.GetNames<ActivityManager.ACTION>(), ActivityManager.GetArrayAction());
        Assert.Equal(System.Enum.GetNames<Kind>(), ActivityManager.GetArrayType());
        Assert.Equal(System.Enum.GetNames<ActivityManager.ITEMS>(), ActivityManager.GetArrayItem());
    }
}
