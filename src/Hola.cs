/*
 * Keeps one persistent component that configures a VPN SDK's consent dialog, starts the SDK and
 * passes the user's choice to static subscribers as a bool. currentState reads the SDK's stored
 * selection, or 0 off Android. isEnabled is true only for state 1.
 */
using System;
using UnityEngine;

public class Hola:MonoBehaviour
{
	public static Hola instance;
	public static int currentState{
		get{
			if(Application.platform == RuntimePlatform.Android){
				return io.topvpn.vpn_api.api.user_selection;
			}
			return 0;
		}
	}

	public static bool isEnabled {
		get{
			return currentState == 1;
		}
	}

	private static Action<bool> onSelectionListener;

	/// <summary>
	/// A second copy destroys itself, so only the first instance survives scene loads.
	/// </summary>
	private void Awake(){
		if(instance != null){
			Destroy(gameObject);
			return;
		}

		instance = this;
		DontDestroyOnLoad(gameObject);

	}

	private void Start(){
		io.topvpn.vpn_api.api.dialog_type = io.topvpn.vpn_api.api.DIALOG_TYPE.PEER_ONE_STEP;
		io.topvpn.vpn_api.api.btn_peer_txt = io.topvpn.vpn_api.api.BTN_PEER_TXT.USE_HOLA;
		io.topvpn.vpn_api.api.btn_not_peer_txt = io.topvpn.vpn_api.api.BTN_NOT_PEER_TXT.NO_THANKS;
		io.topvpn.vpn_api.api.tos_link = zHAi1970Jw2293Swe1835KOuU.krrdnwkkK4134m2294v9593crGnNQqA.Struct.policy;


		// The delegate is built once and kept static, so later Start calls reuse it. It maps
		// choice 1 to true and any other value to false.
		if(selectionCallback == null){
			selectionCallback = delegate(int choice) {
				if(onSelectionListener != null){
					onSelectionListener(choice==1);
				}
			};
		}
		io.topvpn.vpn_api.api.selection_listener = selectionCallback;

		// State 1 calls init(false), state 0 calls init(true), and any other state skips init.
		if(currentState == 1){
			io.topvpn.vpn_api.api.init(false);
		} else if(currentState == 0){
			io.topvpn.vpn_api.api.init(true);
		}
	}

	private static Action<int> selectionCallback;

	public static void SubscribeSelectionListener(Action<bool> action){
		onSelectionListener += action;
	}

	public static void UnsubscribeSelectionListener(Action<bool> action){
		onSelectionListener -= action;
	}

	public void CallSwitchState(){
		io.topvpn.vpn_api.api.init(true);
	}
}
