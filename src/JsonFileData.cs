/*
 * Serializable shape of a JSON document holding two lists of slot entries, each with an id, an
 * update time, an active flag and two URLs.
 */
using System;
using System.Collections.Generic;


[Serializable]
public class JsonFileData {
    public List<JsonSlotData> slots;
	public List<JsonSlotData> containers;
}

[Serializable]
public class JsonSlotData {
    public string slotid;
    public long updatetime;
    public bool active;
    public string adurl;
    public string imgurl;
}
