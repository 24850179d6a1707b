/*
 * Runs the main menu. Start swaps the native banner for a standard top-left banner, and buttons
 * either start play or open store pages in the browser.
 */
using UnityEngine;

public class MainMenus : MonoBehaviour {
	
	// Use this for initialization
	void Start () {

		admob.Admob.Instance ().removeNativeBanner("defaultNativeBanner");
		admob.Admob.Instance ().showBannerRelative (admob.AdSize.Banner, admob.AdPosition.TOP_LEFT, 0, "defaultBanner");
	
	}
	// Update is called once per frame
	void Update () {
	
	}
	public void Play()
	{
		// Removes the banner shown in Start, then loads build scene 2 directly instead of going
		// through scene 0.
		admob.Admob.Instance ().removeBanner ("defaultBanner");
		Application.LoadLevel (2);
	}

	public void RateUs()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.drag.bike.city.racing.apps");
	}
	public void MoreGames()
	{
		Application.OpenURL("https://play.google.com/store/apps/developer?id=ExampleGameStudio&hl=en");
	}
	

}
