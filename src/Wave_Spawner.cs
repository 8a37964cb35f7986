/*
 * Instantiates each prefab of a wave sequence as an inactive child at once and schedules a timer
 * per prefab that activates it and starts its wave.
 */
using System.Collections.Generic;
using UnityEngine;

public class Wave_Spawner : MonoBehaviour
{
    #region Serializable
    [SerializeField]
    private bool b_startAutomatically;
    [SerializeField]
    private Wave_Sequence m_sequence;
    #endregion

    public void Start()
    {
        if (b_startAutomatically)
        {
            StartSequence();
        }
    }

    public void StartSequence()
    {
        for (int i = 0; i < m_sequence.m_wavePrefabs.Count; ++i)
        {
            GameObject obj = Instantiate(m_sequence.m_wavePrefabs[i], gameObject.transform);
            obj.SetActive(false);
            // Times are matched by index and measured from the start of the sequence, not from the
            // previous wave; ids are kept so OnDestroy can cancel pending spawns.
            m_timerIds.Add(Timer_Manager.AddTimer(gameObject, () => { obj.SetActive(true); obj.GetComponent<Wave_Enemy>()?.StartWave(); }, m_sequence.m_waveTimes[i]));
        }
    }

    public void OnDestroy()
    {
        m_timerIds.ForEach(x =>
        {
            Timer_Manager.CancelTimer(x);
        });
    }

    private List<uint> m_timerIds = new List<uint>();
}
