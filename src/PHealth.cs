/*
 * Counts health down on hits; touching an Enemy-tagged object costs 100, the whole default, and
 * the value is clamped at zero.
 */
using UnityEngine;

public class PHealth : MonoBehaviour
{
    public int maxHealth = 100;
    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "Enemy")
        {
            TakeDamage(100);
        }
    }

    public void TakeDamage(int amount)
    {
        maxHealth -= amount;
        if (maxHealth <= 0)
        {
            maxHealth = 0;
            Debug.Log(maxHealth);
        }
    }

}
