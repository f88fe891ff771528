/*
 * Drives the player and the flow of each turn. Attack sums the values of the spelled letters and
 * has LetterGenerator clear them. A coroutine then steps the player right, hits the enemy and
 * steps back. It ends the turn with enemy.Attack, or with enemy.Die when the enemy's health is 0.
 * Each hit earns 20 magic, and CheckMagic turns magic into the scramble and heal flags and button
 * colours; Scramble spends 20 magic and Heal spends 100. At 0 health the player dies and the
 * GameOver scene loads.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PlayerScript : MonoBehaviour
{
    public Animator anim;
    public EnemyScript enemy;
    public LetterGenerator letterGenerator;
    public GameObject gameOverMenu;

    public Button healButton;
    public Button scrambleButton;

    public Text healthText;
    public Text magicText;
    public TextScript scrambleCost;
    public TextScript healCost;
    public TextScript attackCost;
    public Slider healthBar;

    private AudioManager audioManager;

    /// <summary>
    /// Set after the hit lands, so later steps take the walk-back branch; it is cleared back at the
    /// start spot.
    /// </summary>
    private bool attacked;
    public bool canScramble;
    public bool canHeal;
    /// <summary>
    /// Written by LetterGenerator.CheckWord whenever the spelled word changes.
    /// </summary>
    public bool canAttack;
    public float curHp;
    public float maxHp;
    public float damage;
    public int magic;
    

    private void Start()
    {
        audioManager = GameObject.FindGameObjectWithTag("AudioManager").GetComponent<AudioManager>();
        curHp = maxHp;
        magic = 0;
        CheckMagic();
    }

    private void Update()
    {
        RefreshHealthBar();
    }

    private void Die()
    {
        StartCoroutine(Dying());
    }

    private void CalculateDamage()
    {
        // The sum must be read before RenewAfterAttack clears word. Letters worth 1, 2 and 3 give
        // a damage of 6.
        damage = 0;
        for (int i = 0; i < letterGenerator.word.Count; i++)
        {
            damage += letterGenerator.word[i].value;
        }
        letterGenerator.RenewAfterAttack();
    }

    private void DealDamage()
    {
        // The letter sum is multiplied by 3.5 and truncated: 6 becomes 21, and 5 becomes 17 (17.5
        // cut down).
        enemy.TakeDamage((int)(damage * 3.5f));
        magic += 20;
        CheckMagic();
    }

    private void CheckMagic()
    {
        magicText.text = magic.ToString();
        // At 100 or more both heal and scramble are allowed. From 20 to 99 only scramble is
        // allowed, and below 20 neither is.
        if (magic >= 100)
        {
            canHeal = true;
            healButton.GetComponent<Image>().color = Color.Lerp(Color.green, Color.gray, 0.4f);
            canScramble = true;
            scrambleButton.GetComponent<Image>().color = Color.Lerp(Color.yellow, Color.red, 0.3f);
        }
        else if (magic >= 20)
        {
            canHeal = false;
            healButton.GetComponent<Image>().color = Color.gray;
            canScramble = true;
            scrambleButton.GetComponent<Image>().color = Color.Lerp(Color.yellow, Color.red, 0.3f);
        }
        else
        {
            canHeal = false;
            healButton.GetComponent<Image>().color = Color.gray;
            canScramble = false;
            scrambleButton.GetComponent<Image>().color = Color.gray;
        }
    }

    private void RefreshHealthBar()
    {
        healthBar.value = curHp / maxHp;
        healthText.text = curHp + " / " + maxHp;
    }

    public void Attack()
    {
        if (canAttack)
        {
            CalculateDamage();
            StartCoroutine(AttackMove());
        }
        else
        {
            // A refused attack plays the error sound and briefly shows the cost hint.
            audioManager.buttonWrongFX.Play();
            attackCost.ShowCost();
        }

    }

    public void TakeDamage(float damage)
    {
        curHp -= damage;
        if (curHp <= 0)
        {
            curHp = 0;
            // Health is clamped at 0, and the death sequence starts at once.
            Die();
        }
    }

    public void Scramble()
    {
        if (canScramble)
        {
            magic -= 20;
            CheckMagic();
            letterGenerator.Scramble();
        }
        else
        {
            audioManager.buttonWrongFX.Play();
            scrambleCost.ShowCost();
        }
        
    }

    public void Heal()
    {
        if (canHeal)
        {
            audioManager.healFX.Play();
            magic -= 100;
            CheckMagic();
            // Heal adds 50 health, capped at maxHp; 90 of 100 becomes 100, not 140.
            curHp += 50;
            if (curHp > maxHp)
            {
                curHp = maxHp;
            }
        }
        else
        {
            audioManager.buttonWrongFX.Play();
            healCost.ShowCost();
        }
        
    }

    private IEnumerator AttackMove()
    {
        // Each step waits 0.01 s, moves 0.1 to the right and restarts the coroutine until x
        // reaches 2.2.
        yield return new WaitForSeconds(0.01f);
        if(transform.position.x < 2.2f && !attacked)
        {
            anim.SetBool("Running", true);
            transform.position = new Vector3(transform.position.x + 0.1f, transform.position.y, transform.position.z);
            StartCoroutine(AttackMove());
        }
        else
        {
            if (!attacked)
            {
                // This uses the raw letter sum, before the 3.5 multiplier. Below 7 the light
                // attack lands after 0.5 s, otherwise the heavy one lands after 1.2 s.
                if (damage < 7)
                {
                    anim.SetBool("Running", false);
                    anim.SetTrigger("Attack");
                    enemy.anim.SetTrigger("Hit");
                    audioManager.attackFX1.Play();
                    yield return new WaitForSeconds(0.5f);
                    DealDamage();
                    attacked = true;
                    StartCoroutine(AttackMove());
                }
                else
                {
                    anim.SetBool("Running", false);
                    anim.SetTrigger("Attack2");
                    enemy.anim.SetTrigger("Hit");
                    audioManager.attackFX2.Play();
                    yield return new WaitForSeconds(1.2f);
                    DealDamage();
                    attacked = true;
                    StartCoroutine(AttackMove());
                    
                }
               
            }
            else if (transform.position.x > 0.25f)
            {
                // The player walks back 0.15 per step until x is 0.25 or less.
                transform.position = new Vector3(transform.position.x - 0.15f, transform.position.y, transform.position.z);
                StartCoroutine(AttackMove());
            }
            else
            {
                attacked = false;
                // The enemy's TakeDamage only clamps health, so this check decides whether the
                // enemy strikes back or dies.
                if (enemy.curHp > 0)
                {
                    enemy.Attack();
                }
                else
                {
                    enemy.Die();
                }
            }
        }
        yield return 0;
    }

    /// <summary>
    /// The death animation and a random death sound get 0.8 s before the GameOver scene loads.
    /// </summary>
    private IEnumerator Dying()
    {
        anim.SetTrigger("Die");
        audioManager.PlayRandomDieFX();
        yield return new WaitForSeconds(0.8f);
        SceneManager.LoadScene("GameOver");
        yield return 0;
    }
}
