using UnityEngine;

/// <summary>
/// Copies the target's X and Z each frame but keeps its own height, so the shadow stays on the
/// ground.
/// </summary>
public class ShadowFollow : MonoBehaviour {
	public Transform follow;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// This check skips the update when no target is set or the target has been destroyed.
		if(follow)
			transform.position = new Vector3(follow.position.x, transform.position.y, follow.position.z);
	}
}
