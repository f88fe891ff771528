/*
 * Drives one enemy in the fight: its health, its attack run and its death. Start finds the tagged
 * AudioManager and Player and fills health, and Update redraws the health bar every frame.
 * PlayerScript calls Attack after each player hit that leaves the enemy alive, and calls Die when
 * health has reached 0. Attack runs a coroutine that restarts itself every step: the enemy moves
 * left to x 1.8, strikes once and walks back to x 3.75. Dying spawns the nextEnemy prefab in its
 * place and points the player at it, or loads the Credits scene when nextEnemy is empty.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class EnemyScript : MonoBehaviour
{
    public PlayerScript player;
    public Animator anim;
    public GameObject nextEnemy;
    AudioManager audioManager;

    /// <summary>
    /// Set after the strike lands, so later steps take the walk-back branch. It is cleared once the
    /// enemy is back at x 3.75, so the next Attack starts with a new strike.
    /// </summary>
    private bool attacked;

    public Slider healthBar;
    public Text healthText;
    public float curHp;
    public float maxHp;
    /// <summary>
    /// Also picks the attack animation: below 16 uses the short attack, and 16 or more uses the
    /// heavy one.
    /// </summary>
    public float damage;


    private void Start()
    {
        audioManager = GameObject.FindGameObjectWithTag("AudioManager").GetComponent<AudioManager>();
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerScript>();
        curHp = maxHp;
    }

    private void Update()
    {
        RefreshHealthBar();
    }

    private void RefreshHealthBar()
    {
        healthBar.value = curHp / maxHp;
        healthText.text = curHp + " / " + maxHp;
    }

    public void Die()
    {
        StartCoroutine(Dying());
    }

    public void Attack()
    {
        StartCoroutine(EnemyAttackMove());
    }

    public void TakeDamage(float damage)
    {
        // Health is clamped at 0, but the enemy does not die here. PlayerScript reads curHp when
        // its attack ends and calls Die.
        curHp -= damage;
        if (curHp <= 0)
        {
            curHp = 0;
        }
    }

    private IEnumerator EnemyAttackMove()
    {
        // Each step waits 0.01 s and then starts a fresh copy of this coroutine instead of
        // looping. Moving 0.1 per step from 3.75 to 1.8 takes about 20 steps.
        yield return new WaitForSeconds(0.01f);
        if (transform.position.x > 1.8f && !attacked)
        {
            anim.SetBool("Running", true);
            transform.position = new Vector3(transform.position.x - 0.1f, transform.position.y, transform.position.z);
            StartCoroutine(EnemyAttackMove());
        }
        else
        {
            if (!attacked)
            {
                // The short attack lands its damage after 0.5 s and the heavy Attack2 after 1.2 s.
                // The wait lets the animation reach the hit before the player's health drops.
                if (damage < 16)
                {
                    anim.SetBool("Running", false);
                    anim.SetTrigger("Attack");
                    player.anim.SetTrigger("Hit");
                    audioManager.attackFX1.Play();
                    yield return new WaitForSeconds(0.5f);
                    player.TakeDamage(damage);
                    attacked = true;
                    StartCoroutine(EnemyAttackMove());
                }
                else
                {
                    anim.SetBool("Running", false);
                    anim.SetTrigger("Attack2");
                    player.anim.SetTrigger("Hit");
                    audioManager.attackFX2.Play();
                    yield return new WaitForSeconds(1.2f);
                    player.TakeDamage(damage);
                    attacked = true;
                    StartCoroutine(EnemyAttackMove());
                }
            }

            else if (transform.position.x < 3.75f)
            {
                // The enemy walks back 0.15 per step until x reaches 3.75, and the next branch
                // then clears attacked.
                transform.position = new Vector3(transform.position.x + 0.15f, transform.position.y, transform.position.z);
                StartCoroutine(EnemyAttackMove());
            }
            else
            {
                attacked = false;
            }
           
        }
        yield return 0;
    }

    private IEnumerator Dying()
    {
        anim.SetTrigger("Die");
        // An enemy with no nextEnemy is the last one, so it gets the boss death sound.
        if (nextEnemy)
        {
            audioManager.PlayRandomDieFX();
        }
        else
        {
            audioManager.bossDieFX.Play();
        }
        yield return new WaitForSeconds(0.8f);

        Vector3 oldPos = this.gameObject.transform.position;
        // The object is parked far off screen instead of destroyed, because destroying it would
        // stop this coroutine before the heal and the spawn.
        this.gameObject.transform.position = new Vector3(100, 100, 100);

        // Killing an enemy refills the player's health to its maximum.
        player.curHp = player.maxHp;
        audioManager.healFX.Play();

        yield return new WaitForSeconds(1f);
        if (nextEnemy)
        {
            GameObject next = Instantiate(nextEnemy, oldPos, this.gameObject.transform.rotation);
            // The new enemy becomes the player's target, so the next player attack hits it.
            player.enemy = next.GetComponent<EnemyScript>();
            // If the spawned enemy has no successor it is the final one, so the fight music
            // switches to the second track.
            if (next.GetComponent<EnemyScript>().nextEnemy == null)
            {
                audioManager.fightmusic1.Stop();
                audioManager.fightmusic2.Play();
            }
            
            Destroy(this.gameObject);
        }
        else
        {
            Destroy(this.gameObject);
            // Destroy takes effect after the current frame, so this line still runs and opens the
            // Credits scene.
            SceneManager.LoadScene("Credits");
        }

        yield return 0;
    }
}
