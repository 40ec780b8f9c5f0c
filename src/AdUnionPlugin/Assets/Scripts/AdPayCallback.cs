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

	public void SetCallback(Action action) {
		this.callback = action;
	}
}
