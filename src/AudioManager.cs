/*
 * Holds the game's sound sources and clips and plays them on request, gated by a sound-effects
 * switch and a music switch. Start registers this component as the static Instance and copies both
 * switches from SaveManager, starting the menu music when music is on. The two Change methods flip
 * a switch, stop the affected sources when turning it off, write the new value back to SaveManager
 * and save. Other scripts reach the Play methods through Instance. Update watches the static
 * switchMusic2 flag, which Gameplay.RoundEnd sets, and starts a random track on the second game
 * music source.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
	//point to audio sources
	public AudioSource musicPlayer;
	public AudioSource buttonPlayer;
	public AudioSource ScorePlayer;
	public AudioSource FailPlayer;
	public AudioSource GlassBreakPlayer;
	public AudioSource ExpandPopPlayer;
	public AudioSource TickTockPlayer;
	public AudioSource GameMusicPlayer;
	public AudioSource GameMusicPlayer2;
	public AudioSource AtomicPlayer;

	//audioClips
	public AudioClip menuClickClip;
	public AudioClip[] successJump;
	public AudioClip expandPop;
	public AudioClip fail;
	public AudioClip[] glassBreak;
	public AudioClip tickTock;
	public AudioClip[] music2;
	public AudioClip atomic;

	float timer;
	float timer2;

	//audio muting
	public bool audioEnabled;
	public bool musicEnabled;

	/// <summary>
	/// Assigned in Start, so Instance returns null until this component's Start has run.
	/// </summary>
	static AudioManager instance;

	int glassBreaksPlayed;
	int randChoice01;
	int randChoice;
	int randChoice2;
	int glassBreakChoice;

	public static bool switchMusic2;
	
	public static AudioManager Instance
	{
		get
		{
			return instance;
		}
	}
	
	void Start ()
	{
		instance = this;
		
		//Toggle audio on or off
		if(SaveManager.audioEnabled == 1)
		{
			audioEnabled = true;
		}
		else
		{
			audioEnabled = false;
		}
		
		//Toggle music on or off
		if(SaveManager.musicEnabled == 1)
		{
			musicEnabled = true;
			if(musicPlayer)
			{
				musicPlayer.Play();
			}
		}
		else
		{
			musicEnabled = false;
		}
		
	}

	/// <summary>
	/// Turning effects off stops every effect source that is assigned but leaves the music sources
	/// alone. Turning them on plays nothing; it only lets later Play calls through. The new state
	/// is saved either way.
	/// </summary>
	public void ChangeAudioState()
	{
		if(audioEnabled)
		{
			audioEnabled = false;
			SaveManager.audioEnabled = 0;
			if(buttonPlayer)
			{
				buttonPlayer.Stop();
			}
			if(ScorePlayer)
			{
				ScorePlayer.Stop();
			}
			if(ExpandPopPlayer)
			{
				ExpandPopPlayer.Stop();
			}
			if(FailPlayer)
			{
				FailPlayer.Stop();
			}
			if(GlassBreakPlayer)
			{
				GlassBreakPlayer.Stop();
			}
			if(TickTockPlayer)
			{
				TickTockPlayer.Stop();
			}
			if(AtomicPlayer)
			{
				AtomicPlayer.Stop();
			}
		}
		else
		{
			audioEnabled = true;
			SaveManager.audioEnabled = 1;
		}
		SaveManager.SaveData();
	}


	/// <summary>
	/// Turning music back on restarts only musicPlayer; the two game music sources wait for
	/// Gameplay.RoundReset or CycleMusic2 to play them.
	/// </summary>
	public void ChangeMusicState()
	{
		if(musicEnabled)
		{
			musicEnabled = false;
			SaveManager.musicEnabled = 0;
			if(musicPlayer)
			{
				musicPlayer.Stop();
			}
			if(GameMusicPlayer)
			{
				GameMusicPlayer.Stop();
			}
			if(GameMusicPlayer2)
			{
				GameMusicPlayer2.Stop();
			}

		}
		else
		{
			musicEnabled = true;
			SaveManager.musicEnabled = 1;
			if(musicPlayer)
			{
				musicPlayer.Play();
			}
		}
		SaveManager.SaveData();
	}
	
	/// <summary>
	/// Each Play method checks that its clip is assigned and effects are on, but expects its source
	/// to be assigned.
	/// </summary>
	public void PlayMenuClick()
	{
		if(menuClickClip && audioEnabled)
		{
			buttonPlayer.clip = menuClickClip;
			buttonPlayer.Play();
		}
	}

	public void PlayTickTock()
	{
		if(tickTock && audioEnabled)
		{
			TickTockPlayer.clip = tickTock;
			TickTockPlayer.Play();
		}
	}

	/// <summary>
	/// Ignores audioEnabled, so the tick-tock can still be stopped after effects are switched off.
	/// </summary>
	public void StopTickTock()
	{
		TickTockPlayer.Stop();
	}

	/// <summary>
	/// Index 0 of successJump is the top-landing sound and index 1 the bottom one, so the array
	/// needs at least two clips.
	/// </summary>
	public void PlayPointTop()
	{
		if(successJump[0] && audioEnabled)
		{
			ScorePlayer.clip = successJump[0];
			ScorePlayer.Play();
		}
	}

	public void PlayPointBot()
	{
		if(successJump[1] && audioEnabled)
		{
			ScorePlayer.clip = successJump[1];
			ScorePlayer.Play();
		}
	}

	public void PlayFail()
	{
		if(fail && audioEnabled)
		{
			FailPlayer.clip = fail;
			FailPlayer.Play();
		}
	}

	public void PlayGlassBreak()
	{
		if(glassBreak[glassBreakChoice] && audioEnabled)
		{
			// The integer form of Random.Range excludes its upper bound, so this picks 0 or 1.
			glassBreakChoice = Random.Range(0, 2);

			GlassBreakPlayer.clip = glassBreak[glassBreakChoice];
			GlassBreakPlayer.Play();
			glassBreaksPlayed++;
		}
	}

	public void PlayExpandPop()
	{
		if(expandPop && audioEnabled)
		{
			ExpandPopPlayer.clip = expandPop;
			ExpandPopPlayer.Play();
		}
	}

	/// <summary>
	/// Random.Range(0, 4) yields 0 to 3, so music2 needs four clips. Clearing switchMusic2 makes
	/// Update call this once per request.
	/// </summary>
	public void CycleMusic2()
	{

		GameMusicPlayer2.clip = music2 [Random.Range (0, 4)];
		GameMusicPlayer2.gameObject.GetComponent<AudioSource> ().Play();
		switchMusic2 = false;
	}

	public void PlayAtomic()
	{
		if(atomic && audioEnabled)
		{
			AtomicPlayer.clip = atomic;
			AtomicPlayer.Play();
		}
	}

	public void Update()
	{
		if(timer <= 1f)
		{
			timer += Time.deltaTime;
		}
		if(timer2 <= 1f)
		{
			timer2 += Time.deltaTime;
		}

		if(switchMusic2)
		{
			CycleMusic2();
		}
	}
	
}
