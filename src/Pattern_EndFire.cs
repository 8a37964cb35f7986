/*
 * Pattern step that stops the enemy's continuous fire and advances the pattern at once.
 */
using MEC;
using System;
using UnityEngine;

public class Pattern_EndFire : PatternStep
{
    [SerializeField]
    Enemy_fire m_enemyFire;

    public override void StartStep(System.Action callback)
    {
        m_enemyFire.EndFire();

        callback();
    }
}
