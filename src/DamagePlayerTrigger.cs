/*
 * Damages a Player-tagged object on every physics step it stays inside this trigger; PS_Health
 * invincibility limits how often the damage lands.
 */
using UnityEngine;

public class DamagePlayerTrigger : MonoBehaviour
{
    private void OnTriggerStay2D(Collider2D collision)
    {
        if(collision.tag == "Player")
        {
            PS_Health player_health = collision.gameObject.GetComponent<PS_Health>();

            if(player_health != null)
            {
                player_health.DamagePlayer();
            }
        }
    }
}
