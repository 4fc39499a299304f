// Stands in for the cross-promotion (IAS) banner plug-in (IAS_Manager): it logs the refresh requests.
using System.Collections.Generic;
using UnityEngine;

public class IAS_Manager : MonoBehaviour
{
	public static readonly List<string> Refreshes = new List<string>();

	public static void RefreshBanners(int bannerType = 0, int bannerCount = 1, bool force = false, object extra = null)
	{
		string line = bannerType + " " + bannerCount + " " + force + " " + (extra == null ? "null" : extra.ToString());
		Refreshes.Add(line);
		Debug.Log("IAS_Manager.RefreshBanners " + line);
	}
}
