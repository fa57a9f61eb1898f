/*
 * Logs the name of each link clicked in the TextPic on the same object. It subscribes in OnEnable
 * and unsubscribes in OnDisable, so repeated enabling never adds a second listener.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using UnityEngine.Events;

public class testHref : MonoBehaviour  {

    public TextPic textPic;

	// Use this for initialization
	void Awake () {
        // Needs a TextPic on this object; OnEnable relies on this field, and Unity runs Awake
        // before OnEnable.
        textPic = GetComponent<TextPic>();
	}

    void OnEnable()
    {
        textPic.onHrefClick.AddListener(OnHrefClick);

    }

    void OnDisable()
    {

        textPic.onHrefClick.RemoveListener(OnHrefClick);
    }

    void OnHrefClick(string hrefName)
    {

        Debug.Log("Click on the " + hrefName);

    }

}
