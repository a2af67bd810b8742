using UnityEngine;

/// <summary>
/// Keeps the first live instance of T; a later duplicate is logged and left out of the static
/// field.
/// </summary>
public class MonoInstance<T> :MonoBehaviour where T:MonoInstance<T>
{
	public static T instance;
	public void Awake(){
		if( instance!=null && instance!=this ){
			Debug.LogWarning(instance.name+" instance should be singleton!");
			return;
		}
		instance =(T)this;
	}
	
	/// <summary>
	/// Only the kept instance clears the field when it is destroyed; a duplicate leaves it.
	/// </summary>
	public void OnDestroy(){
		if( instance==this )
			instance=null;
	}
}
