using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Useful for raising a custom unity event in a Pattern script
/// </summary>
public class Pattern_GenericEvent : PatternStep
{
    [SerializeField]
    UnityEvent m_event;

    public override void StartStep(System.Action callback)
    {
        // Raise custom unity event
        m_event.Invoke();

        // Continues right away and does not wait on anything the event starts.
        callback();
    }
}
