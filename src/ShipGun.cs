/*
 * Fires pooled bullets from every active child of a fire-point parent, gated by a cooldown. The
 * fire points are gathered on enable, and each shot arms a Timer_Manager timer whose completion
 * reopens firing.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;


public class ShipGun : MonoBehaviour
{
    #region Serializable
    [SerializeField]
    private Transform m_bulletFireParent;
    [SerializeField]
    private float m_baseFireRate = 2f;
    [SerializeField]
    private BulletPoolData m_bulletPoolData;
    #endregion

    private List<Transform> m_bulletFireTransforms;

    private uint m_timerId;
    private bool m_canFire = true;

    private void OnEnable()
    {
        FireTransformsGather();
    }

    public void FireBullet()
    {
        if (m_canFire)
        {
            m_canFire = false;
            // The cooldown is the reciprocal of the fire rate, so the default of 2 shots per
            // second waits 0.5 seconds before the next shot.
            m_timerId = Timer_Manager.AddTimer(gameObject, FireCooldownComplete, 1 / m_baseFireRate);

            //Separate functionality
            m_bulletFireTransforms.ForEach(x =>
            {
                GameObject bullet = m_bulletPoolData.PrefabPool.Next();
                bullet.SetActive(true);
                bullet.transform.position = x.position;
                bullet.transform.rotation = x.rotation;
            });
        }
    }
    private void FireCooldownComplete()
    {
        m_canFire = true;
    }

    private void FireTransformsGather()
    {
        // GetComponentsInChildren also returns the parent itself, so it is filtered out along with
        // inactive fire points; the list is rebuilt on every enable.
        if(m_bulletFireParent != null)
        m_bulletFireTransforms = new List<Transform>(m_bulletFireParent.GetComponentsInChildren<Transform>()).Where(x => x.gameObject.activeInHierarchy == true && x != m_bulletFireParent).ToList();
    }

    private void OnDestroy()
    {
        Timer_Manager.CancelTimer(m_timerId);
    }
}
