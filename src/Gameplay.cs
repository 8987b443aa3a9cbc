/*
 * Runs one round of a tap game: the player piece grows while resting, a mouse release sends it
 * between a top stop at y 3.25 and a bottom stop at y -2.5, and each landing scores a point,
 * shrinks the piece and narrows the enemy spawn window. Round state lives in public static flags.
 * Setting goButtonActivated or fromMain2 makes Update call RoundReset, setting collided ends the
 * round once through RoundEnd, and backToMainCheck clears the end screen. Update also spawns
 * enemies and point pickups from this object's position on random timers, and eases the game music
 * pitch for time-stop, power-up and round-end effects.
 */
using UnityEngine;

public class Gameplay : MonoBehaviour
{

	public static bool goButtonActivated;
	public static bool	fromMain2;
	public static bool gameOn;
	public static bool	collided;
	public static bool doubleCheck;
	public static bool backToMainCheck;
	public static int playerScore;
	public static int playerBestScore;
	float timedButtons;
	bool timingButtons;
	/// <summary>
	/// Keeps RoundEnd from running on every frame that collided stays true; RoundReset sets it back
	/// to true.
	/// </summary>
	private bool 		doItOnce = true;
	public GameObject 	mainCamera;
	public GameObject 	replayButton;
	public GameObject 	backButton;
	public GameObject 	GameMusicPlayer;
	public GameObject 	GameMusicPlayer2;
	public GameObject 	scoreVisible;
	public GameObject 	highScoreVisible;
	public TextMesh 	playerScoreText;
	public TextMesh 	playerHighScoreText;
	public GameObject 	playerToSpawn;
	public GameObject player;
	public static bool playerMoving;
	public	static bool readyToPlay;
	public static bool atTop;
	/// <summary>
	/// The player spawns at the bottom stop, so the first move goes up.
	/// </summary>
	public static bool atBottom = true;
	public static bool goToTop;
	public static bool goToBottom;
	public static bool shrinkToNormal;
	public float playerSpeed;
	/// <summary>
	/// Set to 0 while stopTime is on and back to 0.05 when it ends or the round resets.
	/// </summary>
	public static float enemySpeed = 0.05f;
	public GameObject[] enemyToSpawn;
	private float spawnTimer;
	/// <summary>
	/// Bounds for the random delay before the next enemy; RoundReset restores 1.25 and 1.75.
	/// </summary>
	private float spawnRateMin =  1.25f;
	private float spawnRateMax = 1.75f;
	private float nextSpawn;

	public static bool slowMusic = false;
	public GameObject[] pointToSpawn;
	private float pointSpawnTimer;
	private float nextPointSpawn;

	public static bool stopTime;
	private float stopTimeTimer;
	private bool speedBackMusic;
	public GameObject playerPoint;
	public static bool slowBackMusic;


	/// <summary>
	/// Starts the 0.5 s countdown in Update that reveals the end-of-round buttons.
	/// </summary>
	void Shrink()
	{
		timingButtons = true;
	}

