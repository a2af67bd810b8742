/*
 * Shows a background hierarchy and then hides the top pieces that the chosen ShowStyle does not
 * use.
 */
using UnityEngine;

public class UI_Background : MonoBehaviour {

	public GameObject wideTop;
	public GameObject narrowTop;
	public GameObject leftTop;
	public GameObject rightTop;

	public enum ShowStyle 
	{
			showWideTop,
			showNarrowTop,			
			showWithoutTopSides
	};
	
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void Show( ShowStyle showStyle )
	{
		// Everything is reactivated first so a piece hidden by an earlier Show comes back.
		gameObject.SetActiveRecursively(true);
		
		switch(showStyle)
		{
		case UI_Background.ShowStyle.showWideTop:
			narrowTop.SetActiveRecursively(false);
			break;
		case UI_Background.ShowStyle.showNarrowTop:
			wideTop.SetActiveRecursively(false);
			break;
		case UI_Background.ShowStyle.showWithoutTopSides:
			narrowTop.SetActiveRecursively(false);
			
			// Only these objects' own flags are cleared, not their children's.
			leftTop.active=false;
			rightTop.active=false;
			break;
		}
		

	}
	
	public void Hide()
	{
		gameObject.SetActiveRecursively(false);
	}
}
