/*
 * Runs the menu's Play transition. A tap is refused with an alert when the player has fewer than
 * 50 zTags. Otherwise the button is locked and four coroutines start in the same frame: one turns
 * the mode panel, one moves it, one fades the menu regions out, and one fades the black panel and
 * progress bar in. Only that last coroutine loads the Gameplay scene, once the black panel is
 * fully opaque.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PressPlay : MonoBehaviour
{
    /// <summary>
    /// Panel that the rotation and position tweens move; it must carry a RectTransform.
    /// </summary>
    public GameObject mode;
    public CanvasGroup distanceScoreRegion;
    public CanvasGroup killScoreRegion;

    CanvasGroup buttonCanvasGroup;
    Button playButton;

    void Awake()
    {
        // Both components are read from this same object, so it needs a Button and a CanvasGroup;
        // SetModeAlpha fades buttonCanvasGroup along with the other regions.
        playButton = GetComponent<Button>();
        buttonCanvasGroup = GetComponent<CanvasGroup>();
    }

    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void OnPressedPlay()
    {
        // Returns before anything changes, so the button stays usable and no transition starts.
        if (PrefsManager.zTagsAmount < 50)
        {
            UIAlertController.Instance.ShowNotEnoughZTagsPanel();
            return;
        }

        // Locking the button stops a second tap from starting a second set of coroutines and a
        // second scene load.
        gameObject.GetComponent<Button>().interactable = false;

        StartCoroutine(SetModeRotation());
        StartCoroutine(SetModePosition());
        StartCoroutine(SetModeAlpha());
        StartCoroutine(SetBlackPanelAndProgressBar());

        PlaySound();
    }

    void PlaySound()
    {
        UIController.Instance.buttonSoundSource.clip = UIController.Instance.playTapSound;
        UIController.Instance.buttonSoundSource.Play();
    }

    IEnumerator SetModeRotation()
    {
        float rotationX = 3.547f;
        float rotationY = -12.443f;
        float rotationZ = -1.906f;

        float t = 0;

        RectTransform rectT = mode.GetComponent<RectTransform>();
        Quaternion initialRotation = rectT.localRotation;
        Quaternion targetRotation = Quaternion.Euler(rotationX, rotationY, rotationZ);
        while(rectT.localRotation != targetRotation)
        {
            // t grows by 2 per second and Quaternion.Lerp clamps it, so the turn takes about 0.5
            // s; once t reaches 1 the result equals the target and the loop ends.
            t += Time.deltaTime * 2;

            rectT.localRotation = Quaternion.Lerp(initialRotation, targetRotation, t);

            yield return null;
        }
    }

    IEnumerator SetModePosition()
    {
        float positionX = -115f;
        float positionY = -10f;
        float positionZ = -134f;

        float t = 0;

        RectTransform rectT = mode.GetComponent<RectTransform>();
        Vector3 initialPosition = rectT.anchoredPosition3D;
        Vector3 targetPosition = new Vector3(positionX, positionY, positionZ);
        while (rectT.anchoredPosition3D != targetPosition)
        {
            // Same pacing as the rotation: the panel covers the full distance in about 0.5 s and
            // then stops on the target position.
            t += Time.deltaTime * 2;
            rectT.anchoredPosition3D = Vector3.Lerp(initialPosition, targetPosition, t);
            yield return null;
        }
    }

    IEnumerator SetModeAlpha()
    {
        float currentAlpha = 1;
        float initialAlpha = currentAlpha;
        float t = 0;

        while(currentAlpha > 0f)
        {
            // Mathf.Lerp clamps t, so alpha reaches exactly 0 and ends the loop; at 60 fps t rises
            // by about 0.025 per frame, giving about 40 frames (0.67 s).
            t += Time.deltaTime * 1.5f;

            currentAlpha = Mathf.Lerp(initialAlpha, 0, t);

            UIController.Instance.leftSlotCanvasGroup.alpha = currentAlpha;
            UIController.Instance.rightSlotCanvasGroup.alpha = currentAlpha;
            distanceScoreRegion.alpha = currentAlpha;
            killScoreRegion.alpha = currentAlpha;
            buttonCanvasGroup.alpha = currentAlpha;

            yield return null;
        }
    }
    
    IEnumerator SetBlackPanelAndProgressBar()
    {
        CanvasGroup blackPanelCanvasGroup = UIController.Instance.blackPanel.GetComponent<CanvasGroup>();
        float t = 0;

        while(blackPanelCanvasGroup.alpha < 1f)
        {
            // At a rate of 1.6 per second both groups become opaque after about 0.625 s; the loop
            // only ends when alpha reaches 1.
            t += Time.deltaTime * 1.6f;

            blackPanelCanvasGroup.alpha = Mathf.Lerp(0, 1, t);
            UIController.Instance.progressBarSlot.alpha = Mathf.Lerp(0, 1, t);
            
            yield return null;
        }

        // The load starts before the 0.67 s fade of the menu regions has finished.
        SceneLoader.Instance.LoadSceneByNameAsync("Gameplay");
    }
}
