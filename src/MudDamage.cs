/*
 * On collisions with a relative speed of at least minForce, pushes nearby vertices of child render
 * meshes and of the listed mesh colliders along local up, shaped by rippleShapeCurve and capped at
 * maxDeform from vertex snapshots. Start calls lateStart, which gathers meshes recursively from
 * this transform, snapshots their vertices and only then enables collision handling.
 * OnCollisionStay forwards every second call to OnCollisionEnter. Update eases the render meshes
 * back toward their snapshots when autoBounce or a bounce request is set, and once all have
 * settled it rebuilds the colliders from their snapshots and sleeps.
 */
using UnityEngine;
using System.Collections.Generic;

public class MudDamage : MonoBehaviour
{

	public float minForce=2;

	public float outerRadius=1;


	public float maxDeform=0.4f;

	public float deformNoise=0;

	public float deformCenterCheck=4;

	public AnimationCurve rippleShapeCurve;


	/// <summary>
	/// permaVerts is the undeformed vertex snapshot that deformation is capped against and
	/// bounce-back seeks; deformedMesh is the collider mesh built on the last hit.
	/// </summary>
	private class VertexData
	{
		public Vector3[] permaVerts;
		public Mesh deformedMesh;
	}

	/// <summary>
	/// Index-aligned with DeformMeshes.
	/// </summary>
	private VertexData[] m_meshData;
	/// <summary>
	/// Index-aligned with DeformColliders.
	/// </summary>
	private VertexData[] m_colliderData;

	public float bounceBackSpeed=2;

	public float bounceBackSleepCap=0.002f;


	public bool autoBounce;
	public bool allDamageInwards;

	public bool doRecalculateNormals=true;
	public bool doRecalculateBounds=true;
	/// <summary>
	/// True while nothing needs easing back; a qualifying hit clears it and Update sets it again
	/// once every render mesh has settled.
	/// </summary>
	private bool m_sleep=true;


	private List<Bounds> meshBounds=new List<Bounds>();


	public List<MeshFilter>DeformMeshes;
	public List<MeshCollider>DeformColliders;


	private bool m_doBounce=false;

	// Use this for initialization
	void Start ()
	{

		lateStart();
	
	}




	// function to add all meshFilters in children

	public void findDeformMeshes(Transform inTransform)
	{

		if(inTransform==null)
		{
			Debug.Log("MudCollider passed a null transform... don't do that");
			return;
		}


		// first set the deformMesh

		MeshFilter filter=inTransform.GetComponent<MeshFilter>();

		// Filters without a shared mesh are skipped; the walk is depth-first, parent before
		// children, so list order follows the hierarchy.
		if(filter!=null && filter.sharedMesh!=null)
		{
			DeformMeshes.Add(filter);
		}

		foreach(Transform child in inTransform)
		{
			findDeformMeshes(child);
		}

	}

	public void findBounds()
	{
		
		for(int i=0;i<DeformMeshes.Count;i++)
		{
			// In Unity, reading .mesh gives the filter its own mesh instance, so the deformation
			// edits do not change the shared asset.
			meshBounds.Add(DeformMeshes[i].mesh.bounds);
		}

	}

	/// <summary>
	/// Gate for OnCollisionEnter, so hits before lateStart has built the snapshots are ignored.
	/// </summary>
	bool setInitialTensor=false;




	/// <summary>
	/// Meshes must be collected before the snapshot arrays are sized from their count; a second
	/// call appends the same filters to DeformMeshes and meshBounds again.
	/// </summary>
	public void lateStart(bool doubleDecker=false)
	{
		findDeformMeshes(transform);

		// create mesh data stor...

		m_meshData=new VertexData[DeformMeshes.Count];

		for(int i=0;i<DeformMeshes.Count;i++)
		{	
			m_meshData[i]=new VertexData();

			m_meshData[i].permaVerts=DeformMeshes[i].mesh.vertices;
		}

		m_colliderData=new VertexData[DeformColliders.Count];

		for(int i=0;i<DeformColliders.Count;i++)
		{	
			m_colliderData[i]=new VertexData();

			m_colliderData[i].permaVerts=DeformColliders[i].sharedMesh.vertices;
		}

		findBounds();

		setInitialTensor=true;
	}


