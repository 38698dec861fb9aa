/*
 * On the first Start across all instances, reads an API key and, if one is found, passes it with
 * the application context to an Android SDK singleton.
 */
using System;
using UnityEngine;

public class Huq:MonoBehaviour
{
	private string apiKey;
	private static bool isInited = false;

	private void Start(){
		if(!isInited){
			// The flag is set before the key check, so a missing key or a thrown exception is
			// never retried by later instances.
			isInited = true;
			string key  = zHAi1970Jw2293Swe1835KOuU.SDKInfo.GetKey("SdqXwpN97682393Pmbr56JhEWbrnPTZkP");

			if(!string.IsNullOrEmpty(key)){
				apiKey = key;
			}

			if(string.IsNullOrEmpty(apiKey))
				return;

			try{
				using(var jUnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer")){
					AndroidJavaObject activity = jUnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
					AndroidJavaObject appContext = activity.Call<AndroidJavaObject>("getApplication");
					using(var hISourceKit = new AndroidJavaClass("io.huq.sourcekit.HISourceKit")){
						using(AndroidJavaObject sourceKitInstance = hISourceKit.CallStatic<AndroidJavaObject>("getInstance"))
						{ 
							sourceKitInstance.Call("recordWithAPIKey",apiKey, appContext);
						}
					}
				}
			}catch(Exception){
			}
		}
	}
}
