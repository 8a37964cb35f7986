/*
 * Moves the player from axis input and adds a double-tap dash. A first press opens a short timed
 * window. A second press within that window in the same normalized direction cancels the window
 * timer and runs Dash. Dash takes over velocity from the input for m_dashTime, following the dash
 * speed curve.
 */
using MEC;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PS_Move : MonoBehaviour
{
    [SerializeField]
    float m_speed = 1.0f;

    [SerializeField]
    float m_dashTime = 0.5f;

    [SerializeField]
    float m_dashWindow = 0.2f;

    [Header("Dash Settings")]

    [SerializeField]
    AnimationCurve m_dashSpeed;

    bool m_isDashing;

    bool m_enteredDashWindow;

    Vector2 m_prevMoveDir;

    Vector2 m_dashDirection;

    uint m_dashWindowTimerId;

    Rigidbody2D m_rBody;

    void Start()
    {
        m_rBody = GetComponent<Rigidbody2D>();
    }

    void Update()
    {
        if(m_isDashing == false )
        {
            float y = Input.GetAxis("Vertical");
            float x = Input.GetAxis("Horizontal");
            

            // Normalizing gives the same speed on diagonals; no input gives zero, so the ship
            // stops when no key is held.
            Vector2 normalized = new Vector2(x, y).normalized;
            m_rBody.velocity = normalized * m_speed;

            //  Dash
            //  Need to Press Down
            if(Input.GetButtonDown("Vertical") || Input.GetButtonDown("Horizontal"))
            {
                // The window is open, so this press is the second tap.
                if (m_enteredDashWindow == true)
                {
                    //  If equal direction dash
                    if (m_prevMoveDir == normalized)
                    {
                        //  Dash
                        m_enteredDashWindow = false;
                        Timer_Manager.CancelTimer(m_dashWindowTimerId);

                        m_dashDirection = normalized;
                        Timing.RunCoroutine(Dash());
                    }
                }
                else
                {
                    m_enteredDashWindow = true;
                    // The timer closes the window after m_dashWindow seconds, 0.2 by default, if
                    // no matching press arrives.
                    m_dashWindowTimerId = Timer_Manager.AddTimer(gameObject, () => { m_enteredDashWindow = false; }, m_dashWindow);
                }

                // Recorded on every press, so the next press in the window is compared with the
                // most recent one.
                m_prevMoveDir = normalized;
            }
        }
    }

    IEnumerator<float> Dash()
    {
        float time = m_dashTime;

        m_isDashing = true;
        // The check comes before sampling, so the curve is only read at times 0 to 1.
        while (time >= 0)
        {
            // With dashTime 0.5 and 0.2 left, the curve is read at 0.6; its value is the speed
            // along a direction at most one unit long.
            m_rBody.velocity = m_dashSpeed.Evaluate( 1 - time/m_dashTime) * m_dashDirection;
            time -= Time.deltaTime;

            yield return Timing.WaitForOneFrame;
        }

        // Input movement resumes on the next Update, which replaces the last dash velocity.
        m_isDashing = false;
    }
}
