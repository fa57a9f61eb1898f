/*
 * Carries the chosen gun prefabs and the target values from scene to scene; WeaponsManager
 * instantiates the prefabs in its weapons list.
 */
using System.Collections.Generic;
using UnityEngine;

public class UtilityTools : MonoBehaviour
{
    public static UtilityTools instance;

    public int targetDistance;
    public int targetZombieDeathCount;

    [HideInInspector]
    public List<GameObject> weapons = new List<GameObject>();

    void Awake()
    {
        //the Menu's own replaces the one carried from before
        if (instance != null)
        {
            // Unlike SceneLoader, the newest instance wins here: the older one is destroyed.
            Destroy(instance.gameObject);
        }
        instance = this;

        DontDestroyOnLoad(gameObject);
    }
}
