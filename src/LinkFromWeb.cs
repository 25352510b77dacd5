/*
 * Opens social and store links from UI buttons and refreshes most of them from a JSON file until
 * one download succeeds in the running process. Start skips the download when the device is
 * offline or an earlier instance already succeeded. LoadLinks parses the response into Links and
 * overwrites the static strings, so later button presses use the new values.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;

public class LinkFromWeb : MonoBehaviour
{
    public string jsonUrl = "http://.....com/file name";

    static string facebook = "https://www.facebook.com/examplestudio";

    public static string youtube = "https://www.youtube.com/channel/EXAMPLE_CHANNEL_ID";
    public static string instagram = "https://www.instagram.com/examplestudio";
    static string privacyPolicy = "https://sites.google.com/view/examplestudio-privacypolicy/home";
    /// <summary>
    /// This is an instance field, so the JSON never changes it.
    /// </summary>
    string moreGames = "https://play.google.com/store/apps/developer?id=Example+Studio";
    /// <summary>
    /// Because this flag is static, a successful load stops later instances in the same run from
    /// fetching again.
    /// </summary>
    private static bool isCached = false;

    void Start()
    {
        if(Application.internetReachability == NetworkReachability.NotReachable)
        {
            Debug.Log("Error. Check internet connection!");
            return;
        }

        if (!isCached)
        {
            StartCoroutine(LoadLinks());
        }
    }

    public void Facebook()
    {
        SoundManager.instance.PlayButtonSound();
        Application.OpenURL(facebook);
    }

    public void Youtube()
    {
        SoundManager.instance.PlayButtonSound();
        Application.OpenURL(youtube);
    }

    public void Instagram()
    {
        SoundManager.instance.PlayButtonSound();
        Application.OpenURL(instagram);
    }

    public void MoreGames()
    {
        SoundManager.instance.PlayButtonSound();
        Application.OpenURL(moreGames);
    }

    IEnumerator LoadLinks()
    {

        UnityWebRequest www = UnityWebRequest.Get(jsonUrl);
        yield return www.SendWebRequest();
        //Check for errors
        if (www.isNetworkError || www.isHttpError)
        {
            Debug.Log(www.error);
        }
        else
        {

            // The JSON field names must match those of Links.
            Links links = JsonUtility.FromJson<Links>(www.downloadHandler.text);

            if (links != null)
            {
                facebook = links.facebook;
                // The links are static, so their updates outlive this object.
                youtube = links.youtube;
                instagram = links.instagram;
                privacyPolicy = links.privacyPolicy;

                // Set only after a parsed response, so a failed request is retried by the next
                // instance's Start.
                isCached = true;
            }

        }
        www.Dispose();
    }
}
