/*
 * Keeps one persistent set of music and sound-effect sources across scene loads, and switches
 * between the menu and gameplay tracks based on Game.isHomeScreenVisible. The per-field mute state
 * comes from Game.musicMuted. The pause helpers apply that setting to every AudioSource found in
 * the loaded scenes. Other scripts reach the manager through the static instance, which the first
 * copy claims in Awake; any later copy destroys itself.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class AudioManager : MonoBehaviour
{
	/// <summary>
	/// Null until the first copy wakes; it then stays set, because that copy survives scene loads.
	/// </summary>
	public static AudioManager instance;

	[Header("STK")]
	public AudioSource gameplayMusic;
	public AudioSource mainMenuMusic;

	[Header("SFX")]
	public AudioSource button;
	public AudioSource skid;
	public AudioSource accelaration;
	public AudioSource drift;
	/// <summary>
	/// A pool of coin sources so overlapping pickups can each play; see freeCoinSoundIndex.
	/// </summary>
	public AudioSource[] coin;
	public AudioSource game_over;
	public AudioSource skid_long;
	public AudioSource crash_front2;
	public AudioSource crash_front;
	public AudioSource car_side_crash;
	public AudioSource brakes;
	public AudioSource horn;
	public AudioSource fuel_low;
	public AudioSource police;

	void Awake()
	{
		if (instance == null)
		{
			// Runs before instance is set, so the sources start in the saved mute state.
			MuteUnmuteAudio();
			instance = this;
			DontDestroyOnLoad(transform.gameObject);
		}
		else
		{
			Destroy(gameObject);
		}
	}

	void Start()
	{
		string name = SceneManager.GetActiveScene().name;
		// On the home screen, menu music starts only once ScoresDemo.loginFunctionCalled is set.
		// Otherwise gameplay music and the police loop start, and every source in the scene is
		// muted when Game.musicMuted is 1.
		if (Game.isHomeScreenVisible)
		{
			if (ScoresDemo.loginFunctionCalled)
			{
				PlayMainMenuSTK();

			}
		}
		else if (!Game.isHomeScreenVisible)
		{
			PlayGameplaySTK();
			MuteGamePlay();
		}
	}

	internal void PlayGameplaySTK()
	{
		gameplayMusic.gameObject.SetActive(true);
		gameplayMusic.Play();
		mainMenuMusic.gameObject.SetActive(false);
		police.gameObject.SetActive(true);
		if (game_over.isPlaying)
		{
			game_over.Stop();
		}
		police.Play();
	}

	internal void PlayMainMenuSTK()
	{
		gameplayMusic.gameObject.SetActive(false);
		mainMenuMusic.gameObject.SetActive(true);
		if (!mainMenuMusic.isPlaying)
		{
			mainMenuMusic.Play();
		}
	}

	internal void StopMainMenuSTK()
	{
		mainMenuMusic.gameObject.SetActive(false);
	}

	internal void StopGameplaySTK()
	{
		gameplayMusic.gameObject.SetActive(false);
		mainMenuMusic.gameObject.SetActive(false);
		police.gameObject.SetActive(false);
	}

	internal void PlayGameOverTimeUp()
	{
		gameplayMusic.gameObject.SetActive(false);
		// Needs crash_front2.clip to be assigned, because the skid waits for that clip's full
		// length before playing.
		skid.PlayDelayed(crash_front2.clip.length);
	}

	internal void MuteUnmuteAudio()
	{
		// A musicMuted value of 1 leaves these sources audible; any other value mutes them.
		bool newValue = (Game.musicMuted == 1) ? false : true;
		button.mute = newValue;
		crash_front2.mute = newValue;
		brakes.mute = newValue;
		horn.mute = newValue;
		fuel_low.mute = newValue;
		skid.mute = newValue;
		police.mute = newValue;
		gameplayMusic.mute = newValue;
		mainMenuMusic.mute = newValue;
		crash_front.mute = newValue;
		car_side_crash.mute = newValue;
		skid_long.mute = newValue;
		drift.mute = newValue;
		for (int i = 0; i < coin.Length; i++)
		{
			coin[i].mute = newValue;
		}
		game_over.mute = newValue;
		accelaration.mute = newValue;
	}

	internal void MuteGamePlayWhenAudioIsStopped()
	{
		bool newValue = (Game.musicMuted == 1) ? false : true;
		AudioSource[] audios = FindObjectsOfType<AudioSource>();

		foreach (AudioSource mAudio in audios)
		{
			mAudio.mute = newValue;
		}
	}

	internal void MuteGamePlay()
	{
		// Acts only when Game.musicMuted is 1; otherwise it returns without touching any source.
		// Unlike MuteUnmuteAudio, it also reaches sources outside the fields above.
		bool newValue = (Game.musicMuted == 1) ? true : false;
		if (!newValue)
			return;
		AudioSource[] audios = FindObjectsOfType<AudioSource>();

		foreach (AudioSource mAudio in audios)
		{
			mAudio.mute = newValue;
		}
	}

	internal void UnmuteMuteGamePlay()
	{
		// Uses the same guard as MuteGamePlay, so resuming unmutes every source only in the case
		// where pausing muted them.
		bool newValue = (Game.musicMuted == 1) ? true : false;
		if (!newValue)
			return;
		AudioSource[] audios = FindObjectsOfType<AudioSource>();

		foreach (AudioSource mAudio in audios)
		{
			mAudio.mute = false;
		}
	}

	public int freeCoinSoundIndex()
	{
		// Returns the first coin source that is not playing, or -1 when all are busy or the array
		// is empty.
		for (int i = 0; i < coin.Length; i++)
		{
			if (!coin[i].isPlaying)
			{
				return i;
			}
		}
		return -1;
	}
}
