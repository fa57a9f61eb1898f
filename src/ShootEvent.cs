/*
 * Connects a UI press area to the active weapon. A pointer press fires a "Hand Gun" once. While
 * the pointer is held, Update calls FireCheck on a "Rifle" every frame.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ShootEvent : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    /// <summary>
    /// Set on pointer down and cleared on pointer up; Update reads it to keep rifle fire going.
    /// </summary>
    bool isPressed;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if(isPressed && WeaponsManager.Instance.activeWeapon.CompareTag("Rifle"))
        {
            // Runs on every frame the press lasts, so any limit on the rate of fire has to come
            // from FireCheck.
            WeaponsManager.Instance.weaponScript.FireCheck();
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        isPressed = true;
        if(isPressed && WeaponsManager.Instance.activeWeapon.CompareTag("Hand Gun"))
        {
            WeaponsManager.Instance.weaponScript.FireCheck();
            print("shoot");
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        isPressed = false;
    }
}
