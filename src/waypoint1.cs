using UnityEngine;

public class waypoint1 : MonoBehaviour 
{
	public Transform box;
	public Transform Target;
	public Animator animator;
	public float dist;

	private NavMeshAgent nav;

	void Start () 
	{
		nav = GetComponent (typeof(NavMeshAgent)) as NavMeshAgent;
		animator = (Animator)GetComponent ("Animator");
	}

	/// <summary>
	/// Retargets every frame so the agent follows a moving Target; dist is recomputed each frame.
	/// </summary>
	void LateUpdate () 
	{
		nav.destination = Target.position;
		dist = Vector3.Distance (box.position, transform.position);
	}
}
