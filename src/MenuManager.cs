/*
 * Keeps the main menu hidden behind a loading screen until the ads loader reports back, then swaps
 * the two and unsubscribes.
 */
using UnityEngine;

public class MenuManager : MonoBehaviour {

	public GameObject mainMenu;
	public GameObject loadingMenu;

	// Use this for initialization
	void Start () {
		this.mainMenu.SetActive(false);
		this.loadingMenu.SetActive(true);
		AdsLoader.AddOnLoadListener(this.AdsLoaded);
		// The flag shows one "death" ad and is deleted, so the ad runs only on this start.
		if(PlayerPrefs.HasKey("ADSonStart")){
			AdsManager.Instance.Show("death");
			PlayerPrefs.DeleteKey("ADSonStart");
		}
	}

	void AdsLoaded(bool success){
		this.mainMenu.SetActive(true);
		this.loadingMenu.SetActive(false);
		AdsLoader.RemoveOnLoadListener(this.AdsLoaded);
	}

	public void LoadLevel(string levelName){
		UnityEngine.SceneManagement.SceneManager.LoadScene(levelName);
	}

	public void OpenGameURL(string sURL)
	{
		Application.OpenURL(sURL);
	}
}
