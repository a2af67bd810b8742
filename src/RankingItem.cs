/*
 * Fills one ranking row: Start turns on the rank, name and score texts, and ShowPlayer or ShowAI
 * activates one of the two row backgrounds and deactivates the other.
 */
using UnityEngine;

public class RankingItem : MonoBehaviour {

	public GUITexture 			backGround;
	public GUITexture 			upDown;
	public GUIText				Ranking;
	public GUIText				name;
	public GUIText 				scores; 
	public GameObject			backgroundPlayer;
	public GameObject			backgroundAI;
	
	void Start () 
	{
		Ranking.enabled = true;
		name.enabled = true;
		scores.enabled = true;
	}

	void Update () 
	{

	}
	
	public void ShowPlayer()
	{
		backgroundPlayer.SetActiveRecursively(true);
		backgroundAI.SetActiveRecursively(false);
	}
	
	public void ShowAI()
	{
		backgroundPlayer.SetActiveRecursively(false);
		backgroundAI.SetActiveRecursively(true);
	}
}
