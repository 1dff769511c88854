/*
 * After spinTime seconds, Spin passes one equally likely entry of rewards to
 * GameManager.EndSpinning. Repeated calls run as separate, overlapping coroutines.
 */
using System.Collections;
using UnityEngine;

public class Spinner : MonoBehaviour {

	public int[] rewards;
	public float spinTime = 2f;

	public static Spinner Instance;

	void Awake () {
		Instance = this;
	}

	public void Spin () {
		StartCoroutine (Spinning ());
	}

	IEnumerator Spinning () {
		yield return new WaitForSeconds (spinTime);
		GameManager.Instance.EndSpinning (rewards [Random.Range (0, rewards.Length)]);
	}
}
