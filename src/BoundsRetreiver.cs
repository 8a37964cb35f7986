/*
 * Supplies an object's half-size, either an inspector value or the sprite's bounds extents, fixed
 * once in Awake.
 */
using UnityEngine;

public class BoundsRetreiver : MonoBehaviour
{
    [SerializeField]
    bool m_useOverrideExtent;
    [SerializeField]
    Vector2 m_overrideExtent;

    [SerializeField]
    SpriteRenderer m_mySprite;

    Vector2 m_myBounds;

    /// <summary>
    /// Returns zero until Awake has run, so callers should read it from Start or later.
    /// </summary>
    public Vector2 GetBoundsExtent()
    {
        return m_myBounds;
    }

    void Awake()
    {
        if(m_useOverrideExtent)
        {
            m_myBounds = m_overrideExtent;
        }                     
        else
        {
            m_myBounds = new Vector2(
                m_mySprite.bounds.extents.x,
                m_mySprite.bounds.extents.y);
        }

        
    }
}
