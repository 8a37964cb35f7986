/*
 * Moves a bullet along its facing and deactivates it after a set time. Each activation starts a
 * fresh expiry timer, which is cancelled when the bullet is disabled or destroyed.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{
    [SerializeField]
    float m_expireTime = 2;
    [SerializeField]
    float m_speed = 20;
    [SerializeField]
    Vector3 m_moveDirection = new Vector3(0, 1, 0);

    uint m_timerId;

    private void OnEnable()
    {
        m_timerId = Timer_Manager.AddTimer(gameObject, Expire, m_expireTime);
    }

    private void OnDisable()
    {      
        Timer_Manager.CancelTimer(m_timerId);
    }

    void Update()
    {
        // The direction is rotated by the bullet's rotation, so a turned bullet flies along its
        // own local axis.
        transform.position += (transform.rotation * m_moveDirection) * m_speed * Time.deltaTime;
    }

    void Expire()
    {
        gameObject.SetActive(false);
    }

    void OnDestroy()
    {
        Timer_Manager.CancelTimer(m_timerId);
    }
}
