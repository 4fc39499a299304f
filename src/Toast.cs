/*
 * Shows a message for four seconds: Awake registers it in Config.myToast and hides it, showToast
 * sets the text and activates it, and Update counts down, then hides it.
 */
using UnityEngine;

public class Toast : MonoBehaviour 
{
	float count;
	UnityEngine.UI.Text toastText;

	void Awake()
	{
		toastText = GetComponentInChildren<UnityEngine.UI.Text>();
		Config.myToast = gameObject.GetComponent<Toast>();
		gameObject.SetActive(false);
		count = 0;
	}


	void Update()
	{
		if (count > 0)
		{
			count -= Time.deltaTime;
			if (count <= 0)
			{
				count = 0;
				gameObject.SetActive(false);
			}
		}
	}

	public void showToast(string msg)
	{
		count = 4;
		toastText.text = msg;
		gameObject.SetActive(true);
	}
}
