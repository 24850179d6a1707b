/*
 * Runs the race HUD and flow for the Player-tagged bike. It maps the ModeSelection flags onto the
 * nitro objects, records completed levels in PlayerPrefs, and shows one Unity Ads video after a
 * win, a loss or a pause. It also drives the gear-shift prompt. ShiftGear grades the speed at
 * which the player shifts as perfect, good or slow. Update then shows the matching label for three
 * seconds and sets the bike's top speed for each gear.
 */
using Assets.Scripts;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using RGSK;
namespace RGSK
{
    public class Manager : MonoBehaviour
    {
        public OpponentControl difficulty;
        public static bool gearup;
        /// <summary>
        /// The completion, fail and pause checks all share this flag. Once any of them shows an ad,
        /// none shows another until Resume clears it.
        /// </summary>
        public bool once;
        public static bool gearon;
        public bool perfect;
        public bool good;
        public bool slow;
		public bool gearshifted;
		public Statistics Rank;

		public GameObject Nos1;
        public GameObject Nos2;
        public GameObject PausePanel;
        public GameObject Nos;
        public GameObject ShiftgearText;
        public GameObject GoodShift;
		public GameObject PerfectShift;
		public GameObject SlowShift;

		public GameObject Controller;
		public GameObject finishline;
        public RaceUI rcm;
        /// <summary>
        /// Seconds left on the shift-rating label. It counts down from 3 only while a rating flag
        /// is set, and it uses scaled time, so it stops while Pause holds timeScale at 0.
        /// </summary>
        public float Timer;
		
		public GameObject Gearbtn;
        public bool onetime;
        public static bool pressed;
        void Start()
        {
            // Restores timeScale, because Pause sets it to 0 and Restart or Replay can reload the
            // scene without going through Resume.
            Time.timeScale = 1;
            pressed = false;
            admob.Admob.Instance().removeBanner("defaultBanner");
            PausePanel.SetActive(false);
            onetime = false;
            Gearbtn.SetActive(false);
            once = false;
            Nos1.SetActive(false);
            Nos2.SetActive(false);
            SlowShift.SetActive(false);
            PerfectShift.SetActive(false);
            GoodShift.SetActive(false);
            slow = false;
            perfect = false;
            good = false;
            Timer = 3;
			Controller = GameObject.FindGameObjectWithTag ("Player");
            ShiftgearText.SetActive(false);
            Nos.SetActive(false);
			finishline.SetActive (true);
			gearup = false;
		}

