/*
 * Pattern step that moves the enemy to a target point and advances the pattern when the move
 * completes.
 */
using MEC;
using UnityEngine;


public class Pattern_MoveTo : PatternStep
{
    [SerializeField]
    Enemy_Move m_enemyMove;

    [SerializeField]
    Transform m_location;

    Vector3 m_position;

    private void OnEnable()
    {
        // The target is read when the step is enabled, so later moves of the marker transform are
        // not followed.
        m_position = m_location.position;
    }

    public override void StartStep(System.Action callback)
    {
        m_enemyMove.StartMoveTo(m_position, callback);
    }
}
