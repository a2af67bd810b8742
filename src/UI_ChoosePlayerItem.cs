using UnityEngine;

/// <summary>
/// choose player item that show singal player's information in list 
/// </summary>
public class UI_ChoosePlayerItem : MonoBehaviour 
{	
	/// <summary>
	/// The player UI which is represent this item
	/// </summary>
	public GUITexture AIPhoto;
	/// <summary>
	/// The player name.
	/// </summary>
	public GUIText playerName;
	/// <summary>
	/// enable this texture if this item selected.
	/// </summary>
	public GUITexture textureChoosed;
	public MyButton btChoose;
	
	/// <summary>
	/// Only toggles the highlight texture; the button state is untouched.
	/// </summary>
	public void Choosed(bool isChoosed)
	{
		if(isChoosed==true)
		{
			textureChoosed.guiTexture.enabled = true;
		}
		else
		{
			textureChoosed.guiTexture.enabled = false;
		}
	}
}
