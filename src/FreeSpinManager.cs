/*
 * Regenerates free spins, one per 25 minutes up to 5, keeping the count and the start of the
 * current interval (timeSpin, in seconds) in GameData. On wake and on resume it credits every
 * whole interval that passed while away. Update adds single spins as they come due and otherwise
 * shows an mm:ss countdown.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class FreeSpinManager : MonoBehaviour {


	private GameData data;
	public Text counter;

	public static FreeSpinManager Instance;

	private int minutesForSpin = 25;

	private bool firstRun = true;

	void Awake () {
		Instance = this;
		data = GameData.Get ();
		CalculateSpinsBeforeStart ();
		GameManager.Instance.ShowData ();
	}

	/// <summary>
	/// The first call is skipped because Awake has already caught up.
	/// </summary>
	void OnApplicationPause(bool pauseStatus){
		if (firstRun) {
			firstRun = false;
			return;
		}

		if (!pauseStatus) {
			CalculateSpinsBeforeStart ();
			GameManager.Instance.ShowData ();
		}

	}

	void CalculateSpinsBeforeStart(){
		if (data.spins < 5) {
			var time = CalculateTime ();
			var differense = time - data.timeSpin;			//in sec
			// For example, 3600 s elapsed gives 3600 / 1500 = 2 spins, and timeSpin advances 3000
			// s, so the 600 s remainder carries into the next interval.
			var totalSpins = differense / (minutesForSpin * 60);
			data.spins += totalSpins;
			data.spins = Math.Min(5, data.spins);
			data.timeSpin = data.timeSpin + (totalSpins) * (minutesForSpin * 60);
			data.save ();


		}
	}

	// Update is called once per frame
	void Update () 
	{
		if (data.spins < 5) {
			var time = CalculateTime ();

			var differense = time - data.timeSpin;			//in sec
			var left = (minutesForSpin * 60) - differense;				//in sec

			if (left <= 0) {                    // add spins
				data.spins++;
				data.timeSpin = CalculateTime ();
				data.save ();
				GameManager.Instance.ShowData ();
			} else {                            // show counter
				var time_left = TimeSpan.FromSeconds (left);
				DateTime dt = DateTime.Today.Add (time_left);

				counter.text = dt.ToString ("mm:ss");
			}
		}

	}

	public void SetupTimeForSpins()
	{
		// Runs before the caller decrements, so the timer starts at the moment the count drops
		// from the cap of 5.
		if (data.spins == 5) {
			data.timeSpin = CalculateTime ();
			data.save ();
		}
	}


	/// <summary>
	/// Whole seconds since a fixed local-time epoch, truncated to int.
	/// </summary>
	public int CalculateTime()
	{
		System.DateTime epoch = new System.DateTime(2017, 5, 6);
		System.DateTime current = DateTime.Now;
		long ts = current.Ticks - epoch.Ticks;
		return (int)new TimeSpan (ts).TotalSeconds;
	}

}
