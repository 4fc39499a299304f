using UnityEngine;

public class HideLockedCar : MonoBehaviour
{
    public int myCarID;

    void Update()
    {
        if (StoryCanvas.lastInstance == null)
            return;

        bool isCarLocked = !QuickBuyCanvas.lastInstance.isCarUnlocked(myCarID);
        // Runs once StoryCanvas exists, then disables itself.
        enabled = false;

        //just set the button object active or not
        if (!isCarLocked) {
                gameObject.SetActive(false);        
        }

    }
}
