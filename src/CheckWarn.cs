/*
 * Acts as one checkpoint trigger in a chain linked through nextCheck. Awake takes the renderer's
 * material, looks up the mission controller for the current mission type and starts unlit.
 * Controllers light checkpoints in turn with startClignote and clear them with stopClignote. On
 * entry, the player's collider is forwarded to that controller's validCheckPoint, while an AI
 * racer is recorded under its lap.
 */
using UnityEngine;

public class CheckWarn : MonoBehaviour
{
    private Material thisMaterial;
    public CheckWarn nextCheck;
    public CheckWarn previousCheck;
    public Color color1;
    private Color colorClear;
    public bool flashyColours = true;
    public int TilingX = 1;
    public int TilingY = 1;
    public bool defaultNoMissionEnd = true;
    public bool StayActive;
    public bool isActive;
    public RacePosition[] AIPassCheckByTour;
    private Color colorPerso;

	[Header("Debug (Readonly)")] 
	public CheckMain myCheckmain;
	public CheckBoxes myCheckBoxes;
    public RaceCheckpoint myRace;

    private void Awake()
    {
        colorPerso = new Color(0f, 76f / 255f, 1f, 145f / 255f);
        // renderer.material gives this object its own material instance, so the colour changes
        // below affect only this checkpoint.
        thisMaterial = renderer.material;
        DelayedSetup();

        colorClear = new Color(0, 0, 0, 0);

        if (flashyColours)
            thisMaterial.color = colorClear;

        // If both tilings differ from 1, both are used. If only X differs, Y becomes 2, e.g.
        // TilingX of 3 gives (3, 2). A Y tiling on its own leaves the scale unchanged.
        if (TilingX != 1 && TilingY != 1)
            thisMaterial.SetTextureScale("_MainTex", new Vector2(TilingX, TilingY));
        else if (TilingX != 1)
            thisMaterial.SetTextureScale("_MainTex", new Vector2(TilingX, 2));

        stopClignote();
    }

    private void Start()
    {
        // Holds one RacePosition per lap, indexed by the AI's nbTour, e.g. opt1 of 3 gives entries
        // 0 to 2.
        AIPassCheckByTour = new RacePosition[(int)Config.currentMISSION.opt1];
        for (var i = 0; i < Config.currentMISSION.opt1; i++)
            AIPassCheckByTour[i] = new RacePosition();
    }

    public void DelayedSetup()
    {
        if (Config.currentMISSION.Type == Config.typeCarryThings)
            myCheckBoxes = GameObject.Find("Mission").GetComponent<CheckBoxes>();
        else if (Config.currentMISSION.Type == Config.typeCheckpoint)
            myCheckmain = GameObject.Find("Mission").GetComponent<CheckMain>();
        else if (Config.currentMISSION.Type == Config.typeRace)
            myRace = (RaceCheckpoint)transform.parent.GetComponent(typeof(RaceCheckpoint));
    }

    public void stopClignote()
    {
        isActive = false;
        // StayActive checkpoints stay visible and only lose their colour. Others are deactivated,
        // which also stops their trigger from firing.
        if (StayActive)
        {
            if (flashyColours)
                thisMaterial.color = colorClear;
        }
        else
            gameObject.SetActive(false);
    }

    public void startClignote()
    {
        isActive = true;
        gameObject.SetActive(true);
        if (flashyColours)
            thisMaterial.color = colorPerso;
    }

    private void OnTriggerEnter(Collider check)
    {
        //BONHOMME
        if (isActive && check.gameObject.layer == 8)

        {
            // A layer 8 collider is handed on only while this checkpoint is lit, to the controller
            // picked by the same type test as DelayedSetup.
            if (Config.currentMISSION.Type == Config.typeCarryThings)
                myCheckBoxes.validCheckPoint();
            else if (Config.currentMISSION.Type == Config.typeCheckpoint)
                myCheckmain.validCheckPoint();
            else if (Config.currentMISSION.Type == Config.typeRace)
                myRace.validCheckPoint();
        }

        //VOITURE
        else if (check.gameObject.layer == 12)
        {
            // The AIMain is looked up on the collider's grandparent, so colliders without two
            // parent levels are skipped.
            if (check.transform.parent == null || check.transform.parent.parent == null)
                return;
            var aAI = check.transform.parent.parent.GetComponent<AIMain>();

            if (aAI == null)
                return;

            if (aAI != null)
                if (aAI.isStoryVehicle || aAI.generalTraffic || aAI.introTraffic)
                    return;

            if (aAI.nbTour >= 0)
                AIPassCheckByTour[aAI.nbTour].listAiCar.Add(aAI);

            // passGoal fires at the last checkpoint, or where the next checkpoint has
            // defaultNoMissionEnd cleared.
            if (nextCheck == null || !nextCheck.defaultNoMissionEnd)
                aAI.passGoal();
        }
    }
}
