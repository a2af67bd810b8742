/*
 * Turns a GUITexture into a pressable button by polling touches and the left mouse button each
 * frame and testing them against the texture's screen rectangle. A press that starts inside moves
 * the button to ACTIVED, leaving the rect drops it to NORMAL, and a release inside sets isClicked
 * for other scripts to poll. Every state change goes through SetState, which lazily runs Init and
 * then applies the visual effect chosen by button_actived_type. Init must capture the original
 * texture and inset before any state change, which is why SetState and show call it too.
 */
using UnityEngine;

public class MyButton : MonoBehaviour {
	public enum ButtonState
	{
		NORMAL,
		DISABLE,
		ACTIVED,
	}
	
	public enum ButtonActiveType
	{
		NONE,
		CHANGE_SCALE,
		CHANGE_COLOR,
		CHANGE_TEXTURE,
		ANIMATED,
		EXTEND,
	}

    //用于切换两张图，作为按钮的两种图形
    public GUITexture relativeGUI;
    /// <summary>
    /// Index 0 is put on relativeGUI in the NORMAL state and index 1 in the ACTIVED and DISABLE
    /// states, when button_actived_type is CHANGE_TEXTURE.
    /// </summary>
    public Texture[] buttonTexture;
    public Texture activedTexture;   //shown on this button's own GUITexture while pressed, when set
	public ButtonActiveType button_actived_type = ButtonActiveType.CHANGE_TEXTURE;
	public ButtonState button_state ;
	/// <summary>
	/// Texture restored by SetNormal; taken from guiTexture in Init and again each time SetActived
	/// swaps in activedTexture.
	/// </summary>
	Texture normalTexture;

    //用于下陷按钮
    public float offset;
    private Rect normalPixelInset;
    /// <summary>
    /// Copy of the scaled normal inset moved up by offset pixels; applied on press unless the type
    /// is EXTEND or ANIMATED.
    /// </summary>
    private Rect activedPixelInset;
    
    public Vector3 activedScale = new Vector3(0.01f, 0.01f, 0f);
	public Color32 activedColor = new Color32(64, 64, 64, 128);
	public Color32 normalColor = new Color32(128, 128, 128, 128);

    //调色代理
    public delegate void NormalMethod(int thisID);
    public NormalMethod normalMethod=null;
    public delegate void ActivedMethdod(int thisID);
    public ActivedMethdod activedMethod=null;
    public delegate void DisableMethod(int thisID);
    public DisableMethod disableMethod = null;

    //BUTTON 声音
    public bool isPressSound = true;

	/// <summary>
	/// Never changed here, so SetNormal resets localScale to zero.
	/// </summary>
	Vector3 normalScale = Vector3.zero;
	
    //各种标志
	public static int idCount = 0;
	/// <summary>
	/// Taken from the static idCount in Init, so each initialised button gets the next number;
	/// passed to the EXTEND delegates.
	/// </summary>
	public int id = -1;
    public Camera renderCamera=null;		//此gui按钮被渲染的camera
    public bool isTouchEnter = false ;
	/// <summary>
	/// Set when a press that began inside ends inside; never cleared here, so the script reading it
	/// must reset it.
	/// </summary>
	public bool isClicked = false;
    public bool isTwoTouch = false;  //是否允许双指或多指触碰
    public bool isInit = false;

	void Start () {

        GlobalDefine.Init();

        Init();

    }
	
	// Update is called once per frame
	void Update () {
        // Disabled buttons ignore all input until something else changes button_state.
        if (button_state == ButtonState.DISABLE)
        {
            return;
        }

		//对于多点按钮触摸
		if( Input.touchCount > 0 )
		{
            // With two touches the second one drives the button only if isTwoTouch is set; three
            // or more touches are ignored.
            if (Input.touchCount == 1)
            {
                touchBehaviour(Input.GetTouch(0));
            }
            else if (Input.touchCount == 2 && isTwoTouch)
            {
                touchBehaviour(Input.GetTouch(1));
            }
		}

        //PC调试鼠标模拟
        updateWindowsInput();
	}

    void Init()
    {
        if (isInit == false)
        {
            // Scaling sits inside the isInit guard so a later show() or SetState does not multiply
            // the inset again; e.g. inset (10,20,100,50) with screenScale (1.5,2) becomes
            // (15,40,150,100).
            textureScale();

            normalTexture = guiTexture.texture;
            normalPixelInset = guiTexture.pixelInset;
            activedPixelInset = new Rect(normalPixelInset.x, normalPixelInset.y + offset, normalPixelInset.width, normalPixelInset.height);

            id = idCount++;

            isInit = true;
        }
    }

    //缩放图像
    void textureScale()
    {
        float x = guiTexture.pixelInset.x * GlobalDefine.screenScale.x;
        float y = guiTexture.pixelInset.y * GlobalDefine.screenScale.y;
        float width = guiTexture.pixelInset.width * GlobalDefine.screenScale.x;
        float height = guiTexture.pixelInset.height * GlobalDefine.screenScale.y;
        guiTexture.pixelInset = new Rect(x, y, width, height);
    }

