using UnityEngine;


public class GameProgress {
	public const string progressKey = "racetimes";
	private bool mDirty;
	private bool mAdsDisabled, mCarBought;

	/// <summary>
	/// Indexed by time trial number 1 to 8; slot 0 is unused and a zero time means none recorded.
	/// </summary>
	public Constants.TimeStruct[] bestTimes = new Constants.TimeStruct[9];

	/// <summary>
	/// Slots 2 and up are recomputed by GameManager.CheckUnlocks; slot 1 is open from the start.
	/// </summary>
	public bool[] unlockedTimeTrials = new bool[9];
	public bool[] unlockedSingleRace = new bool[9];
	public bool[] unlockedCars = new bool[6];

	public GameProgress ()
	{
		unlockedTimeTrials [1] = true;
		unlockedSingleRace [1] = true;
		unlockedCars [1] = true;
	}

	public static GameProgress LoadFromDisk ()
	{
		string serialized = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetString( progressKey, string.Empty );

		// A missing or blank record starts with no best times.
		if( serialized == null || serialized.Trim().Length == 0 )
		{
			return new GameProgress ();
		}
		return FromString( serialized );
	}

	public void SaveToDisk ()
	{
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetString( progressKey, ToString( ) );
		Dirty = false;
	}

	/// <summary>
	/// BestTimes:ads.car:m.s.ms for each trial 1 to 8, flags as 0 or 1.
	/// </summary>
	public override string ToString ()
	{
		string res = "BestTimes";
		res += ":";
		res += System.Convert.ToInt32 (mAdsDisabled);
		res += ".";
		res += System.Convert.ToInt32 (mCarBought);
		for (int i = 1; i < bestTimes.Length; i++) {
			res += ":";
			res += bestTimes [i].Minutes;
			res += ".";
			res += bestTimes [i].Seconds;
			res += ".";
			res += bestTimes [i].Milliseconds;
		}
		return res;
	}

	public static GameProgress FromString (string s)
	{
		GameProgress gp = new GameProgress ();

		string[] splits = s.Split (':');
		if (!splits [0].Equals ("BestTimes") || splits.Length != gp.bestTimes.Length + 1) {
			Debug.LogError ("Failed to parse best times from: " + s);
			return gp;
		}

		string[] flags = splits [1].Split ('.');
		gp.mAdsDisabled = flags [0] == "1";
		gp.mCarBought = flags [1] == "1";
		for (int i = 1; i < gp.bestTimes.Length; i++) {
			string[] elements = splits [i + 1].Split ('.');
			gp.bestTimes [i].Minutes = System.Convert.ToInt32 (elements [0]);
			gp.bestTimes [i].Seconds = System.Convert.ToInt32 (elements [1]);
			gp.bestTimes [i].Milliseconds = System.Convert.ToInt32 (elements [2]);
		}
		return gp;
	}

	/// <summary>
	/// Takes the ads-removed flag; true when it changed, so that the record needs saving.
	/// </summary>
	public bool CheckIfAdsDisabled (bool value)
	{
		if (value == mAdsDisabled)
			return false;
		mAdsDisabled = value;
		Dirty = true;
		return true;
	}

	/// <summary>
	/// Whether car 5 has been bought.
	/// </summary>
	public bool CheckIfCarBought ()
	{
		return mCarBought;
	}

	public bool Dirty {
		get { return mDirty; }
		set { mDirty = value; }
	}
}
