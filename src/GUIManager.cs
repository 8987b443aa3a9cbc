/*
 * Runs the menu screens: it switches the main menu, options menu, in-game GUI and prompt panels on
 * and off, and acts on the button names that InputManager passes to ButtonPressed when a tagged
 * button is released. Screen changes are requested by setting static flags from ButtonPressed or
 * the Escape key. Update carries out each request by sliding both menus vertically a step per
 * frame, keeping disableTouch true so that InputManager ignores presses in the meantime. Settings
 * live in SaveManager's static fields and are saved after most changes, and ToggleRefresh and
 * AdsLocationRefresh set the button sprites from them.
 */
using UnityEngine;

public class GUIManager : MonoBehaviour {
	
	public GameObject mainMenu;
	public GameObject optionsMenu;
	public GameObject gameGUI;
	public GameObject otherLORSADEX;
	public GameObject scoreVisible;
	/// <summary>
	/// Read and cleared by Update; when true, the next frame goes straight to the main menu with no
	/// slide.
	/// </summary>
	public static bool backFromTheGame;
	public GameObject googlePlus;
	public GameObject rateThisApp;
	/// <summary>
	/// True while LeaderBoards or Achievements shows the sign-in prompt; buttons guarded by it do
	/// nothing until QuestionsOFF clears it.
	/// </summary>
	public static bool questionOpen;
	/// <summary>
	/// True while a menu slide runs, so InputManager skips new presses and the Escape checks in
	/// Update do nothing; each slide clears it when its menus snap into place.
	/// </summary>
	public static bool disableTouch;
	public static bool ableToMove = true;
	
	/// <summary>
	/// Filled by the share cases in ButtonPressed just before shareText reads them.
	/// </summary>
	private string subject = string.Empty;
	private string body = string.Empty;
	public SpriteRenderer GPlusToggleButton;
	/// <summary>
	/// In each sprite array, index 0 is the enabled look and index 1 the other, so each array needs
	/// at least two entries.
	/// </summary>
	public Sprite[] GPlusToggleButtonTextures;
	public SpriteRenderer audioButton;
	public Sprite[] audioButtonTextures;
	public SpriteRenderer musicButton;
	public Sprite[] musicButtonTextures;
	public Transform noAds;
	public Transform noAdsThanks;
	public TextMesh playerBestScoreText;
	public SpriteRenderer adsLocationButton;
	public Sprite[] adsLocationButtonTextures;
	
	/// <summary>
	/// Slide requests that Update reads every frame; each one clears itself when its menus reach
	/// their end positions.
	/// </summary>
	public static bool optionsToMain;
	public static bool mainToOptions;
	public static bool mainToGameplay;
	public static bool gameplayToMain;
	/// <summary>
	/// Start places each of these 0.46 world units right of the screen's left edge.
	/// </summary>
	public Transform[] toLeft;
	/// <summary>
	/// Scratch transform: Start moves it to viewport corners only to read back world coordinates.
	/// </summary>
	public Transform temp;
	public GameObject wallsStationary;
	public GameObject leftWall;
	public GameObject rightWall;
	
	public GameObject GameMusicPlayer2;
	/// <summary>
	/// While set, Update lowers GameMusicPlayer2's pitch until the track stops, then clears it.
	/// </summary>
	public static bool slowMusic2;
	
