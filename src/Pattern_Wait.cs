using MEC;
using UnityEngine;

/// <summary>
/// Used for timing sequences
/// Waits for a set period of time before continuing
/// </summary>
public class Pattern_Wait : PatternStep
{
    [SerializeField]
    float m_waitTime = 1;

    uint timerID;

    public override void StartStep(System.Action callback)
    {
        // The timer is tied to this object and cancelled if it is destroyed before firing.
        timerID = Timer_Manager.AddTimer(gameObject, callback, m_waitTime);
    }

    private void OnDestroy()
    {
        Timer_Manager.CancelTimer(timerID);
    }
}
