/*
 * Runs a set of scripted character activities: a countdown in Update picks an idle character and a
 * free activity whose furniture is all active, then steps through that activity's ordered list of
 * actions. StartTask carries out the current action; instant actions call EndTask at once, which
 * advances the index and calls StartTask again, so a chain of them runs in one call until a Trace,
 * Tap, Reward or Wait step holds it. Update finishes Wait steps, and the other held steps stay
 * current until something calls EndTask. ResetManager must run before any launch because it builds
 * each activity's furniture list. Two index pools hand out characters and activities without
 * repeats until each pool empties and is refilled.
 */
using UnityEngine;
using System.Collections.Generic;

public class ActivityManager : Singleton<ActivityManager>
{

    
    /// <summary>
    /// Designer-set data (type, base reward, ordered action list) plus per-run state hidden from
    /// the Inspector; bIsInUse keeps one instance to at most one character at a time.
    /// </summary>
    [System.Serializable]
    public class Activity
    {
        public TYPE m_ActivityType = TYPE.none;
        public int m_ActivityReward;
        public List<Action> m_Action;
        public bool m_OpenInInspector = true;
        public bool m_ActionsOpenInInspector = true;

        [HideInInspector] public bool bIsInUse;
        /// <summary>
        /// Position in m_Action of the step now running; reset to 0 on launch, on stop and when the
        /// list is finished.
        /// </summary>
        [HideInInspector] public int m_ActionIndex;
        [HideInInspector] public CharacterBehavior m_AffectedChar;
        /// <summary>
        /// Seconds spent in the current Wait step, compared with m_CurrentWait in Update.
        /// </summary>
        [HideInInspector] public float m_TimeDone;
        /// <summary>
        /// Length of the current Wait step after StartTask applies any Less_Time upgrade.
        /// </summary>
        [HideInInspector] public float m_CurrentWait;
        /// <summary>
        /// One furniture per distinct item type named by the steps, built by ResetManager; a launch
        /// needs all of it active, and it is searched for Wait and coin upgrades.
        /// </summary>
        [HideInInspector] public List<FurnitureBehavior> m_ActionFurniture;


        /// <summary>
        /// One step of an activity; which fields matter depends on _Action, and ActivateItem,
        /// ActivateFX and SetInUse steps all read m_ActivateItem as their on/off flag.
        /// </summary>
        [System.Serializable]
        public class Action
        {
            /// <summary>
            /// Item type the step works on: shown in the need bubble for Trace, matched against
            /// furniture for Wait, and used to fetch the furniture for furniture animation, sound
            /// and SetInUse steps.
            /// </summary>
            public ItemsManager.TYPE _Item;
            public ACTION _Action;
            public CharacterBehavior.ANIMATION _Animation;
            public float _WaitTime;
            public CharacterBehavior.CLOTHES_SPECIAL m_ChangeClothingTo;
            public ITEMS m_ItemToActivate;
            public bool m_ActivateItem;
            public string m_FurnitureAnim;
            public GameObject m_FxToActivate;
            public bool m_OpenInInspector = true;
            public FabricManagerID.SoundEvent m_SoundEvent = FabricManagerID.SoundEvent.NONE;
            public Vector3 m_MovePlayerToPos = Vector3.zero;
        }
    }
    /// <summary>
    /// Every activity the manager can launch; indices into this list fill the activity pool.
    /// </summary>
    public List<Activity> oAllActivity;


