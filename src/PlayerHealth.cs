/*
 * Tracks the player's hearts and what a hit does. Touching an enemy collider calls takeDamage with
 * that enemy's damage. takeDamage plays a hurt sound, empties hearts, lowers health and destroys
 * the player at zero, and starts two coroutines: one makes the collider a trigger for 1.5 s, the
 * other blinks the player and the active gun. GameManager watches health for game over.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerHealth : MonoBehaviour
{
    public int health;
    public Image[] healthSprites;
    public Sprite emptyHearth;
    public Sprite fullHearth;
    public Collider2D playerCollider;
    public Transform activeGun;
    public Transform gunPoint;

    // Start is called before the first frame update
    void Start()
    {
        playerCollider = GetComponent<Collider2D>();

    }

    // Update is called once per frame
    void Update()
    {
        if (health == 3)
        {
            for (int i = 0; i < 3; i++)
            {
                healthSprites[i].sprite = fullHearth;
            }
        }
    }

    private void OnCollisionEnter2D(Collision2D hitInfo)
    {
        Enemies enemy = hitInfo.transform.GetComponent<Enemies>();

        if(enemy)
        {
            takeDamage(enemy.damage);
        }
    }

    public void takeDamage(int damage)
    {
        FindObjectOfType<AudioManager>().Play("PlayerHurt");
        StartCoroutine(Invincibility());
        StartCoroutine(Flashing());
        // Empties one heart for each point lost, down from the current health.
        for (int i = health - 1; i >= 0 && i >= health - damage; i--)
        {
            // e.g. health 3 and damage 2 empty hearts 2 and 1; damage 35 stops at heart 0.
            healthSprites[i].sprite = emptyHearth;
        }
        health -= damage;
        if (health <= 0)
        {
            Destroy(gameObject);
        }
    }

    IEnumerator Invincibility()
    {
        // As a trigger the collider gets trigger callbacks instead of OnCollisionEnter2D, so enemy
        // contact does no damage for 1.5 s.
        playerCollider.isTrigger = true;
        yield return new WaitForSeconds(1.5f);
        playerCollider.isTrigger = false;
    }

    IEnumerator Flashing()
    {

        // Takes the last active child of gunPoint as the active gun; if none is active, the
        // previous one stays.
        for (int i = 0; i < gunPoint.gameObject.transform.childCount; i++)
        {
            if (gunPoint.gameObject.transform.GetChild(i).gameObject.activeSelf == true)
            {
                activeGun = gunPoint.gameObject.transform.GetChild(i);
            }
        }

        SpriteRenderer spriteRenderer = GetComponent<SpriteRenderer>();
        SpriteRenderer gunRenderer = activeGun.GetComponent<SpriteRenderer>();
        spriteRenderer.color = new Color(255, 255, 255, 0);
        gunRenderer.color = new Color(255, 255, 255, 0);
        yield return new WaitForSeconds(0.5f);
        spriteRenderer.color = new Color(255, 255, 255, 255);
        gunRenderer.color = new Color(255, 255, 255, 255);
        yield return new WaitForSeconds(0.5f);
        spriteRenderer.color = new Color(255, 255, 255, 0);
        gunRenderer.color = new Color(255, 255, 255, 0);
        yield return new WaitForSeconds(0.5f);
        spriteRenderer.color = new Color(255, 255, 255, 255);
        gunRenderer.color = new Color(255, 255, 255, 255);
    }
}
