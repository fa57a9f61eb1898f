/*
 * A gun button in the play-mode selection menu: pressing it reports its index and gun type to
 * UIController, and its first child can be shown or hidden.
 */
using UnityEngine;

public class PlayModeGunSelection : MonoBehaviour
{
    public int gunIndex;
    public GunTypeEnum gunType;
    public GameObject gunPrefab;

    public void OnPressedGun()
    {
        UIController.Instance.SetGunSelectionPlayMode(gunIndex, gunType);
    }

    public void ActivateGunSelection()
    {
        // Needs at least one child, or GetChild(0) throws.
        transform.GetChild(0).gameObject.SetActive(true);
    }

    public void DeactivateGunSelection()
    {
        transform.GetChild(0).gameObject.SetActive(false);
    }
}
