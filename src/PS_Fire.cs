/*
 * Fires this object's ShipGun on every frame the Fire button is held.
 */
using UnityEngine;

public class PS_Fire : MonoBehaviour
{
    void Update()
    {
        if(Input.GetButton("Fire"))
        {
            GetComponent<ShipGun>()?.FireBullet();
        }
    }
}
