using MEC;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Prompt Criteria is selected using an available key
/// </summary>
public class AnyKey : Prompts
{
    [SerializeField]
    AvailableKeys m_availableKeys;

    CoroutineHandle m_cHandle;

    /// <summary>
    /// Used at the beginning of the prompt
    /// Method that any inherited prompt should override
    /// </summary>
    public override void StartPrompt(System.Action<bool, int> callback)
    {
        m_promptUIObject?.SetActive(true);

        // The wait stops if this object is destroyed, and then the callback is never called.
        m_cHandle = Timing.RunCoroutine(WaitForKey(callback).CancelWith(gameObject));
    }

    IEnumerator<float> WaitForKey(System.Action<bool, int> callback)
    {
        bool pressedKey = false;

        while (pressedKey != true)
        {
            foreach (var key in m_availableKeys.m_availableKeys)
            {
                // Any key in the list counts; only a new press, so a key already held does not.
                if (Input.GetKeyDown(key))
                {
                    pressedKey = true;
                    break;
                }
            }


            yield return Timing.WaitForOneFrame;
        }

        m_promptUIObject.SetActive(false);
        // Always reports success with this prompt's points.
        callback(true, m_points);
    }

    /// <summary>
    /// Cancels prompt task
    /// </summary>
    public override void CancelPrompt()
    {
        // Kills the wait so the callback never runs for a cancelled prompt.
        m_promptUIObject.SetActive(false);
        Timing.KillCoroutines(m_cHandle);
    }
        
}
