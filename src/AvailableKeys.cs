/*
 * Asset holding the key names that a key prompt accepts; AnyKey passes each one to
 * Input.GetKeyDown.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "Data", menuName = "ScriptableObjects/AvailableKeyData", order = 1)]
public class AvailableKeys : ScriptableObject
{
    [SerializeField]
    public List<string> m_availableKeys;
}
