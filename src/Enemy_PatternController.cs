/*
 * Runs the PatternStep components under a parent object one after another. Each step gets NextStep
 * as its callback, so a step advances the pattern when it finishes, and OnPatternEnd fires after
 * the last step. Steps are collected again on every StartPattern, in GetComponentsInChildren
 * order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Enemy_PatternController : MonoBehaviour
{
    [SerializeField]
    GameObject m_patternParent;

    [SerializeField]
    List<PatternStep> m_patternSteps;

    [SerializeField]
    GameObject m_currentStep;

    int step = 0;

    public event Action OnPatternEnd;

    public void StartPattern()
    {
        m_patternSteps = new List<PatternStep>(m_patternParent.GetComponentsInChildren<PatternStep>());

        // Starts again from the first step; with no step children the pattern ends at once.
        step = -1;
        NextStep();
    }

    public void PatternEnd()
    {
        OnPatternEnd?.Invoke();
    }

    public void NextStep()
    {
        step++;
        if (step < m_patternSteps.Count)
        {
            m_currentStep = m_patternSteps[step].gameObject;
            // A step that calls back at once re-enters NextStep recursively, so a run of instant
            // steps finishes in the same frame.
            m_patternSteps[step].StartStep(NextStep);
        }
        else
        {
            PatternEnd();
        }
        
    }
}