    public enum ACTION
    {
        Trace,
        Tap,
        Wait,
        PlayAnim,
        StopAnim,
        Reward,
        ChangeClothes,
        ActivateItem,
        PlayFurnitureAnim,
        StopFurnitureAnim,
        PlayFurnitureSound,
        StopFurnitureSound,
        MovePlayerTo,
        ActivateFX,
        SetInUse
    }
    /// <summary>
    /// Builds the names of the ACTION values by casting 0 to 14; the hard-coded 15 must equal the
    /// number of ACTION members, so adding a member means changing both the size and the loop
    /// bound.
    /// </summary>
    public static string[] GetArrayAction()
    {
        string[] lNames = new string[15];
        for (int i = 0; i < 15; i++)
        {
            lNames[i] = ((ACTION)i).ToString();
        }
        return lNames;
    }
    public enum TYPE
    {
        WatchTV,
        Dance,
        Read,
        EatLong,
        EatShort,
        Snack,
        Pool,
        Tan,
        Parasol,
        Gardening,
        Nap,
        MakeUp,
        Shower,
        Bath,
        TrainingElastics,
        Weights,
        EllipticalMachine,
        Espresso,
        Car,
        FlowerCaring,
        none
    }
    /// <summary>
    /// Same pattern as GetArrayAction for TYPE, whose 21 members include the trailing none.
    /// </summary>
    public static string[] GetArrayType()
    {
        string[] lNames = new string[21];
        for (int i = 0; i < 21; i++)
        {
            lNames[i] = ((TYPE)i).ToString();
        }
        return lNames;
    }
    public enum ITEMS
    {
        BookClose,
        BookOpen,
        Cup,
        Fork,
        Spoon,
        Dumbell_Right,
        Dumbell_Left,
        TeethBrush,
        Plate,
        Sponge,
        WateringCan,
        Remote,
        CookingPan
    }
    /// <summary>
    /// Same pattern for ITEMS and its 13 members.
    /// </summary>
    public static string[] GetArrayItem()
    {
        string [] lNames = new string [13];
        for (int i = 0; i < 13; i++)
        {
            lNames[i] = ((ITEMS)i).ToString();
        }
        return lNames;
    }


    /// <summary>
    /// Seconds left before Update calls LaunchActivity; it triggers once it drops below zero, and
    /// LaunchActivity then sets it again.
    /// </summary>
    float mTimeToNextActivity = 0;
    float mTimeDayFirst = 5;
    /// <summary>
    /// Base gap between launches; LaunchActivity adds a random offset within plus or minus
    /// mTimeRandom, so 45 and 10 give a gap between 35 and 55 seconds.
    /// </summary>
    public float mTimeBetweenActivity = 45;
    public float mTimeRandom = 10;
    float mTimeActivityWait = 0;
    public float mTimeRemovePerHouseUpgrade = 5;

    /// <summary>
    /// Indices into oAllActivity still available to pick; each pick removes one, and the pool is
    /// refilled when it is empty.
    /// </summary>
    List<int> oAllActivityIndex;
    /// <summary>
    /// Indices into the character list still available; they are drawn without repeats, so every
    /// character gets a turn before any is picked again.
    /// </summary>
    List<int> oAllCharacterIndex;

    void Start ()
    {

 
        // Runs before the pools are filled, since RestartActivityLoop reads bIsInUse, which
        // ResetManager clears.
        ResetManager();

        

        RestartActivityLoop();
        RestartCharacterLoop();

        // Both the end-of-day and the day-cycle callbacks pull the next launch forward to about
        // one second away.
        Singleton<GameplayManager>.Instance.m_CallbackGameEndOfDay += CycleComplete;
        Singleton<GameplayManager>.Instance.m_CallbackDayCycle += CycleComplete;
    }
	
    public void CycleComplete()
    {
        mTimeToNextActivity = 1;
    }
	// Update is called once per frame
	void Update ()
    {
	
        // Neither the launch countdown nor Wait steps move while the game is paused or before it
        // starts.
        if (!Singleton<GameplayManager>.Instance.IsGamePaused && Singleton<GameplayManager>.Instance.IsGameStart)
        {
            mTimeToNextActivity -= Time.deltaTime;
       
            if (mTimeToNextActivity < 0)
            {
                // LaunchActivity resets the countdown itself, even when it finds no character or
                // activity, so this fires once per interval.
                LaunchActivity();
            }

            foreach (Activity _Activity in oAllActivity)
            {
                // A running activity's Wait step only moves on here, once elapsed time passes the wait
                // that StartTask worked out. Every activity needs at least one step, or the step lookups fail.
                if (_Activity.bIsInUse && _Activity.m_Action[_Activity.m_ActionIndex]._Action == ACTION.Wait)
                {
                    _Activity.m_TimeDone += Time.deltaTime;
                    if (_Activity.m_TimeDone > _Activity.m_CurrentWait)
                    {
                        EndTask(_Activity);
                    }
                }
            }
        }
    }