	/// <summary>
	/// Toggled on each OnCollisionStay, so sustained contact deforms only on every second physics
	/// step.
	/// </summary>
	bool flipFlop=false;


	void OnCollisionStay(Collision collision)
	{

		flipFlop=!flipFlop;

		if(!flipFlop)
		{
			OnCollisionEnter(collision);
		}
	}

	/// <summary>
	/// Compares squared distances from the renderer bounds, so deformCenterCheck 4 tests against
	/// 16. One contact near enough is enough.
	/// </summary>
	public bool meshIsnearAContact(Collision inCollision, Transform inTransform)
	{
		bool isNear=false;


		float sqrRad=deformCenterCheck*deformCenterCheck;

		foreach(ContactPoint contact in inCollision.contacts)
		{
			// Bounds.SqrDistance gives 0 for a contact inside the world-space box, so a mesh
			// enclosing the contact always counts as near.
			float closestDist=inTransform.renderer.bounds.SqrDistance(contact.point);	

			if(closestDist<sqrRad)
			{
				isNear=true;
			}

		}

		return isNear;

	}




	void OnCollisionEnter(Collision collision)
	{
		if(setInitialTensor)
		{			
			// here we set a tensor according to how fast we are hitting something

			if(collision.relativeVelocity.magnitude>=minForce)
			{
				changesWereMade=false;

				m_sleep=false;

				// Relative velocity in this object's local space scaled by 0.1; for example, a hit
				// at 30 units per second gives a vector of length 3.
				Vector3 contactForce=transform.InverseTransformDirection(collision.relativeVelocity)*0.1f;


				// start deforming vertecies
				// for each deformmesh in our list		

				for(int i=0;i<DeformMeshes.Count;i++)
				{	

					if(meshIsnearAContact(collision,DeformMeshes[i].transform))
					{
						if(collision.other==null)				
							continue;
						// The other object's forward axis sets the push direction; vertices whose
						// offset from the contact lies along this axis get little push.
						Vector3 inDirection=collision.other.transform.forward.normalized;
						
						DeformMesh(inDirection,DeformMeshes[i].mesh,m_meshData[i].permaVerts,DeformMeshes[i].transform,collision.contacts,contactForce);
					}
					
				}


				// for each collider in our list

				if(DeformColliders.Count>0)
				{
					// The centre of mass is saved before the collider meshes are swapped and
					// written back after the loop, so it stays where it was before the hit.
					Vector3 centerOfMass=gameObject.GetComponent<Rigidbody>().centerOfMass;

					for(int i=0;i<DeformColliders.Count;i++)
					{
						if(meshIsnearAContact(collision,DeformColliders[i].transform))
						{
							Mesh colMesh=new Mesh();

							// The copy starts from the collider's current geometry, so repeated
							// hits accumulate on top of earlier dents.
							colMesh.vertices=DeformColliders[i].sharedMesh.vertices;
							colMesh.triangles=DeformColliders[i].sharedMesh.triangles;
						
							//  New:  Send the collider a blank orientation - no need, we can do it straight away here


							DeformMesh(colMesh,m_colliderData[i].permaVerts,DeformColliders[i].transform,collision.contacts,contactForce,true);
							
							try{
								DeformColliders[i].sharedMesh=colMesh;
							}
							catch(System.Exception){}
							// Only the meshes made here are destroyed, never the original asset.
							if(m_colliderData[i].deformedMesh!=null)
								Destroy(m_colliderData[i].deformedMesh);
							m_colliderData[i].deformedMesh=colMesh;
						}
					}

					gameObject.GetComponent<Rigidbody>().centerOfMass=centerOfMass;

				}

				for(int i=0;i<collision.contacts.Length;i++)
				{
					if(collision.contacts[i].thisCollider.GetType()==typeof(WheelCollider))
						continue;

					Vector3 collisionPoint=transform.InverseTransformPoint(collision.contacts[i].point);


				}

			}
		}
	}

