/*
 * Dresses the girl model from saved data and previews single store items on it. readDressAndOn
 * copies seven slot indices from GameData; a slot of -1 hides its part, and any other value loads
 * a texture by the path in the matching Store array. Textures go onto sharedMaterial, so every
 * renderer that uses that material changes too. playAnimation moves the model between a walk-in
 * start point and a display point.
 */
using UnityEngine;

public class model_girl : MonoBehaviour 
{
	

	
	public GameObject objectCap;
	public GameObject objectScarf;
	public GameObject objectClothes;
	public GameObject objectRacket;
	public GameObject objectArmsAndLegs;
	public GameObject objectFace;
	public GameObject objectHair;
	
	/// <summary>
	/// Slot order: 0 arms and legs, 1 clothes, 2 hair, 3 cap, 4 scarf, 5 face, 6 racket.
	/// dressClothes reads slot 0, so readDressAndOn must run first.
	/// </summary>
	int[] currentDress = new int[7];
	
	Vector3 girlStartPosition = new Vector3(-0.07940427f, -1.034698f, 2.068264f);
    Vector3 girlShowPosition = new Vector3(-0.0727383f, -1.760272f, -0.03848001f);
	
	public void readDressAndOn()
	{
		int[] girlDress = new int[7];
		// The array returned by GameData replaces the new one, and the loop reads seven entries
		// from it, so it must hold at least seven.
		girlDress = GameData.readGirlPlayerCurrentDress();
		
		for(int i=0; i<7; i++)
		{
			currentDress[i] = girlDress[i];
		}
		
		int NOT = -1;
		
		if(currentDress[0]!=NOT)
		{
			objectArmsAndLegs.active = true;
			objectArmsAndLegs.renderer.sharedMaterial.mainTexture = Resources.Load(Store.girlArmsAndLegs[currentDress[0]]) as Texture;
		}
		else
		{
			objectArmsAndLegs.active = false;
		}
		
		
		if(currentDress[1]!=NOT)
		{
			objectClothes.active = true;
			objectClothes.renderer.sharedMaterial.mainTexture = Resources.Load(Store.girlClothes[currentDress[1]]) as Texture;
		}
		else
		{
			objectClothes.active = false;
		}
		
		if(currentDress[2]!=NOT)
		{
			objectHair.active = true;
			objectHair.renderer.sharedMaterial.mainTexture = Resources.Load(Store.girl_hair[currentDress[2]]) as Texture;
		}
		else
		{
			objectHair.active = false;
		}
		
		if(currentDress[3]!=NOT)
		{
			objectCap.active = true;
			objectCap.renderer.sharedMaterial.mainTexture = Resources.Load(Store.cap[currentDress[3]]) as Texture;
		}
		else
		{
			objectCap.active = false;
		}
		
		if(currentDress[4]!=NOT)
		{
			objectScarf.active = true;
			objectScarf.renderer.sharedMaterial.mainTexture = Resources.Load(Store.cap[currentDress[4]]) as Texture;
		}
		else
		{
			objectScarf.active = false;
		}
		
		if(currentDress[5]!=NOT)
		{
			objectFace.active = true;
			objectFace.renderer.sharedMaterial.mainTexture = Resources.Load(Store.girlFace[currentDress[5]]) as Texture;
		}
		else
		{
			objectFace.active = false;
		}
		
		if(currentDress[6]!=NOT)
		{
			objectRacket.active = true;
			objectRacket.renderer.sharedMaterial.mainTexture = Resources.Load(Store.racket[currentDress[6]]) as Texture;
		}
		else
		{
			objectRacket.active = false;
		}
	}
	
	/// <summary>
	/// Accepts indices 0 through 7 inclusive; any other value returns with the model unchanged.
	/// </summary>
	public void dressRacket(int index)
	{
		if(index < 0 || index > 7)
		{
			return ;
		}
		objectRacket.active = true;
		objectRacket.renderer.sharedMaterial.mainTexture = Resources.Load(Store.racket[index]) as Texture;
	}
	public void dressCap(int index)
	{
		if(index < 0 || index > 7)
		{
			return ;
		}
		// Cap and scarf are exclusive: wearing one hides the other.
		objectCap.active = true;
		objectScarf.active = false;
		objectCap.renderer.sharedMaterial.mainTexture = Resources.Load(Store.cap[index]) as Texture;
	}
	public void dressScarf(int index)
	{
		if(index < 0 || index > 7)
		{
			return ;
		}
		objectScarf.active = true;
		objectCap.active = false;
		objectScarf.renderer.sharedMaterial.mainTexture = Resources.Load(Store.cap[index]) as Texture;
	}
	public void dressClothes(int index)
	{
		if(index < 0 || index > 5)
		{
			return ;
		}
		
		objectClothes.active = true;
		// The texture comes from a two-dimensional table indexed by the item and the saved
		// arms-and-legs slot. For example, index 2 with slot 0 equal to 1 reads
		// AI_Girl_picture_to_clothes[2, 1]. Accepted indices are 0 through 5.
		objectClothes.renderer.sharedMaterial.mainTexture = Resources.Load(Store.girlClothes[Store.AI_Girl_picture_to_clothes[index, currentDress[0]]]) as Texture;
	}
	
	public enum girlAni
	{
		ANI_WALK = 0,
		ANI_STOP = 1,
	}
	
	
	/// <summary>
	/// WALK loops the "Walk" clip with a 0.1 second crossfade at the start position; STOP halts
	/// every animation and moves the model to the display position.
	/// </summary>
	public void playAnimation(girlAni currentAni)
	{
		switch (currentAni)
		{
			case girlAni.ANI_WALK:
				animation["Walk"].wrapMode = WrapMode.Loop;
				animation.CrossFade("Walk",0.1f);
				transform.position = girlStartPosition;
				break;
			case girlAni.ANI_STOP:
				animation.Stop();
				transform.position = girlShowPosition;
				break;
			default:return ;
		}
	}
}