    public void ResetManager()
    {
        // Reused for each activity to drop repeated item types, so two steps on the same item add
        // only one furniture entry.
        List<ItemsManager.TYPE> tempList = new List<ItemsManager.TYPE>();
        foreach (Activity _Activity in oAllActivity)
        {
            _Activity.bIsInUse = false;

            _Activity.m_ActionIndex = 0;
            _Activity.m_TimeDone = 0;

            tempList.Clear();
            foreach (Activity.Action _Action in _Activity.m_Action)
            {
                if (!tempList.Contains(_Action._Item))
                    tempList.Add(_Action._Item);
            }
            _Activity.m_ActionFurniture = new List<FurnitureBehavior>();
            foreach (ItemsManager.TYPE _Type in tempList)
            {
                // Furniture is looked up once here, and no other method in this class rebuilds the
                // list.
                _Activity.m_ActionFurniture.Add(Singleton<ItemsManager>.Instance.GetFurniture(_Type));
            }
        }
        // Makes the first launch come about one second after a reset.
        mTimeToNextActivity = 1f;
    }

    public void RestartCharacterLoop()
    {
        oAllCharacterIndex = new List<int>();

        int lIndex = 0;
        // Fills 0 to n-1 by position in oCharList, so each entry is a list index and is not read
        // from the character itself.
        foreach (CharacterBehavior _Char in Singleton<CharacterManager>.Instance.oCharList)
        {
            oAllCharacterIndex.Add(lIndex);
            lIndex++;
        }
    }

    public void RestartActivityLoop()
    {
        oAllActivityIndex = new List<int>();

        int lIndex = 0;
        foreach (Activity _Activity in oAllActivity)
        {
            // Activities that are already running are left out of a refilled pool.
            if (!_Activity.bIsInUse)
            {
                oAllActivityIndex.Add(lIndex);
            }
            lIndex++;
        }
    }


