/*
 * Wires the first Button under this pop-up to Close each time it is enabled. Close then calls the
 * MainMenu method for whichever not-enough pop-up is open, chosen by currentMenu 13 (car) or 14
 * (object). On disable, SetDefault shows the title again and resets the description to the
 * localized moneySuggestion text in white, for each of those fields that is set.
 */
using UnityEngine;
using UnityEngine.UI;
using Localization;

public class PopUp : MonoBehaviour
{
    private Button closeBtn;
    private Text title;
    private Text description;
    
    void OnEnable()
    {
        if (closeBtn == null)
        {
            closeBtn = GetComponentsInChildren<Button>()[0];
            // RemoveAllListeners clears only listeners added from code, so clearing first keeps
            // repeated enables from stacking Close handlers; listeners assigned in the Inspector
            // remain.
            closeBtn.onClick.RemoveAllListeners();
            closeBtn.onClick.AddListener(() => Close());
        }
        else
        {
            closeBtn.onClick.RemoveAllListeners();
            closeBtn.onClick.AddListener(() => Close());
        }

    }

    void OnDisable()
    {
        SetDefault();
    }

   
    void WatchVideo()
    {
    }

    void Close()
    {
        // With any other menu code, the click has no effect.
        if (MainMenu.instance.currentMenu == 13)
        {
            MainMenu.instance.CloseCarPopUp();
        }
        else if (MainMenu.instance.currentMenu == 14)
        {
            MainMenu.instance.CloseObjectPopUp();
        }
    }
   
    void SetDefault()
    {
        if (title != null)
        {
            title.gameObject.SetActive(true);
        }
        
        if (description != null)
        {
            description.text = MonoSingleton<LocalizationService>.Instance.GetTextByKey("moneySuggestion");
            description.color = Color.white;
        }
    }


}
