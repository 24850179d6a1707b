/*
 * Menu that stores the chosen difficulty in three static flags, which Manager reads during the
 * race, and then loads that mode's scene. Start shows a banner ad and clears all three flags, so
 * each visit to the menu begins with no mode chosen. Manager's Start later removes this
 * "defaultBanner".
 */
using UnityEngine;
using UnityEngine.UI;

public class ModeSelection : MonoBehaviour {

    /// <summary>
    /// Each mode button sets exactly one of these flags to true. Back leaves them unchanged.
    /// </summary>
    public static bool begin;
    public static bool med;
    public static bool dif;
    // Use this for initialization
    void Start()
    {
        admob.Admob.Instance().showBannerRelative(admob.AdSize.MediumRectangle, admob.AdPosition.MIDDLE_LEFT, 0, "defaultBanner");
        begin = false;
        med = false;
        dif = false;
    }



    // Update is called once per frame
    void Update()
    {

    }
    public void Begginer()
    {
        admob.Admob.Instance().removeNativeBanner("defaultNativeBanner");
        begin = true;
        med = false;
        dif = false;
        Application.LoadLevel(4);
    }
    public void Medium()
    {
        admob.Admob.Instance().removeNativeBanner("defaultNativeBanner");
        begin = false;
        med = true;
        dif = false;
        Application.LoadLevel(5);

    }
    public void Difficult()
    {
        admob.Admob.Instance().removeNativeBanner("defaultNativeBanner");
        begin = false;
        med = false;
        dif = true;
        Application.LoadLevel(6);

    }

    public void Back()
    {
         admob.Admob.Instance().removeNativeBanner("defaultNativeBanner");
        Application.LoadLevel(1);

    }
}
