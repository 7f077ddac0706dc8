/*
 * Drives a NavMeshAgent around four waypoints in a loop, starting at a random one.
 */
using UnityEngine;

public class EnemyAI : MonoBehaviour
{
    private UnityEngine.AI.NavMeshAgent agent;
    public GameObject[] target;
    int currentTarget;
    // Use this for initialization
    void Start()
    {
        agent = GetComponent<UnityEngine.AI.NavMeshAgent>();

        // The integer overload of Random.Range excludes its upper bound, so this yields 0 to 3,
        // and target needs at least four entries.
        currentTarget = Random.Range(0, 4);
        agent.SetDestination(target[currentTarget].transform.position);
        Debug.Log(currentTarget);
    }

    // Update is called once per frame
    void Update()
    {
        float dg = Vector3.Distance(target[currentTarget].transform.position, gameObject.transform.position);
        if (dg < 1)
        {
            Debug.Log(dg);
            // Once within 1 unit of a waypoint the agent moves on to the next one. From 3 it wraps
            // to 0, giving the cycle 0→1→2→3→0.
            if (currentTarget < 3)
            {
                currentTarget += 1;
                agent.SetDestination(target[currentTarget].transform.position);
                Debug.Log(currentTarget);
            }
            else if (currentTarget == 3)
            {
                currentTarget = 0;
                agent.SetDestination(target[currentTarget].transform.position);
                Debug.Log(currentTarget);
            }

        }

    }
}