	// Use this for initialization
	void Start () {
		
		Application.targetFrameRate = 60;
		// Data is loaded before anything reads SaveManager. On a first run LoadData only writes
		// defaults, so timesOpened goes from 0 to 1 here and the main-menu branch below is taken.
		SaveManager.LoadData();
		QuestionsOFF();
		questionOpen = false;
		SaveManager.timesOpened++;
		SaveManager.SaveData();
		
		// Music starts only when the saved setting is exactly 1.
		if (SaveManager.musicEnabled == 1)
        	GameMusicPlayer2.gameObject.GetComponent<AudioSource>().Play();
		
		//Enable Main Menu if first time
		if (SaveManager.timesOpened == 1)
		{
			mainmenuON();
			gameGUIOFF();
			otherLORSADEX.gameObject.SetActive(false);
		}
		else
		{
			// On later launches the otherLORSADEX panel shows first and the main menu stays hidden
			// until HideOtherLORSADEX runs.
			otherLORSADEX.gameObject.SetActive(true);
			mainmenuOFF();
			gameGUIOFF();
		}
		AdsLocationRefresh();
		
		// Viewport (0,0) is the bottom-left corner and (1,0) the bottom-right, so these transforms
		// and the two walls follow the visible edges on any screen width; y is kept and toLeft's z
		// is forced to 1.
		foreach (Transform t in toLeft)
		{
			temp.position = Camera.main.ViewportToWorldPoint(new Vector3(0, 0, 0));	
			t.position = new Vector3(temp.transform.position.x + .46f, t.position.y, 1);
		}
		temp.position = Camera.main.ViewportToWorldPoint(new Vector3(0, 0, 0));	
		leftWall.transform.position = new Vector3(temp.transform.position.x, leftWall.transform.position.y, leftWall.transform.position.z);
		temp.position = Camera.main.ViewportToWorldPoint(new Vector3(1, 0, 0));	
		rightWall.transform.position = new Vector3(temp.transform.position.x, rightWall.transform.position.y, rightWall.transform.position.z);
		
	}
	
	/// <summary>
	/// Dispatches on the released button's GameObject name; a name with no case does nothing. Cases
	/// that test questionOpen are ignored while a prompt is open, while the others always run.
	/// </summary>
	public void ButtonPressed(string name)
	{
		switch (name)
		{
			case "GoButton":
				if (!questionOpen)
				{
					Gameplay.goButtonActivated = true;
					// WallsRefresh shows the walls only if the game GUI is already active.
					WallsRefresh();
				}
				break;
			
			case "Options":
				if (!questionOpen)
				{
					ToggleRefresh();
					// Clearing the opposite flag keeps Update from running both slides at once.
					optionsToMain = false;
					mainToOptions = true;
					AudioManager.Instance.PlayMenuClick();
				}
				break;
			
			case "RestorePurchase":
				AudioManager.Instance.PlayMenuClick();
				ToggleRefresh();
			break;
			
			case "Back":
				AudioManager.Instance.PlayMenuClick();
				QuestionsOFF();
			break;
			
			case "BackRate":
				AudioManager.Instance.PlayMenuClick();
				// This is set only in memory and reaches PlayerPrefs with the next SaveData call.
				SaveManager.ratedAlready = 1;
				QuestionsOFF();
			break;
			
			case "BackOptions":
				AudioManager.Instance.PlayMenuClick();
				ToggleRefresh();
				QuestionsOFF();
				optionsToMain = true;
				mainToOptions = false;
			break;
			
			case "BackFromGame":
				// Ignored while Gameplay.slowMusic is set; gameplayToMain makes Update slide the
				// menus back down.
				if (!questionOpen && !Gameplay.slowMusic)
				{
					Gameplay.backToMainCheck = true;
					BackFromGame();
					gameplayToMain = true;
					// WallsRefresh reads the game GUI's state, which this case leaves unchanged.
					WallsRefresh();
					AudioManager.Instance.PlayMenuClick();
				}
			break;
			
			case "PlayNow":
				if (!questionOpen)
				{
					AudioManager.Instance.PlayMenuClick();
					// StartGame must come before WallsRefresh, because it activates the game GUI,
					// and that is what makes WallsRefresh show the walls.
					StartGame();
					mainToGameplay = true;
					WallsRefresh();
					Gameplay.goButtonActivated = true;
				}
			break;
			
			case "AudioEnabler":
				AudioManager.Instance.ChangeAudioState();
				AudioManager.Instance.PlayMenuClick();
				// AudioToggle flips the sprite between its two textures instead of reading the
				// saved setting, so the sprite tracks the setting only if it matched before the
				// press.
				AudioToggle();
			break;
			
			case "MusicEnabler":
				AudioManager.Instance.ChangeMusicState();
				AudioManager.Instance.PlayMenuClick();
				MusicToggle();
			break;
			
			case "LeaderBoards":
				if (!questionOpen)
				{
					LeaderBoards();
				}
			break;
			
			case "Achievements":
				if (!questionOpen)
				{
					Achievements();
				}
			break;
			
			case "RateThisApp":
				if (!questionOpen)
				{
					RateThisApp();
					QuestionsOFF();
				}
			break;
			
			case "RateThisApp2":
				RateThisApp2();
				QuestionsOFF();
			break;
			
			case "NoAds":
				if (!questionOpen)
				{
					ToggleRefresh();
					QuestionsOFF();
				}
			break;
			
			case "GPlusToggle":
				ToggleRefresh();
				GPlusToggle();
				QuestionsOFF();
				AudioManager.Instance.PlayMenuClick();
			break;	
			
			case "Twitter":
				Application.OpenURL("http://twitter.com/cysanex");
			break;
			
			case "TweetScore":
				// The body is built from the current best score, and shareText receives it through
				// the subject and body fields.
				var bestScore = SaveManager.bestScore.ToString();

				subject = "Ding Dong on Android";
				body = "I scored " + bestScore + " in Ding Dong (ALT) by @cysanex #android https://play.google.com/store/apps/details?id=com.LORSADEX.dingdong";
				shareText();	
			break;
			
			case "TweetScore2":
				subject = "Ding Dong on Android";
				body = "Check out the addictive game Ding Dong (ALT) by @cysanex on #android https://play.google.com/store/apps/details?id=com.LORSADEX.dingdong";
				shareText();	
			break;
			
			case "Website":
				Application.OpenURL("http://play.google.com/store/apps/dev?id=YOUR_DEVELOPER_ID");
			break;
			
			case "closeOtherLORSADEX":
				AudioManager.Instance.PlayMenuClick();
				HideOtherLORSADEX();
			break;
			
			case "AdsLocation":
				AdsLocation();
			break;
		}
	}
	
