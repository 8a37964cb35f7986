using UnityEngine;

public class ShipLaser : MonoBehaviour
{   
    #region Serializable
    [SerializeField]
    private GameObject m_laserBeam;
    [SerializeField]
    private GameObject m_warningPath;
    [SerializeField]
    private float m_laserTime = 1.5f;
    #endregion

    //Show the warning path and hide the laser beam
    public void Prepare()
    {
        m_warningPath.SetActive(true);
        m_laserBeam.SetActive(false);
    }

    //Hide the warning path
    public void HideWarning()
    {
        m_warningPath.SetActive(false);
    }
    

    /// <summary>
    /// Enable laser beam for set amount of time
    /// </summary>
    public void Fire()
    {
        m_warningPath.SetActive(false);
        m_laserBeam.SetActive(true);
        //Timer for the laser
        Timer_Manager.AddTimer(gameObject, () => { m_warningPath.SetActive(false); m_laserBeam.SetActive(false); }, m_laserTime);
    }
}
