/*
 * Process-wide singleton holding menu, race and selection state, the loaded progress, upgrade and
 * coin stores, and the static events that UI code subscribes to. The instance is built on first
 * use of the type, which loads all three stores from disk, recomputes unlock flags from best
 * times, and restores the ad setting from ObscuredPrefs. Many setters raise an event after storing
 * their value, and money setters recompute the balance and save at once. SaveProgress writes only
 * stores marked Dirty, then recomputes unlocks and flushes both preference systems. Unlock rules
 * compare stored best times, in milliseconds, against Constants.timeTrialArray.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using CodeStage.AntiCheat.ObscuredTypes;


public class GameManager
{

	/// <summary>
	/// Private variables and Singleton
	/// </summary>
	private static GameManager sInstance =new GameManager();
	
	private GameManager()
	{
		mProgress = GameProgress.LoadFromDisk();
        mUpgrades = UpgradesProgress.LoadFromDisk();
        mCoins = CoinsProgress.LoadFromDisk();
        // Must follow the three loads, because the unlock checks read Progress.bestTimes and write
        // its unlock arrays.
        CheckUnlocks();
        // Must come after the loads too: the AdsDisabled setter calls into Progress and may call
        // SaveProgress, which touches all three stores.
        if (ObscuredPrefs.HasKey("Uptodate"))
        {
            AdsDisabled = true;
        }

        mCurrentMenu = 0;
	}

    public static bool mMusic = true;
    public static bool gyroControl = false;

	/// <summary>
	/// Events declaration
	/// </summary>
	public delegate void MenuButtonHandler(int a);
	public static event MenuButtonHandler OnChangeMenuButtonClick;

	public delegate void MenuHandler ();
	public static event MenuHandler OnChangeMode;
	public static event MenuHandler OnChangeCar;
    public static event MenuHandler OnChangeTimeTrial;
    public static event MenuHandler OnChangeSingleRaceTrack;
    public static event MenuHandler OnUpgrades;
	public static event MenuHandler OnChangeMoney;

	public delegate void UpgradeHandler ();
	public static event UpgradeHandler OnUpgradeConfirm;

	public delegate void MenuBooleanHandler (bool a);
	public static event MenuBooleanHandler OnChangeSkin;

	public delegate void InGameHandler();
	public static event InGameHandler OnStartRace;
	public static event InGameHandler OnFinishRace;

	/// <summary>
	/// Methods
	/// </summary>
	public static GameManager Instance{
		get { return sInstance; }
	}

	/// <summary>
	/// Balance is earned plus bought minus spent; for example 1500 earned, 1000 bought and 2000
	/// spent give 500. Marking Coins dirty makes SaveProgress write it. OnChangeMoney is raised
	/// only in the scene named MainMenu 1 and needs a subscriber there, since it is invoked without
	/// a null check.
	/// </summary>
	public void CalculateMoney(){

		//Money calculator
		Coins.Money = Coins.MoneyEarned + Coins.MoneyBought - Coins.MoneySpent;
		Coins.Dirty = true;

		if (SceneManager.GetActiveScene ().name == "MainMenu 1") {
			OnChangeMoney ();
		}
		SaveProgress ();
	}

	public void JustUpgraded(){
		OnUpgrades ();
	}

	public void ChangeSkin(Boolean forward){
		OnChangeSkin (forward);
	}


	public InGameUI ReturnInGameUI{ 
		get{ 
			return (mInGameUI);
		}
		set{
			mInGameUI = value;
		}
	}

	public ProgressSlider ReturnProgressSlider{ 
		get{ 
			return (mProgressSlider);
		}
		set{
			mProgressSlider = value;
		}
	}

	/// <summary>
	/// STATES
	/// </summary>

	public bool Started{
		get{ 
			return mStarted;
		}
		set{
			mStarted = value;

			if (mStarted){
				OnStartRace ();
			}
		}
	}

	/// <summary>
	/// As with Started, OnFinishRace fires only on true.
	/// </summary>
	public bool Finished{
		get{ 
			return mFinished;
		}
		set{
			mFinished = value;

			if (mFinished){
				OnFinishRace ();
			}
		}
	}

	public int NumberOfCars{
		get{
			return mNumberOfCars;
		}
		set{
			mNumberOfCars = value;
		}
	}

	public int Level{ 
		get{ 
			return mLevel;
		}
		set{
			mLevel = value;
		}
	}

	public int World{ 
		get{ 
			return mWorld;
		}
		set{
			mWorld = value;
		}
	}

	/// <summary>
	/// Wraps around the garage: with NumberOfCars 5, setting 6 gives 1 and setting 0 gives 5, so
	/// cycling past either end lands on the other.
	/// </summary>
	public int SelectedCar{
		get{

			return mSelectedCar;
		}
		set{
			//check if is bigger than available garage
			if (value > NumberOfCars) {
				mSelectedCar = 1;
			}

			//check if is lower than first
			else if(value < 1) {
				mSelectedCar = NumberOfCars;
			}

			//Default
			else{
				mSelectedCar = value;
			}
		}
	}

	public int SelectedCarTimeTrial{
		get{
			return mSelectedCarTimeTrial;
		}
		set{
			mSelectedCarTimeTrial = value;
		}
	}

	/// <summary>
	/// Applies the same wrap, then passes the raw value to SelectedCar, which wraps it the same
	/// way, so both fields end equal; for 6 with five cars both become 1. OnChangeCar fires
	/// afterwards.
	/// </summary>
	public int SelectedCarSingleRace{
		get{
			return mSelectedCarSingleRace;
		}
		set{
			//check if is bigger than available garage
			if (value > NumberOfCars) {
				mSelectedCarSingleRace = 1;
			}

			//check if is lower than first
			else if(value < 1) {
				mSelectedCarSingleRace = NumberOfCars;
			}

			//Default
			else{
				mSelectedCarSingleRace = value;
			}

			Instance.SelectedCar = value;
			OnChangeCar ();
		}
	}

	/// <summary>
	/// Only ids 1 to 8, the real time-trial entries, are accepted; anything else is ignored with no
	/// event. The accepted id also becomes SelectedTrack, which indexes timeTrialArray and
	/// bestTimes.
	/// </summary>
	public int SelectedTimeTrial{
		get{
			return mSelectedTimeTrial;
		}
		set{
			if ((value < 9) && (value > 0)) {
				mSelectedTimeTrial = value;
				SelectedTrack = mSelectedTimeTrial;
				OnChangeTimeTrial ();
			}
		}
	}

	/// <summary>
	/// Also writes SelectedTrack, so whichever of this and SelectedTimeTrial was set last decides
	/// the track used for times.
	/// </summary>
	public int SelectedSingleRace{
		get{
			return mSelectedSingleRace;
		}
		set{
			if ((value < 9) && (value > 0)) {
				mSelectedSingleRace = value;
				SelectedTrack = mSelectedSingleRace;
				OnChangeSingleRaceTrack ();
			}
		}
	}

    public int SelectedTrack
    {
        get { return mSelectedTrack; }
        set
        {
            if ((value < 9) && (value > 0))
            {
                mSelectedTrack = value;
            }
        }
    }

	/// <summary>
	/// The menu handlers receive the current Mode, not the new menu number.
	/// </summary>
	public int CurrentMenu{ 
		get{ 
			return mCurrentMenu;
		}
		set{
			mCurrentMenu = value;

			ChangeMenu (mMode);
		}
	}

	public int PreviousMenu{ 
		get{ 
			return mPreviousMenu;
		}
		set{
			mPreviousMenu = value;
		}
	}

	public int Mode{ 
		get{ 
			return mMode;
		}
		set{
			mMode = value;

			OnChangeMode ();
		}
	}

	public bool Reverse{ 
		get{ 
			return mReverse;
		}
		set{
			mReverse = value;
		}
	}

	public int WorldToOpen{ 
		get{ 
			return mWorldToOpen;
		}
		set{
			mWorldToOpen = value;
		}
	}

	public int LevelToOpen{ 
		get{ 
			return mLevelToOpen;
		}
		set{
			mLevelToOpen = value;
		}
	}

	public bool ReturningFromPlay{ 
		get{ 
			return mReturningFromPlay;
		}
		set{
			mReturningFromPlay = value;
		}
	}

	public int CurrentUpgrade{ 
		get{ 
			return mCurrentUpgrade;
		}
		set{
			mCurrentUpgrade = value;
		}
	}

	//Settings

	public bool CanUpgrade{ 
		get{ 
			return mCanUpgrade;
		}
		set{
			mCanUpgrade = value;
			OnUpgradeConfirm ();
		}
	}
		
	public bool Music{ 
		get{ 
			return mMusic;
		}
		set{
			mMusic = value;
		}
	}

	public bool SoundEffects{ 
		get{ 
			return mSoundEffects;
		}
		set{
			mSoundEffects = value;
		}
	}

	/// <summary>
	/// Read-only and derived; change it through MoneyEarned, MoneySpent or MoneyBought, each of
	/// which recomputes and saves.
	/// </summary>
	public int Money{ 
		get{ 
			return Coins.Money;
		}
	}

	public int MoneyEarned{ 
		get{ 
			return Coins.MoneyEarned;
		}
		set{
			Coins.MoneyEarned = value;
			CalculateMoney ();
		}
	}
		
	public int MoneySpent{ 
		get{ 
			return Coins.MoneySpent;
		}
		set{
			Coins.MoneySpent = value;
			CalculateMoney ();
		}
	}

	public int MoneyBought{ 
		get{ 
			return Coins.MoneyBought;
		}
		set{
			Coins.MoneyBought = value;
			CalculateMoney ();
		}
	}

	public int Purchases{ 
		get{ 
			return mPurchases;
		}
		set{
			mPurchases = value;
		}
	}

	public int[] Skins{ 
		get{ 
			return mSkins;
		}
		set{
			mSkins = value;
			OnChangeCar ();
		}
	}

	/// <summary>
	/// Changes one element in place and raises OnChangeCar; mSkins has six slots, so place must be
	/// 0 to 5.
	/// </summary>
	public void SkinsArray(int place = 0 , int newValue = 0){
		mSkins [place] = newValue;
		OnChangeCar ();
	}

	/// <summary>
	/// The value is stored first, and progress is saved only when Progress.CheckIfAdsDisabled
	/// returns true.
	/// </summary>
	public bool AdsDisabled{
		get
		{
			return mAdsDisabled;
		}
		set
		{
			mAdsDisabled = value;

			if (Progress.CheckIfAdsDisabled (value)) {
				SaveProgress ();
			}
		}
	}

	public bool DoubleCoinsAdWatched{
		get
		{
			return mDoubleCoinsAdWatched;
		}
		set
		{
			mDoubleCoinsAdWatched = value;	
		}
	}


	public int selectedSkin = 1;


	/// <summary>
	/// Internal methods
	/// </summary>
	private void ChangeMenu(int a){
		OnChangeMenuButtonClick (a);
	}

	/// <summary>
	/// Saves before reloading and stops coroutines tagged turn, so none carry over into the
	/// reloaded copy of the active scene.
	/// </summary>
	public void RestartLevel(){
		SaveProgress ();
		Scene scene = SceneManager.GetActiveScene ();
		MovementEffects.Timing.KillCoroutines ("turn");
		SceneManager.LoadScene (scene.name);
	}

	/// <summary>
	/// Levels advance within blocks of ten: level 7 loads build index 8, while level 10 or 20
	/// returns to build index 1.
	/// </summary>
	public void FinishLevelAndGoToNext(int percent){
		SaveProgress ();
		
		if ((mLevel % 10) != 0) { 
			mLevel++;
			SceneManager.LoadScene (mLevel);
		} else {
			SceneManager.LoadScene (1);
		}
	}

	public void QuitToMenu(){
		SaveProgress ();
		SceneManager.LoadScene (1);
	}

	/// <summary>
	/// Level is set to level + 1, and that number is the build index loaded; passing 3 loads index
	/// 4.
	/// </summary>
	public void GoToLevel(int level){
		MenuSavedVariables.SaveAll ();
		Level = level+1;
		MovementEffects.Timing.KillCoroutines ("turn");
		SceneManager.LoadScene (mLevel);
	}

	/// <summary>
	/// True for levels up to 40.
	/// </summary>
	public bool HasNextLevel(){
		return (mLevel < 41);
	}

	public GameProgress Progress{ get { return mProgress; } }
    public UpgradesProgress Upgrades
    {
        get { return mUpgrades; }
        set { mUpgrades = value; }
    }
    public CoinsProgress Coins{ get { return mCoins; } }

	/// <summary>
	/// Unlocks are recomputed after the dirty stores are written, then both preference systems are
	/// flushed so the data reaches storage.
	/// </summary>
	public void SaveProgress()
	{
		if (mProgress.Dirty)
			mProgress.SaveToDisk();
        if (mUpgrades.Dirty)
            mUpgrades.SaveToDisk();
        if (mCoins.Dirty)
			mCoins.SaveToDisk();

        CheckUnlocks();

        ObscuredPrefs.Save ();
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Converts to total milliseconds; 1'45''000 becomes 105000.
    /// </summary>
    public int TimeStructToTicks(Constants.TimeStruct time)
    {

        int total = 0;
        total += time.Milliseconds;
        total += time.Seconds * 1000;
        total += time.Minutes * 60000;
        return total;
    }
    /// <summary>
    /// Strictly faster only; an equal time returns false. An unset time of 0 always passes, so
    /// callers also require more than 10 milliseconds.
    /// </summary>
    public bool CheckTime(Constants.TimeStruct reference, Constants.TimeStruct lastRace) {

        if ((TimeStructToTicks(lastRace) < TimeStructToTicks (reference))) {
            return true;
        } else return false;
    }
    /// <summary>
    /// A stored best of 0 counts as no time yet, so the first finish on a track is always recorded.
    /// A new best is written to the SelectedTrack slot and saved, which also reruns the unlock
    /// checks.
    /// </summary>
    public bool IsBestTime(Constants.TimeStruct lastRace)
    {

        if ((TimeStructToTicks(lastRace) <  TimeStructToTicks(Instance.Progress.bestTimes[Instance.SelectedTrack]) ) 
            ||
            (TimeStructToTicks(Instance.Progress.bestTimes[Instance.SelectedTrack]) == 0))
        {
            Progress.bestTimes[Instance.SelectedTrack] = lastRace;
            Progress.Dirty = true;
            SaveProgress();
            return true;
        }
        else return false;
    }

    /// <summary>
    /// True only when strictly faster: 1'44''500 against 1'45''000 gives -500 and passes, while an
    /// equal time gives 0 and fails.
    /// </summary>
    public bool BeatsRequiredTime(Constants.TimeStruct lastRace)
    {

        int total = TimeStructToTicks(lastRace) - TimeStructToTicks(Constants.timeTrialArray[Instance.SelectedTrack].TimeToUnlock);

        if (total >= 0)
        {
            return false;
        }
        else return true;
    }

    public void CheckUnlocks()
    {
        CheckUnlockedSingleRaces();
        CheckUnlockedCars();
        CheckUnlockedTimeTrials();
    }

    /// <summary>
    /// Each track from 2 to 8 is unlocked by a real best time on the same index beating its
    /// TimeToUnlock. Flags are recomputed both ways, so a track can lock again if its stored time
    /// no longer qualifies.
    /// </summary>
    private void CheckUnlockedSingleRaces()
    {
        for (int i = 2; i < 9; i++)
        {
            if (CheckTime(Constants.timeTrialArray[i].TimeToUnlock, Progress.bestTimes[i]) && TimeStructToTicks(Progress.bestTimes[i])>10)
            {
                Progress.unlockedSingleRace[i] = true;
            }
            else Progress.unlockedSingleRace[i] = false;
        }
    }

    /// <summary>
    /// Checks trials 4, 6 and 8 and unlocks car i/2, that is cars 2, 3 and 4; a best on trial 6
    /// under 3'10''000 unlocks car 3. Car 5 depends only on CheckIfCarBought, and car 1 is not
    /// touched here.
    /// </summary>
    private void CheckUnlockedCars()
    {
        for (int i = 4; i < 9; i += 2)
        {
            if (CheckTime(Constants.timeTrialArray[i].TimeToUnlock, Progress.bestTimes[i]) && TimeStructToTicks(Progress.bestTimes[i])>10)
            {
                Progress.unlockedCars[i/2] = true;
            }
            else Progress.unlockedCars[i/2] = false;
        }

        Progress.unlockedCars[5] = Progress.CheckIfCarBought();
    }

    /// <summary>
    /// Trial i unlocks when trial i-1 has a real best time beating its TimeToUnlock; beating
    /// 2'00''000 on trial 1 opens trial 2.
    /// </summary>
    private void CheckUnlockedTimeTrials()
    {
        for (int i = 2; i < 9; i++)
        {
            if (CheckTime(Constants.timeTrialArray[i-1].TimeToUnlock, Progress.bestTimes[i-1]) && TimeStructToTicks(Progress.bestTimes[i-1])>10)
            {
                Progress.unlockedTimeTrials[i] = true;
            }
            else Progress.unlockedTimeTrials[i] = false;
        }
    }

    /// <summary>
    /// Six slots, one for each index of Constants.Cars, each starting at 1.
    /// </summary>
    private int[] mSkins = {1, 1, 1, 1, 1, 1,};
	private int mSelectedCar = 1;
	private int mSelectedCarTimeTrial = 1;
	private int mSelectedCarSingleRace = 1;
	private int mSelectedTrack = 1;
	private int mSelectedSingleRace = 1;
	private int mSelectedTimeTrial = 1;

	private int mCurrentMenu;
	private int mPreviousMenu;
	private int mMode;

	private bool mReverse;

	private int mLevel;
	private int mWorld;

	private bool mStarted;
	private bool mFinished;

	private int mWorldToOpen;
	private int mLevelToOpen;
	private bool mReturningFromPlay;
	private int mNumberOfCars;
	private int mCurrentUpgrade;

	private bool mCanUpgrade;

	private bool mSoundEffects = true;
	private int mPurchases;

	private bool mAdsDisabled;
	private bool mDoubleCoinsAdWatched;

	private GameProgress mProgress;
    private UpgradesProgress mUpgrades;
    private CoinsProgress mCoins;

	private InGameUI mInGameUI;
	private ProgressSlider mProgressSlider;



}