    public void LaunchActivity(CharacterBehavior _ForceCharacter = null)
    {
        bool bCanStartCharacter = false;
        bool bCanStartActivity = false;
        Activity oActivity = null;
        CharacterBehavior oCharacter = null;
        

        if (_ForceCharacter == null)
        {
            // Up to 10 random draws from the pool; a draw that lands on a character already in an
            // activity leaves that index in the pool and tries again.
            for(int i = 0; i < 10; i++)
            {
                int lPickCharIndex = Random.Range(0, oAllCharacterIndex.Count);
                int lCharIndex = oAllCharacterIndex[lPickCharIndex];
                if(!Singleton<CharacterManager>.Instance.oCharList[lCharIndex].bIsInActivity)
                {
                    bCanStartCharacter = true;
                    // Removing the pick makes this a draw without replacement; the pool is
                    // refilled as soon as it is empty.
                    oAllCharacterIndex.RemoveRange(lPickCharIndex, 1);

                    if (oAllCharacterIndex.Count < 1)
                    {
                        RestartCharacterLoop();
                    }
                    oCharacter = Singleton<CharacterManager>.Instance.oCharList[lCharIndex];
                    // Setting i to 10 ends the loop after the first success.
                    i = 10;
                }
            }
        }
        else
        {
            if (!_ForceCharacter.bIsInActivity)
            {
                oCharacter = _ForceCharacter;
                bCanStartCharacter = true;
                // A forced character is also taken out of the pool so it is not drawn again this
                // round; the match uses mCharacterIndex, so that value has to equal the
                // character's position in oCharList.
                for (int i = 0; i < oAllCharacterIndex.Count; i++)
                {
                    if (oAllCharacterIndex[i] == _ForceCharacter.mCharacterIndex)
                    {
                        oAllCharacterIndex.RemoveRange(i, 1);

                        if (oAllCharacterIndex.Count < 1)
                        {
                            RestartCharacterLoop();
                        }
                        // Ends the scan after the single removal.
                        i = oAllCharacterIndex.Count;
                    }
                }
            }
        }
        
        
        

        if (bCanStartCharacter)
        {
            bool boxNotOpen = false;
            FurnitureBehavior boxFurniture = null;
            // Unboxing takes priority: the first boxed furniture with no unboxer assigned goes to
            // this character, and no activity is launched.
            foreach (FurnitureBehavior _Item in Singleton<ItemsManager>.Instance.oItemList)
            {
                if (_Item.IsInBox && _Item.m_UnboxAssign == false)
                {
                    boxNotOpen = true;
                    boxFurniture = _Item;
                    break;
                }
            }
            if (boxNotOpen)
            {
                oCharacter.StartUnBoxActivity(boxFurniture);
            }
            else
            {
                // Up to 20 draws; an activity qualifies when it is free, its type differs from the
                // character's LastActivity, and all of its furniture is active.
                for (int i = 0; i < 20; i++)
                {
                    int lPickActivityIndex = Random.Range(0, oAllActivityIndex.Count);
                    int lActivityIndex = oAllActivityIndex[lPickActivityIndex];
                    if (!oAllActivity[lActivityIndex].bIsInUse && oCharacter.LastActivity != oAllActivity[lActivityIndex].m_ActivityType)
                    {
                        bool lAllItemsAreHere = true;
                        foreach (FurnitureBehavior _Actionfurniture in oAllActivity[lActivityIndex].m_ActionFurniture)
                        {
                            if (!_Actionfurniture.IsActive)
                            {
                                lAllItemsAreHere = false;
                            }
                        }
                        if (lAllItemsAreHere)
                        {

                            bCanStartActivity = true;
                            oActivity = oAllActivity[lActivityIndex];
                            oAllActivityIndex.RemoveRange(lPickActivityIndex, 1);

                            if (oAllActivityIndex.Count < 1)
                            {
                                RestartActivityLoop();
                            }
                            // Ends the loop at the first qualifying activity.
                            i = 20;
                        }
                    }
                }
                if (!bCanStartActivity)
                {
                    // After 20 failed draws the pool is rebuilt from every free activity,
                    // including ones taken out earlier in this round.
                    RestartActivityLoop();
                }
            }
        }
        else
        {
            // No free character was drawn, so the character pool is refilled for the next try.
            RestartCharacterLoop();
        }

        if (bCanStartCharacter && bCanStartActivity)
        {
         
            // The run state is set before StartTask because instant steps run at once and read
            // m_AffectedChar and m_ActionIndex.
            oCharacter.StartActivity(oActivity);
            oActivity.bIsInUse = true;
            oActivity.m_AffectedChar = oCharacter;
            oActivity.m_ActionIndex = 0;
            oActivity.m_TimeDone = 0;
            StartTask(oActivity);
        }
        // Reset on every call, whether an activity launched, an unbox started or nothing happened.
        mTimeToNextActivity = mTimeBetweenActivity + Random.Range(-mTimeRandom, mTimeRandom);
    }

    /// <summary>
    /// Aborts a running activity with no reward: the character's EndActivity gets false and the
    /// activity becomes free again; the current step's effects are not undone here.
    /// </summary>
    public void StopTask(Activity oActivity)
    {
        oActivity.bIsInUse = false;
        oActivity.m_ActionIndex = 0;
        oActivity.m_AffectedChar.EndActivity(false);
        oActivity.m_AffectedChar = null;
    }