		public void Awake()
		{
			// Finding Controller here means it is set before Start runs. Update calls
			// GetComponent<Motorbike_Controller> on it every frame, so the Player-tagged object
			// must carry that component.
			Controller = GameObject.FindGameObjectWithTag ("Player");
		}
        void Update()
        {
            // After a ModeSelection button, only one flag is true. Medium shows one nitro object,
            // difficult shows both, and beginner or no choice shows neither.
            if (ModeSelection.med)
            {
                Nos1.SetActive(true);
                Nos2.SetActive(false);
            }
            else if (ModeSelection.dif)
            {
                Nos1.SetActive(true);
                Nos2.SetActive(true);
            }
            else
            {
                Nos1.SetActive(false);
                Nos2.SetActive(false);
            }
            // This runs every frame while reached stays true and writes the same key each time.
            // The key joins the scene with E, M or D for the mode; for example, scene2 on medium
            // stores Level02M = 1.
            if (Motorbike_Controller.reached)
            {
                if (Application.loadedLevelName == "scene1" && ModeSelection.begin)
                {
                    PlayerPrefs.SetInt("Level01E", 1);
                }
                if (Application.loadedLevelName == "scene2" && ModeSelection.begin)
                {
                    PlayerPrefs.SetInt("Level02E", 1);
                }
                if (Application.loadedLevelName == "scene1" && ModeSelection.med)
                {
                    PlayerPrefs.SetInt("Level01M", 1);
                }
                if (Application.loadedLevelName == "scene2" && ModeSelection.med)
                {
                    PlayerPrefs.SetInt("Level02M", 1);
                }
                if (Application.loadedLevelName == "scene1" && ModeSelection.dif)
                {
                    PlayerPrefs.SetInt("Level01D", 1);
                    Debug.Log("dif_1");
                }
                if (Application.loadedLevelName == "scene2" && ModeSelection.dif)
                {
                    PlayerPrefs.SetInt("Level02D", 1);
                    Debug.Log("dif_2");
                }
            }

			// If no ad is ready, once stays false and the check runs again next frame. The ad then
			// shows as soon as one becomes ready.
			if (RaceUI.completed && !once)
			{
				Debug.Log ("complete");
				if (Advertisement.IsReady ()) 
				{
					Advertisement.Show();
					once = true;
				}

			}
			if (RaceUI.fail && !once)
			{
				Debug.Log ("fail");
				if (Advertisement.IsReady ()) 
				{
					Advertisement.Show();
					once = true;
				}
			}
            // Each set flag subtracts deltaTime, so its label stays visible until three seconds of
            // race time have passed.
            if (perfect)
            {
                
                PerfectShift.SetActive(true);
                Timer -= Time.deltaTime;
            }
            if (slow)
            {
                
                SlowShift.SetActive(true);
                Timer -= Time.deltaTime; 
            }
            if (good)
            {
                
                GoodShift.SetActive(true);
                Timer -= Time.deltaTime;
            }
            if (Timer <= 0)
            {
               
                PerfectShift.SetActive(false);
                GoodShift.SetActive(false);
                SlowShift.SetActive(false);
                perfect = false;
                slow = false;
                good = false;
                Timer = 3;
            }
           
			// The shift prompt shows for speeds above 20 up to 40, from 60 to 85, and from 100 to
			// 135. Because of onetime, Nos is activated only on entering a band. Leaving every
			// band resets onetime, so entering a band again activates Nos again.
			if (Controller.GetComponent<Motorbike_Controller>().currentSpeed > 20f && Controller.GetComponent<Motorbike_Controller>().currentSpeed <= 40)
			{
				if (!onetime)
				{
					Nos.SetActive (true);
					onetime = true;
				}
				ShiftgearText.SetActive(true);
				
			}
			else if(Controller.GetComponent<Motorbike_Controller>().currentSpeed >= 60f && Controller.GetComponent<Motorbike_Controller>().currentSpeed <= 85 ||  Controller.GetComponent<Motorbike_Controller>().currentSpeed >= 100 && Controller.GetComponent<Motorbike_Controller>().currentSpeed <= 135)
			{
				if (!onetime)
				{
					Nos.SetActive (true);
					onetime = true;
				}
				ShiftgearText.SetActive(true);

			}
			else
			{
				Nos.SetActive(false);
				onetime = false;
				ShiftgearText.SetActive(false);
            
			}
         
			// Top speed is set only for gears 1 to 3. Gear 1 below 39 is capped at 35, gear 2 from
			// 43 allows 80, and gear 3 from 60 allows 130. Any other gear or speed leaves topSpeed
			// unchanged.
			if (Controller.GetComponent<Motorbike_Controller>().currentGear == 1)
			{
				if (Controller.GetComponent<Motorbike_Controller>().currentSpeed <= 39)
				{
					Controller.GetComponent<Motorbike_Controller>().topSpeed = 35f;
				}
			}
			else if (Controller.GetComponent<Motorbike_Controller>().currentGear == 2)
			{
				if (Controller.GetComponent<Motorbike_Controller>().currentSpeed >= 43)
				{
					Controller.GetComponent<Motorbike_Controller>().topSpeed = 80f;
				}
			}
			else if (Controller.GetComponent<Motorbike_Controller>().currentGear == 3)
			{
				if (Controller.GetComponent<Motorbike_Controller>().currentSpeed >= 60)
				{
					Controller.GetComponent<Motorbike_Controller>().topSpeed = 130f;
				}
			}
        }
        public void Next()
        {
            Application.LoadLevel(0);
           
        }
        public void Restart()
        {
            Application.LoadLevel(Application.loadedLevel);

        }
		public void MainMenu()
		{
			Loading.LeveltoLoad = 1;
			Application.LoadLevel (0);
		}
        /// <summary>
        /// Clearing once lets the next pause, win or fail show another ad.
        /// </summary>
        public void Resume()
        {
           
            PausePanel.SetActive(false);
            Time.timeScale = 1;
            once = false;
        }
        public void Replay()
        {
            Restart();
        }
        public void RateUs()
        {
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.drag.bike.city.racing.apps");
            
        }
        /// <summary>
        /// A timeScale of 0 also stops the shift-label timer in Update until Resume sets it back to
        /// 1.
        /// </summary>
        public void Pause()
        {
            PausePanel.SetActive(true);
            Time.timeScale = 0;
            if (!once)
            {
                if(Advertisement.IsReady ())
                {
                    Advertisement.Show ();
                    once = true;
                }
            }
		}
		#region shiftgear(manual)
		/// <summary>
		/// Grades the current speed against three sets of bands, then always raises currentGear by
		/// one. Where ranges overlap, a later block overrides an earlier one: at 37.5 the first
		/// block picks slow, and the second block then picks perfect, which stays. Outside every
		/// band, the earlier flags are left as they were.
		/// </summary>
		public void ShiftGear()
		{
			#region SigleGearUp

			// First set of bands: above 20 up to 25 is perfect, up to 30 is good, and up to 38 is
			// slow. Each lower bound is exclusive and each upper bound inclusive.
			if (Controller.GetComponent<Motorbike_Controller>().currentSpeed > 20f && Controller.GetComponent<Motorbike_Controller>().currentSpeed <= 25)
			{
				perfect = true;
				good = false;
				slow = false;
			}
			else if (Controller.GetComponent<Motorbike_Controller>().currentSpeed > 25f && Controller.GetComponent<Motorbike_Controller>().currentSpeed <=30 )
			{
				perfect = false;
				good = true;
				slow = false;
			}
			else if (Controller.GetComponent<Motorbike_Controller>().currentSpeed > 30f && Controller.GetComponent<Motorbike_Controller>().currentSpeed <=38)
			{
				perfect = false;
				good = false;
				slow = true;
			}

			if (Controller.GetComponent<Motorbike_Controller>().currentSpeed > 37f && Controller.GetComponent<Motorbike_Controller>().currentSpeed <= 45)
			{
				perfect = true;
				good = false;
				slow = false;
			}
			else if (Controller.GetComponent<Motorbike_Controller>().currentSpeed > 45f && Controller.GetComponent<Motorbike_Controller>().currentSpeed <=60 )
			{
				perfect = false;
				good = true;
				slow = false;
			}
			else if (Controller.GetComponent<Motorbike_Controller>().currentSpeed > 60f && Controller.GetComponent<Motorbike_Controller>().currentSpeed <=85)
			{
				perfect = false;
				good = false;
				slow = true;
			}

			if (Controller.GetComponent<Motorbike_Controller>().currentSpeed > 100f && Controller.GetComponent<Motorbike_Controller>().currentSpeed <= 110)
			{
				perfect = true;
				good = false;
				slow = false;
			}
			else if (Controller.GetComponent<Motorbike_Controller>().currentSpeed > 110f && Controller.GetComponent<Motorbike_Controller>().currentSpeed <=120 )
			{
				perfect = false;
				good = true;
				slow = false;
			}
			else if (Controller.GetComponent<Motorbike_Controller>().currentSpeed > 120f && Controller.GetComponent<Motorbike_Controller>().currentSpeed <= 135)
			{
				perfect = false;
				good = false;
				slow = true;
		}
			// The gear rises even when no band matched, for example at a speed of 15.
			Controller.GetComponent<Motorbike_Controller>().currentGear = Controller.GetComponent<Motorbike_Controller>().currentGear + 1;
            Gearbtn.SetActive(false);
			#endregion
		}
        #endregion

        public void MoreGames()
		{
			Application.OpenURL("https://play.google.com/store/apps/developer?id=ExampleStudio&hl=en");
		}
		public void Gearincrease()
		{
			ShiftGear();
		}
    }
}
