/*
 * A slide switch for three settings: tie break, music and sound. While a drag is under way, the
 * knob follows the finger inside [minXvalue, maxXvalue]. On release after a tap or drag, the
 * stored GameData flag is flipped and the audio state is updated. Each later frame then moves the
 * knob toward the matching end and swaps the on/off graphics when it arrives. Init snaps the knob
 * to the stored value without animation. All of Update, including the animation, runs only while
 * SetButtonEnable(true) is in effect.
 */
using UnityEngine;

public class UI_MoveTheButton : MonoBehaviour {
	public enum buttonState{
		NULL,
		TouchBegin,
		TouchMove,
		TouchEnd,
	}
	public enum buttonType{
		NULL,
		TheBreak,
		TheMusic,
		TheSound,
	};
	Rect desRect;
	buttonState currentState=buttonState.NULL;
	public buttonType currentType=buttonType.NULL;
	float runToDes;
	bool runTrigger=false;
	bool runRight=false;
	/// <summary>
	/// These are knob x limits in GUITexture viewport units. minXvalue is the off end and maxXvalue
	/// is the on end, as Init and the release code place it.
	/// </summary>
	public float maxXvalue=0.8f;
	public float minXvalue=0.673f;
	public bool inputEnable=false;
	public GUITexture guiMyButton;
	public GUITexture guiTextureDes;
	public GUITexture guiOn;
	public GUITexture guiOff;
	/// <summary>
	/// Knob animation speed in viewport units per second. With the default bounds the travel is
	/// 0.127, so a full slide takes about 0.085 s.
	/// </summary>
	float runSpeed=1.5f;


	void Update () {
	
	
		if(!inputEnable)
			return;
		if(guiTextureDes==null||guiMyButton==null)
			return;

		if(Input.touchCount>0)
		{
			// The switch only arms when a touch begins inside the button's screen rect. Later
			// phases of a touch that began elsewhere find currentState NULL and are ignored.
			if(Input.GetTouch(0).phase==TouchPhase.Began)
			{
				Rect targetRect=guiMyButton.GetScreenRect();
				if(targetRect.Contains(Input.GetTouch(0).position))
				{
					currentState=buttonState.TouchBegin;
				}
			}
				
			if(Input.GetTouch(0).phase==TouchPhase.Moved)
			{
				switch(currentState)
				{
				case buttonState.NULL:
				break;
				// The first Moved frame only advances the state, so the knob starts following on
				// the second Moved frame.
				case buttonState.TouchBegin:
					currentState=buttonState.TouchMove;
				break;
				case buttonState.TouchMove:                                           
					// Horizontal drag is scaled by 1/width to fit GUITexture's 0..1 space, so the
					// knob tracks the finger.
					float dx=Input.GetTouch(0).deltaPosition.x/Screen.width;
					// The movement magnitude divided by GetDPI must exceed 0.001 before the knob
					// moves, so very small movements are dropped.
					float shift=Input.GetTouch(0).deltaPosition.magnitude/GlobalDefine.GetDPI();
					if(shift>0.001f)
					{
						// A step that would cross a bound puts the knob exactly on that bound
						// instead.
						if(guiTextureDes.transform.position.x+dx<minXvalue)
						{
							guiTextureDes.transform.position = new Vector3(minXvalue,guiTextureDes.transform.position.y,guiTextureDes.transform.position.z);
						}
						else if(guiTextureDes.transform.position.x+dx>maxXvalue)
						{
							guiTextureDes.transform.position = new Vector3(maxXvalue,guiTextureDes.transform.position.y,guiTextureDes.transform.position.z);
						}
						else
						{
							guiTextureDes.transform.Translate(dx,0.0f,0.0f);
						}
					}
				break;
				case buttonState.TouchEnd:
				break;
			}
		}
		if(Input.GetTouch(0).phase==TouchPhase.Ended)
		{
			switch(currentState)
			{
				case buttonState.NULL:
				break;
				
				// A tap (Began then Ended with no Moved) also reaches TouchEnd, so tapping toggles
				// just as dragging does.
				case buttonState.TouchBegin:
				currentState=buttonState.TouchEnd;
				break;
				
				case buttonState.TouchMove:
				currentState=buttonState.TouchEnd;
				break;
				
				case buttonState.TouchEnd:
				currentState=buttonState.TouchEnd;
				break;
			}
		}
			

			// The result depends only on the stored setting, not on where the knob was dropped.
			// For example, with music off, a knob dragged to the middle still animates right and
			// music turns on.
			if(currentState==buttonState.TouchEnd)
			{
				runTrigger=true;
				switch(currentType)
				{
					case buttonType.NULL:
				
					break;
				case buttonType.TheBreak:
					// Each case flips the stored flag: false is saved as 1 and the knob heads to
					// maxXvalue, true is saved as -1 and it heads to minXvalue.
					if(!GameData.readIsTieBreak())
					{
						runToDes=maxXvalue;
						runRight=true;
						GameData.saveIsTieBreak(1);
					}
					else
					{
						runToDes=minXvalue;
						runRight=false;
						GameData.saveIsTieBreak(-1);
					}
					break;
				case buttonType.TheMusic:
					if(!GameData.readMusic())
					{
						runToDes=maxXvalue;
						runRight=true;
						GameData.saveMusic(1);
						
						// Turning music on also starts the main menu track at once.
						AudioControllerUI.instance.TurnOnMusic();
						AudioControllerUI.instance.PlaySound(AudioNameUI.MainMenu);
	
					}
					else
					{
						runToDes=minXvalue;
						runRight=false;
						GameData.saveMusic(-1);
						AudioControllerUI.instance.TurnOffMusic();
					}
					break;
				case buttonType.TheSound:
					if(!GameData.readSound())
					{
						runToDes=maxXvalue;
						runRight=true;
						GameData.saveSound(1);
						AudioControllerUI.instance.TurnOnEffect();
					}
					else
					{
						runToDes=minXvalue;
						runRight=false;
						GameData.saveSound(-1);
						AudioControllerUI.instance.TurnOffEffect();
					}
					break;
				}
				// Resetting to NULL stops the toggle from firing again on the next frame.
				currentState=buttonState.NULL;	
			}
		}
		// The knob keeps moving each frame until it passes the target bound. It is then snapped
		// back onto the bound, and only then are the on/off graphics swapped.
		if(runTrigger)
		{
			if(runRight)
			{
				guiTextureDes.transform.Translate(runSpeed*Time.deltaTime,0.0f,0.0f);
				if(guiTextureDes.transform.position.x>maxXvalue)
				{
					guiTextureDes.transform.position = new Vector3(maxXvalue,guiTextureDes.transform.position.y,guiTextureDes.transform.position.z);
					runTrigger=false;
					guiOn.gameObject.active=true;
					guiOff.gameObject.active=false;
				}
				
			}
			else
			{
				guiTextureDes.transform.Translate(-runSpeed*Time.deltaTime,0.0f,0.0f);
				if(guiTextureDes.transform.position.x<minXvalue)
				{
					guiTextureDes.transform.position = new Vector3(minXvalue,guiTextureDes.transform.position.y,guiTextureDes.transform.position.z);
					runTrigger=false;
					guiOn.gameObject.active=false;
					guiOff.gameObject.active=true;
				}
			}
		}
	}

