/*
 * Persistent singleton that shows or hides the alert panels set in the inspector. OpenShopMenu
 * reaches the store either directly or by loading the Menu scene. When it loads the scene, it sets
 * a flag on SceneLoader that UIController.Start reads once.
 */
using UnityEngine;

public class UIAlertController : MonoBehaviour
{
    public static UIAlertController Instance;

    [SerializeField] private GameObject gunsUpgradeAlertPanel;
    [SerializeField] private GameObject rewardedAlertPanel;
    [SerializeField] private GameObject notEnoughZTagsPanel;

    void Awake()
    {
        // The first instance claims Instance; any later copy removes its own GameObject, so
        // callers always reach the first one.
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            Destroy(gameObject);
        }

        DontDestroyOnLoad(gameObject);
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void ShowRewardedPanel()
    {
        rewardedAlertPanel.SetActive(true);
    }

    public void ShowGunUpgradeAlert()
    {
        gunsUpgradeAlertPanel.SetActive(true);
    }

    public void HideGunUpgradeAlert()
    {
        gunsUpgradeAlertPanel.SetActive(false);
    }

    public void ShowNotEnoughZTagsPanel()
    {
        notEnoughZTagsPanel.SetActive(true);
    }

    public void OpenShopMenu()
    {
        // Inside Menu the store tab opens right away. From any other scene the flag is set before
        // loading Menu, and UIController.Start then clears it and opens the store.
        if (SceneLoader.Instance.GetCurrentSceneName().Equals("Menu"))
        {
            UIController.Instance.OnPressedStoreButton();
        }
        else
        {
            SceneLoader.Instance.showShopMenu = true;
            SceneLoader.Instance.LoadSceneByName("Menu");  
        }
    }
}
