/*
 * Asset owning a lazily created pool of bullet prefabs. The getter builds the pool on first use.
 * Reset empties the old pool's lists and builds a fresh one. OnDisable forgets the pool, so the
 * next access rebuilds it.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Data", menuName = "ScriptableObjects/BulletPrefabPoolData", order = 1)]
public class BulletPoolData : ScriptableObject
{
    [SerializeField]
    GameObject m_bulletPrefab;

    [SerializeField]
    int m_bulletPoolSize = 200;

    PrefabPool m_prefabPool;

    public PrefabPool PrefabPool
    {
        get 
        {
            if(m_prefabPool == null)
            {
                m_prefabPool = new PrefabPool(m_bulletPrefab, m_bulletPoolSize);
            }
            return m_prefabPool;
        }
    }

    public void Reset()
    {
        m_prefabPool?.Clear();
        // A new pool is always built here, even if none existed before.
        m_prefabPool = new PrefabPool(m_bulletPrefab, m_bulletPoolSize);
    }

    void OnDisable()
    {
        m_prefabPool = null;
    }
}
