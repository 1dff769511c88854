/*
 * Recycles copies of prefab. Pull reuses the most recently pushed object, or instantiates one when
 * the stack is empty, and activates it. Push deactivates and stores it.
 */
using System.Collections.Generic;
using UnityEngine;

public class PoolManager : MonoBehaviour {

	public GameObject prefab;

	private Stack<GameObject> pool = new Stack<GameObject> ();

	public void Initialize (int count) {
		for (var i = 0; i < count; i++) {
			Push (Instantiate (prefab));
		}
	}

	public GameObject Pull () {
		var obj = pool.Count > 0 ? pool.Pop () : Instantiate (prefab);
		obj.SetActive (true);
		return obj;
	}

	public void Push (GameObject obj) {
		obj.SetActive (false);
		pool.Push (obj);
	}
}
