/*
 * Shows the 3D model matching the stored player gender, hides the other, and has the shown model
 * call readDressAndOn.
 */
using UnityEngine;

public class Camera_model : MonoBehaviour {

	public GameObject objectMan;
	public GameObject objectGirl;
	public model_man modelMan;
	public model_girl modelGirl;
	
	public void Show () {
		bool boyTrigger = GameData.readIsBoyPlaying() ;
		if(boyTrigger)
		{
			objectMan.SetActiveRecursively(true);
			objectGirl.SetActiveRecursively(false);
			modelMan.readDressAndOn();
		}
		else
		{
			objectMan.SetActiveRecursively(false);
			objectGirl.SetActiveRecursively(true);	
			modelGirl.readDressAndOn();
		}
	
	}
}
