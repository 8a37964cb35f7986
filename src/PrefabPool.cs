using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// When assign, waits until pool count is met then make sure they are all inactive.  
/// When one is next, if there are inactives, grab one, else create one
/// When an object is 'returned', should be added back into the inactive pool 
/// </summary>
public class PrefabPool 
{
    GameObject prefab;

    List<GameObject> m_active;

    List<GameObject> m_inactive;

    /// <summary>
    /// All pool_count objects are created inactive up front, so construction cost grows with pool
    /// size.
    /// </summary>
    public PrefabPool(GameObject prefab, int pool_count)
    {
        this.prefab = prefab;
        m_active = new List<GameObject>(pool_count);
        m_inactive = new List<GameObject>(pool_count);

        for (int i = 0; i < pool_count; i++)
        {
            var go = GameObject.Instantiate(prefab);
            m_inactive.Add(go);

            go.SetActive(false);
            var notify = go.AddComponent<PoolInactiveNotify>();
            // Disabling an object returns it to the inactive list through this hook.
            notify.OnInactive += ObjectReturn;
        }
    }

    /// <summary>
    /// Called from OnDisable of any pooled object, including when its scene unloads.
    /// </summary>
    public void ObjectReturn(GameObject Go)
    {
        // Have Go Tell pool it's inactive
        m_active.Remove(Go);
        m_inactive.Add(Go);
    }

    public GameObject Next()
    {
        GameObject go = null;
        if (m_inactive.Count > 0)
        {
            // Takes from the end of the list so removal does not shift the other items.
            go = m_inactive[m_inactive.Count - 1];
            m_active.Add(m_inactive[m_inactive.Count - 1]);
            m_inactive.RemoveAt(m_inactive.Count - 1);      
        }
        else
        {
            // When the pool is empty it grows by one object.
            go = GameObject.Instantiate(prefab);
            m_active.Add(go);

            // An object from Next is returned as active, so the caller sets its position before
            // activation makes its timers start.
            go.AddComponent<PoolInactiveNotify>().OnInactive += ObjectReturn;
        }

        return go;
    }

    /// <summary>
    /// Forgets the objects without destroying them or unhooking their notifications.
    /// </summary>
    public void Clear()
    {
        m_active.Clear();
        m_inactive.Clear();
    }
}
