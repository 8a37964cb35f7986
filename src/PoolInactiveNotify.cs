using UnityEngine;

/// <summary>
/// Used by PrefabPool to know when an object has been returned
/// </summary>
public class PoolInactiveNotify : MonoBehaviour
{
    public event System.Action<GameObject> OnInactive;
    /// <summary>
    /// Also fires during destruction, since Unity disables objects before destroying them.
    /// </summary>
    public void OnDisable()
    {
        OnInactive?.Invoke(gameObject);
    }
}
