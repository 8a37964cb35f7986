/*
 * Drifts a health pickup at a fixed velocity from a random height. It adds one health to the first
 * PS_Health object it touches and then destroys itself, or it destroys itself once it is far from
 * the world origin.
 */
using UnityEngine;

public class HealthPickUp : MonoBehaviour
{
    [SerializeField]
    float expireBound = 100;

    [SerializeField]
    Vector2 moveSpeed = new Vector2(-5.0f, 0.0f);


    private void OnEnable()
    {
        // Integer Range excludes the upper bound, so the height is a whole number from -4 to 3.
        transform.position = new Vector3(transform.position.x, Random.Range(-4, 4), transform.position.z);
    }

    private void Update()
    {
        // The check uses distance from the origin, not from the camera, so the pickup lasts until
        // it is expireBound units from (0,0,0).
        if (transform.position.magnitude >= expireBound)
            Destroy(gameObject);

        transform.position += new Vector3(moveSpeed.x, moveSpeed.y, 0) * Time.deltaTime;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        PS_Health health = collision.gameObject.GetComponent<PS_Health>();

        if (health != null)
        {
            health.AddHealth();

            Destroy(gameObject);
        }
    }
}
