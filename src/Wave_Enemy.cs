/*
 * Starts every child pattern controller of a wave and destroys the wave once all of them report
 * their pattern end.
 */
using System.Collections.Generic;
using UnityEngine;

public class Wave_Enemy : MonoBehaviour
{
    private int m_shipCount;
    private List<Enemy_PatternController> m_enemyShips = new List<Enemy_PatternController>();

    #region Serializable
    [SerializeField]
    private bool m_startAutomatically;
    #endregion

    private void Start()
    {
        if (m_startAutomatically)
        {
            StartWave();
        }
    }

    public void StartWave()
    {
        m_enemyShips = new List<Enemy_PatternController>(GetComponentsInChildren<Enemy_PatternController>());
        m_shipCount = m_enemyShips.Count;
        m_enemyShips.ForEach(x => { x.OnPatternEnd += ShipAnimEnded; x.StartPattern(); });
    }

    private void ShipAnimEnded()
    {
        // Counts down one per pattern end, so with three ships the third end reaches zero and
        // destroys the wave.
        m_shipCount--;
        if(m_shipCount <= 0)
        {
            Destroy(gameObject);
        }
    }
}
