/*
 * Base for one step of an enemy pattern: StartStep begins the step, and the pattern advances only
 * when the step calls the callback.
 */
using MEC;
using System;
using UnityEngine;

[Serializable]
public abstract class PatternStep : MonoBehaviour
{
    public abstract void StartStep(System.Action callback);
}
