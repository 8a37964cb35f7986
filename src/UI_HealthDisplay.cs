/*
 * Mirrors the player's health as a row of pip objects, subscribing to the health change event on
 * Start, drawing the current value once, and unsubscribing on destroy.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UI_HealthDisplay : MonoBehaviour
{
    #region Serializable
    [SerializeField]
    private PS_Health m_playerHealth;
    [SerializeField]
    private List<GameObject> fullHealthBits;
    #endregion

    private void Start()
    {
        m_playerHealth.OnHealthChange += PlayerHealth_OnHealthChange;

        SetHealthDisplay(m_playerHealth.ShipHealth);
    }

    private void OnDestroy()
    {
        m_playerHealth.OnHealthChange -= PlayerHealth_OnHealthChange;
    }

    private void PlayerHealth_OnHealthChange(int obj)
    {
        SetHealthDisplay(obj);
    }

    private void SetHealthDisplay(int health)
    {
        for (int i = 0; i < fullHealthBits.Count; i++)
        {
            // Pip i is shown when health covers it, so health 3 with five pips shows indices 0 to
            // 2 and hides 3 and 4.
            if (health>= i+1)
            {
                fullHealthBits[i].SetActive(true);
            }
            else
            {
                fullHealthBits[i].SetActive(false);
            }
        }
    }
}
