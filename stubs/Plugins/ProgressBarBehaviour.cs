// Stands in for the UI progress-bar plug-in (ProgressBar.ProgressBarBehaviour): it holds the value it is set to.
using UnityEngine;

namespace ProgressBar
{
	public class ProgressBarBehaviour : MonoBehaviour
	{
		public float Value;
	}
}
