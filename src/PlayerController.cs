/*
 * Tracks player-side game state: it loads money from PlayerPrefs and routes hits and jumps to
 * playerData health and energy. It ends a round by showing the win or lose screen and freezing
 * time. Crafting objects the player stands in are tracked through trigger enter and exit, so
 * GetCraftingObject can find one by type.
 */
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;
using System.Collections.Generic;

[RequireComponent(typeof(FirstPersonController))]
public class PlayerController : MonoBehaviour {
	public AudioSource getHitSound;
	public bool isActive;
	public int money = 0;
	public UnityEngine.UI.Text[] wtxt;

	private WeaponController wc;
	public PlayerData playerData;
	public float weight;
	public FirstPersonController fps;
	public bool inboat;

	public List<CraftingObject> craftingObjects;

	void Awake(){
		isActive = true;
		wc = GetComponent<WeaponController>();
		// Defaults to 300 when no saved value exists.
		money = PlayerPrefs.HasKey("money") ? PlayerPrefs.GetInt("money") : 300;
		fps = GetComponent<FirstPersonController>();
		craftingObjects = new List<CraftingObject>();
		this.UpdateScore();
	}

	public void GetHit(float damage){
		getHitSound.Play();
		this.playerData.ChangeHealth(-damage, true, true, "unknown");
	}

	public void OnJump(){
		this.playerData.ChangeEnergy(-6);
	}

	public void UpdMissionGUI() {
	}

	public void UpdateScore(){
	}
	// Update is called once per frame
	void Update () {
		// Runs the periodic checks only on every 20th frame.
		if(Time.frameCount % 20 != 0) return;
		
		UpdateMissionGUI();
		WaterSlowUpd();
	}

	public void UpdateMissionGUI(){
	}

	/// <summary>
	/// Death always ends in Lose, after playing the sound and sending the reason to the tracker.
	/// </summary>
	public void Death(string reason){
		this.isActive = false;
		Debug.LogWarning("YOU DIE!");
		GameObject.Find("sndDie").GetComponent<AudioSource>().Play();
		FlurryTracker.Instance.pSetEventKeyVal("Death", reason);
		this.Lose();
	}

	public void HideGameGUI(){
		GameObject.Find("Game").SetActive(false);
	}

	public void Win(){
		this.isActive = false;
		Debug.LogWarning("YOU WIN!");
		GameController.Instance.ScreenWin.SetActive(true);
		GameController.Instance.HideJOY();
		// A timeScale of 0 freezes time-scaled movement and physics until something restores it.
		Time.timeScale = 0;
	}

	public void Lose(){
		this.isActive = false;
		Debug.LogWarning("YOU LOSE!");
		GameController.Instance.ScreenLose.SetActive(true);
		GameController.Instance.HideJOY();
		Time.timeScale = 0;
	}

	public void StopAll(){
		
	}

	public void StartAll(){
		
	}

	public void WaterSlowUpd(){
	
	}

	/// <summary>
	/// Returns the index of the first tracked crafting object of this type, or -1 when none is in
	/// range.
	/// </summary>
	public int GetCraftingObject(string type){
		for(int i = 0; i < this.craftingObjects.Count; i++){
			if(this.craftingObjects[i].currentType == type){
				return i;
			}
		}
		return -1;
	}

	/// <summary>
	/// Each enter adds one list entry, so the same object can appear twice if it enters twice; each
	/// exit removes one entry.
	/// </summary>
	public void OnTriggerEnter(Collider other){
		if(other.gameObject.GetComponent<CraftingObject>()){
			this.craftingObjects.Add(other.GetComponent<CraftingObject>());
		}
	}

	public void OnTriggerExit(Collider other){
		if(other.gameObject.GetComponent<CraftingObject>()){
			this.craftingObjects.Remove(other.GetComponent<CraftingObject>());
		}
	}
}