    /// <summary>
    /// Closes the current step and moves on. It returns the Reward step's coin figure when that
    /// step is not the last, the completion reward when the last step ends, and 0 otherwise.
    /// </summary>
    public int EndTask(Activity oActivity)
    {
        int lReward = 0;

        if (oActivity.m_Action[oActivity.m_ActionIndex]._Action == ACTION.Trace)
        {
            // Hides the need bubble that StartTask showed for this Trace step.
            oActivity.m_AffectedChar.ShowNeed(false, oActivity.m_Action[oActivity.m_ActionIndex]._Item);
        }
        else if (oActivity.m_Action[oActivity.m_ActionIndex]._Action == ACTION.Tap || oActivity.m_Action[oActivity.m_ActionIndex]._Action == ACTION.Reward)
        {
            oActivity.m_AffectedChar.ShowNeed(false, ItemsManager.TYPE.none);
            if (oActivity.m_Action[oActivity.m_ActionIndex]._Action == ACTION.Reward)
            {
                // Reward figure is the base reward plus m_Coins_Added for each furniture with an
                // active Coins upgrade; base 20 with two such pieces at 5 gives 30. It is only
                // returned here; coins are paid when the last step ends.
                int lUpgradeCoins = 0;
                foreach (FurnitureBehavior _Furniture in oActivity.m_ActionFurniture)
                {
                    if (_Furniture.m_TypeUpgrade == UpgradeManager.TYPE.Coins && _Furniture.IsUpgrade)
                    {
                        lUpgradeCoins += UpgradeManager.Instance.m_Coins_Added;
                    }
                }
                lReward = oActivity.m_ActivityReward + lUpgradeCoins;
            }
        }
     
        // Steps remain, so the next one starts; StartTask calls back into EndTask for instant
        // steps, so several steps can finish inside this one call.
        if(oActivity.m_ActionIndex+1 < oActivity.m_Action.Count)
        {
            oActivity.m_ActionIndex = oActivity.m_ActionIndex + 1;
            oActivity.m_TimeDone = 0;
            StartTask(oActivity);
        }
        else
        {
          
            // Last step done: the activity is freed before paying out, so the in-use check below
            // counts it as idle.
            oActivity.bIsInUse = false;
            oActivity.m_ActionIndex = 0;
            oActivity.m_AffectedChar.EndActivity(true);
            oActivity.m_AffectedChar = null;

            // Same reward formula as the Reward step, paid once here into coins, the day's
            // statistics and the HUD.
            int lUpgradeCoins = 0;
            foreach (FurnitureBehavior _Furniture in oActivity.m_ActionFurniture)
            {
                if (_Furniture.m_TypeUpgrade == UpgradeManager.TYPE.Coins && _Furniture.IsUpgrade)
                {
                    lUpgradeCoins += UpgradeManager.Instance.m_Coins_Added;
                }
            }

            lReward = oActivity.m_ActivityReward + lUpgradeCoins;
            Singleton<ProgressionManager>.Instance.Coins += lReward;
            Singleton<GameplayManager>.Instance.m_ActivitiesComplete++;
            Singleton<GameplayManager>.Instance.m_CoinsCollected += lReward;
            HUDWindow.Instance.CollectMoney(lReward);

            // A new launch starts at once only when no activity is still in use.
            bool lSomebodyDoingActivity = false;
            foreach (Activity _Activity in oAllActivity)
            {
                if (_Activity.bIsInUse)
                {
                    lSomebodyDoingActivity = true;
                }
            }
            if (!lSomebodyDoingActivity)
            {
                LaunchActivity();
            }
        }
        return lReward;
    }

