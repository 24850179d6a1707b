/*
 * Runs a timed loading screen: it unpauses audio and time, grows a fill image each frame, then
 * after five seconds removes the banner and loads the scene in LeveltoLoad.
 */
using UnityEngine;
using UnityEngine.UI;

public class Loading : MonoBehaviour
{
    public Image Loadingimg;
    public bool once;
    public float timer = 5f;
    void Start()
    {
       
       
       
        once = false;
        AudioListener.pause = false;
        Loadingimg.fillAmount = 0;
        // Time.deltaTime is zero at timeScale 0, so without this the timer would never run down.
        Time.timeScale = 1;
        timer = 5f;
    }

    // Update is called once per frame
    void Update()
    {
        // This step is per frame, not per second, so the bar fills after about 286 frames,
        // whatever the timer says.
        Loadingimg.fillAmount += 0.0035f;
        timer -= Time.deltaTime;
        if (timer < 3f && !once)
        {
            once = true;
           
        }
        if (timer <= 0)
        {
            Debug.Log("dfhgah");
            admob.Admob.Instance().removeBanner("defaultBanner");
            Application.LoadLevel(LeveltoLoad);
        }
    }
        /// <summary>
        /// Static, so other scripts can choose the next scene before this one starts.
        /// </summary>
        public static int LeveltoLoad = 1;
}
