using MEC;
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;

/// <summary>
/// Prompt that succeeds when the player presses any listed key except the one shown, and fails on
/// the shown key.
/// </summary>
public class DontPressKey : Prompts
{
    #region Serializable
    [SerializeField]
    private AvailableKeys m_availableKeys;
    [SerializeField]
    private TextMeshProUGUI m_notSelectKeyText;
    #endregion

    private CoroutineHandle m_cHandle;

    private string selectedKey;

    /// <summary>
    /// Pick a random key from the collection of keys
    /// </summary>
    public override void StartPrompt(Action<bool, int> callback)
    {
        m_promptUIObject.SetActive(true);
        int randomKeyIndex = UnityEngine.Random.Range(0, m_availableKeys.m_availableKeys.Count);
        string keyAsset = m_availableKeys.m_availableKeys[randomKeyIndex];
        m_notSelectKeyText.text = keyAsset.ToUpper();
        // CancelWith ties the coroutine to this GameObject, so it stops if the object is destroyed
        // or disabled and the callback never fires.
        m_cHandle = Timing.RunCoroutine(WaitForKey(callback, keyAsset).CancelWith(gameObject));
    }

    /// <summary>
    /// Wait for 1 key out of all the keys until successfully pressing, or wrongly pressing
    /// </summary>
    private IEnumerator<float> WaitForKey(Action<bool,int> callback, string keyNotToPress)
    {
        bool pressedKey = false;
        bool succeed = false;
        while (!pressedKey)
        {
            #region Key Check
            // Only keys in the list count; any other key neither passes nor fails the prompt.
            foreach (string keyAsset in m_availableKeys.m_availableKeys) //Keep an anticipated key
            {
                if (Input.GetKeyDown(keyAsset) && keyAsset != keyNotToPress) //If a key other than the selected key is pressed
                {
                    pressedKey = true;
                    succeed = true;
                    break;
                }

                if (Input.GetKeyDown(keyAsset) && keyAsset == keyNotToPress) //If the selected key is pressed
                {
                    pressedKey = true;
                    break;
                }
            }
            #endregion
            // GetKeyDown is polled once per frame.
            yield return Timing.WaitForOneFrame;
        }

        m_promptUIObject.SetActive(false);
        // On success the caller receives m_points; on failure it receives false with the same
        // points value.
        callback(succeed,m_points);
        yield break;
    }

    public override void CancelPrompt()
    {
        m_promptUIObject.SetActive(false);
        Timing.KillCoroutines(m_cHandle);
    }
}
