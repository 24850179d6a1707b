/*
 * Runs a level-selection screen keyed on the "M" PlayerPrefs flags. Start shows a medium-rectangle
 * banner, and Update sets each of two GameObjects inactive when its flag equals 1. Button handlers
 * store an index in Loading.LeveltoLoad before loading build scene 0.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelSelectionM : MonoBehaviour {

	public GameObject Level02L;
	public GameObject Level03L;

	void Start () {
		admob.Admob.Instance ().showBannerRelative (admob.AdSize.MediumRectangle, admob.AdPosition.MIDDLE_LEFT, 0, "defaultBanner");
	
	}
	
	// Update is called once per frame
	void Update () {
		if(PlayerPrefs.GetInt("Level01M")==1)
		{
			Level02L.SetActive(false);
		}
		else
		{
			Level02L.SetActive(true);
		}
		if(PlayerPrefs.GetInt("Level02M")==1)
		{
			Level03L.SetActive(false);
		}
		else
		{
			Level03L.SetActive(true);
		}
	}
	public void Level1()
	{
		admob.Admob.Instance ().removeNativeBanner ("defaultNativeBanner");
		// Level buttons store 7, 8 and 9; Back stores 1. Every path loads scene 0 rather than the
		// target directly.
		Loading.LeveltoLoad = 7;
		Application.LoadLevel (0);
	}
	public void Level2()
	{
		admob.Admob.Instance ().removeNativeBanner ("defaultNativeBanner");
		Loading.LeveltoLoad = 8;
		Application.LoadLevel (0);
	}
	public void Level3()
	{
		admob.Admob.Instance ().removeNativeBanner ("defaultNativeBanner");
		Loading.LeveltoLoad = 9;
		Application.LoadLevel (0);
	}
	public void Back()
	{
		admob.Admob.Instance ().removeNativeBanner ("defaultNativeBanner");
		Loading.LeveltoLoad = 1;
		Application.LoadLevel (0);
	}
}
