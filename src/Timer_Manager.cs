using System;
using System.Collections.Generic;
using UnityEngine;

//Runs actions for game objects after a set amount of time
public class Timer_Manager : MonoBehaviour
{
    #region Singleton & List Instantiate
    static Timer_Manager m_instance;
    private List<TimerData> m_timerHandles = new List<TimerData>();
    /// <summary>
    /// Lazily finds the scene instance; a new list is assigned when found, replacing any timers
    /// stored before lookup.
    /// </summary>
    public static Timer_Manager Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = FindObjectOfType<Timer_Manager>();
                if (m_instance != null)
                {
                    m_instance.m_timerHandles = new List<TimerData>();
                }
            }
            return m_instance;
        }
    }
    #endregion
    /// <summary>
    /// Creates a class that handles information relative to this timer
    /// </summary>
    /// Should be able to cancel this timer
    /// Add this to a list for another object to check and compare the time amount
    public static uint AddTimer(GameObject caller, Action callableAction, float time)
    {
        // IDs increase from zero and wrap on uint overflow.
        TimerData timerData = new TimerData
        {
            callingObject = caller,
            id = Instance.incrementID++,
            action = callableAction,
            timeStarted = Time.time,
            timeAmount = time
        };
        Instance.m_timerHandles.Add(timerData);
        return timerData.id;
    }
    /// <summary>
    /// return the found obscts handeled by a timer
    /// 
    /// Used to get this objects current amount of elapsed time and data
    /// </summary>
    public static TimerData GetTimerData(uint id)
    {
        if(Instance != null)
        {
            return Instance.m_timerHandles.Find(x => x.id == id);
        }
        return null;
    }
    public static void CancelTimer(uint ID)
    {
        if (Instance != null)
        {
            Instance.m_timerHandles.RemoveAll(x => x.id == ID);
        }
    }
    /// <summary>
    /// Checks if any time is up to the matching critera, then invoke the event
    /// Also remove if the time criteria is met or the object does not exist
    /// </summary>
    private void Update()
    {
        // Iterates a copy so an action may add or cancel timers without breaking enumeration.
        foreach (TimerData data in new List<TimerData>(m_timerHandles))
        {
            //if time has completed, invoke other object's event
            if (data.TimeElapsed() >= data.timeAmount && data.callingObject != null)
            {
                data.action?.Invoke();
            }
        }
        //Removes the object if the time is up or if the object no longer exists
        m_timerHandles.RemoveAll(x => x.TimeElapsed() >= x.timeAmount || x.callingObject == null);
    }
    /// <summary>
    /// Reset the list
    /// </summary>
    private void OnDestroy()
    {
        m_timerHandles.Clear();
    }

    uint incrementID;
}
