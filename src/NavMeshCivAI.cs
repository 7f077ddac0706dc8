/*
 * Drives a civilian car around a looped route with a NavMeshAgent. Start copies the children of
 * wpp into waypoints and heads for the waypoint at nextWayPointIndex, and Update moves on to the
 * next one once the car is within 3 units of it, wrapping to the first after the last. Touching a
 * Player or Enemy collider turns off the agent and the wheel spin and sets a static flag. While
 * that flag is set, other cars of this class also stop on Traffic contact. Leaving any of these
 * colliders restarts the agent toward the current waypoint and clears the flag. Cars tagged
 * "enemycar" skip all trigger handling.
 */
using UnityEngine;

public class NavMeshCivAI: MonoBehaviour {

    public GameObject[] waypoints;
    public GameObject wpp;
    public int spawnIndex;
    /// <summary>
    /// Static, so one value is shared by every NavMeshCivAI; one car's exit clears it for all of
    /// them.
    /// </summary>
    private static bool isStopedByCharacter = false;
    public int nextWayPointIndex;

    /// <summary>
    /// Cached in Start; the trigger handlers fetch the same component again with GetComponent.
    /// </summary>
    UnityEngine.AI.NavMeshAgent agent;

	// Use this for initialization
	void Start () {

		//assigning waypoint 
		for (int i = 0; i < wpp.transform.childCount; i++)
		{
			// waypoints must already have at least wpp.childCount slots, filled in hierarchy
			// order. Start then uses nextWayPointIndex as set in the Inspector, so it must fall
			// within the route.
			waypoints[i] = wpp.transform.GetChild(i).gameObject;
		}
		//Assigning Agent
		agent = gameObject.GetComponent<UnityEngine.AI.NavMeshAgent>();
		//Enabling Agent
		agent.enabled = true;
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
            // Reached after the last waypoint is passed. With 5 waypoints, arriving at index 4
            // raises the index to 5 and sets nothing that frame; the next frame lands here and
            // heads back to waypoints[0].
            nextWayPointIndex = 0;
            agent.SetDestination(waypoints[nextWayPointIndex].transform.position);
        }
    }

    void OnTriggerEnter(Collider other)
    {
    }


    void OnTriggerStay(Collider other)
    {
        // OnTriggerStay repeats every physics step while the colliders overlap, so the agent stays
        // disabled for as long as contact lasts.
        if (!gameObject.CompareTag("enemycar"))
        {
            if (other.gameObject.CompareTag("Player") || other.gameObject.CompareTag("Enemy"))
            {
                gameObject.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = false;
                isStopedByCharacter = true;
                // Disabling SWSWheelRotation stops the wheels spinning while the car stands still.
                foreach (SWSWheelRotation checkWheel in GetComponentsInChildren<SWSWheelRotation>())
                {
                    checkWheel.enabled = false;
                }

            }
            // A Traffic contact stops this car only while the shared flag shows that some car is
            // held by a character.
            if (other.gameObject.CompareTag("Traffic") && isStopedByCharacter == true)
            {
                gameObject.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = false;
                foreach (SWSWheelRotation checkWheel in GetComponentsInChildren<SWSWheelRotation>())
                {
                    checkWheel.enabled = false;
                }

            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        // Unlike the stop path, Player, Enemy or Traffic leaving all restart the car.
        if (!gameObject.CompareTag("enemycar"))
        {
            if (other.gameObject.CompareTag("Player") || other.gameObject.CompareTag("Enemy") || other.gameObject.CompareTag("Traffic"))
            {

                gameObject.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = true;
                // Picks up the route at the current index, or the first waypoint past the last, after
                // the agent is enabled again, since the disabled agent dropped its path.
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
