/*
 * Holds a player's coin counts and saves them as one string in ObscuredPrefs under a fixed key.
 * LoadFromDisk reads that string and passes it to FromString, or returns zeroed counts when
 * nothing is stored; SaveToDisk writes the ToString output and clears Dirty.
 */
using UnityEngine;


public class CoinsProgress {
	public const string coinsKey = "racetimeschanges";
	private bool mDirty;
	public int MoneyEarned, MoneyBought, MoneySpent, Money;

	public CoinsProgress ()
	{
		MoneyEarned = 0;
		MoneyBought = 0;
		MoneySpent = 0;
		Money = 0;
	}
	
	public static CoinsProgress LoadFromDisk ()
	{		
		string serialized = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetString( coinsKey, string.Empty );
		
		if( serialized == null || serialized.Trim().Length == 0 )
		{
			return new CoinsProgress ();
		}
		return FromString( serialized );
	}
	
	public void SaveToDisk ()
	{
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetString( coinsKey, ToString( ) );
		Dirty = false;
	}
	
	public override string ToString ()		
	{
		string res = "TimeDifferences";
		res += ":";
		res += MoneyBought;
		res += ".";
		res += MoneyEarned;
		res += ".";
		res += MoneySpent;
		res += ".";
		res += Money;
		return res;
	}
	
	public static CoinsProgress FromString (string s)	
	{
		CoinsProgress td = new CoinsProgress ();
		
		string[] splits = s.Split (':');
		// A wrong prefix logs an error and yields all-zero counts.
		if (!splits [0].Equals ("TimeDifferences")) {
			Debug.LogError ("Failed to parse time differences from: " + s);
			return td;
		}
		
		string[] elements = new string[4];
		// Each colon-separated segment overwrites the fields, so the last one wins.
		for (int i = 1; i < splits.Length; i++) {
			elements = splits [i].Split ('.');
			td.MoneyBought = System.Convert.ToInt32 (elements [0]);
			td.MoneyEarned = System.Convert.ToInt32 (elements [1]);
			td.MoneySpent = System.Convert.ToInt32 (elements [2]);
			td.Money = System.Convert.ToInt32 (elements [3]);
		}
		
		// Any count not a multiple of 100 discards all four, e.g. Money 250 returns zeroed counts.
		if( td.Money%100 == 0 && td.MoneyEarned%100==0 && td.MoneySpent%100==0 && td.MoneyBought%100==0)
			return td;
		else
			return new CoinsProgress();
	}

	public bool Dirty {
		get { return mDirty; }
		set { mDirty = value; }
	}
}
