/*
 * Dresses the man model from saved data and previews single store items on it. The pattern is the
 * girl model's, with eleven slots. The sleeve and neck parts copy the clothes texture, a separate
 * neck object fills in whenever the clothes neck is hidden, and hair is split across three
 * objects. Every texture goes onto sharedMaterial.
 */
using UnityEngine;

public class model_man : MonoBehaviour {

	public GameObject objectCap;
	public GameObject objectScarf;
	public GameObject objectClothes;
	
	public GameObject objectClothesNeck;
	public GameObject objectClothesSleeve;
	
	public GameObject objectRacket;
	
	public GameObject objectRecyleNeck;
	
	public GameObject objectArmsAndLegs;
	public GameObject objectFace;
	public GameObject objectHair1;
	public GameObject objectHair2;
	public GameObject objectHair3;
	
	/// <summary>
	/// Slot order: 0 arms and legs, 1 clothes, 2 sleeve, 3 neck, 4 face, 5 cap, 6 scarf, 7 to 9
	/// hair, 10 racket. dressClothes reads slot 0.
	/// </summary>
	int[] currentDress = new int[11];
	
	/// <summary>
	/// A slot holding this value hides its part.
	/// </summary>
	int NOT = -1;
	
	Vector3 manStartPosition = new Vector3(-0.07f,-1.052788f,2.101558f);

	Vector3 manShowPosition = new Vector3(-0.0745583f, -1.860529f, 0.5735164f);
	
	public void readDressAndOn()
	{
		int[] manDress = new int[11];
		// The loop reads eleven entries from this array, so GameData must return at least eleven.
		manDress = GameData.readBoyPlayerCurrentDress();
		
		for(int i=0; i<11; i++)
		{
			currentDress[i] = manDress[i];
		}

		if(currentDress[0]!=NOT)
		{
			objectArmsAndLegs.active = true;
			objectArmsAndLegs.renderer.sharedMaterial.mainTexture = Resources.Load(Store.armsAndLegs[currentDress[0]]) as Texture;
		}
		else
		{
			objectArmsAndLegs.active = false;
		}
		
		if(currentDress[1]!=NOT)
		{
			objectClothes.active = true;
			objectClothes.renderer.sharedMaterial.mainTexture = Resources.Load(Store.clothes[currentDress[1]]) as Texture;
		}
		else
		{
            objectClothes.active = false;
		}
		
		if(currentDress[2]!=NOT)
		{
			objectClothesSleeve.active = true;
			// This copies whatever the clothes material holds now, so slot 1 has to be handled
			// first. If slot 1 is -1, the copied texture is the one left from earlier.
			objectClothesSleeve.renderer.sharedMaterial.mainTexture = objectClothes.renderer.sharedMaterial.mainTexture;
		}
		else
		{
			objectClothesSleeve.active = false;
		}
		
		if(currentDress[3]!=NOT)
		{
			objectClothesNeck.active = true;
			// The clothes neck and objectRecyleNeck are exclusive; exactly one of the two is
			// shown.
			objectRecyleNeck.SetActiveRecursively(false);
			objectClothesNeck.renderer.sharedMaterial.mainTexture = objectClothes.renderer.sharedMaterial.mainTexture;
		}
		else
		{
			objectRecyleNeck.SetActiveRecursively(true);
			objectClothesNeck.active = false;	
		}
		
		if(currentDress[4]!=NOT) 
		{
			objectFace.active = true;
			objectFace.renderer.sharedMaterial.mainTexture = Resources.Load(Store.faces[currentDress[4]]) as Texture;
		}
		else
		{
			objectFace.active = false;
		}
		
		if(currentDress[5]!=NOT)
		{
			objectCap.active = true;
			objectCap.renderer.sharedMaterial.mainTexture = Resources.Load(Store.cap[currentDress[5]]) as Texture;
		}
		else
		{
			objectCap.active = false;
		}
		
		if(currentDress[6]!=NOT)
		{
			objectScarf.active = true;
			objectScarf.renderer.sharedMaterial.mainTexture = Resources.Load(Store.cap[currentDress[6]]) as Texture;
		}
		else
		{
			objectScarf.active = false;
		}
		
		if(currentDress[7]!=NOT)
		{
			objectHair1.active = true;
			objectHair1.renderer.sharedMaterial.mainTexture = Resources.Load(Store.hair[currentDress[7]]) as Texture;
		}
		else
		{
			objectHair1.active = false;
		}
		
		if(currentDress[8]!=NOT)
		{
			objectHair2.active = true;
			objectHair2.renderer.sharedMaterial.mainTexture = Resources.Load(Store.hair[currentDress[8]]) as Texture;
		}
		else
		{
			
			objectHair2.active = false;
		}
		
		if(currentDress[9]!=NOT)
		{
			objectHair3.active = true;
			objectHair3.renderer.sharedMaterial.mainTexture = Resources.Load(Store.hair[currentDress[9]]) as Texture;
		}
		else
		{
			objectHair3.active = false;
		}
		
		if(currentDress[10]!=NOT)
		{
			objectRacket.active = true;
			objectRacket.renderer.sharedMaterial.mainTexture = Resources.Load(Store.racket[currentDress[10]]) as Texture;
		}
		else
		{
			objectRacket.active = false;
		}
	}
	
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
	/// <summary>
	/// Accepts 0 through 6 and always hides the sleeve. Indices below 2 read AI_Man_Clothes by item
	/// and arms slot and show the separate neck; for example, index 1 with slot 0 equal to 2 reads
	/// AI_Man_Clothes[1, 2]. Indices of 2 or more read AI_Man_Picture_to_clothes[index] and show
	/// the clothes neck in its place.
	/// </summary>
	public void dressClothes(int index)
	{
		if(index < 0 || index > 6)
		{
			return ;
		}
		objectClothes.active = true;
		
		objectClothesSleeve.active = false;
		objectClothesNeck.active = false;
	
		if(index < 2)
		{
			objectClothesNeck.active = false;
			objectRecyleNeck.SetActiveRecursively(true);		
			
			objectClothes.renderer.sharedMaterial.mainTexture = Resources.Load(Store.clothes[Store.AI_Man_Clothes[index, currentDress[0]]]) as Texture;
		}
		else
		{
			objectClothes.renderer.sharedMaterial.mainTexture = Resources.Load(Store.clothes[Store.AI_Man_Picture_to_clothes[index]]) as Texture;
			objectRecyleNeck.SetActiveRecursively(false);		
			
			objectClothesNeck.active = true;
		}
	}
	
	public enum manAni
	{
		ANI_WALK = 0,
		ANI_STOP = 1,
	}
	
	/// <summary>
	/// WALK loops "Walk" with a 0.1 second crossfade at manStartPosition; STOP halts animation at
	/// manShowPosition.
	/// </summary>
	public void playAnimation(manAni currentAni)
	{
		switch (currentAni)
		{
			case manAni.ANI_WALK:
				animation["Walk"].wrapMode = WrapMode.Loop;
				animation.CrossFade("Walk",0.1f);
				transform.position = manStartPosition;
				break;
			case manAni.ANI_STOP:
				
				animation.Stop();
				transform.position = manShowPosition;
				break;
			default:return ;
		}
	}
	
}
