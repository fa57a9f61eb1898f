/*
 * Builds the player's weapons from the prefabs in UtilityTools.instance.weapons, keeping one clone
 * active at a time and exposing it and its Weapon component. Awake registers the instance; Start
 * creates inactive clones and activates the first one.
 */
using System.Collections.Generic;
using UnityEngine;

public class WeaponsManager : MonoBehaviour
{
    public static WeaponsManager Instance;

    [HideInInspector]
    public GameObject activeWeapon;
    [HideInInspector]
    public Weapon weaponScript;

    List<GameObject> weapons = new List<GameObject>();
    int activeWeaponIndex;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        foreach (GameObject gunPrefab in UtilityTools.instance.weapons)
        {
            GameObject weapon = Instantiate(gunPrefab);
            weapon.SetActive(false);
            weapons.Add(weapon);
        }

        // Needs at least one prefab, or index 0 throws.
        SetActiveWeapon(0);
    }

    public void SwitchWeapon()
    {
        activeWeapon.SetActive(false);
        // Cycles through the weapons in order and wraps around; with two weapons, index 1 goes
        // back to 0.
        SetActiveWeapon((activeWeaponIndex + 1) % weapons.Count);
    }

    void SetActiveWeapon(int index)
    {
        activeWeaponIndex = index;
        activeWeapon = weapons[index];
        activeWeapon.SetActive(true);
        weaponScript = activeWeapon.GetComponent<Weapon>();

        Debug.Log(activeWeapon.name + " in hand");
    }
}
