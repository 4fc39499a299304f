/*
 * Lays out the on-screen driving controls once in Awake. It derives sizes from Config's width and
 * height ratios, caps them by screen DPI on tablets, and overrides them on Mini. It then finds the
 * named control objects and places their textures, mirroring positions when Config.leftHand is
 * set, and calls StartMe on each. OnGUI draws the pause button only in the in-game, not-ready,
 * rotation and pause steps. It then calls a static delegate so other code can add immediate-mode
 * GUI.
 */
using UnityEngine;


public class ManageGUI : MonoBehaviour 
{

    public delegate void OnGUIDelegate();
    /// <summary>
    /// The delegate is static, so every ManageGUI instance calls the same function. It runs on
    /// every OnGUI pass after the pause button.
    /// </summary>
    public static OnGUIDelegate delegatedGUIFunction;

    public GUITexture guiSteerPad;
    public GuiSteerWheel padSteerPad;

    public GUITexture guiLeftPad;
    public GuiPadVertical padLeftPad;

    public GUITexture guiRightPad;
    public GuiPadHorizontale padRightPad;

    public GUITexture guiCenterPad;
    public GuiPad padCenterPad;

    public Rect rectPause;
    public Rect rectCam;

    public GuiButton buttonBreak;
    public GUITexture guiBreak;

    public GuiButtonRect buttonMap;
    public MapGui myMap;

    public float size_Pad = 208;
    public float size_OneBTX = 80;
    public float size_CameraX = 48;
    public float size_FireX = 150;
    public float size_FireY = 70;
    public float pad_8 = 8;
    public float padY_8 = 8;
    public float pad_16 = 16;
    public float pad_20 = 20;
    public float pad_32 = 32;
    public float pad_40 = 40;

    Texture2D Break0;
    Texture2D Break1;

    public float posXTool;
    public float posYTool;
    public float size_ToolX;
    public float size_GearY;

