using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// Asset pairing each wave prefab with its spawn delay by index.
/// </summary>
[CreateAssetMenu(fileName = "Data", menuName = "ScriptableObjects/SpawnManagerScriptableObject", order = 1)]

/// <summary>
/// ~~ SCRIPTABLE OBJECT
/// "Wave Sequence" listing of prefabs to instantiate and time to wait for them to instantiate
/// </summary>
public class Wave_Sequence : ScriptableObject
{
    #region Serializable
    /// <summary>
    /// Events containing data on how to spawn in enemies
    /// </summary>
    [SerializeField]
    public List<GameObject> m_wavePrefabs;

    /// <summary>
    /// Interval 
    /// </summary>
    [SerializeField]
    public List<float> m_waveTimes;
    #endregion
}