    /// <summary>
    /// Carries out the current step. Trace, Tap and Reward show a need bubble and stop, Wait sets a
    /// timer for Update, and each other step acts at once and calls EndTask to advance.
    /// </summary>
    public void StartTask(Activity oActivity)
    {
        if (oActivity.m_Action[oActivity.m_ActionIndex]._Action == ACTION.Trace)
        {
            oActivity.m_AffectedChar.ShowNeed(true, oActivity.m_Action[oActivity.m_ActionIndex]._Item);
            // Both tutorials are requested each time a Trace step starts.
            Singleton<TutorialManager>.Instance.OpenTutorial(TutorialManager.TUTORIAL_ID.First_Request_Bubble);
            Singleton<TutorialManager>.Instance.OpenTutorial(TutorialManager.TUTORIAL_ID.CameraControls);
        }
        else if (oActivity.m_Action[oActivity.m_ActionIndex]._Action == ACTION.Tap)
        {
            oActivity.m_AffectedChar.ShowNeed(true, ItemsManager.TYPE.none);
            Singleton<TutorialManager>.Instance.OpenTutorial(TutorialManager.TUTORIAL_ID.First_Tap_Interaction);
            Singleton<FabricManager>.Instance.PlaySFX_3D(FabricManagerID.SoundEvent.io_pl_whislte, oActivity.m_AffectedChar.gameObject);
        }
        else if (oActivity.m_Action[oActivity.m_ActionIndex]._Action == ACTION.Reward)
        {
            oActivity.m_AffectedChar.ShowNeed(true, ItemsManager.TYPE.Reward);
            Singleton<TutorialManager>.Instance.OpenTutorial(TutorialManager.TUTORIAL_ID.First_Complete_Activity);
        }
        else if (oActivity.m_Action[oActivity.m_ActionIndex]._Action == ACTION.ChangeClothes)
        {
            // Any clothing value not listed changes nothing, but the step still ends.
            switch (oActivity.m_Action[oActivity.m_ActionIndex].m_ChangeClothingTo)
            {
                case CharacterBehavior.CLOTHES_SPECIAL.None:
                    oActivity.m_AffectedChar.UpdateCharacterVisual();
                break;
                case CharacterBehavior.CLOTHES_SPECIAL.Swimming:
                    oActivity.m_AffectedChar.EquipSwimmingClothes();
                break;
                case CharacterBehavior.CLOTHES_SPECIAL.Sleeping:
                    oActivity.m_AffectedChar.EquipSleepingClothes();
                break;
                case CharacterBehavior.CLOTHES_SPECIAL.Training:
                    oActivity.m_AffectedChar.EquipTrainingClothes();
                break;
                case CharacterBehavior.CLOTHES_SPECIAL.RandomSuit:
                    oActivity.m_AffectedChar.EquipRandomClothes();
                break;
            }
            EndTask(oActivity);
        }
        else if (oActivity.m_Action[oActivity.m_ActionIndex]._Action == ACTION.ActivateItem)
        {
            oActivity.m_AffectedChar.ActiveItem(oActivity.m_Action[oActivity.m_ActionIndex].m_ItemToActivate, oActivity.m_Action[oActivity.m_ActionIndex].m_ActivateItem);
            EndTask(oActivity);
        }
        else if (oActivity.m_Action[oActivity.m_ActionIndex]._Action == ACTION.MovePlayerTo)
        {
            oActivity.m_AffectedChar.MoveToPos(oActivity.m_Action[oActivity.m_ActionIndex].m_MovePlayerToPos);
            EndTask(oActivity);
        }

        else if (oActivity.m_Action[oActivity.m_ActionIndex]._Action == ACTION.Wait)
        {
            oActivity.m_TimeDone = 0;
            // Each piece of this activity's furniture with the step's item type and an active
            // Less_Time upgrade multiplies the wait by m_Time_Multiplicator; 10 seconds with a
            // multiplier of 0.5 gives 5.
            oActivity.m_CurrentWait = oActivity.m_Action[oActivity.m_ActionIndex]._WaitTime;
            
            foreach (FurnitureBehavior lFurniture in oActivity.m_ActionFurniture)
            {
                if(lFurniture._ItemType == oActivity.m_Action[oActivity.m_ActionIndex]._Item)
                {
                    if (lFurniture.m_TypeUpgrade == UpgradeManager.TYPE.Less_Time && lFurniture.IsUpgrade)
                    {
                            oActivity.m_CurrentWait *= UpgradeManager.Instance.m_Time_Multiplicator;
                    }
                }
            }
        }
        else if (oActivity.m_Action[oActivity.m_ActionIndex]._Action == ACTION.PlayAnim)
        {
            oActivity.m_AffectedChar.PlayAnim(oActivity.m_Action[oActivity.m_ActionIndex]._Animation);
            EndTask(oActivity);
        }
        else if (oActivity.m_Action[oActivity.m_ActionIndex]._Action == ACTION.StopAnim)
        {
            oActivity.m_AffectedChar.StopAnim(oActivity.m_Action[oActivity.m_ActionIndex]._Animation);
            EndTask(oActivity);
        }
        else if (oActivity.m_Action[oActivity.m_ActionIndex]._Action == ACTION.PlayFurnitureAnim)
        {
            Singleton<ItemsManager>.Instance.GetFurniture(oActivity.m_Action[oActivity.m_ActionIndex]._Item).StartAnim(oActivity.m_Action[oActivity.m_ActionIndex].m_FurnitureAnim);
            EndTask(oActivity);
        }
        else if (oActivity.m_Action[oActivity.m_ActionIndex]._Action == ACTION.StopFurnitureAnim)
        {
            Singleton<ItemsManager>.Instance.GetFurniture(oActivity.m_Action[oActivity.m_ActionIndex]._Item).StopAnim(oActivity.m_Action[oActivity.m_ActionIndex].m_FurnitureAnim);
            EndTask(oActivity);
        }
        else if (oActivity.m_Action[oActivity.m_ActionIndex]._Action == ACTION.PlayFurnitureSound)
        {
            Singleton<ItemsManager>.Instance.GetFurniture(oActivity.m_Action[oActivity.m_ActionIndex]._Item).StartSound(oActivity.m_Action[oActivity.m_ActionIndex].m_SoundEvent);
            EndTask(oActivity);
        }
        else if (oActivity.m_Action[oActivity.m_ActionIndex]._Action == ACTION.StopFurnitureSound)
        {
            Singleton<ItemsManager>.Instance.GetFurniture(oActivity.m_Action[oActivity.m_ActionIndex]._Item).StopSound(oActivity.m_Action[oActivity.m_ActionIndex].m_SoundEvent);
            EndTask(oActivity);
        }
        else if (oActivity.m_Action[oActivity.m_ActionIndex]._Action == ACTION.ActivateFX)
        {
            // True shows the FX object and plays its ON clip; false plays OFF but leaves the
            // object active.
            if (oActivity.m_Action[oActivity.m_ActionIndex].m_ActivateItem)
            {
                oActivity.m_Action[oActivity.m_ActionIndex].m_FxToActivate.SetActive(oActivity.m_Action[oActivity.m_ActionIndex].m_ActivateItem);
                oActivity.m_Action[oActivity.m_ActionIndex].m_FxToActivate.GetComponent<Animation>().Play("ON");
            }
            else
            {
                oActivity.m_Action[oActivity.m_ActionIndex].m_FxToActivate.GetComponent<Animation>().Play("OFF");
            }
            EndTask(oActivity);
        }

        else if (oActivity.m_Action[oActivity.m_ActionIndex]._Action == ACTION.SetInUse)
        {
            // Sets the furniture's InUse flag from m_ActivateItem, then moves on.
            Singleton<ItemsManager>.Instance.GetFurniture(oActivity.m_Action[oActivity.m_ActionIndex]._Item).InUse = oActivity.m_Action[oActivity.m_ActionIndex].m_ActivateItem;
            EndTask(oActivity);
        }
    }

}