    void Awake()
    {
        float deltaStatusBar = 0;
        Break0 = (Texture2D)Resources.Load("img/break0");
        Break1 = (Texture2D)Resources.Load("img/break1");

        // Base sizes scale a reference layout by Config.WidthRatio, or by HeightRatio for the
        // vertical gaps. With WidthRatio 1, size_Pad is 198.
        float ratioX = Config.WidthRatio;
        float ratioY = Config.HeightRatio;
        size_Pad = 198 * ratioX;
        size_OneBTX = 80 * ratioX;
        size_CameraX = 60 * ratioX;
        size_FireX = 150 * ratioX;
        size_FireY = 70 * ratioY;
        pad_8 = 8 * ratioX;
        padY_8 = 8 * ratioY;
        pad_16 = 16 * ratioY;
        pad_20 = 20 * ratioY;
        pad_32 = 32 * ratioX;
        pad_40 = 40 * ratioX;

        // Tablets replace ratioX and ratioY with a DPI ratio and keep the smaller of the two
        // sizes. At 164 dpi the ratio is 1.6, so size_Pad becomes min(198 × WidthRatio, 240).
        if (Config.Tablette)
        {
            ratioX = 1.6f * Config.screenDPI / 164f;
            ratioY = 1.6f * Config.screenDPI / 164f;
            size_Pad = Mathf.Min(size_Pad, 150 * ratioX);
            size_OneBTX = Mathf.Min(size_OneBTX, 71 * ratioX);
            size_CameraX = Mathf.Min(size_CameraX, 50 * ratioX);
            size_FireX = Mathf.Min(size_FireX, 130 * ratioX);
            size_FireY = Mathf.Min(size_FireY, 61 * ratioY);
            pad_8 = Mathf.Min(pad_8, 8 * ratioX);
            pad_16 = Mathf.Min(pad_16, 16 * ratioY);
            pad_20 = Mathf.Min(pad_20, 20 * ratioY);
            pad_32 = Mathf.Min(pad_32, 32 * ratioX);
            pad_40 = Mathf.Min(pad_40, 40 * ratioX);
        }
        if (Config.MiniTablette)
        {
            ratioX = 1.6f * Config.screenDPI / 306f;
            ratioY = 1.6f * Config.screenDPI / 306f;
            size_Pad = Mathf.Min(size_Pad, 192 * ratioX);
            size_OneBTX = Mathf.Min(size_OneBTX, 80 * ratioX);
            size_CameraX = Mathf.Min(size_CameraX, 60 * ratioX);
            size_FireX = Mathf.Min(size_FireX, 150 * ratioX);
            size_FireY = Mathf.Min(size_FireY, 70 * ratioY);
            pad_8 = Mathf.Min(pad_8, 8 * ratioX);
            padY_8 = Mathf.Min(padY_8, 8 * ratioY);
            pad_16 = Mathf.Min(pad_16, 16 * ratioY);
            pad_20 = Mathf.Min(pad_20, 20 * ratioY);
            pad_32 = Mathf.Min(pad_32, 32 * ratioX);
            pad_40 = Mathf.Min(pad_40, 40 * ratioX);
        }
        // Mini overrides the sizes outright using ratioX and ratioY. These still hold a tablet's
        // DPI ratio when one of the tablet flags is also set.
        if (Config.Mini)
        {
            size_Pad = 204 * ratioX;
            size_OneBTX = 80 * ratioX;
            size_CameraX = 60 * ratioX;
            size_FireX = 165 * ratioX;
            size_FireY = 77 * ratioY;
            pad_8 = 8 * ratioX;
            pad_16 = 15 * ratioY;
            pad_20 = 18 * ratioY;
            pad_32 = 20 * ratioX;
            pad_40 = 38 * ratioX;
        }


        // The horizontal pad is 1.4 × size_Pad wide and a third of that high: 277.2 by 92.4 when
        // size_Pad is 198. The vertical left pad reuses padHeight as its width.
        float padWidth = size_Pad * 1.4f;
        float padHeight = padWidth / 3;

        guiLeftPad = (GUITexture)GameObject.Find("LeftPad").GetComponent(typeof(GUITexture));
		padLeftPad=(GuiPadVertical) GameObject.Find ("LeftPad").GetComponent (typeof(GuiPadVertical));

        guiRightPad = (GUITexture)GameObject.Find("RightPad").GetComponent(typeof(GUITexture)); 
		padRightPad=(GuiPadHorizontale) GameObject.Find ("RightPad").GetComponent (typeof(GuiPadHorizontale));

        guiSteerPad = (GUITexture)GameObject.Find("SteerPad").GetComponent(typeof(GUITexture));
        padSteerPad = (GuiSteerWheel)GameObject.Find("SteerPad").GetComponent(typeof(GuiSteerWheel));

        buttonBreak = (GuiButton)GameObject.Find("BreakButton").GetComponent(typeof(GuiButton));
        guiBreak = (GUITexture)GameObject.Find("BreakButton").GetComponent(typeof(GUITexture));

        guiCenterPad = (GUITexture)GameObject.Find("CenterPad").GetComponent(typeof(GUITexture));
        padCenterPad = (GuiPad)GameObject.Find("CenterPad").GetComponent(typeof(GuiPad));

        buttonMap = (GuiButtonRect)GameObject.Find("MapButton").GetComponent(typeof(GuiButtonRect));
        myMap = (MapGui)GameObject.Find("MapButton").GetComponent(typeof(MapGui));


        pauseMenu = (PauseGui)GameObject.Find("PauseBox").GetComponent(typeof(PauseGui));

		Color startColor=new Color(0.5f, 0.5f, 0.5f, 0.39215687f);
        guiLeftPad.color=startColor;
        guiRightPad.color=startColor;
        guiSteerPad.color=startColor;

        if (guiBreak != null) guiBreak.color = startColor;


        float xpos = pad_32 + pad_8;
        if (Config.leftHand)
        {
            // With leftHand, the left pad moves to the right edge, keeping the same pad_32 + pad_8
            // margin. The pads placed below switch to the left edge.
            xpos = Screen.width - padHeight - (pad_32 + pad_8);
        }
        guiLeftPad.pixelInset = new Rect(xpos,pad_32+deltaStatusBar,padHeight,size_Pad * 1.08f);
		padLeftPad.StartMe();

        xpos = Screen.width-padWidth-pad_32;
        if (Config.leftHand)
        {
            xpos = pad_32;
        }
        guiRightPad.pixelInset =new Rect(xpos,pad_32+deltaStatusBar+pad_8,padWidth,padHeight);
		padRightPad.StartMe();


        xpos = Screen.width - size_Pad * 1.1f - pad_32;
        if (Config.leftHand)
        {
            xpos = pad_32;
        }
        guiSteerPad.pixelInset = new Rect(xpos , pad_32 + deltaStatusBar,
            size_Pad * 1.1f, size_Pad * 1.1f);
		padSteerPad.StartMe();

        // The brake button sits one pad_32 gap to the right of the vertical pad, or mirrors to its
        // left with leftHand. It is a square of 1.2 × size_OneBTX.
        xpos = pad_32 + pad_8+padHeight + pad_32;
        if (Config.leftHand)
        {
            xpos = Screen.width - padHeight - pad_32 - pad_8 - pad_32 - size_OneBTX * 1.2f;
        }
        guiBreak.pixelInset = new Rect(xpos , pad_32 + deltaStatusBar,
            size_OneBTX * 1.2f, size_OneBTX * 1.2f);
        // Without sirens the brake object is deactivated instead of started. RefreshBreakTexture
        // still sets its texture in Start.
        if (Config.hasSirens)
        {
            buttonBreak.StartMe();
        }
        else
        {
            buttonBreak.gameObject.SetActive(false);
        }

        float sizemappad = size_Pad * 0.7f;
		buttonMap.myRect = new Rect(Screen.width-sizemappad, Screen.height - sizemappad,
             sizemappad, sizemappad);
        buttonMap.StartMe();
        myMap.StartMe();
       
        // The centre pad fills the gap between the side controls, with equal margins of size_Pad ×
        // 1.1 + 1.5 × pad_32. With a 1280 px width, size_Pad 198 and pad_32 32, x is 265.8 and the
        // width is 748.4. It starts at 35% of the screen height and is half the height tall.
        guiCenterPad.pixelInset = new Rect(size_Pad * 1.1f + pad_32*1.5f, Screen.height * 0.35f,
            Screen.width - (size_Pad * 1.1f + pad_32 * 1.5f)*2, Screen.height / 2f);
        
		padCenterPad.StartMe();




        // These rects are drawn through GUI, whose origin is the top-left. The pause button is a
        // size_CameraX square in that corner, and rectCam sits 1.2 widths to its right.
        rectPause = new Rect(0,0, size_CameraX, size_CameraX);
		rectCam=new Rect(size_CameraX * 1.2f,0, size_CameraX, size_CameraX);
        
        posXTool = 0;
        size_ToolX = size_OneBTX;
        posYTool = 5 * Config.HeightRatio;
    }
    void Start()
    {
        RefreshBreakTexture(false);
    }
    /// <summary>
    /// true selects the break0 texture and false selects break1. Start applies false.
    /// </summary>
    public void RefreshBreakTexture(bool onoff)
    {
        if (onoff)
        {
            guiBreak.texture = Break0;
        }else
        {
            guiBreak.texture = Break1;
        }
    }


    PauseGui pauseMenu;
    PlayerMove myMove;
    bool initGui;

    void OnGUI()
    {
        GUI.skin = Config.guiskin;

        if (!initGui)
        {
            initGui = true;
        }

        // test if gui is on
        if(Config.Step!=Config.stepInGame && Config.Step != Config.stepInGameButNotReady && Config.Step != Config.stepRotation && Config.Step!=Config.stepPause) return;

        // askForPause resumes when Step is stepPause, so the same button both pauses and resumes.
        if (GUI.Button(rectPause, "", "PauseBT")) pauseMenu.askForPause();

        //this is a delegated function so free for you to change the following stuff
        if (delegatedGUIFunction != null) delegatedGUIFunction();
    }
}
