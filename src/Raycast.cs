/*
 * A click plays the dinosaur attack, then 0.9 seconds later a forward ray up to maxDistance deals
 * 10 damage to an Enemy-tagged hit.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Raycast : MonoBehaviour
{
    public float maxDistance = 12f;
    private RaycastHit hit;
    private bool isTrue = true;
    void Start()
    {
    }

   public void onClick()
    {
        StartCoroutine(Shoot());
    }

    IEnumerator Shoot()
    {
        SimpleAllosaurusUserController.dino_Instance.Attack();
        yield return new WaitForSeconds(0.9f);
        if (Physics.Raycast(transform.position, transform.TransformDirection(Vector3.forward), out hit, maxDistance) && isTrue.Equals(true))
        {
            if (hit.transform.gameObject.tag == "Enemy")
            {
                Debug.Log("Attack.....");
                hit.transform.gameObject.GetComponent<AI_Enemy>().Take_Damage(10);
                Debug.Log("Shoooting Value =" + isTrue);
            }
        }
        // After each check isTrue is false for 1.5 seconds: a click at 0 can hit at 0.9, but one
        // at 1.0 checks at 1.9 and deals no damage.
        isTrue = false;
        yield return new WaitForSeconds(1.5f);
        isTrue = true;
    }
}