	void AdsLocationRefresh()
	{
		// A value of 1 shows texture 0; any other value shows texture 1.
		if (SaveManager.adsLocation == 1)
			adsLocationButton.sprite = adsLocationButtonTextures[0];
		else
			adsLocationButton.sprite = adsLocationButtonTextures[1];
	}
	
	void AdsLocation()
	{
		AudioManager.Instance.PlayMenuClick();
		// Flips between 1 and 0, and any other stored value becomes 1; the result is saved at once
		// and the sprite is then refreshed.
		if (SaveManager.adsLocation == 1)
			SaveManager.adsLocation = 0;
		else
			SaveManager.adsLocation = 1;
		SaveManager.SaveData();
		AdsLocationRefresh();
	}
	
	void HideOtherLORSADEX()
	{
		// Closes the otherLORSADEX panel and leaves only the main menu showing.
		otherLORSADEX.gameObject.SetActive(false);
		mainmenuON();
		optionsOFF();
		gameGUIOFF();
	}
	
	void StartGame()
	{
		gameGUION();
	}
	
	void ToggleRefresh()
	{
		// Each setting equal to 1 shows sprite 0, and any other value shows sprite 1.
		if (SaveManager.gPlusEnabled == 1)
			GPlusToggleButton.sprite = GPlusToggleButtonTextures[0];
		else
			GPlusToggleButton.sprite = GPlusToggleButtonTextures[1];
			
		if (SaveManager.audioEnabled == 1)
			audioButton.sprite = audioButtonTextures[0];
		else
			audioButton.sprite = audioButtonTextures[1];
			
		if (SaveManager.musicEnabled == 1)
			musicButton.sprite = musicButtonTextures[0];
		else
			musicButton.sprite = musicButtonTextures[1];

	}
	
	public void GPlusToggle()
	{
		// Turning this off takes effect at once. Turning it on waits for the Authenticate
		// callback, which may run later, and sets 1 only on success; a failed sign-in still saves
		// and refreshes with the value left at 0.
		if (SaveManager.gPlusEnabled == 1)
		{
			SaveManager.gPlusEnabled = 0;
			SaveManager.SaveData();
			ToggleRefresh();
		}
		else
		{
			Social.localUser.Authenticate((bool success) => {
				if (success)
					SaveManager.gPlusEnabled = 1;
				SaveManager.SaveData();
				ToggleRefresh();
			});
		}
	}
	
	public void RateThisApp()
	{
		
		// The app is marked as rated and saved right after the market link is opened.
		Application.OpenURL("market://details?id=com.LORSADEX.dingdongALT");
		SaveManager.ratedAlready = 1;
		SaveManager.SaveData();
	}
	public void RateThisApp2()
	{
		
		Application.OpenURL("market://details?id=com.LORSADEX.dingdongALT");
		SaveManager.ratedAlready = 1;
		SaveManager.SaveData();
	}
	
