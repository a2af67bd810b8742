using UnityEngine;

/// <summary>
/// The match's sound effects and umpire calls. One instance, made from the "AudioController"
/// prefab by GameControl.LoadResources; the sounds play through this object's AudioSource, and
/// nothing plays while the sound setting (GameData.readSound) is off.
/// </summary>
public class AudioController : MonoBehaviour
{
	public static AudioController instance = null;
	
	// One clip per AudioName value, set on the prefab.
	//BACKGROUND MANAGER
	public AudioClip clipButtonPress;
	public AudioClip clipBuyProps;
	public AudioClip clipClamp;
	public AudioClip clipSurprise;
	public AudioClip clipTennisLand;
	public AudioClip clipHitTennis;
	public AudioClip clipHitOut;
	public AudioClip clipTennisCrapNet;
	public AudioClip clipLoseGame_1;
	public AudioClip clipLoseGame_2;
	public AudioClip clipWinGland;
	public AudioClip clipWinOneGame;
	//BROADCASTER MANAGER
	public AudioClip clipAdvatange;
	public AudioClip clipAll;
	public AudioClip clipDeuce;
	public AudioClip clipDouble;
	public AudioClip clipFault;
	public AudioClip clipOut;
	public AudioClip clipReceiver;
	public AudioClip clipScores0;
	public AudioClip clipScores15;
	public AudioClip clipScores30;
	public AudioClip clipScores40;
	public AudioClip clipServer;
	
	private AudioSource audioSource;
	// whether effects are on (the saved sound setting)
	private bool effectOn = true;
	
	void Awake()
	{
		// Set in Awake, which runs during Instantiate, so the instance exists as soon as
		// LoadResources has created it.
		instance = this;
		audioSource = GetComponent<AudioSource>();
		if (!audioSource)
		{
			audioSource = gameObject.AddComponent<AudioSource>();
		}
		effectOn = GameData.readSound();
	}
	
	void OnDestroy()
	{
		if (instance == this)
		{
			instance = null;
		}
	}
	
	/// <summary>
	/// Plays the sound over anything still playing, so a second umpire call does not cut the first.
	/// </summary>
	public void PlaySound(AudioName name)
	{
		if (!effectOn)
		{
			return;
		}
		audioSource.PlayOneShot(GetClip(name));
	}
	
	public void StopAllSounds()
	{
		audioSource.Stop();
	}
	
	public void TurnOnEffect()
	{
		effectOn = true;
	}
	
	// Sounds still playing stop at once.
	public void TurnOffEffect()
	{
		effectOn = false;
		audioSource.Stop();
	}
	
	private AudioClip GetClip(AudioName name)
	{
		switch (name)
		{
		case AudioName.ButtonPress:		return clipButtonPress;
		case AudioName.BuyProps:		return clipBuyProps;
		case AudioName.Clamp:			return clipClamp;
		case AudioName.Surprise:		return clipSurprise;
		case AudioName.TennisLand:		return clipTennisLand;
		case AudioName.HitTennis:		return clipHitTennis;
		case AudioName.HitOut:			return clipHitOut;
		case AudioName.TennisCrapNet:	return clipTennisCrapNet;
		case AudioName.LoseGame_1:		return clipLoseGame_1;
		case AudioName.LoseGame_2:		return clipLoseGame_2;
		case AudioName.WinGland:		return clipWinGland;
		case AudioName.WinOneGame:		return clipWinOneGame;
		case AudioName.Advatange:		return clipAdvatange;
		case AudioName.All:				return clipAll;
		case AudioName.Deuce:			return clipDeuce;
		case AudioName.Double:			return clipDouble;
		case AudioName.Fault:			return clipFault;
		case AudioName.Out:				return clipOut;
		case AudioName.Receiver:		return clipReceiver;
		case AudioName.Scores0:			return clipScores0;
		case AudioName.Scores15:		return clipScores15;
		case AudioName.Scores30:		return clipScores30;
		case AudioName.Scores40:		return clipScores40;
		case AudioName.Server:			return clipServer;
		default:						return null;
		}
	}
}
