// Stand-in for UnityEngine.SceneManagement: the player names each scene's builder in SceneManager.scenes.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement;

public struct Scene
{
    public string name;
}

public static class SceneManager
{
    public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
    internal static bool building;
    static Scene activeScene;
    static AsyncOperation loading;

    public static Scene GetActiveScene() => activeScene;

    public static void LoadScene(string sceneName)
    {
        foreach (GameObject root in GameObject.all.Where(g => g.transform.parent == null && !g.kept).ToList())
        {
            Object.Destroy(root);
        }
        activeScene.name = sceneName;
        Debug.Log("Scene " + sceneName + " loaded");
        int first = GameObject.all.Count;
        building = true;
        scenes[sceneName]();
        building = false;
        foreach (GameObject root in GameObject.all.Skip(first).Where(g => g.transform.parent == null).ToList())
        {
            root.Refresh();
        }
    }

    public static AsyncOperation LoadSceneAsync(string sceneName)
    {
        return loading = new AsyncOperation { sceneName = sceneName };
    }

    internal static void Step()
    {
        if (loading == null)
            return;
        // Unlike Unity's background load, progress here climbs 0.25 per frame, and the scene loads
        // in the frame after progress reaches 1.
        if (loading.progress < 1)
        {
            loading.progress += 0.25f;
            return;
        }
        AsyncOperation done = loading;
        loading = null;
        LoadScene(done.sceneName);
        done.isDone = true;
    }
}
