using UnityEngine;

//creator should address in your parent UI_Prefab

public class UICreator  {

	private GameObject ojUI;
	public UICreator(){}

	//default is destroy
	public bool willDestroy {
		get{
			return true;
		}
		set{
		}
	} 

	//transform :prefab will add to your child
	//UIPrefabName : /Resources/UI/**/***  you should add your path to special circumstances
	public GameObject createUI(Transform transform,string UIPrefabName){
		// A missing prefab is only logged; Instantiate then receives null.
		Object prefab = Resources.Load(UIPrefabName);
		if( prefab == null){
			Debug.LogWarning("forget make a "+ UIPrefabName + " prefab in Resources folder");

		}
		// The latest created object replaces the stored one, so desdroyUI only destroys the most
		// recent.
		ojUI=GameObject.Instantiate(prefab) as GameObject;
		if( ojUI!=null){
			ojUI.transform.parent=transform;
		}else{
			Debug.LogWarning("create "+ transform.name +" UI failed");
		}
		return ojUI;
	}

	public void desdroyUI(){
		Object.Destroy(ojUI);
		ojUI=null;
		// Unloading and collecting after destroy frees the prefab's textures at the cost of a
		// pause.
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
	}
}
