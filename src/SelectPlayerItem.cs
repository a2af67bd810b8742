/*
 * Shows or hides a GUITexture item depending on whether it lies in the 0 to 1 screen area, and can
 * load a face picture into it. Start picks the texture (a child's or the object's own) and caches
 * its size as a fraction of the screen or render camera. Update feeds that fraction to isInScreen
 * every frame.
 */
using UnityEngine;
using System.Collections;

public class SelectPlayerItem : MonoBehaviour {

	public GUITexture playerPicture;
	public GUIText playerName;
	public int textureIndex;
	public Camera renderCamera;
	public GUITexture mainChildTexture;
	public Vector2 relativeWidthHeight;
	public bool isTextureItSelf;
	public bool isBoy = true;

	// Use this for initialization
	void Start () {
		if(mainChildTexture == null)
		{
			mainChildTexture = guiTexture;
			isTextureItSelf = true;
		}
		if(mainChildTexture ==null )
		{
			Debug.LogError("add guitexture to "+transform.name);
			return;
		}


		if(mainChildTexture.pixelInset.width<0 || mainChildTexture.pixelInset.height<0 ){
			Debug.LogWarning(mainChildTexture.name+"'s  pixelInset.width or height could't < 0" );
		}
		if(renderCamera==null){
			// Pixel size as a fraction of the screen: a 200-pixel-wide inset on an 800-pixel
			// screen gives 0.25.
			relativeWidthHeight = new Vector2( mainChildTexture.pixelInset.width/Screen.width ,mainChildTexture.pixelInset.height/Screen.height );
		}else{
			relativeWidthHeight = new Vector2(  mainChildTexture.pixelInset.width/ renderCamera.pixelWidth , mainChildTexture.pixelInset.height/renderCamera.pixelHeight );
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(isInScreen()){
			if(isTextureItSelf && !mainChildTexture.enabled){
				mainChildTexture.enabled=true;
			}
			if(!mainChildTexture.gameObject.active ){
				gameObject.SetActiveRecursively(true);
			}
		}
		else{		
			if(isTextureItSelf){
				if(mainChildTexture.enabled){
					mainChildTexture.enabled=false;
				}
			}
			else{
				if( mainChildTexture.gameObject.active ){
					// Deactivates the whole hierarchy, then reactivates this object alone so
					// Update keeps running and can bring the children back.
					gameObject.SetActiveRecursively(false);
					gameObject.active=true;
				}
			}
			
		}
	}

	IEnumerator CreateTexture(){
		if(isBoy){
			playerPicture.texture=(Texture) Resources.Load(Store.manFaceDir+(textureIndex+1).ToString() ); 
		}else{
			playerPicture.texture=(Texture) Resources.Load(Store.girlFaceDir+(textureIndex+1).ToString() ); 
		}
		
		Resources.UnloadUnusedAssets();
		
		yield return 0;
	}

	bool isInScreen(){
		float half_x =  mainChildTexture.transform.localScale.x *0.5f ;
		float half_y  =  mainChildTexture.transform.localScale.y * 0.5f;

		// Off the right or top: the left or bottom edge, minus half the scale, is already past 1.
		if(mainChildTexture.transform.position.x - half_x >1 || mainChildTexture.transform.position.y - half_y>1){
			return false;
		}
		// Off the left or bottom: even after adding the cached size and half the scale, the far
		// edge is still below 0.
		if(mainChildTexture.transform.position.x + relativeWidthHeight.x + half_x <0 || 
		   mainChildTexture.transform.position.y + relativeWidthHeight.y+ half_y <0 )
		{
			return false;
		}
		return true;
	}



}
