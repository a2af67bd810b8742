/*
 * Holds shared constants and screen-scaling values. Init, called by GameState during setup,
 * compares the current screen with an 800×480 reference to get scale factors, and puts the width
 * into one of three bands.
 */
using UnityEngine;

public class GlobalDefine {
	
	public	const int			AI_NUMBER			=	32;
	public	const int			MAN_LIMB			=	11;
	public	const int			NOT					=	-1;
	public	const int			RACKET_NUMBER		=	7;
	public	const int			CAP_NUMBER			=	7;
	public	const int			SCARF_NUMBER		=	7;
	public	const int			MAN_CLOTHES_NUMBER	=	6;
	public	const int			GIRL_CLOTHES_NUMBER	=	5;
	public 	const int 			GIRL_LIMB			=	7;
	public 	const int 			worldTourNumber		=	14;
	public	static float		timeScaleSpeed		=	1.2f;
	public	static float		STANDARD_SCREEN_WIDETH	=	800;
	public	static float		STANDARD_SCREEN_HEIGHT	=	480;
	
	public static screenArea	currentScreenArea		=	screenArea.equal800;

	public	static float		DEAULT_SCREEN_DPI		=	235.3703f;
	
	public static Vector2		screenScale;
	public	static float		screenScaleX;
	public	static float		screenScaleY;

	public static void	Init()
	{
		// The initPara guard turns later calls into no-ops, so the values reflect the screen at
		// the first call. Example: 1280×720 gives scale 1.6×1.5 and largeThan800. Widths from 750
		// to 850 inclusive count as equal800.
		if(initPara == false)
		{
			screenScale.x	=	Screen.width / STANDARD_SCREEN_WIDETH;
			screenScale.y	=	Screen.height / STANDARD_SCREEN_HEIGHT;
			screenScaleX	=	Screen.width / STANDARD_SCREEN_WIDETH;
			screenScaleY	=	Screen.height / STANDARD_SCREEN_HEIGHT;
		
			if(Screen.width > STANDARD_SCREEN_WIDETH + 50)
			{
				currentScreenArea	=	screenArea.largeThan800;
			}				
			else if(Screen.width < STANDARD_SCREEN_WIDETH - 50)
			{
				currentScreenArea	=	screenArea.smallThan800;
			}
			else 
			{
				currentScreenArea	=	screenArea.equal800;	
			}
		}
		
		initPara	=	true;
	}

	public static float GetDPI()
	{
		// Unity reports a dpi of 0 when it cannot find the value, so the fixed default is used
		// then.
		return Screen.dpi == 0 ? DEAULT_SCREEN_DPI : Screen.dpi;		
	}
	
	public static Vector3 ScreenToWorldPoint(Camera cam,Vector3 screenPoint)
	{
	    return cam.ScreenToWorldPoint(screenPoint);
	}

	public enum screenArea {
		largeThan800	=	0,
		equal800		=	1,
		smallThan800	=	2
	};

	public static bool initPara = false;
}
