/*
 * Enumerates sound identifiers: effects and match-result sounds first, then spoken score and call
 * announcements, in two groups.
 */
using UnityEngine;

public enum AudioName
{
	//BACKGROUND MANAGER 
	ButtonPress, 
	BuyProps, 
	Clamp, 
	Surprise,
	
	TennisLand, 
	HitTennis, 
	HitOut, 
	TennisCrapNet,	
	
	LoseGame_1,
	LoseGame_2,
	WinGland,
	WinOneGame,
	//BROADCASTER MANAGER
	Advatange,	
	All,	
	Deuce, 	
	Double, 
	Fault, 
	Out, 	
	Receiver, 	
	Scores0, 
	Scores15, 
	Scores30, 
	Scores40, 
	Server
};
