using MEC;
using UnityEngine;

/// <summary>
/// Should be used to assist in making an enemy follow a player
/// </summary>
public class Pattern_StartFollow : PatternStep
{
    [SerializeField]
    Enemy_Move m_enemyMove;

    /// <summary>
    /// How far the Y of the enemy should be from the Y of the player
    /// </summary>
    [SerializeField]
    float idealRange = 1;

    public override void StartStep(System.Action callback)
    {
        // Uses the first PS_Health found as the player, and throws if there is none.
        Transform player = FindObjectOfType<PS_Health>().transform;

        m_enemyMove.StartFollow(player, idealRange);

        // Following runs in the background, so the pattern proceeds at once.
        callback();
    }
}
