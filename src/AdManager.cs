/*
 * Plays the rewarded video ad through Unity Ads and runs the given callback only when the viewer
 * watched it to the end.
 */
using System;
using UnityEngine.Advertisements;

public class AdManager
{
    public static AdManager SharedManager = new AdManager();

    public void ShowRewardedVideo(Action onRewarded)
    {
        Advertisement.Show("rewardedVideo", new ShowOptions
        {
            resultCallback = result =>
            {
                if (result == ShowResult.Finished)
                    onRewarded();
            }
        });
    }
}
