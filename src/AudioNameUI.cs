/*
 * Enumerates sound identifiers for menu music, button clicks, coins and purchases.
 */
using UnityEngine;

public enum AudioNameUI 
{
	MainMenu,
	MainMenu_Button,
	ButtonPress,
	BackButton,
	Coin,
	BuyProps
};
