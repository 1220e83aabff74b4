/*
 * Gathers remote-config defaults from the handlers attached to OnSetDefault when Start runs, sets
 * them, then fetches in a coroutine that checks the task once per frame. On success it activates
 * the fetched values and raises OnFetchCompleted; on failure neither happens. Awake publishes the
 * instance through which ShowReward and GotoGame are reached.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Firebase.RemoteConfig;
using GoogleMobileAds.Api;
using UnityEngine;

/// <summary>
/// Remote config at start, the rewarded video and the store link.
/// </summary>
public class API : MonoBehaviour
{
    public static API Instance;
    public static Action<Dictionary<string, object>> OnSetDefault;
    public static Action OnFetchCompleted;

    private const string RewardUnitId = "ca-app-pub-3940256099942544/5224354917";

    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        var defaults = new Dictionary<string, object>();
        // Only handlers attached before Start runs can add defaults.
        if (OnSetDefault != null)
            OnSetDefault(defaults);
        FirebaseRemoteConfig.SetDefaults(defaults);
        StartCoroutine(Fetch());
    }

    // A failed fetch leaves the defaults standing.
    private IEnumerator Fetch()
    {
        var task = FirebaseRemoteConfig.FetchAsync();
        while (!task.IsCompleted)
            yield return null;
        if (!task.IsCompletedSuccessfully)
            yield break;
        FirebaseRemoteConfig.ActivateFetched();
        if (OnFetchCompleted != null)
            OnFetchCompleted();
    }

    public void ShowReward(Action<bool> callBack)
    {
        RewardedAd.Load(RewardUnitId, new AdRequest(), (ad, error) =>
        {
            // A failed load reports false at once; true comes only from the reward callback.
            if (ad == null)
                callBack(false);
            else
                ad.Show(reward => callBack(true));
        });
    }

    public void GotoGame()
    {
        Application.OpenURL("market://details?id=" + Application.identifier);
    }
}
