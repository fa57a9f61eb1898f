/*
 * Keeps one persistent object that loads scenes by name, either at once or asynchronously while
 * showing load progress on UIController's progress bar. The first instance survives scene changes,
 * and later copies destroy themselves.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneLoader : MonoBehaviour
{
    public static SceneLoader Instance;

    [HideInInspector]
    public bool showShopMenu;

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public void LoadSceneByName(string sceneName)
    {
        SceneManager.LoadScene(sceneName);
    }

    public void LoadSceneByNameAsync(string sceneName)
    {
        StartCoroutine(LoadSceneAsync(sceneName));
    }

    IEnumerator LoadSceneAsync(string sceneName)
    {
        AsyncOperation operation = SceneManager.LoadSceneAsync(sceneName);
        // Each frame copies the progress to the bar until the load completes, so
        // UIController.Instance must exist for the whole load.
        while (!operation.isDone)
        {
            UIController.Instance.progressBar.fillAmount = operation.progress;
            yield return null;
        }
    }

    public string GetCurrentSceneName()
    {
        return SceneManager.GetActiveScene().name;
    }
}
