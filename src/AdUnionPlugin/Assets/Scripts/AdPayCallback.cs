/*
 * Receives string results sent by name to a persistent Unity object. When a result parses to 1, it
 * runs the pending action once and clears it. SetCallback replaces any pending action.
 */
using UnityEngine;
using System;

public class AdPayCallback : MonoBehaviour {

	private Action callback;

	private static AdPayCallback mInstance;

	public static AdPayCallback Instance {
		get{
			return mInstance;
		}
	}

	void Awake(){
		Debug.Log ("+++AdPayCallback Awake: ");
		//init instance
		mInstance = this;
		GameObject.DontDestroyOnLoad (gameObject);
	}

	public void handleResult(string result) {
		Debug.Log ("+++AdPayCallback handleResult: " + result);
		if (!string.IsNullOrEmpty (result) && int.Parse (result) == 1) {
			if (callback != null) {
				callback ();
				callback = null;
			}
		}
	}

	public void SetCallback(Action action) {
		this.callback = action;
	}
}