	/// <summary>
	/// gameOn stays false until RoundReset, so Update does no round work before the first reset.
	/// </summary>
	void Start()
	{
		backButton.gameObject.SetActive(false);
		scoreVisible.gameObject.SetActive(false);
		highScoreVisible.gameObject.SetActive(false);
		replayButton.gameObject.SetActive(false);
		gameOn = false;


	}
	void Update()
	{
		if(timingButtons)
		{
			timedButtons += Time.deltaTime;
			// The end-of-round buttons and high score appear 0.5 s after Shrink() sets
			// timingButtons.
			if(timedButtons >= 0.5f)
			{
				backButton.gameObject.SetActive(true);
				replayButton.gameObject.SetActive(true);
				highScoreVisible.gameObject.SetActive(true);
				timingButtons = false;
				timedButtons = 0;
			}
		}

		if(fromMain2)
		{
			RoundReset();
		}

		if(goButtonActivated)
		{
			RoundReset();	
		}

		// With doItOnce, RoundEnd runs once per collision even though collided stays true.
		if(collided && doItOnce)
		{
			RoundEnd();
			doItOnce = false;
		}

		// The block that starts here ends just before the speedBackMusic check, so the pitch
		// easing after it keeps running once gameOn is false and can finish the round-end
		// slowdown.
		if(gameOn)
		{
			if(playerScore >= 1)
			{

				scoreVisible.gameObject.SetActive(true);
				playerScoreText.text = playerScore.ToString();
			}
			else
			{
				playerScoreText.text = " ";
			}

		if(Input.GetMouseButton(0))
		{
			readyToPlay = true;

		}
		// A release starts a move only after a press has been seen during the round, and never
		// while a move is under way.
		if(Input.GetMouseButtonUp(0) && !playerMoving && readyToPlay)
		{


			playerMoving = true;
		}

		//shrink it after action complete
		if(shrinkToNormal)
		{
			Vector3 playerScale = player.transform.localScale;
 			
			if(playerScale.y > 0.1f)
			{
				player.transform.localScale = Vector3.Lerp(player.transform.localScale, new Vector3(0,0,0), 0.1f);

			}
			else
			{
				player.transform.localScale = new Vector3(0.1f,0.1f,0.1f);
				shrinkToNormal = false;
			}
		}
		else if(!shrinkToNormal && !playerMoving)
		{
			// While resting the piece grows by playerSpeed × 0.0025 per second on each axis;
			// reaching 0.25 tells PlayerScript to explode. With playerSpeed 10, growth from 0.1 to
			// 0.25 takes 6 seconds.
			Vector3 playerScale = player.transform.localScale;
			
			if(playerScale.y < 0.25f)
			{
				player.transform.localScale = new 
					Vector3(player.transform.localScale.x + playerSpeed * 0.0025f * Time.deltaTime
				        ,player.transform.localScale.y +  playerSpeed * 0.0025f * Time.deltaTime
				        ,player.transform.localScale.z + playerSpeed * 0.0025f * Time.deltaTime);
			}
			else
			{
				PlayerScript.explode = true;
			}
		}

		// At rest exactly one of atTop and atBottom is true, so a new move heads to the opposite
		// stop.
		if(playerMoving)
		{
			if(atTop)
			{
				atTop = false;
				goToBottom = true;
			}
			if(atBottom)
			{
				atBottom = false;
				goToTop = true;
			}
		}
		
		//to top
		if(goToTop)
		{
			// Moves up by playerSpeed units per second; on reaching 3.25 the position snaps to (0,
			// 3.25, 0), resetting x and z.
			if(player.transform.position.y < 3.25f)
			{
				player.transform.position = new Vector3(player.transform.position.x, player.transform.position.y + playerSpeed * Time.deltaTime, player.transform.position.z);
			}
			else if(player.transform.position.y >= 3.25f)
			{
				player.transform.position = new Vector3(0, 3.25f, 0);
				atTop = true;
				goToTop = false;
				playerMoving = false;
				shrinkToNormal = true;
				playerScore +=1;
				AchievementCheck();
				Instantiate(playerPoint, player.transform.position, Quaternion.identity);
				AudioManager.Instance.PlayPointTop();

				if(!WallColors.changeColor)
				{
					WallColors.changeColor = true;
				}

				// Each landing shortens the spawn window by 0.010 s below score 50 and by 0.005 s
				// from 50 on. At score 50 the window is 0.75–1.25 s, and it keeps shrinking while
				// its start stays above zero.
				if(playerScore < 50)
				{
					spawnRateMin -=0.010f;
					spawnRateMax -=0.010f;				
				}
				else if(playerScore >= 50 && spawnRateMin > 0.005f)
				{
					spawnRateMin -=0.005f;
					spawnRateMax -=0.005f;				
				}
			}
		}
		
		//to bot
		if(goToBottom)
		{
			// Mirrors the top landing at y -2.5 with the bottom score sound.
			if(player.transform.position.y > -2.5f)
			{
				player.transform.position = new Vector3(player.transform.position.x, player.transform.position.y - playerSpeed * Time.deltaTime, player.transform.position.z);
			}
			else if(player.transform.position.y <= -2.5f)
			{
				player.transform.position = new Vector3(0, -2.5f, 0);
				atBottom = true;
				goToBottom = false;
				playerMoving = false;
				shrinkToNormal = true;
				playerScore +=1;
				AchievementCheck();
				Instantiate(playerPoint, player.transform.position, Quaternion.identity);
				AudioManager.Instance.PlayPointBot();

				if(!WallColors.changeColor)
				{
					WallColors.changeColor = true;
				}

				if(playerScore < 50)
				{
					spawnRateMin -=0.010f;
					spawnRateMax -=0.010f;				
				}
				else if(playerScore >= 50 && spawnRateMin > 0.005f)
				{
					spawnRateMin -=0.005f;
					spawnRateMax -=0.005f;				
				}
			}
		}

		// Freezing spawnTimer during stopTime halts enemy spawns, while the point pickup timer
		// below keeps running.
		if(!stopTime)
		{
			spawnTimer += Time.deltaTime;
		}

		//spit out enemies
		if(spawnTimer > nextSpawn)
		{
			// Each band of 8 points adds one more prefab to the random pick, so 40 and above draws
			// from six and enemyToSpawn needs six entries. At score 20, Random.Range(0,3) picks
			// index 0, 1 or 2.
			if(playerScore < 8)
			{
				Instantiate(enemyToSpawn[0], transform.position, Quaternion.identity);
				spawnTimer = 0;
			}
			else if(playerScore >= 8 && playerScore < 16)
			{
				Instantiate(enemyToSpawn[Random.Range(0,2)], transform.position, Quaternion.identity);
				spawnTimer = 0;
			}
			else if(playerScore >= 16 && playerScore < 24)
			{
				Instantiate(enemyToSpawn[Random.Range(0,3)], transform.position, Quaternion.identity);
				spawnTimer = 0;
			}
			else if(playerScore >= 24 && playerScore < 32)
			{
				Instantiate(enemyToSpawn[Random.Range(0,4)], transform.position, Quaternion.identity);
				spawnTimer = 0;
			}
			else if(playerScore >= 32 && playerScore < 40)
			{
				Instantiate(enemyToSpawn[Random.Range(0,5)], transform.position, Quaternion.identity);
				spawnTimer = 0;
			}
			else if(playerScore >= 40)
			{
				Instantiate(enemyToSpawn[Random.Range(0,6)], transform.position, Quaternion.identity);
				spawnTimer = 0;
			}
			// A fresh delay is drawn after each spawn from the current window.
			nextSpawn = Random.Range(spawnRateMin, spawnRateMax);


		}

			pointSpawnTimer += Time.deltaTime;
		if(pointSpawnTimer > nextPointSpawn)
		{
				Instantiate(pointToSpawn[Random.Range(0, 6)], transform.position, Quaternion.identity);
				pointSpawnTimer = 0;
				// The integer Random.Range gives whole seconds from 15 to 24.
				nextPointSpawn = Random.Range(15, 25);
		}
		if(doubleCheck)
		{
			AchievementCheck();
		}

		// Time stop lasts 3 s. Pitch falls 0.015 per frame toward 0.45 during the first 2.9 s,
		// from 2.25 s speedBackMusic raises it 0.01 per frame back to 1, and at 3 s enemies resume
		// and the tick-tock stops.
		if(stopTime)
		{
			enemySpeed = 0.0f;
			if(GameMusicPlayer.gameObject.GetComponent<AudioSource>().pitch > 0.45 && stopTimeTimer <= 2.9f)
			{
				GameMusicPlayer.gameObject.GetComponent<AudioSource>().pitch -= 0.015f;
			}
			stopTimeTimer += Time.deltaTime;
			if(stopTimeTimer > 2.25f)
			{
				speedBackMusic = true;
			}
			if(stopTimeTimer > 3.0f)
			{
				stopTime = false; 
				stopTimeTimer = 0;
				enemySpeed = 0.05f;
				AudioManager.Instance.StopTickTock();
			}
		}

		}
		if(speedBackMusic)
		{
			if(GameMusicPlayer.gameObject.GetComponent<AudioSource>().pitch < 1)
			{
				GameMusicPlayer.gameObject.GetComponent<AudioSource>().pitch += 0.01f;
			}
			else
			{
				GameMusicPlayer.gameObject.GetComponent<AudioSource>().pitch = 1;
				speedBackMusic = false;
			}
		}

		// While power04 is on, pitch climbs 0.005 per frame until it passes 1.175; slowBackMusic
		// then lowers it back to 1.
		if(PlayerScript.power04 && !slowBackMusic)
		{
			if(GameMusicPlayer.gameObject.GetComponent<AudioSource>().pitch <= 1.175)
			{
				GameMusicPlayer.gameObject.GetComponent<AudioSource>().pitch += 0.005f;
			}
		}

		if(slowBackMusic)
		{
			if(GameMusicPlayer.gameObject.GetComponent<AudioSource>().pitch > 1)
			{
				GameMusicPlayer.gameObject.GetComponent<AudioSource>().pitch -= 0.005f;
			}
			else
			{
				GameMusicPlayer.gameObject.GetComponent<AudioSource>().pitch = 1;
				slowBackMusic = false;
			}
		}
		// Round-end slowdown waits while speedBackMusic is raising the pitch. From 1.0 it drops
		// 0.015 per frame and stops the source after about 67 frames.
		if(slowMusic && !speedBackMusic)
		{

			if(GameMusicPlayer.gameObject.GetComponent<AudioSource>().pitch >= 0.015)
			{
				GameMusicPlayer.gameObject.GetComponent<AudioSource>().pitch -= 0.015f;
			}
			else
			{
				GameMusicPlayer.gameObject.GetComponent<AudioSource>().Stop();
				slowMusic = false;
			}
		}

		playerHighScoreText.text = SaveManager.bestScore.ToString();

		// Setting collided makes a still-running round end through RoundEnd on the next frame; the
		// end screen is hidden and GUIManager is told the game was left.
		if(backToMainCheck)
		{
			timingButtons = false;
			timedButtons = 0;
			collided = true;
			highScoreVisible.gameObject.SetActive(false);
			scoreVisible.gameObject.SetActive(false);
			backButton.gameObject.SetActive(false);
			replayButton.gameObject.SetActive(false);
			backToMainCheck = false;
			GUIManager.backFromTheGame = true;
		}
	}

