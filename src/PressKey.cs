using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using MEC;

/// <summary>
/// Prompt that succeeds only when the shown key is pressed; any other listed key fails it.
/// </summary>
public class PressKey : Prompts
{
    #region Serializable
    [SerializeField]
    private AvailableKeys m_availableKeys;
    [SerializeField]
    private TextMeshProUGUI m_selectKeyText;
    #endregion

    /// <summary>
    /// Reference to the coroutine
    /// </summary>
    private CoroutineHandle m_cHandle;

    private string selectedKey;

    /// <summary>
    /// Pick a random key and wait for input
    /// </summary>
    public override void StartPrompt(Action<bool, int> callback)
    {
        m_promptUIObject?.SetActive(true);
        //Choose a key from the collection of keys
        int randomKeyIndex = UnityEngine.Random.Range(0, m_availableKeys.m_availableKeys.Count);
        string keyAsset = m_availableKeys.m_availableKeys[randomKeyIndex];
        m_selectKeyText.text = keyAsset.ToUpper();
        m_cHandle = Timing.RunCoroutine(WaitForKey(callback, keyAsset).CancelWith(gameObject));
    }

    /// <summary>
    /// Wait for 1 key out of all the keys until successfully pressing, or wrongly pressing
    /// </summary>
    IEnumerator<float> WaitForKey(Action<bool, int> callback, string keyToPress)
    {
        bool pressedKey = false;
        bool succeed = false;
        while (!pressedKey)
        {
            #region Key Check
            // Checks run in list order and stop at the first key pressed this frame, so one frame
            // decides the outcome.
            foreach (string keyAsset in m_availableKeys.m_availableKeys) //Keep an anticipated key
            {
                if (Input.GetKeyDown(keyAsset) && keyAsset == keyToPress) //If selected key is pressed and correctly pressed
                {
                    pressedKey = true;
                    succeed = true;
                    break;
                }
                if (Input.GetKeyDown(keyAsset) && keyAsset != keyToPress) //If selected key is pressed but mistakenly pressed
                {
                    pressedKey = true;
                    break;
                }
            }
            #endregion
            // One-frame wait between polls; the loop runs until a listed key is pressed or the
            // coroutine is killed.
            yield return Timing.WaitForOneFrame;
        }

        m_promptUIObject.SetActive(false);

        callback(succeed,m_points);

        yield break;
    }

    public override void CancelPrompt()
    {
        // Killing the coroutine means the callback is never invoked, so the manager gets no
        // completion for this prompt.
        m_promptUIObject.SetActive(false);
        Timing.KillCoroutines(m_cHandle);
    }

}
