/*
 * Runs one round. On Start it resets the bullet pools, listens for player hits, and starts the
 * round timer, the enemy waves and the prompts. Each frame until the round ends, it checks whether
 * prompt points reached the maximum for a win and shows the time left. The round is lost when
 * health reaches zero or the timer fires; either ending sets the time scale to zero and shows its
 * screen.
 */
using MEC;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class MainSceneManager : MonoBehaviour
{
    [SerializeField]
    Wave_Spawner m_wave_Spawner;

    /// <summary>
    /// How long the player has to beat the game
    /// </summary>
    [SerializeField]
    float m_playerTime = 60;

    [SerializeField]
    PromptsSystem m_promptsSystem;

    [SerializeField]
    PS_Health m_playerHealth;

    [SerializeField]
    TextMeshProUGUI m_timerText;

    [SerializeField]
    GameObject GameOverScreen;

    [SerializeField]
    GameObject GameWinScreen;

    [SerializeField]
    List<BulletPoolData> bulletPools;

    uint m_gameTimeID;

    bool gameEnd = false;

    TimerData m_td;

    void Start()
    {
        // Gives each pool asset a fresh pool for this scene instead of one kept from an earlier
        // load.
        bulletPools.ForEach(x => x.Reset());
        m_playerHealth.OnPlayerHit += M_playerHealth_OnPlayerHit;
        m_gameTimeID = Timer_Manager.AddTimer(gameObject, TimerRunOut, m_playerTime);
        // The timer data is kept so the display can read elapsed time; Update tolerates it being
        // null.
        m_td = Timer_Manager.GetTimerData(m_gameTimeID);
        m_wave_Spawner.StartSequence();
        m_promptsSystem.StartPrompts();
    }

    private void M_playerHealth_OnPlayerHit(int health)
    {
        // Only exactly zero ends the game; health falls by one per hit, so it passes through zero.
        if (health == 0)
            GameOver();
    }

    private void Update()
    {
        // gameEnd stops both the win check and the timer display once the round has ended.
        if (gameEnd == false)
        {
            if (m_promptsSystem.Points >= m_promptsSystem.MaxPoints)
            {
                GameSucceed();
            }

            // Time left is clamped to 0..m_playerTime: with 60 s and 12.5 s elapsed it shows
            // 47.50s.
            if (m_td != null)
                m_timerText.text = string.Format("{0:00.00}s", Mathf.Clamp(m_playerTime - m_td.TimeElapsed(), 0.0f, m_playerTime));
        }

    }

    void TimerRunOut()
    {
        GameOver();
    }

    void GameOver()
    {
        PauseGame();
        GameOverScreen.SetActive(true);
        gameEnd = true;     
    }

    void GameSucceed()
    {
        PauseGame();
        GameWinScreen.SetActive(true);
        gameEnd = true;
    }

    void PauseGame()
    {
        // Zero time scale makes Time.deltaTime zero, which halts movement driven by it; the menu
        // and end screens set it back to 1.
        Time.timeScale = 0;
    }

    void UnpauseGame()
    {
        Time.timeScale = 1;
    }
}