	/// <summary>
	/// Places the knob at the bound that matches the stored setting and shows the matching graphic.
	/// NULL type does nothing.
	/// </summary>
	public void Init()
	{
		switch(currentType)
		{
		case buttonType.NULL:
			
			break;
		case buttonType.TheBreak:
			if(!GameData.readIsTieBreak())
			{
				guiTextureDes.transform.position = new Vector3(minXvalue,guiTextureDes.transform.position.y,guiTextureDes.transform.position.z);
				guiOn.gameObject.active=false;
				guiOff.gameObject.active=true;
			}
			else
			{
				guiTextureDes.transform.position = new Vector3(maxXvalue,guiTextureDes.transform.position.y,guiTextureDes.transform.position.z);
				guiOn.gameObject.active=true;
				guiOff.gameObject.active=false;
			}
			break;
		case buttonType.TheMusic:

			if(!GameData.readMusic())
			{
				guiTextureDes.transform.position = new Vector3(minXvalue,guiTextureDes.transform.position.y,guiTextureDes.transform.position.z);
				guiOn.gameObject.active=false;
				guiOff.gameObject.active=true;
			}
			else
			{
				guiTextureDes.transform.position = new Vector3(maxXvalue,guiTextureDes.transform.position.y,guiTextureDes.transform.position.z);
				guiOn.gameObject.active=true;
				guiOff.gameObject.active=false;
			}
			break;
		case buttonType.TheSound:
			if(!GameData.readSound())
			{
				guiTextureDes.transform.position = new Vector3(minXvalue,guiTextureDes.transform.position.y,guiTextureDes.transform.position.z);
				guiOn.gameObject.active=false;
				guiOff.gameObject.active=true;
			}
			else
			{
				guiTextureDes.transform.position = new Vector3(maxXvalue,guiTextureDes.transform.position.y,guiTextureDes.transform.position.z);
				guiOn.gameObject.active=true;
				guiOff.gameObject.active=false;
			}
			break;
		}
	}
	public void SetButtonEnable(bool enable)
	{
		inputEnable=enable;

	}
}
