using System;
using UnityEngine;

/// <summary>
/// Base for prompts; a subclass must call the callback exactly once when it finishes, or the cycle
/// stops.
/// </summary>
public abstract class Prompts : MonoBehaviour
{
    #region Serializable
    [SerializeField]
    public GameObject m_promptUIObject;
    #endregion

    /// <summary>
    /// Called by the Prompt Manager - begin initializing prompt
    /// </summary>
    public abstract void StartPrompt(Action<bool, int> callback);

    /// <summary>
    /// End the prompt
    /// </summary>
    public abstract void CancelPrompt();

    /// <summary>
    /// Points awarded on success, passed back through the callback.
    /// </summary>
    [SerializeField]
    public int m_points = 2;
}
