/*
 * Holds the visuals of one set card and toggles its lock tint, lock icon and selection highlight.
 */
using UnityEngine;

public class UI_ChooseSetItem : MonoBehaviour 
{
	public GUITexture textureLeftTopCup;
	public GUIText gameName_Top;
	public GUIText gameName_Down;
	public GUITexture BackGround;
	public GUITexture textureGround;
	public GUIText prizeCost;
	public GUITexture textureLock;
	public GameObject textureChoosed;
	
	public GameObject objectLock;
	
	public MyButton btChoose;
	public GameObject objectBtChoose;
	
	public Color32 LockColor = new Color32(0,0,0,64);
	public Color32 unLockColor = new Color32(0,0,0,0);
	
	void Start () 
	{
	}
	
	void Update () 
	{
	}
	
	/// <summary>
	/// Locking only tints the choose button with LockColor. Unlocking clears the tint and hides the
	/// lock icon, which this method never shows again.
	/// </summary>
	public void SetButtonLock(bool isLock)
	{
		if(isLock)
		{
			objectBtChoose.guiTexture.color = LockColor;
		}
		else
		{
			objectBtChoose.guiTexture.color = unLockColor;
			objectLock.guiTexture.enabled = false;
		}
	}
	
	public void Choosed(bool isChoosed)
	{
		if(isChoosed)
		{
			textureChoosed.guiTexture.enabled = true;
		}
		else
		{
			textureChoosed.guiTexture.enabled = false;
		}
	}
}
