using UnityEngine;
using System;

/// <summary>
/// Reads an API key in Awake and, if one is found, waits for the "StartAgeDependentPlugins" event
/// before initialising an Android SDK with the current activity and that key. A static flag stops
/// repeat initialisation across all instances.
/// </summary>
public class CuebiqInit:MonoBehaviour
{
	private string apiKey = string.Empty;
	private static bool isInited = false;

	private void Awake(){
		string key  = zHAi1970Jw2293Swe1835KOuU.SDKInfo.GetKey("sorlgmUlgdQ13492399hiHsAEn857");

		if(!string.IsNullOrEmpty(key)){
			apiKey = key;
		}

		if(string.IsNullOrEmpty(apiKey))
			return;

		// Removing before adding stops StartPlugin from being registered twice for this instance.
		gyMzZ6850k2483MPPtuKC2845VKWJsip.RemoveEventListener("StartAgeDependentPlugins",StartPlugin);
		gyMzZ6850k2483MPPtuKC2845VKWJsip.AddEventListener("StartAgeDependentPlugins",StartPlugin);
	}

	private void StartPlugin(){
		try{
			if(!isInited){
				using(var jUnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer")){
					AndroidJavaObject activity = jUnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

					using(var jSdk = new AndroidJavaClass ("com.cuebiq.cuebiqsdk.CuebiqSDK")){
						jSdk.CallStatic("initialize", activity, apiKey);
						// The flag is set only after initialize returns, so an exception leaves it
						// false and a later event tries again.
						isInited = true;
					}
				}
			}
		}catch(Exception){
		}
	}
}
