/*
 * Drives a NavMesh enemy that chases the object tagged "Player", bites it when close and dies when
 * its health runs out. Each frame Update measures the enemy-to-player distance and sets Animator
 * bools, the Rigidbody's kinematic flag and the agent's movement. The isAttack and isDie flags
 * decide which branches run. Take_Damage lowers health and resizes the health bar. On the killing
 * hit, its Wait coroutine adds one to LevelSelections.pick_Target, the kill count that
 * LevelSelections compares with the level's target.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.AI;
using UnityEngine;
using UnityEngine.UI;
using Vector3 = UnityEngine.Vector3;

public class AI_Enemy : MonoBehaviour {
    
    [SerializeField]
    private float walk_Range = 10f;
    [SerializeField]
    private float run_Rang = 15f;
    [SerializeField]
    private float attack_Rang = 4f;
    [SerializeField]
    private int enemy_Health = 100;
    public GameObject _Bar;
    public RectTransform health_Bar;
    [HideInInspector]
    public GameObject effect;
    public Transform enemy;
    private Transform player;
    /// <summary>
    /// True while alive; set false at zero health so the walk, run, attack and bite branches stop.
    /// </summary>
    private bool isDie = true;
    private bool isAttack;
    private AudioSource audio;
    private NavMeshAgent agent;

    void Awake() {
        // The Rigidbody starts kinematic, so physics cannot move it. Update clears the flag once
        // the player comes inside walk_Range.
        enemy.GetComponent<Rigidbody>().isKinematic = true;
        // A "Player"-tagged object must exist at Awake. FindGameObjectWithTag returns null
        // otherwise, and reading .transform then throws NullReferenceException.
        player = GameObject.FindGameObjectWithTag("Player").transform;
        agent = GetComponent<NavMeshAgent>();
        audio = GetComponent<AudioSource>();
    }

    void Update() {
        // The chase runs only when alive and not attacking. isAttack still holds the value set by
        // the attack check in the previous frame.
        if (!isAttack && isDie) {
            if (Distance() < walk_Range) {
                agent.Resume();
                transform.LookAt(player.transform);
                enemy.GetComponent<Rigidbody>().isKinematic = false;
                enemy.GetComponent<Animator>().SetBool("IsWalking", true);
                agent.SetDestination(player.transform.position);
            }
            // Run_Distance measures the same distance as Distance, and run_Rang is larger than
            // walk_Range. With the defaults, at 8 units both branches run and the run branch
            // overrides walking with IsRunning at speed 6; at 12 units only the run branch
            // applies.
            if (Run_Distance() < run_Rang) {
                enemy.GetComponent<Animator>().SetBool("IsWalking", false);
                enemy.GetComponent<Animator>().SetBool("IsRunning", true);
                agent.speed = 6f;
                agent.Resume();
                agent.SetDestination(player.transform.position);
            }
        }

        // Within attack_Rang the agent stops and isAttack blocks the chase on the next frame. Once
        // the player leaves, the else branch clears isAttack and the chase's agent.Resume restarts
        // movement.
        if (Distance() <= attack_Rang && isDie) {
            isAttack = true;
            agent.Stop();
            transform.LookAt(player.transform);
            enemy.GetComponent<Animator>().SetBool("IsRunning", false);
            enemy.GetComponent<Animator>().SetBool("IsBit", true);
            enemy.GetComponent<Rigidbody>().isKinematic = true;
        } else {
            isAttack = false;
        }
        // While alive, keeps biting within attack range plus 3, for example within 7 units at
        // attack_Rang 4.
        if (Vector3.Distance(enemy.position, player.position) < attack_Rang + 3f && isDie) {
            transform.LookAt(player.transform);
            enemy.GetComponent<Rigidbody>().isKinematic = true;
            enemy.GetComponent<Animator>().SetBool("Idle", false);
            enemy.GetComponent<Animator>().SetBool("IsBit", true);
        }
    }

    public void Damage() {
        // Each call takes 2 from the player through the PlayerHealth singleton.
        PlayerHealth.player_Instance._PlayerHeathDec(2);
        // If the player is beyond attack_Rang + 2 (6 units at the default 4), the bite animation
        // switches to Idle.
        if (Vector3.Distance(enemy.position, player.position) > attack_Rang + 2f) {
            enemy.GetComponent<Animator>().SetBool("IsBit", false);
            enemy.GetComponent<Animator>().SetBool("Idle", true);
        }
    }

    float Run_Distance() {
        return Vector3.Distance(enemy.position, player.position);
    }

    public float Distance() {
        return Vector3.Distance(enemy.position, player.position);
    }

    /// <summary>
    /// Health can fall below zero, and the bar width on the last line is set to that same value. At
    /// full health (100), the bar is 100 units wide.
    /// </summary>
    public void Take_Damage(int demage) {
        enemy_Health -= demage;
        if (enemy_Health <= 0) {
            // Clearing isDie stops every chase, attack and bite branch in Update. The kinematic
            // flag and agent.Stop run on every hit at or below zero.
            isDie = false;
            enemy.GetComponent<Rigidbody>().isKinematic = true;
            agent.Stop();
            // Death handling runs once, on the hit that takes health to 0 or below.
            if (enemy_Health + demage > 0) {
                _Bar.SetActive(false);
                enemy.GetComponent<Animator>().SetBool("IsBit", false);
                enemy.GetComponent<Animator>().SetBool("IsDie", true);
                transform.LookAt(null);
                Destroy(enemy.gameObject, 4f);
                StartCoroutine("Wait");
            }
        }
        health_Bar.sizeDelta = new Vector2(enemy_Health, health_Bar.sizeDelta.y);
    }

    /// <summary>
    /// Waits 0.01 s, clears IsDie, then counts the kill in LevelSelections.pick_Target.
    /// </summary>
    IEnumerator Wait() {
        yield return new WaitForSeconds(0.01f);
        enemy.GetComponent<Animator>().SetBool("IsDie", false);
        LevelSelections.pick_Target += 1;
        Debug.Log("Died........." + LevelSelections.pick_Target);
    }
    public void AttackSound() {
        // Plays the UI singleton's attackSound on its AudioSource.
        UI.ui_Intance.audio.PlayOneShot(UI.ui_Intance.attackSound);
    }
    
}
