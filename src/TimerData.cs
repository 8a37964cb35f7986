using System;
using UnityEngine;

/// <summary>
/// Holds the object this timer is attached to, and an Action to call when complete
/// </summary>
public class TimerData
{
    //To cancel if called
    public uint id;
    public float timeAmount;
    public float timeStarted;
    public Action action;
    public GameObject callingObject;

    /// <summary>
    /// Uses scaled game time, so timers pause when timeScale is zero.
    /// </summary>
    public float TimeElapsed()
    {
        return Time.time - timeStarted;
    }
}
