/*
 * Each LateUpdate steers this object's NavMeshAgent toward Target's current position and records
 * its distance to box in dist.
 */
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
		nav = GetComponent<NavMeshAgent> ();
		animator = GetComponent<Animator> ();
	}

	void LateUpdate () 
	{
		nav.destination = Target.position;
		dist = Vector3.Distance (box.position, transform.position);
	}
}
