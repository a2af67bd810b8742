using UnityEngine;

/// chooseplayer item GUITexture  
public class ChoosePlayerItem : MonoBehaviour {

	/// <summary>
	/// The render camera used to compute the relative size of the gui texture
	/// </summary>
	public Camera renderCamera;
	/// <summary>
	/// The main texture of this item, if the character is not this item, you should add this texture
	/// to the unity charater to make this item.
	/// </summary>
	public GUITexture mainChildTexture;
	/// <summary>
	/// The player UI which is represent this item
	/// </summary>
	public GUITexture player;
	
	/// <summary>
	/// The relative width and height.
	/// </summary>
	public Vector2 relativeWidthHeight;
	/// <summary>
	/// set true if the item uses its own gui texture as the main texture.
	/// </summary>
	public bool isTextureItSelf;
	/// <summary>
	/// The static texture index.
	/// </summary>
	public int textureIndex;
	
	/// <summary>
	/// init the relative width and height
	/// </summary>
	void Start () {
		// Falls back to this object's own GUITexture when no child texture is set.
		if(mainChildTexture == null)
		{
			mainChildTexture = guiTexture;
			isTextureItSelf = true;
		}
		
		if(mainChildTexture == null)
		{
			Debug.LogError("add guitexture to "+name);
			return ;
		}
		if(mainChildTexture.pixelInset.width < 0 || mainChildTexture.pixelInset.height < 0)
		{
			Debug.LogWarning(mainChildTexture.name+"'s  pixelInset.width or height could't < 0");
		}
		// Size is stored as a fraction of the camera's pixel size, or of the screen without one,
		// so isInScreen can compare it with viewport positions.
		if(renderCamera == null)
		{
			relativeWidthHeight = new Vector2(mainChildTexture.pixelInset.width/Screen.width,
				mainChildTexture.pixelInset.height/Screen.height);
		}
		else
		{
			relativeWidthHeight = new Vector2(mainChildTexture.pixelInset.width/renderCamera.pixelWidth,
				mainChildTexture.pixelInset.height/renderCamera.pixelHeight);
		}
		
	}
	
	/// <summary>
	/// check if the item is out of screen and disable it
	/// </summary>
	void Update () {
		if(isInScreen())
		{
			/// if the UI is not shown or has no texture while the item is in screen, enable it again
			if(mainChildTexture.gameObject.active == false || player.texture == null)
			{
				gameObject.SetActiveRecursively(true);	
			}
		}
		else
		{
			if(mainChildTexture.gameObject.active == true)
			{
				// Deactivating recursively also turns this object off; it is turned back on so
				// Update keeps running and can show the children again.
				gameObject.SetActiveRecursively(false);
				gameObject.active = true;
			}
		}
	}
	
	/// <summary>
	/// detect if the is in the screen
	/// </summary>
	/// <returns>
	/// The in screen.
	/// </returns>
	bool isInScreen()
	{
		float halfWidth = mainChildTexture.transform.localScale.x * 0.5f;
		float halfHeight = mainChildTexture.transform.localScale.y * 0.5f;
		// y+height/2 , with texture gui y is the bottom 
		if((mainChildTexture.transform.position.x - halfWidth) > 1.2 || 
			(mainChildTexture.transform.position.y - halfHeight) > 1.2)
		{
			return false;
		}
		if((mainChildTexture.transform.position.x + relativeWidthHeight.x + halfWidth)< -0.2 || 
			(mainChildTexture.transform.position.y + relativeWidthHeight.y +halfHeight)< -0.2)
		{
			return false;
		}
		return true;
	}
}