	/// <summary>
	/// Passes a zero direction, so the dot product is always 0 and force is 1, giving colliders the
	/// full curve-shaped push.
	/// </summary>
	private void DeformMesh(Mesh mesh, Vector3[] originalMesh, Transform localTransform, ContactPoint[] contactPoints, Vector3 contactForce, bool isCollider=false)
	{

		DeformMesh(Vector3.zero,mesh,originalMesh,localTransform,contactPoints,contactForce,isCollider);
	}

	bool changesWereMade=false;

	private void DeformMesh(Vector3 inDirection,Mesh mesh, Vector3[] originalMesh, Transform localTransform, ContactPoint[] contactPoints, Vector3 contactForce, bool isCollider=false)
	{

		changesWereMade=false;


		Vector3[] vertices = mesh.vertices;

		// The distance test compares squared values, so outerRadius 1 accepts vertices with a
		// squared distance under 1.
		float sqrRadius = outerRadius * outerRadius;
		
		
		float boundsExtX=mesh.bounds.extents.x;
		float boundsExtZ=mesh.bounds.extents.z;

		// for every contact point
		foreach(ContactPoint contactPoint in contactPoints) {
			// convert it to local co-ords
			Vector3 localPoint = localTransform.InverseTransformPoint(contactPoint.point);

			// for every vertex in the mesh
			for (int i = 0; i < vertices.Length; i++) {
				// if the vertex is within range
				float sqrDistance = (localPoint - vertices[i]).sqrMagnitude;
				if(sqrDistance < sqrRadius)
				{

					// Vertices offset at right angles to inDirection get force 1; at 60 degrees
					// the dot is 0.5, giving (1-0.5)^2 = 0.25; directly along it the force is 0.
					float force=Vector3.Dot((vertices[i]-localPoint).normalized,inDirection);


					force=Mathf.Abs(force);
					force=1-force;
					force*=force;


					// The curve is sampled by squared distance ratio, so a vertex at half the
					// radius reads the curve at 0.25, not 0.5.
					float sqrMagIndex=Mathf.Clamp01(sqrDistance/sqrRadius);

					float tensor=rippleShapeCurve.Evaluate(sqrMagIndex);


					Vector3 deformation = Vector3.up*tensor*force;

					
					// Each contact within range adds another half-step along local up, so several
					// contacts near one vertex stack until the clamp below.
					vertices[i] += deformation*0.5f;
					
					// check against original verts....
					
					Vector3 deformFromOriginal=vertices[i]-originalMesh[i];

					// The total offset keeps its direction but is cut to maxDeform; an offset of
					// 0.6 with maxDeform 0.4 is scaled to 0.4.
					if(deformFromOriginal.magnitude>maxDeform)
					{
						vertices[i]=originalMesh[i]+deformFromOriginal.normalized*maxDeform;
					}
					changesWereMade=true;
				}	
			}

		}

		// set mesh to new mesh
		mesh.vertices = vertices;

		// Collider meshes skip the normal and bounds recalculation.
		if(changesWereMade && !isCollider)
		{
			if(doRecalculateNormals)
				mesh.RecalculateNormals();

			if(doRecalculateBounds)
				mesh.RecalculateBounds();
		}
	}



	/// <summary>
	/// Moves each vertex by bounceDelta of its remaining gap, an exponential ease: with bounceDelta
	/// 0.1, an offset of 0.4 becomes 0.36. Returns true only when every gap, measured before this
	/// step, is under bounceBackSleepCap.
	/// </summary>
	private bool BounceMesh(Mesh mesh, Vector3[] originalMesh, float bounceDelta)
	{
		bool sleep=true;

		Vector3[] vertices=mesh.vertices;

		for(int i=0;i<vertices.Length;i++)
		{
			Vector3 trueVertPos=originalMesh[i];

			Vector3 seekVector=trueVertPos-vertices[i];

			vertices[i]+=seekVector*bounceDelta;

			if(seekVector.magnitude>=bounceBackSleepCap)
			{
				sleep=false;
			}
		}

		mesh.vertices=vertices;
		mesh.RecalculateNormals();
		mesh.RecalculateBounds();

		return sleep;
	}