	public void AudioToggle()
	{
			// Any sprite other than texture 1 becomes texture 1.
			if (audioButton.sprite == audioButtonTextures[1])
				audioButton.sprite = audioButtonTextures[0];
			else
				audioButton.sprite = audioButtonTextures[1];
	}
	
	public void MusicToggle()
	{
			if (musicButton.sprite == musicButtonTextures[1])
				musicButton.sprite = musicButtonTextures[0];
			else
				musicButton.sprite = musicButtonTextures[1];
	}
	
	public void LeaderBoards()
	{
		// Without the saved sign-in setting, the sign-in prompt shows instead and questionOpen
		// blocks guarded buttons until QuestionsOFF runs.
		if (SaveManager.gPlusEnabled == 1)
			Social.ShowLeaderboardUI();
		else
		{
			googlePlus.gameObject.SetActive(true);
			questionOpen = true;
		}
	}
	
	public void Achievements()
	{
		if (SaveManager.gPlusEnabled == 1)
			Social.ShowAchievementsUI();
		else
		{
			googlePlus.gameObject.SetActive(true);
			questionOpen = true;
		}
	}
	
	public void mainmenuON()
	{
		mainMenu.gameObject.SetActive(true);
		// The toggle sprites are refreshed each time the main menu shows, so they reflect settings
		// changed while it was hidden.
		ToggleRefresh();
	}
	public void mainmenuOFF()
	{
		mainMenu.gameObject.SetActive(false);
	}
	public void optionsON()
	{
		optionsMenu.gameObject.SetActive(true);
	}	
	public void optionsOFF()
	{
		optionsMenu.gameObject.SetActive(false);
	}
	
	public void gameGUION()
	{
		gameGUI.gameObject.SetActive(true);
	}	
	
	public void gameGUIOFF()
	{
		gameGUI.gameObject.SetActive(false);
	}
	
	public void WallsRefresh()
	{
		// Follows the game GUI's own active flag, not whether its parents are active.
		if (gameGUI.gameObject.activeSelf)
		{
			wallsStationary.gameObject.SetActive(true);
		}
		else
		{
			wallsStationary.gameObject.SetActive(false);
		}
	}
	
	public static void BackFromGame()
	{
	}
	
	public void QuestionsOFF()
	{
		// Hides both prompt panels and unblocks the guarded buttons.
		googlePlus.gameObject.SetActive(false);
		rateThisApp.gameObject.SetActive(false);
		questionOpen = false;
	}
	
