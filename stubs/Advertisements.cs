// Stand-in for Unity Ads (UnityEngine.Advertisements), an ad service that is not rebuilt: every ad plays to its end.
using System;

namespace UnityEngine.Advertisements;

public enum ShowResult { Failed, Skipped, Finished }

public class ShowOptions
{
    public Action<ShowResult> resultCallback;
}

public static class Advertisement
{
    public static void Show(string placementId, ShowOptions showOptions)
    {
        Debug.Log("Ad " + placementId + " played to its end");
        showOptions.resultCallback(ShowResult.Finished);
    }
}
