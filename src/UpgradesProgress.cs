using UnityEngine;


public class UpgradesProgress {
	public const string upgradesKey = "raceupgrades";
	private bool mDirty;

	/// <summary>
	/// Level 0 to 5, by car number 1 to 5 and upgrade type 1 to 4 (MenuUpgrades.Upgrade names them).
	/// Every level starts at 1, the first that has stats and the last that is free.
	/// </summary>
	public int[,] cars = new int[6, 5];

	public UpgradesProgress ()
	{
		for (int car = 0; car < cars.GetLength (0); car++)
			for (int upgrade = 0; upgrade < cars.GetLength (1); upgrade++)
				cars [car, upgrade] = 1;
	}

	public static UpgradesProgress LoadFromDisk ()
	{
		string serialized = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetString( upgradesKey, string.Empty );

		// A missing or blank record starts every level at 1.
		if( serialized == null || serialized.Trim().Length == 0 )
		{
			return new UpgradesProgress ();
		}
		return FromString( serialized );
	}

	public void SaveToDisk ()
	{
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetString( upgradesKey, ToString( ) );
		Dirty = false;
	}

	/// <summary>
	/// Upgrades:levels of car 1:levels of car 2 and so on, each car's levels joined by dots.
	/// </summary>
	public override string ToString ()
	{
		string res = "Upgrades";
		for (int car = 1; car < cars.GetLength (0); car++) {
			res += ":";
			for (int upgrade = 1; upgrade < cars.GetLength (1); upgrade++) {
				res += cars [car, upgrade];
				if (upgrade < cars.GetLength (1) - 1)
					res += ".";
			}
		}
		return res;
	}

	public static UpgradesProgress FromString (string s)
	{
		UpgradesProgress up = new UpgradesProgress ();

		string[] splits = s.Split (':');
		if (!splits [0].Equals ("Upgrades") || splits.Length != up.cars.GetLength (0)) {
			Debug.LogError ("Failed to parse upgrades from: " + s);
			return up;
		}

		for (int car = 1; car < splits.Length; car++) {
			string[] elements = splits [car].Split ('.');
			for (int upgrade = 1; upgrade < up.cars.GetLength (1); upgrade++)
				up.cars [car, upgrade] = System.Convert.ToInt32 (elements [upgrade - 1]);
		}
		return up;
	}

	public bool Dirty {
		get { return mDirty; }
		set { mDirty = value; }
	}
}
