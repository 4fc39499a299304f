/*
 * Shows the frame rate and the DebugListener mode and info on a Text while testing. Otherwise it
 * deactivates itself at Start, so Update never runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class FPSLabel : MonoBehaviour
{
    public Text myText;

    void Start()
    {
        if (DebugListener.isTesting)
        {
            myText = GetComponent<Text>();
        }
        else
        {
            gameObject.SetActive(false);
        }
    }


    void Update()
    {			
		myText.text = "FPS: " + Fps.nbFPS+ " MODE: " + DebugListener.currentTestMode +"/"+DebugListener.maxTestModes+"INFO: "+ DebugListener.infoString;
    }
}
