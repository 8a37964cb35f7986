using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Runs prompts one after another, each started after a delay, adding points and updating the bar.
/// </summary>
public class PromptsSystem : MonoBehaviour
{

    //Manager of all prompts, should be enabled at the start of prompt gameplay section and end of gameplay section
    List<Prompts> m_myPrompts;
    #region Serializable
    [SerializeField]
    private float m_timeBetweenPrompts = 0.5f;

    [SerializeField]
    private int m_maxPoints = 50;
    #endregion

    /// <summary>
    /// Reference to the current prompt, used to stop the prompt before the whole system ends
    /// </summary>
    private Prompts m_curPrompt;

    /// <summary>
    /// Reference to the current timer
    /// </summary>
    private uint m_timerID;

    #region Serializable
    [SerializeField]
    private bool m_startAutomatically;
    #endregion

    /// <summary>
    /// Used to check for total points gained this gameplay prompt
    /// </summary>
    private int m_points = 0;

    #region Serializable
    [SerializeField]
    private Image m_pointsBar;
    #endregion
    #region View
    public int Points { get { return m_points; } }
    public int MaxPoints { get { return m_maxPoints; } }
    #endregion


    private void Start()
    {
        // The points are cast to float so the fill is fractional, for example 10 / 50 gives
        // 0.2.
        m_pointsBar.fillAmount = (float)m_points / m_maxPoints;

        if (m_startAutomatically)
        {
            StartPrompts();
        }
    }

    public void StartPrompts()
    {
        //Get all Prompt types
        m_myPrompts = new List<Prompts>(GetComponentsInChildren<Prompts>());
        NextPrompt();
    }

    public void EndPrompts()
    {
        m_curPrompt?.CancelPrompt();
        // Cancels the pending delay so no new prompt starts after ending.
        Timer_Manager.CancelTimer(m_timerID);
    }


    private void NextPrompt()
    {
        //Delay between prompts to read instructions
        m_timerID = Timer_Manager.AddTimer(gameObject, () =>
        {
            // A value from 0 to 99: below 20 picks slot 0, 20 to 69 picks slot 1, and 70 to 99
            // picks slot 2.
            int randomPrompt = UnityEngine.Random.Range(0, 100);

            if (randomPrompt < 20) //20% of choosing the first prompt
            {
                m_curPrompt = m_myPrompts[0];
            }

            else if (randomPrompt < 70) //50% of choosing the second prompt
            {
                m_curPrompt = m_myPrompts[1];
            }

            else //30% of choosing the third prompt
            {
                m_curPrompt = m_myPrompts[2];
            }


            m_curPrompt.StartPrompt(CompletePrompt);
        }, m_timeBetweenPrompts);

    }

    private void CompletePrompt(bool succeed, int pointsGained)
    {

        if (succeed)
        {
            m_points += pointsGained;

            // Clamps the score at the maximum, so 48 plus 2 plus 2 stays at 50 and the bar never
            // exceeds full.
            m_points = Mathf.Min(m_points, m_maxPoints);

            m_pointsBar.fillAmount = (float)m_points / m_maxPoints;
        }
        // Runs after both success and failure, so prompts keep coming until EndPrompts.
        NextPrompt();

    }
}
