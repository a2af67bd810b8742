/*
 * Stops showing a GUITexture, its own or a given child's, while its transform position falls
 * outside a padded viewport range, and shows it again when it returns. Start works out the
 * texture's pixel size as a fraction of the screen or camera, and Update uses that in isInScreen
 * each frame.
 */
using UnityEngine;

public class UIHideSwitcher : MonoBehaviour {
	
	public Camera renderCamera;
	public GUITexture mainChildTexture;
	public Vector2 relativeWidthHeight;
	public bool isTextureItSelf;

	// Use this for initialization
	void Start () {
		if( mainChildTexture==null )
		{
			// Without a given texture, the component's own GUITexture is switched by enabling it
			// rather than by deactivating objects.
			mainChildTexture = guiTexture;
			isTextureItSelf = true;
		}
		
		if( mainChildTexture==null )
		{
			return;
		}
		
		if( renderCamera==null )
		{
			// E.g. a 200-pixel-wide inset on an 800-pixel screen gives 0.25.
			relativeWidthHeight 
				= new Vector2(mainChildTexture.pixelInset.width/Screen.width, 
				              mainChildTexture.pixelInset.height/Screen.height );
		}
		else
		{
			relativeWidthHeight 
				= new Vector2(mainChildTexture.pixelInset.width/renderCamera.pixelWidth, 
				              mainChildTexture.pixelInset.height/renderCamera.pixelHeight );	
		}
	}
	
	// Update is called once per frame
	void Update () {
		if( isInScreen() )
		{
			if( isTextureItSelf==true )
			{
				if( mainChildTexture.enabled==false)
				{
					mainChildTexture.enabled = true;
				}
			}
			else
			{
				if(mainChildTexture.gameObject.active==false)
				{
					gameObject.SetActiveRecursively(true);
				}
			}
		}
		else
		{
			if( isTextureItSelf==true )
			{
				if( mainChildTexture.enabled==true)
				{
					mainChildTexture.enabled = false;
				}
			}
			else
			{
				if(mainChildTexture.gameObject.active==true)
				{
					gameObject.SetActiveRecursively(false);
					// Reactivates only this object so its Update keeps running and can show the
					// children again.
					gameObject.active = true ;
				}
			}
		}
	}
	
	bool isInScreen()
	{
		// Positions are in viewport units: hidden once the near edge passes 1 or the far edge,
		// padded by the relative size, falls below -0.5.
		float scaleHalfX = mainChildTexture.transform.localScale.x*0.5f;
		float scaleHalfY = mainChildTexture.transform.localScale.y*0.5f;
		
		
		//on the top-right of the screen, out!
		if( mainChildTexture.transform.position.x - scaleHalfX > 1)
		{
			return false;
		}
		if( mainChildTexture.transform.position.y - scaleHalfY > 1)
		{
			return false;
		}
		
		
		//on the bottom-left of the screen, out!
		if( mainChildTexture.transform.position.x + relativeWidthHeight.x+  scaleHalfX < -0.5f )
		{
			return false;
		}
		if( mainChildTexture.transform.position.y + relativeWidthHeight.y + scaleHalfY < -0.5f)
		{
			return false;
		}
		
		return true;
	}
	
}
