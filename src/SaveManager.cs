/*
 * Holds the game's persistent settings and progress as static ints shared by every script, and
 * copies them to and from PlayerPrefs. LoadData must run before the fields are read, and on a
 * first run it writes the in-memory values instead of reading. A change survives a restart only
 * after SaveData is called.
 */
using UnityEngine;

public static class SaveManager
{
	public static int showAd;
	public static int hat09;
	public static int hat10;
	public static int hat15;
	public static int hat18;
	public static int hat22;
	public static int randChar;
	public static int charColor;
	public static int charHat;
	public static int colorBlind;
	public static int timesOpened;
	public static int gamesPlayed;
	public static int totalPoints;
	public static int bestScore;
	public static int rateThisApp;
	public static int ratedAlready;
	public static int gPlusEnabled;
	public static int adsDisabled;
	/// <summary>
	/// Initial values such as adsLocation 1 and the audio and music values of 1 act as defaults
	/// only on a first run; after that, the stored values replace them.
	/// </summary>
	public static int adsLocation = 1;
	
	public static string publicKey = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
	
	public static int audioEnabled = 1;
	public static int musicEnabled = 1;
	
	public static void LoadData()
	{
		// The FirstTime key marks that a save exists, and SaveData always writes it.
		if (!PlayerPrefs.HasKey("FirstTime"))
		{
			SaveData();
		}
	
		else
		{
			// PlayerPrefs.GetInt returns 0 for a missing key, so a key not yet stored loads as 0,
			// not as the field's initial value.
			colorBlind = PlayerPrefs.GetInt("colorBlind");
			showAd = PlayerPrefs.GetInt("showAd");
			hat09 = PlayerPrefs.GetInt("hat09");
			hat10 = PlayerPrefs.GetInt("hat10");
			hat15 = PlayerPrefs.GetInt("hat15");
			hat18 = PlayerPrefs.GetInt("hat18");
			hat22 = PlayerPrefs.GetInt("hat22");
			randChar = PlayerPrefs.GetInt("randChar");
			charColor = PlayerPrefs.GetInt("charColor");
			charHat = PlayerPrefs.GetInt("charHat");
			adsLocation = PlayerPrefs.GetInt("adsLocation");
			timesOpened = PlayerPrefs.GetInt("Times Opened");
			gamesPlayed = PlayerPrefs.GetInt("Games Played");
			totalPoints = PlayerPrefs.GetInt("Total Points");
			bestScore = PlayerPrefs.GetInt("Best Score");
			rateThisApp = PlayerPrefs.GetInt("RateThisApp");
			ratedAlready = PlayerPrefs.GetInt("RatedAlready");
			audioEnabled = PlayerPrefs.GetInt("AudioEnabled");
			musicEnabled = PlayerPrefs.GetInt("MusicEnabled");
			gPlusEnabled = PlayerPrefs.GetInt("GplusEnabled");
			adsDisabled = PlayerPrefs.GetInt("AdsDisabled");
		}
	}
	
	public static void SaveData()
	{
	
	PlayerPrefs.SetInt("FirstTime", 1);
	
	PlayerPrefs.SetInt("showAd", showAd);
	PlayerPrefs.SetInt("colorBlind", colorBlind);
	PlayerPrefs.SetInt("hat09", hat09);
	PlayerPrefs.SetInt("hat10", hat10);
	PlayerPrefs.SetInt("hat15", hat15);
	PlayerPrefs.SetInt("hat18", hat18);
	PlayerPrefs.SetInt("hat22", hat22);
	PlayerPrefs.SetInt("randChar", randChar);
	PlayerPrefs.SetInt("charColor", charColor);
	PlayerPrefs.SetInt("charHat", charHat);
	PlayerPrefs.SetInt("adsLocation", adsLocation);
	PlayerPrefs.SetInt("Times Opened", timesOpened);
	PlayerPrefs.SetInt("Games Played", gamesPlayed);
	PlayerPrefs.SetInt("Total Points", totalPoints);
	PlayerPrefs.SetInt("Best Score", bestScore);
	PlayerPrefs.SetInt("RateThisApp", rateThisApp);
	PlayerPrefs.SetInt("RatedAlready", ratedAlready);
	PlayerPrefs.SetInt("AudioEnabled", audioEnabled);
	PlayerPrefs.SetInt("MusicEnabled", musicEnabled);
	// Key strings must match those in LoadData exactly, such as GplusEnabled with its lowercase p;
	// renaming a key loses the stored value.
	PlayerPrefs.SetInt("GplusEnabled", gPlusEnabled);
	PlayerPrefs.SetInt("AdsDisabled", adsDisabled);
	// Writes to disk now instead of waiting for the app to quit.
	PlayerPrefs.Save();
	}
}
