/*
 * Turns player input into CarControl motor, brake and steer values, and routes the view, map and
 * Breaks buttons, acting only in the allowed Config.Step states. StartMe must run before any other
 * call: it fetches the car components, camera, GUI and map objects and the ControlSettings curves,
 * and applies the brake. Forward also starts the mission on the first nonzero throttle, and Reset
 * returns the car to its braked state.
 */
using UnityEngine;

public class PlayerMove : MonoBehaviour
{
    private CameraMove myCameraMove;
    private CarControl m_CarControl;
    private ManageGUI myGui;
    private MapGui myMap;
    private AnimationCurve TURN_CURVE_STICK;
    private AnimationCurve TURN_CURVE_WHEEL;
    private AnimationCurve TURN_CURVE_TILT;
    private AnimationCurve FORWARD_CURVE;
    private CarPhysics myCar;
    /// <summary>
    /// This brake value is used whenever the brake is applied. isBreaking marks that the brake is
    /// still held from StartMe or Reset.
    /// </summary>
    private float breakForce = 1f;
    private bool isBreaking;
    private GyroManage myGyrophare;

    public void StartMe()
    {
        m_CarControl = GetComponent(typeof(CarControl)) as CarControl;

        myCar = GetComponent(typeof(CarPhysics)) as CarPhysics;


        myGyrophare = GetComponent(typeof(GyroManage)) as GyroManage;
        myCameraMove = (CameraMove)GameObject.Find("Main Camera").GetComponent(typeof(CameraMove));
        myGui = (ManageGUI)GameObject.Find("GuiControl").GetComponent(typeof(ManageGUI));
        myMap = GameObject.Find("MapButton").GetComponent<MapGui>();
        var aCont = (ControlSettings)GameObject.Find("Main Camera").GetComponent(typeof(ControlSettings));
        TURN_CURVE_STICK = aCont.TURN_CURVE_STICK;
        TURN_CURVE_WHEEL = aCont.TURN_CURVE_WHEEL;
        TURN_CURVE_TILT = aCont.TURN_CURVE_TILT;
        FORWARD_CURVE = aCont.FORWARD_CURVE;

        isBreaking = true;
        m_CarControl.brakeInput = breakForce;
    }

    public void Forward(float force)
    {
        if (Config.Step != Config.stepInGame)
        {
            // In stepInGameButNotReady any nonzero throttle starts the mission; that input itself is
            // not applied.
            if (Config.Step == Config.stepInGameButNotReady)
                if (force != 0f)
                {
                    Config.Step = Config.stepInGame;
                    isBreaking = false;

                    m_CarControl.brakeInput = breakForce;
                }

            return;
        }

        // Curves are sampled on the input's magnitude and the sign is reapplied, e.g. -0.5 uses
        // the curve value at 0.5, made negative.
        var value = FORWARD_CURVE.Evaluate(Mathf.Abs(force)) * Mathf.Sign(force);

        //FLIP FORWARD
        if (Mathf.Abs(value) > 0.01f && Mathf.Abs(myCar.Speed) > 1f && Mathf.Sign(myCar.Speed) != Mathf.Sign(value))
        {
            // Throttle against the direction of travel above speed 1 brakes. For example, speed 5
            // with negative throttle sets the brake to breakForce while motorInput goes negative.
            m_CarControl.brakeInput = breakForce;
        }

        //TURN OFF BREAK AFTER
        else if (isBreaking)
        {
            // The first in-game call after StartMe or Reset only clears the flag, so the held
            // brake is released on the next call.
            isBreaking = false;
        }

        //DEFAULT BREAK
        else if (!isBreaking)
        {
            m_CarControl.brakeInput = 0f;
        }
        //FORWARD
        m_CarControl.motorInput = value;
    }

    public void Turn(float force)
    {
        if (Config.Step != Config.stepInGame)
            return;

        var value = 0f;

        // PadMode 1 uses the stick curve, 2 the wheel curve, and any other value the tilt curve.
        if (Config.PadMode == 1)
            value = TURN_CURVE_STICK.Evaluate(Mathf.Abs(force)) * Mathf.Sign(force);
        else if (Config.PadMode == 2)
            value = TURN_CURVE_WHEEL.Evaluate(Mathf.Abs(force)) * Mathf.Sign(force);
        else
            value = TURN_CURVE_TILT.Evaluate(Mathf.Abs(force)) * Mathf.Sign(force);

        // Steering is scaled to 70% of the curve output, e.g. a curve value of 1 steers at 0.7.
        value *= 0.7f;
        m_CarControl.steerInput = value;
    }

    public void ResetView(bool reset)
    {
        if (Config.Step != Config.stepInGame && Config.Step != Config.stepInGameButNotReady)
            return;
        myCameraMove.setResetView(reset);
    }

    public void ShowMap(bool show)
    {
        if (Config.Step != Config.stepInGame && Config.Step != Config.stepInGameButNotReady)
        {
            myMap.wholemapHide();
            return;
        }

        if (show)
            myMap.wholemapShow();
        else
            myMap.wholemapHide();
    }

    public void RotateView(float x, float y)
    {
        if (Config.Step != Config.stepInGame && Config.Step != Config.stepInGameButNotReady)
            return;
        myCameraMove.setRotate(new Vector3(x, y, 0));
    }

    public void Action()
    {
        if (Config.Step != Config.stepInGame && Config.Step != Config.stepInGameButNotReady)
            return;
    }

    public void Breaks()
    {
        if (Config.Step != Config.stepInGame && Config.Step != Config.stepInGameButNotReady)
            return;

        // The GUI brake texture receives the opposite of the value SetGyro returns.
        var gyroOn = myGyrophare.SetGyro();
        myGui.RefreshBreakTexture(!gyroOn);
    }

    public void Reset(bool turn)
    {
        // Runs in any Step and leaves the car braked with isBreaking set, so the next Forward
        // behaves as it does after StartMe.
        m_CarControl.motorInput = 0f;

        if (turn == true)
            m_CarControl.steerInput = Utils.nbRandomSens() * 0.6f;
        else
            m_CarControl.steerInput = 0f;

        m_CarControl.brakeInput = 0.5f;
        isBreaking = true;

        m_CarControl.brakeInput = breakForce;

        myGyrophare.SetForceGyro(false);
        myGui.RefreshBreakTexture(true);
    }
}