	/// <summary>
	/// Shrink queues the end buttons, the music slows, and with music on AudioManager starts a
	/// random second track. Objects tagged Timer are destroyed. bestScore is saved only when
	/// beaten, and SaveData runs again so the games-played count is stored.
	/// </summary>
	public void RoundEnd()
	{
		Shrink();
		gameOn = false;
		SlowMusic();

		if(SaveManager.musicEnabled == 1)
		{
			AudioManager.switchMusic2 = true;
		}
		scoreVisible.gameObject.SetActive(true);
		GameObject[] timers = GameObject.FindGameObjectsWithTag("Timer");
		foreach(GameObject timer in timers)
		{
			Destroy(timer);
		}

		AudioManager.Instance.StopTickTock();
		//save player high score
		playerBestScore = SaveManager.bestScore;

		if (playerScore > playerBestScore)
		{
			SaveManager.bestScore = playerScore;
			playerBestScore = SaveManager.bestScore;
			SaveManager.SaveData();
		}

		SaveManager.gamesPlayed++;

		SaveManager.SaveData();

	}

	public void SlowMusic()
	{
		slowMusic = true;
	}
	
	public void RoundReset()
	{
		Instantiate(playerToSpawn, new Vector3(0,-2.5f,0), Quaternion.identity);
		// Rebinds player to the object tagged PlayerChar, which this reset has just spawned at the
		// bottom stop.
		player = GameObject.FindGameObjectWithTag("PlayerChar");

		playerMoving = false;
		readyToPlay = false;
		atTop = false;
		atBottom = true;
		goToTop = false;
		goToBottom = false;
		shrinkToNormal = false;
		spawnRateMin = 1.25f;
		spawnRateMax = 1.75f;
		spawnTimer = 0;
		pointSpawnTimer = 0;
		nextSpawn = Random.Range(spawnRateMin, spawnRateMax);
		nextPointSpawn = Random.Range(15, 25);
		slowMusic = false;
		GUIManager.slowMusic2 = true;
		// Restores normal pitch, since the previous round may have left it slowed or raised.
		GameMusicPlayer.gameObject.GetComponent<AudioSource>().pitch = 1;
		WallColors.changeColor = true;
		WallColors.setColor = true;
		enemySpeed = 0.05f;
		stopTime = false;
		stopTimeTimer = 0;
		speedBackMusic = false;
		slowBackMusic = false;


		highScoreVisible.gameObject.SetActive(false);
		scoreVisible.gameObject.SetActive(false);
		backButton.gameObject.SetActive(false);
		replayButton.gameObject.SetActive(false);
		doItOnce = true;
		doubleCheck = false;
		playerScore = 0;
		goButtonActivated = false;
		collided = false;

		if(SaveManager.musicEnabled == 1)
		{
			GameMusicPlayer.gameObject.GetComponent<AudioSource>().Play();
		}
		mainCamera.transform.position = new Vector3(0,0,mainCamera.transform.position.z);
		// Set last, so Update's round logic starts only once all state above is reset.
		gameOn = true;

	}
	public void AchievementCheck()
	{
	}
}