	void Update()
	{
		// Each screen is checked separately, so if several are active, several branches fire in
		// the same frame. From the game GUI it returns only when Gameplay.gameOn and
		// Gameplay.slowMusic are both false.
		if (Input.GetKeyDown (KeyCode.Escape))
		{
			if (mainMenu.gameObject.activeSelf && !disableTouch)
			{
				Application.Quit();
			}
			
			if (optionsMenu.gameObject.activeSelf && !disableTouch)
			{
				optionsToMain = true;
			}
			
			if (gameGUI.gameObject.activeSelf && !disableTouch && !Gameplay.gameOn && !Gameplay.slowMusic)
			{
				Gameplay.backToMainCheck = true;
				gameplayToMain = true;
			}
		}

		if (backFromTheGame)
		{
			wallsStationary.gameObject.SetActive(false);
			mainmenuON();
			optionsOFF();
			gameGUIOFF();
			backFromTheGame = false;
		}
		
		// Both menus move down 0.4 per frame. From main at 0 and options at 10, options reaches
		// about 0 after 25 frames, which is under 0.06, so options snaps to 0 and main to -10.
		if (mainToOptions) 
		{
			optionsON();
			playerBestScoreText.text = SaveManager.bestScore.ToString();
			disableTouch = true;
			mainMenu.transform.localPosition = new Vector3(0f, mainMenu.transform.localPosition.y - .4f, 0f);
			optionsMenu.transform.localPosition = new Vector3(0f, optionsMenu.transform.localPosition.y - .4f, 0f);
			
			if (optionsMenu.transform.localPosition.y < 0 + .06f)
			{
				mainmenuOFF();
				mainMenu.transform.localPosition = new Vector3(0f, -10f, 0f);
				optionsMenu.transform.localPosition = new Vector3(0f, 0f, 0f);
				disableTouch = false;
				mainToOptions = false;
			}
		}
		
		// Moves up 0.4 per frame from options at 0 until options passes 9.94, about 25 frames,
		// then snaps main to 0 and options to 10.
		if (optionsToMain) 
		{
			mainmenuON();
			disableTouch = true;
			
			mainMenu.transform.localPosition = new Vector3(0f, mainMenu.transform.localPosition.y + .4f, 0f);
			optionsMenu.transform.localPosition = new Vector3(0f, optionsMenu.transform.localPosition.y + .4f, 0f);
			
			if (optionsMenu.transform.localPosition.y > 10 - .06f)
			{
				optionsOFF();
				mainMenu.transform.localPosition = new Vector3(0f, 0f, 0f);
				optionsMenu.transform.localPosition = new Vector3(0f, 10f, 0f);
				disableTouch = false;
				optionsToMain = false;
			}
		}
		
		// Slides both menus up off screen; the end test uses the main menu's y, and at the end
		// they snap to 10 and 20.
		if (mainToGameplay) 
		{
			disableTouch = true;
			mainMenu.transform.localPosition = new Vector3(0f, mainMenu.transform.localPosition.y + .4f, 0f);
			optionsMenu.transform.localPosition = new Vector3(0f, optionsMenu.transform.localPosition.y + .4f, 0f);
			
			if (mainMenu.transform.localPosition.y > 10 - .06f)
			{
				mainmenuOFF();
				mainMenu.transform.localPosition = new Vector3(0f, 10f, 0f);
				optionsMenu.transform.localPosition = new Vector3(0f, 20f, 0f);
				disableTouch = false;
				mainToGameplay = false;
			}
		}
		
		// Slides from main at 10 down to under 0.06, then snaps to 0 and 10; the main menu is
		// switched back on only once the slide ends.
		if (gameplayToMain) 
		{
			disableTouch = true;
			mainMenu.transform.localPosition = new Vector3(0f, mainMenu.transform.localPosition.y - .4f, 0f);
			optionsMenu.transform.localPosition = new Vector3(0f, optionsMenu.transform.localPosition.y - .4f, 0f);
			
			if (mainMenu.transform.localPosition.y < 0 + .06f)
			{
				mainmenuON();
				mainMenu.transform.localPosition = new Vector3(0f, 0f, 0f);
				optionsMenu.transform.localPosition = new Vector3(0f, 10f, 0f);
				disableTouch = false;
				gameplayToMain = false;
			}
		}
		
		// Pitch falls 0.025 per frame, so from 1 it drops below 0.01 after 40 steps, about two
		// thirds of a second at 60 fps. The source then stops and its pitch is reset to 1 for the
		// next play.
		if(slowMusic2)
		{
			if (GameMusicPlayer2.gameObject.GetComponent<AudioSource>().pitch > .01)
				GameMusicPlayer2.gameObject.GetComponent<AudioSource>().pitch -= .025f;
			else
			{
				GameMusicPlayer2.gameObject.GetComponent<AudioSource>().Stop();
				GameMusicPlayer2.gameObject.GetComponent<AudioSource>().pitch = 1;
				slowMusic2 = false;
			}
		}


	}
	
	public void shareText()
	{
        // Builds an ACTION_SEND intent of type text/plain with subject and body as extras, wraps
        // it in a chooser titled Share Via and starts it from Unity's current activity. It goes
        // through the Android Java bridge, so it only works in an Android build.
        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intentObject = new AndroidJavaObject ("android.content.Intent");
        intentObject.Call<AndroidJavaObject>("setAction",intentClass.GetStatic<string>("ACTION_SEND"));
        intentObject.Call<AndroidJavaObject>("setType","text/plain");
        intentObject.Call<AndroidJavaObject>
            ("putExtra",intentClass.GetStatic<string>("EXTRA_SUBJECT"),subject);
        intentObject.Call<AndroidJavaObject>
            ("putExtra",intentClass.GetStatic<string>("EXTRA_TEXT"),body);
        AndroidJavaClass unity= new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity=unity.GetStatic<AndroidJavaObject>("currentActivity");

        AndroidJavaObject chooser = intentClass.CallStatic<AndroidJavaObject>
            ("createChooser", intentObject, "Share Via");
        currentActivity.Call ("startActivity", chooser);
    }
	
}
