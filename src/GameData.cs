/*
 * Process-wide cache of saved progress. Get reads spins (default 5), bitcoins and timeSpin from
 * PlayerPrefs once, and changes reach PlayerPrefs only through save.
 */
using UnityEngine;

public class GameData {

	public int spins;
	public int bitcoins;
	public int timeSpin;

	private static GameData data;

	public static GameData Get () {
		if (data == null) {
			data = new GameData ();
			data.spins = PlayerPrefs.GetInt ("spins", 5);
			data.bitcoins = PlayerPrefs.GetInt ("bitcoins", 0);
			data.timeSpin = PlayerPrefs.GetInt ("timeSpin", 0);
		}
		return data;
	}

	public void save () {
		PlayerPrefs.SetInt ("spins", spins);
		PlayerPrefs.SetInt ("bitcoins", bitcoins);
		PlayerPrefs.SetInt ("timeSpin", timeSpin);
	}
}