	/// <summary>
	/// Eases position and Euler angles toward their originals in the same way; rotation settles
	/// under twice the position cap, and the current angles are mapped to the -180..180 range
	/// before the gap is taken.
	/// </summary>
	private bool BounceNode(Transform node, Vector3 originalLocalPos, Vector3 originalLocalAngles, float bounceDelta)
	{

		Vector3 posSeekVector=originalLocalPos-node.localPosition;
		
		node.localPosition+=posSeekVector*bounceDelta;

		Vector3 rotVect=AnglesToVector(node.localEulerAngles);

		Vector3 rotSeekVector=originalLocalAngles-rotVect;

		rotVect+=rotSeekVector*bounceDelta;


		node.localEulerAngles=rotVect;

		if(posSeekVector.magnitude<bounceBackSleepCap && rotSeekVector.magnitude<bounceBackSleepCap*2)
		{
			return true;
		}
		else
		{
			return false;
		}
	}

	private void RestoreNode(Transform node, Vector3 originalLocalPos, Vector3 originalLocalAngles)
	{
		node.localPosition=originalLocalPos;
		
		node.localEulerAngles=originalLocalAngles;
	}


	/// <summary>
	/// Maps each component above 180 to a negative angle, so 350 becomes -10 and seeking toward 10
	/// spans 20 degrees instead of 340.
	/// </summary>
	private Vector3 AnglesToVector(Vector3 Angles)
	{
		if(Angles.x>180){
				
			Angles.x=-360+Angles.x;
				
		}
			
			
		if(Angles.y>180){
				
			Angles.y=-360+Angles.y;
				
		}
			
			
		if(Angles.z>180){

			Angles.z=-360+Angles.z;
			
		}

		return Angles;
	}

	/// <summary>
	/// Colliders snap straight back to their snapshots instead of easing, with the centre of mass
	/// preserved as in OnCollisionEnter.
	/// </summary>
	private void RestoreColliders()
	{
		if(DeformColliders.Count>0)
		{
			
			Vector3 centerOfMass=gameObject.GetComponent<Rigidbody>().centerOfMass;

			for(int i=0;i<DeformColliders.Count;i++)
			{

				Mesh colMesh=new Mesh();

				// Triangles come from the current collider mesh; deformation moves vertices only,
				// so the indices still match the snapshot.
				colMesh.vertices=m_colliderData[i].permaVerts;
				colMesh.triangles=DeformColliders[i].sharedMesh.triangles;

				colMesh.RecalculateNormals();
				colMesh.RecalculateBounds();

				DeformColliders[i].sharedMesh=colMesh;
			}
			
			gameObject.GetComponent<Rigidbody>().centerOfMass=centerOfMass;
			
		}
	}

	private void DoBounce()
	{
		m_doBounce=true;
		m_sleep=false;
	}

	// Update is called once per frame
	void Update ()
	{
		if(!m_sleep)
		{

			if(autoBounce || m_doBounce)
			{			

				// With bounceBackSpeed at 0 or below, nothing eases back and m_sleep stays false.
				if(bounceBackSpeed>0)
				{

					// At 60 frames per second with speed 2, each frame closes about 3.3% of every
					// remaining gap.
					float bounceDelta=Time.deltaTime*bounceBackSpeed;

					// Starts out assuming all meshes have settled; any mesh still moving clears
					// the flag.
					m_sleep=true;

					for(int i=0;i<DeformMeshes.Count;i++)
					{
						if(!BounceMesh(DeformMeshes[i].mesh,m_meshData[i].permaVerts,bounceDelta))
						{
							m_sleep=false;
						}
					}

					if(m_sleep)
					{
						m_doBounce=false;

						RestoreColliders();
					}

				}
			}

		}
	
	}
}
