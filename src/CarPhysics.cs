using UnityEngine;

public class CarPhysics : MonoBehaviour
{
	private Rigidbody thisRigidbody;
	private Transform thisTransform;
	
	public Transform heliSplash;
	
	public float Speed;
		
	public CarControl m_CarControl;	// Reference to CarControl, which is handling the input of the car
	
	
	private Write myWrite;
	
	private ManageMission manageMission;
	
	public Material bodyColor;
	
	// Awake is called when the script instance is being loaded.
	private void Awake()
	{
		// Setup reference to attached components
		thisRigidbody = rigidbody;
		thisTransform = transform;
		m_CarControl = GetComponent(typeof(CarControl)) as CarControl;	
		myWrite = GameObject.Find("Main Camera").GetComponent(typeof(Write)) as Write;
		manageMission = GameObject.Find("Missions").GetComponent<ManageMission>();
		
		bodyColor.color = Config.COLORCAR;
		
	}

	private void Update()
	{
		// Signed speed along the car's forward axis: it is negative when reversing and near zero
		// when sliding sideways.
		Speed = Vector3.Dot(thisRigidbody.velocity, thisTransform.forward);
		
		// The top speed record only updates while Config.MissionStep is mstepNone.
		if(Speed > Config.MaxSpeed && Config.MissionStep == Config.mstepNone)
			Config.MaxSpeed = Speed;
	}
	
	public void FailedWater()
	{	
		// Impulse torque whose x part is always 300; the y and z parts are scaled by
		// Utils.nbRandomSens().
		thisRigidbody.AddRelativeTorque(new Vector3(300,200*Utils.nbRandomSens(),200*Utils.nbRandomSens()),ForceMode.Impulse);
		Instantiate(heliSplash,thisTransform.position,thisTransform.rotation);
		
		// The failure text is set first so it is already in place when LostMission runs.
		myWrite.hasFailedExplication = true;
		myWrite.failedExplication = "Don't fall in the water !";
		manageMission.LostMission();
		
	}
}
