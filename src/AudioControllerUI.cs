using UnityEngine;

/// <summary>
/// Sound of the menu scene: the looping menu music and the button effects, each on its own
/// AudioSource and each following the saved music and sound settings.
/// </summary>
public class AudioControllerUI : MonoBehaviour {

	public static AudioControllerUI instance;

	// One clip per AudioNameUI value, set in the scene.
	public AudioClip clipMainMenu;
	public AudioClip clipMainMenu_Button;
	public AudioClip clipButtonPress;
	public AudioClip clipBackButton;
	public AudioClip clipCoin;
	public AudioClip clipBuyProps;
	public AudioSource musicSource;
	public AudioSource effectSource;

	bool musicOn = true;
	bool effectOn = true;

	void Awake()
	{
		instance = this;
		musicOn = GameData.readMusic();
		effectOn = GameData.readSound();
	}

	/// <summary>
	/// The menu music starts with the scene when the music setting is on.
	/// </summary>
	void Start()
	{
		PlaySound(AudioNameUI.MainMenu);
	}

	/// <summary>
	/// MainMenu is the music and loops; every other name is a one-shot effect.
	/// </summary>
	public void PlaySound(AudioNameUI name)
	{
		if(name == AudioNameUI.MainMenu)
		{
			if(musicOn)
			{
				musicSource.clip = clipMainMenu;
				musicSource.loop = true;
				musicSource.Play();
			}
		}
		else if(effectOn)
		{
			effectSource.PlayOneShot(GetClip(name));
		}
	}

	/// <summary>
	/// Only allows the music; the caller restarts it with PlaySound(AudioNameUI.MainMenu).
	/// </summary>
	public void TurnOnMusic()
	{
		musicOn = true;
	}

	public void TurnOffMusic()
	{
		musicOn = false;
		musicSource.Stop();
	}

	public void TurnOnEffect()
	{
		effectOn = true;
	}

	public void TurnOffEffect()
	{
		effectOn = false;
		effectSource.Stop();
	}

	private AudioClip GetClip(AudioNameUI name)
	{
		switch(name)
		{
		case AudioNameUI.MainMenu:			return clipMainMenu;
		case AudioNameUI.MainMenu_Button:	return clipMainMenu_Button;
		case AudioNameUI.ButtonPress:		return clipButtonPress;
		case AudioNameUI.BackButton:		return clipBackButton;
		case AudioNameUI.Coin:				return clipCoin;
		case AudioNameUI.BuyProps:			return clipBuyProps;
		default:							return null;
		}
	}
}
