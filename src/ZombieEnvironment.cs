/*
 * Serializable data holder that pairs a tag string with an array of pivot objects, so both can be
 * edited in the inspector.
 */
using UnityEngine;

[System.Serializable]
public class ZombieEnvironment
{
    public string environmentTag;
    public GameObject[] environmentPivot;
}
