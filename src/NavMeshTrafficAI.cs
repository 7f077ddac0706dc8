/*
 * Drives a traffic car around the same kind of looped waypoint route as NavMeshCivAI. Here Start
 * first places the car on waypoints[spawnIndex] and aims it at the following waypoint. Only Player
 * contact stops the car, and the Traffic stop rule and the restart on exit work as in the civilian
 * version, with a separate flag.
 */
using UnityEngine;

public class NavMeshTrafficAI : MonoBehaviour {

	public GameObject[] waypoints;
	public GameObject wpp;
	public int spawnIndex;
	/// <summary>
	/// Static per class, so it is shared by all traffic cars and separate from NavMeshCivAI's flag.
	/// </summary>
	private static bool isStopedByCharacter = false;
	public int nextWayPointIndex;

	UnityEngine.AI.NavMeshAgent agent;

	// Use this for initialization
	void Start () {

		//assigning waypoint 
		for (int i = 0; i < wpp.transform.childCount; i++)
		{
			// waypoints needs at least wpp.childCount slots, and spawnIndex must index one of
			// them. The first target wraps: with 6 waypoints and spawnIndex 5, the car heads to
			// waypoints[0].
			waypoints[i] = wpp.transform.GetChild(i).gameObject;
		}
		//setting spawn position
		gameObject.transform.position = waypoints[spawnIndex].transform.position;
		//Assigning Agent
		agent = gameObject.GetComponent<UnityEngine.AI.NavMeshAgent>();
		//Enabling Agent
		agent.enabled = true;
		//Setting NexWaypoint
		nextWayPointIndex = (spawnIndex + 1) % waypoints.Length;
		//setting Agentdestination
		agent.SetDestination(waypoints[nextWayPointIndex].transform.position);
	}

	// Update is called once per frame
	void Update()
	{
		if (nextWayPointIndex < waypoints.Length)
		{
			//if the car reaches its waypoint
			if (Vector3.Distance(waypoints[nextWayPointIndex].transform.position, transform.position) <= 3f)
			{
				//increment waypoint index
				nextWayPointIndex++;
				//change agent destination
				if(nextWayPointIndex < waypoints.Length)
				{
					agent.SetDestination(waypoints[nextWayPointIndex].transform.position);
				}
			}

		}
		else
		{
			// Passing the last waypoint leaves the index at Length for one frame; then it resets
			// to 0 here.
			nextWayPointIndex = 0;
			agent.SetDestination(waypoints[nextWayPointIndex].transform.position);
		}
	}

	void OnTriggerEnter(Collider other)
	{
	}


	void OnTriggerStay(Collider other)
	{
		// Only Player-tagged contact stops traffic cars; Enemy contact does not.
		if (other.gameObject.CompareTag("Player"))
		{
			gameObject.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = false;
			isStopedByCharacter = true;
			foreach (SWSWheelRotation checkWheel in GetComponentsInChildren<SWSWheelRotation>())
			{
				checkWheel.enabled = false;
			}

		}
		if (other.gameObject.CompareTag("Traffic") && isStopedByCharacter == true)
		{
			gameObject.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = false;
			foreach (SWSWheelRotation checkWheel in GetComponentsInChildren<SWSWheelRotation>())
			{
				checkWheel.enabled = false;
			}

		}
	}

	void OnTriggerExit(Collider other)
	{
		if (!gameObject.CompareTag("enemycar"))
		{
			if (other.gameObject.CompareTag("Player") || other.gameObject.CompareTag("Enemy") || other.gameObject.CompareTag("Traffic"))
			{

				gameObject.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = true;
				// The modulo keeps the index in range when the car stopped just after passing the
				// last waypoint: index 6 of 6 resumes at 0.
				agent.SetDestination(waypoints[nextWayPointIndex % waypoints.Length].transform.position);
				isStopedByCharacter = false;
				foreach (SWSWheelRotation checkWheel in GetComponentsInChildren<SWSWheelRotation>())
				{
					checkWheel.enabled = true;
				}

			}
		}
	}
}