    //手机输入
	void touchBehaviour( Touch touch )
	{
		
		if( touch.phase == TouchPhase.Began )
		{
			if( IsPosIn(touch.position, renderCamera))
			{
                SetState(MyButton.ButtonState.ACTIVED);
				isTouchEnter = true;
			}
		}
		else if(touch.phase == TouchPhase.Moved)
		{
			//重新移入时也要变换状态
			if( isTouchEnter && IsPosIn(touch.position, renderCamera ))
			{
                // Moved calls this every frame; SetState ignores repeats, so the sound and texture
                // swap happen once per entry.
                SetState(MyButton.ButtonState.ACTIVED);
			}
			else
			{
                // A move that did not start inside, or that leaves the rect, falls back to NORMAL.
                SetState(MyButton.ButtonState.NORMAL);
			}
		}
		else if(touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
		{
			
			// Canceled is treated like Ended, so a cancelled touch over the button still counts as
			// a click.
			if( isTouchEnter && IsPosIn(touch.position, renderCamera) )
			{
				isClicked = true;
			}
            SetState(MyButton.ButtonState.NORMAL);
            isTouchEnter = false;
		}
	}

    //窗口输入
    void updateWindowsInput()
    {
        if (Input.GetMouseButtonDown(0))
        {
            if (IsPosIn(Input.mousePosition, renderCamera))
            {
                SetState(MyButton.ButtonState.ACTIVED);
                isTouchEnter = true;
            }
        }
        // Holding the mouse button mirrors the Moved touch phase and runs every frame while held.
        if (Input.GetMouseButton(0))
        {
            if (isTouchEnter && IsPosIn(Input.mousePosition, renderCamera))
            {
                SetState(MyButton.ButtonState.ACTIVED);
            }
            else
            {
                SetState(MyButton.ButtonState.NORMAL);
            }
        }
        if (Input.GetMouseButtonUp(0))
        {
            if (isTouchEnter && IsPosIn(Input.mousePosition, renderCamera))
            {
                isClicked = true;
            }
            SetState(MyButton.ButtonState.NORMAL);
            isTouchEnter = false;
        }
    }

    #region 显示控制
    public void show()
    {
        gameObject.SetActiveRecursively(true);

        Init();
    }
    public void hide()
    {
        gameObject.SetActiveRecursively(false);
    }
    #endregion

    #region 设置状态


    void SetState(ButtonState newState)
    {
        Init();

        // Skipping an unchanged state keeps SetActived from replaying the sound and from saving
        // activedTexture as normalTexture on repeated calls.
        if (button_state == newState)
        {
            return;
        }

        button_state = newState;
        switch (button_state)
        {
            case ButtonState.NORMAL:
                SetNormal();
                break;

            case ButtonState.ACTIVED:
                SetActived();
                break;

            case ButtonState.DISABLE:
                SetDisable();
                break;
        }
    }

    void SetNormal()
    {
        if (activedTexture != null)
        {
            guiTexture.texture = normalTexture;
        }
        if (button_actived_type == ButtonActiveType.NONE)
        {
            return;
        }

        // EXTEND leaves visuals to normalMethod and skips the scale and inset reset below.
        if (button_actived_type == ButtonActiveType.EXTEND)//额外方法不作处理
        {
            if (normalMethod != null)
            {
                normalMethod(id);
            }
            return;
        }

        if (button_actived_type == ButtonActiveType.ANIMATED)
        {
            animation.Stop();
        }


        if (button_actived_type == ButtonActiveType.CHANGE_TEXTURE)
        {
            relativeGUI.texture = buttonTexture[0];
        }
        else if (button_actived_type == ButtonActiveType.CHANGE_COLOR)
        {
            guiTexture.color = normalColor;
        }
        // Reached by CHANGE_SCALE, CHANGE_COLOR, CHANGE_TEXTURE and ANIMATED; NONE returned
        // earlier.
        transform.localScale = normalScale;
        guiTexture.pixelInset = normalPixelInset;
    }


    void SetActived()
    {
        //音效
        if (isPressSound)
        {
            if (AudioControllerUI.instance != null)
                AudioControllerUI.instance.PlaySound(AudioNameUI.MainMenu_Button);
        }
        if (activedTexture != null)
        {
            // Re-reads the current texture so SetNormal restores whatever was shown before this
            // press.
            normalTexture = guiTexture.texture;
            guiTexture.texture = activedTexture;
        }

        switch (button_actived_type)
        {
            case ButtonActiveType.NONE:
                break;

            case ButtonActiveType.CHANGE_TEXTURE:
                relativeGUI.texture = buttonTexture[1];
                break;

            case ButtonActiveType.CHANGE_COLOR:
                guiTexture.color = activedColor;
                break;

            case ButtonActiveType.CHANGE_SCALE:
                transform.localScale = activedScale;
                break;

            case ButtonActiveType.EXTEND:
                if (activedMethod != null)
                {
                    activedMethod(id);
                }
                return;

            case ButtonActiveType.ANIMATED:
                if (animation)
                {
                    animation.Play();
                }
                return;
        }

        // Only NONE, CHANGE_TEXTURE, CHANGE_COLOR and CHANGE_SCALE get here; e.g. inset y 100 with
        // offset -4 becomes 96 while pressed.
        guiTexture.pixelInset = activedPixelInset;
    }

    void SetDisable()
    {
        if (button_actived_type == ButtonActiveType.EXTEND)
        {
            if (disableMethod != null)
            {
                disableMethod(id);
            }
            return;
        }


        // Disabling changes only the texture or colour; scale and inset stay as they were.
        if (button_actived_type == ButtonActiveType.CHANGE_TEXTURE)
        {
            relativeGUI.texture = buttonTexture[1];
        }
        else if (button_actived_type == ButtonActiveType.CHANGE_COLOR)
        {
            guiTexture.color = activedColor;
        }
    }

    #endregion

    #region 判断是否在按钮内
    /// <summary>
    /// Tests the point against the texture's screen rectangle as seen by cam; only x and y matter.
    /// </summary>
    bool IsPosIn(Vector3 pos, Camera cam)
	{
		if( guiTexture.GetScreenRect(cam).Contains(pos))
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Lets touch positions, which are Vector2, use the same test.
    /// </summary>
    bool IsPosIn(Vector2 pos, Camera cam)
    {
        return IsPosIn(new Vector3(pos.x, pos.y, 0), cam);
    }
    #endregion


}
