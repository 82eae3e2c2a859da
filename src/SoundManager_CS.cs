using UnityEngine;
using System;

/// <summary>
/// Music and effects on/off, saved in PlayerPrefs where 0 means on and 1 means off.
/// </summary>
public class SoundManager_CS : MonoBehaviour
{
	private static SoundManager_CS _instance;

	public Action OnSFXOnOff;
	public Action OnMusicOnOff;

	// Strings
	private const string MUSIC = "Music";
	private const string SFX = "SFX";

	// Audio Source
	[SerializeField] private AudioClip _click;
	private AudioSource _musicAudioSource;
	private AudioSource _effectsAudioSource;

	// Variables
	private int _sfx;
    private int _music;

	// Properties
	public static SoundManager_CS Instance
	{
		get
		{
			return _instance;
		}
	}
	public bool IsSFXON
	{
		get
		{
            // A missing key reads as 0, so sound is on by default.
            if (_sfx == 0)
                return true;
			return false;
		}
	}
	public bool IsMusicOn
	{
		get
		{
            if (_music == 0)
                return true;
			return false;
		}
	}
    #region MonoBehaviour
	void Awake ()
    {
        // Singleton
        if (_instance == null)
        {
            // A second copy destroys its object; its Awake still goes on below to look up its
            // audio sources.
            _instance = this;
        }
        else
        {
            Destroy(this.gameObject);
        }

        // Get audio source reference
        _musicAudioSource = GetComponent<AudioSource>();

        // Add audio to this object to play effects
		_effectsAudioSource = gameObject.AddComponent<AudioSource>();
    }

	void Start()
	{
		// Retrieving on / off info of Sfx and Music
		_music = PlayerPrefs.GetInt(MUSIC);
        _sfx = PlayerPrefs.GetInt(SFX);

        // Set audio on / off
        if (_music == 1)
        {
            StopMusic();
        }
        if (_sfx == 1)
        {
            StopSFX();
        }
	}

    #endregion
    public void EnableMusic()
	{
        _music = 0;
		// Set prefs
        PlayerPrefs.SetInt(MUSIC, 0);
		// Play audiosource
		_musicAudioSource.Play ();
		// Send event
		if(OnMusicOnOff != null)
			OnMusicOnOff ();
	}
	public void StopMusic()
	{
        _music = 1;
        // Set prefs
        PlayerPrefs.SetInt(MUSIC, 1);
		// Stop audiosource
		_musicAudioSource.Stop ();
        // Send event
		if(OnMusicOnOff != null)
			OnMusicOnOff ();
	}
	public void EnableSFX()
	{
        _sfx = 0;
		// Set prefs
        PlayerPrefs.SetInt(SFX, 0);
		// Send event
        if(OnSFXOnOff != null)
			OnSFXOnOff ();
	}
	public void StopSFX()
	{
        _sfx = 1;
        // Set prefs
        PlayerPrefs.SetInt(SFX, 1);
		// Send event
		if(OnSFXOnOff != null)
			OnSFXOnOff ();
	}
    // Play click sound
	public void PlayClick()
	{
        // Clicks play only while effects are on.
        if (_sfx == 0)
		_effectsAudioSource.PlayOneShot (_click);
	}
}
