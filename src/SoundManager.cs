using UnityEngine;

/// <summary>
/// Persistent audio: background music, the swim and run loop, city traffic and the effect sounds of
/// the game states, the player, the NPCs and the props. Effects play only while the sound setting is
/// on, and music is heard only while the music setting is on.
/// </summary>
public class SoundManager : SingeltonBase<SoundManager>
{
	/// <summary>
	/// The music source, the only AudioSource on this object itself, so GetComponent&lt;AudioSource&gt;
	/// returns it. The effect sources sit on child objects.
	/// </summary>
	public AudioSource BackgroundSoundSource;
	public AudioSource runSoundSource;
	public AudioSource carSoundSource;
	public AudioSource effectSoundSource;
	public AudioSource playerSoundSource;
	public AudioSource npcSoundSource;
	public AudioSource otherSoundSource;

	public AudioClip menuMusic;
	public AudioClip gamePlayMusic;
	public AudioClip runSound;
	public AudioClip carSound;
	public AudioClip maleDeathSound;
	public AudioClip femaleDeathSound;

	/// <summary>
	/// One clip per GameManager.SoundState, indexed by its value.
	/// </summary>
	public AudioClip[] stateSounds = new AudioClip[System.Enum.GetValues (typeof (GameManager.SoundState)).Length];
	/// <summary>
	/// 0 footstep, 1 attack.
	/// </summary>
	public AudioClip[] playerSounds = new AudioClip[2];
	/// <summary>
	/// 0 death, 1 scream.
	/// </summary>
	public AudioClip[] npcSounds = new AudioClip[2];
	public AudioClip[] humanSounds = new AudioClip[2];
	/// <summary>
	/// Props, vehicles, weapons and landings, by the ids the scripts pass (up to 13).
	/// </summary>
	public AudioClip[] otherSounds = new AudioClip[14];

	/// <summary>
	/// The sources that carry sound effects, muted together by the sound setting.
	/// </summary>
	private AudioSource[] soundSources;

	public override void Awake ()
	{
		base.Awake ();
		// A duplicate from a reloaded scene is destroyed by the base and sets up nothing.
		if (Instance != this)
			return;

		BackgroundSoundSource = gameObject.AddComponent<AudioSource> ();
		BackgroundSoundSource.loop = true;
		runSoundSource = AddSource ("RunSound");
		carSoundSource = AddSource ("CarSound");
		carSoundSource.loop = true;
		effectSoundSource = AddSource ("EffectSound");
		playerSoundSource = AddSource ("PlayerSound");
		npcSoundSource = AddSource ("NPCSound");
		otherSoundSource = AddSource ("OtherSound");
		soundSources = new AudioSource[] { runSoundSource, carSoundSource, effectSoundSource, playerSoundSource, npcSoundSource, otherSoundSource };

		if (!UserPrefs.isSound)
			MuteSound ();
		if (!UserPrefs.isMusic)
			MuteMusic ();
	}

	void Start ()
	{
		runSoundSource.clip = runSound;
		// The menu music starts unless a level has already started its own.
		if (!BackgroundSoundSource.isPlaying)
			PlayMusic (menuMusic);
	}

	/// <summary>
	/// Each effect source sits on its own child object, named for what it plays.
	/// </summary>
	AudioSource AddSource (string sourceName)
	{
		GameObject child = new GameObject (sourceName);
		child.transform.parent = transform;
		return child.AddComponent<AudioSource> ();
	}

	/// <summary>
	/// NONE plays nothing.
	/// </summary>
	public void PlaySound (GameManager.SoundState state)
	{
		if (state == GameManager.SoundState.NONE)
			return;
		Play (effectSoundSource, stateSounds [(int)state]);
	}

	public void playPlayerSound (int index)
	{
		Play (playerSoundSource, playerSounds [index]);
	}

	public void playOtherSound (int index)
	{
		Play (otherSoundSource, otherSounds [index]);
	}

	public void playNPCSound (int index)
	{
		Play (npcSoundSource, npcSounds [index]);
	}

	public void playHumanSound (int index)
	{
		Play (npcSoundSource, humanSounds [index]);
	}

	/// <summary>
	/// "female" plays the female death cry; anything else the male one.
	/// </summary>
	public void DeathSounds (string gender)
	{
		if (gender == "female")
			Play (npcSoundSource, femaleDeathSound);
		else
			Play (npcSoundSource, maleDeathSound);
	}

	public void stopRunSound ()
	{
		runSoundSource.Stop ();
	}

	/// <summary>
	/// Stops the run loop when the player changes form or the level ends; the loop flag set by the
	/// caller stays for the next run.
	/// </summary>
	public void StopLoopingSound ()
	{
		runSoundSource.Stop ();
	}

	/// <summary>
	/// Starts or stops the traffic noise of the city; it starts only while the sound setting is on.
	/// </summary>
	public void CarSoundHandling (bool play)
	{
		if (play && UserPrefs.isSound) {
			if (!carSoundSource.isPlaying) {
				carSoundSource.clip = carSound;
				carSoundSource.Play ();
			}
		} else {
			carSoundSource.Stop ();
		}
	}

	/// <summary>
	/// GAMEPLAYSOUND switches the music to the level's music with the city traffic under it.
	/// </summary>
	public void setGameLevelSounds (GameManager.SoundState state)
	{
		if (state == GameManager.SoundState.GAMEPLAYSOUND) {
			PlayMusic (gamePlayMusic);
			CarSoundHandling (true);
		}
	}

	public void MuteSound ()
	{
		foreach (AudioSource source in soundSources)
			source.mute = true;
	}

	/// <summary>
	/// Effects stay silent while the player has turned sound off.
	/// </summary>
	public void UnMuteSound ()
	{
		if (!UserPrefs.isSound)
			return;
		foreach (AudioSource source in soundSources)
			source.mute = false;
	}

	public void MuteMusic ()
	{
		BackgroundSoundSource.mute = true;
	}

	/// <summary>
	/// Music stays silent while the player has turned it off.
	/// </summary>
	public void UnMuteMusic ()
	{
		if (UserPrefs.isMusic)
			BackgroundSoundSource.mute = false;
	}

	/// <summary>
	/// Silences the music and the run and traffic loops but keeps the effects, so a result screen's
	/// sound is heard alone.
	/// </summary>
	public void muteMusicExceptEffectSource ()
	{
		BackgroundSoundSource.mute = true;
		runSoundSource.mute = true;
		carSoundSource.mute = true;
	}

	/// <summary>
	/// Back at the main menu the menu music plays again, unless it is already playing; it keeps the
	/// music's mute, so it stays silent while the music setting is off.
	/// </summary>
	public void PlayMenuMusic ()
	{
		if (BackgroundSoundSource.clip != menuMusic || !BackgroundSoundSource.isPlaying)
			PlayMusic (menuMusic);
	}

	void PlayMusic (AudioClip clip)
	{
		BackgroundSoundSource.clip = clip;
		BackgroundSoundSource.Play ();
	}

	void Play (AudioSource source, AudioClip clip)
	{
		if (!UserPrefs.isSound)
			return;
		source.clip = clip;
		source.Play ();
	}
}
