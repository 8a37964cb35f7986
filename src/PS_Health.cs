/*
 * Tracks the player's health and grants temporary invincibility after each hit. DamagePlayer
 * lowers health by one, plays a hurt sound and raises both events. It then starts a timer that
 * ends invincibility and a coroutine that blinks all child sprites until then. AddHealth raises
 * only OnHealthChange.
 */
using MEC;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PS_Health : MonoBehaviour
{
    [SerializeField]
    int m_shipHealth = 3;

    [SerializeField]
    float m_invincibilityTime = 3f;

    [SerializeField]
    float m_invincibilityFlashSpeed = 12f;

    public event Action<int> OnPlayerHit;

    public event Action<int> OnHealthChange;

    bool m_invincibility;

    uint m_timerID;

    [SerializeField] private AudioSource source;
    [SerializeField] private AudioClip hurt;

    private void Update()
    {
        if(m_invincibility == false)
        {
            // Only the first child sprite is made opaque here; the blink coroutine's last step
            // makes all of them opaque.
            var sprite = GetComponentInChildren<SpriteRenderer>();
            sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, 1.0f);
        }
    }

    public int ShipHealth
    {
        get { return m_shipHealth; }
    }

    public void DamagePlayer()
    {
        //  Can take damage if not invincible
        if (m_invincibility == false)
        {
            //play sound
            source.PlayOneShot(hurt);
            
            // Health has no lower bound here; MainSceneManager ends the game when a hit leaves
            // exactly zero.
            m_shipHealth -= 1;
            Debug.Log(string.Format("Player hit: {0}", m_shipHealth));
            // OnPlayerHit fires only for damage, while OnHealthChange fires for any change.
            OnPlayerHit?.Invoke(m_shipHealth);
            OnHealthChange?.Invoke(m_shipHealth);

            //  Create Invincibility for a few seconds
            //  Create Timer that cancels invincibility
            m_invincibility = true;
            // Invincibility lasts m_invincibilityTime seconds, and the check above ignores further
            // hits during that time.
            Timer_Manager.AddTimer(gameObject, () => { m_invincibility = false; }, m_invincibilityTime);

            //  Create Coroutine that flashes ship visibility
            Timing.RunCoroutine(RunInvincibility().CancelWith(gameObject));
        }       
    }

    public void AddHealth()
    {
        // No upper limit is applied to health.
        m_shipHealth += 1;

        OnHealthChange?.Invoke(m_shipHealth);
    }

    IEnumerator<float> RunInvincibility()
    {
        List<SpriteRenderer> sprites = new List<SpriteRenderer>(GetComponentsInChildren<SpriteRenderer>());

        
        while(m_invincibility == true)
        {
            // Each tick toggles alpha between 0 and 1: at flash speed 12 that happens every 1/12
            // s, six full blinks per second.
            sprites.ForEach(x => x.color = (x.color.a >= 1.0f) ? new Color(x.color.r, x.color.g, x.color.b, 0.0f) : new Color(x.color.r, x.color.g, x.color.b, 1.0f));

            yield return Timing.WaitForSeconds(1 / m_invincibilityFlashSpeed);
        }

        // Leaves every sprite visible even if the last toggle made it transparent.
        sprites.ForEach(x => x.color = new Color(x.color.r, x.color.g, x.color.b, 1.0f));
    }

    private void OnDestroy()
    {
        Timer_Manager.CancelTimer(m_timerID);
    }
}
