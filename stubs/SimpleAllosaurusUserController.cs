// Stand-in for the dinosaur pack's user controller: Attack starts the attack animation.
using UnityEngine;

public class SimpleAllosaurusUserController : MonoBehaviour
{
    public static SimpleAllosaurusUserController dino_Instance;

    void Awake()
    {
        dino_Instance = this;
    }

    public void Attack()
    {
        GetComponent<Animator>().SetBool("Attack", true);
    }
}
