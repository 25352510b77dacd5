/*
 * Drives a reward panel with three link buttons and a back button. OnEnable finds the buttons by
 * child order, hooks their listeners once, and restores a tick on each link already used, based on
 * PlayerPrefs flags. A link button always opens its address; on first use it also sets its flag
 * and starts Wait on MainMenu, which later shows the tick and grants the reward.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Gift : MonoBehaviour
{
    string rateLink = "market://details?id=com.example.carparkinggame";

    public Sprite tickSprite;
    private UnityEngine.UI.Button rateButton;
    private UnityEngine.UI.Button instagramButton;
    private UnityEngine.UI.Button youtubeButton;
    private UnityEngine.UI.Button backButton;

    private UnityEngine.UI.Image rateImg;
    private UnityEngine.UI.Image instaImg;
    private UnityEngine.UI.Image youtubeImg;

    private void OnEnable()
    {
        // The null checks make the lookup and AddListener run once, so enabling the panel again
        // adds no duplicate listeners. Buttons are taken by position among the child Buttons, with
        // 3 as back.
        if (rateButton == null) 
        {
            rateButton = GetComponentsInChildren<UnityEngine.UI.Button>()[0];
            rateButton.onClick.AddListener(delegate { Rate(); });
        }
        if (instagramButton == null)
        {
            instagramButton = GetComponentsInChildren<UnityEngine.UI.Button>()[1];
            instagramButton.onClick.AddListener(delegate { Instagram(); });
        }
        if (youtubeButton == null)
        {
            youtubeButton = GetComponentsInChildren<UnityEngine.UI.Button>()[2];
            youtubeButton.onClick.AddListener(delegate { Youtube(); });
        }

        if (backButton == null)
        {
            backButton = GetComponentsInChildren<UnityEngine.UI.Button>()[3];
            backButton.onClick.AddListener(delegate { MainMenu.instance.BackAll(); });
        }

        if (rateImg == null)
        {
            // GetComponentsInChildren includes the button's own Image, so index 2 is the third
            // Image in that combined list.
            rateImg = rateButton.GetComponentsInChildren<UnityEngine.UI.Image>()[2];
        }
        if (instaImg == null)
        {
            instaImg = instagramButton.GetComponentsInChildren<UnityEngine.UI.Image>()[2];
        }
        if (youtubeImg == null)
        {
            youtubeImg = youtubeButton.GetComponentsInChildren<UnityEngine.UI.Image>()[2];
        }

        // A non-zero flag means the reward was already started, so the tick is shown again on each
        // enable.
        if (PlayerPrefs.GetInt("rate", 0) != 0)
        {
            ShowTick(rateImg);
        }
        if (PlayerPrefs.GetInt("instagram", 0) != 0)
        {
            ShowTick(instaImg);
        }
        if (PlayerPrefs.GetInt("youtube", 0) != 0)
        {
            ShowTick(youtubeImg);
        }
    }

    public void Rate() 
    {
        if (PlayerPrefs.GetInt("rate", 0) != 0)
        {
            Application.OpenURL(rateLink);
        }
        else 
        {
            // The flag is set right away, before Wait finishes, so a second tap opens the link
            // without starting another reward.
            Application.OpenURL(rateLink);
            MainMenu.instance.StartCoroutine(Wait(rateImg));
            PlayerPrefs.SetInt("rate", 1); 
        }
        
    }

    public void Instagram()
    {
        if (PlayerPrefs.GetInt("instagram", 0) != 0)
        {
            Application.OpenURL(LinkFromWeb.instagram);
        }
        else
        {
            Application.OpenURL(LinkFromWeb.instagram);
            MainMenu.instance.StartCoroutine(Wait(instaImg));
            PlayerPrefs.SetInt("instagram", 1);
        }
    }

    public void Youtube()
    {
        if (PlayerPrefs.GetInt("youtube", 0) != 0)
        {
            Application.OpenURL(LinkFromWeb.youtube);
        }
        else
        {
            Application.OpenURL(LinkFromWeb.youtube);
            MainMenu.instance.StartCoroutine(Wait(youtubeImg));
            PlayerPrefs.SetInt("youtube", 1);
        }
    }

    /// <summary>
    /// Waits 1.5 s after opening the link, then shows the tick and pays 8000. The menu runs it, so
    /// closing the panel does not stop the payment.
    /// </summary>
    IEnumerator Wait(UnityEngine.UI.Image img) 
    {
        yield return new WaitForSeconds(1.5f);
        ShowTick(img);
        SaveManager.instance.PlayerMoney += 8000;
        SaveManager.instance.SaveGameData();
    }

    void ShowTick(UnityEngine.UI.Image img) 
    {
        img.sprite = tickSprite;
        // Once the tick replaces the sprite, hides the first child Text, if there is one.
        if (img.GetComponentInChildren<Text>() != null)
        {
            img.GetComponentInChildren<Text>().gameObject.SetActive(false);
        }
    }
}
