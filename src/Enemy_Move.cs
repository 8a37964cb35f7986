/*
 * Drives an enemy's Rigidbody2D through two coroutines, each stopped when the object is destroyed.
 * MoveTo accelerates straight toward a point, cruises at top speed, brakes so it stops near the
 * point, then snaps onto it and calls back; Pattern_MoveTo uses that callback to advance a
 * pattern. FollowPlayer keeps the enemy level with the player, holding still while within a range,
 * until EndFollow kills it and zeroes velocity.
 */
using MEC;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Enemy_Move : MonoBehaviour
{
    [SerializeField]
    float m_shipSpeed = 8;

    [SerializeField]
    float m_acceleration = 8;

    Rigidbody2D rbody;

    private void Awake()
    {
        rbody = GetComponent<Rigidbody2D>();
    }

    CoroutineHandle m_followCoroutine;

    public void StartMoveTo(Vector3 location, System.Action callback)
    {
        Timing.RunCoroutine(MoveTo(location, callback).CancelWith(gameObject));
    }

    /// <summary>
    /// Returns coroutine for moving towards the given location
    /// </summary>
    /// <param name="location">Location to end up at</param>
    /// <param name="callback">Function called after move is complete</param>
    public IEnumerator<float> MoveTo(Vector3 location, System.Action callback)
    {
        //  Get Direction
        Vector3 direction = location - transform.position;
        // Only x and y count, and the direction is fixed here, so the path is a straight line from
        // the starting position.
        Vector2 dir = new Vector2(direction.x, direction.y).normalized;

        //  Accelerate towards location
        while (rbody.velocity.sqrMagnitude <= (m_shipSpeed * m_shipSpeed))
        {
            // Velocity grows by the acceleration each second: at 8 it takes about one second to
            // reach speed 8 from rest.
            rbody.velocity += m_acceleration * Time.deltaTime * dir;

            yield return Timing.WaitForOneFrame;
        }

        // The loop overshoots by one frame's gain, so speed is clamped to exactly the ship speed
        // along the path.
        rbody.velocity = m_shipSpeed * dir;

        //  Deaccelerate when reaching location

        while (((location - transform.position).magnitude > ((rbody.velocity.sqrMagnitude) / (2.0f * m_acceleration))))
        {
            // Cruises until the remaining distance is within the stopping distance v²/(2a); with
            // speed 8 and acceleration 8, braking starts 4 units out.
            yield return Timing.WaitForOneFrame;
        }

        while (rbody.velocity.sqrMagnitude > (0))
        {
            var reverse_acceleration = m_acceleration * Time.deltaTime * dir;

            // Subtracting a full step when less speed than that remains would reverse the ship, so
            // the last step zeroes velocity instead.
            if (rbody.velocity.sqrMagnitude > reverse_acceleration.sqrMagnitude)
            {
                rbody.velocity -= reverse_acceleration;
            }
            else
                rbody.velocity = new Vector2();

            yield return Timing.WaitForOneFrame;
        }

        //  Stop velocity
        rbody.velocity = new Vector2(0, 0);
        // Braking in frame steps leaves the ship only near the target, so it is set exactly on the
        // target before the callback.
        transform.position = location;

        callback();
    }

    public void StartFollow(Transform player, float idealRange)
    {
        // Only the follow coroutine's handle is kept, so EndFollow can stop following; MoveTo is
        // not stopped this way.
        m_followCoroutine = Timing.RunCoroutine(FollowPlayer(player, idealRange).CancelWith(gameObject));
    }

    public void EndFollow()
    {
        Timing.KillCoroutines(m_followCoroutine);
        rbody.velocity = Vector2.zero;
    }

    /// <summary>
    /// Enemy will start tracking the player to the best of its ability
    /// </summary>
    IEnumerator<float> FollowPlayer(Transform player, float idealRange)
    {
        while(player != null)
        {
            Vector3 direction = player.position - transform.position;
            // Have Y portion match player's Y
            if (Mathf.Abs(transform.position.y - player.position.y) > idealRange)
            {
                // Horizontal distance is ignored: the enemy moves straight up or down at full
                // speed until it is within idealRange of the player's height.
                Vector2 updatedDirection = new Vector2(0, direction.y);
                Vector2 dir = updatedDirection.normalized;

                rbody.velocity = dir * m_shipSpeed;
            }
            else
                rbody.velocity = new Vector2();
            yield return Timing.WaitForOneFrame;
        }
    }
}
