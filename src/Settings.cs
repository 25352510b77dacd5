/*
 * Runs the settings menu, where music, sound, language and control scheme are stored in
 * PlayerPrefs and reflected in UIManager's icons and labels. Start first seeds the language
 * preference from the device language on the very first run, then applies every stored preference.
 * The language and control buttons cycle an index through 0, 1 and 2 and write it back. A language
 * change re-reads the control label so it appears in the new language.
 */
using UnityEngine;

public class Settings : MonoBehaviour {

    /// <summary>
    /// These mirror the stored "control" and "language" preferences so the cycle buttons step on
    /// from the current choice.
    /// </summary>
    private int controlIndex;
    private int languageIndex;

    private float soundVolume;
    private float musicVolume;

    void Start () {
        // SetDefaultLanguage must run first, because SetUserPrefs reads the "language" key that it
        // may write.
        SetDefaultLanguage();
        SetUserPrefs();
	}

    /// <summary>
    /// Flips the stored music flag, treating a missing key as on. It then starts or stops the menu
    /// music and swaps the icon between sprites 0 and 1 to match.
    /// </summary>
    public void MusicToggle()
    {
        int isEnabled = PlayerPrefs.GetInt("music", 1);
        if(isEnabled == 0)
        {
            isEnabled = 1;
            SoundManager.instance.MenuMusic();
            UIManager.instance.musicImg.sprite = UIManager.instance.sprites[0];
        }
        else
        {
            isEnabled = 0;
            SoundManager.instance.StopMusic();
            UIManager.instance.musicImg.sprite = UIManager.instance.sprites[1];
        }
        PlayerPrefs.SetInt("music", isEnabled);
    }

    /// <summary>
    /// Applies the same flip to sound effects, using the "sfx" key and the sound icon.
    /// </summary>
    public void SoundToggle()
    {
        int isEnabled = PlayerPrefs.GetInt("sfx", 1);
        if (isEnabled == 0)
        {
            isEnabled = 1;
            SoundManager.instance.UnmuteSfx();
            UIManager.instance.soundImg.sprite = UIManager.instance.sprites[0];
        }
        else
        {
            isEnabled = 0;
            SoundManager.instance.MuteSfx();
            UIManager.instance.soundImg.sprite = UIManager.instance.sprites[1];
        }
        PlayerPrefs.SetInt("sfx", isEnabled);
    }

    public void Control()
    {
        // Cycles 0, 1, 2, 0, so from 2 the index wraps to 0. A stored value above 2 also wraps to
        // 0 on the next press.
        controlIndex++;

        if (controlIndex > 2 )
            controlIndex = 0;

        SelectControl(controlIndex);
    }

    public void Language()
    { 
        languageIndex++;

        if (languageIndex > 2 )  
            languageIndex = 0;

        SelectLanguage(languageIndex);
    }

    /// <summary>
    /// Stores the index, switches the localization service, and updates the language label and
    /// icon. An index outside 0 to 2 changes none of these but still refreshes the control label.
    /// </summary>
    void SelectLanguage(int index)
    {
        switch (index)
        {
            case 0:
                PlayerPrefs.SetInt("language", 0);
                Localization.LocalizationService.Instance.Localization = "English";
                UIManager.instance.languageText.text = "English";
                UIManager.instance.languageImg.sprite = UIManager.instance.sprites[2];
                break;
            case 1:
                PlayerPrefs.SetInt("language", 1);
                Localization.LocalizationService.Instance.Localization = "Turkish";
                UIManager.instance.languageText.text = "Turkce";
                UIManager.instance.languageImg.sprite = UIManager.instance.sprites[3];
                break;
            case 2:
                PlayerPrefs.SetInt("language", 2);
                Localization.LocalizationService.Instance.Localization = "German";
                UIManager.instance.languageText.text = "Deutsch";
                UIManager.instance.languageImg.sprite = UIManager.instance.sprites[4];
                break;
        }

        // The control label is fetched by key, so it must be fetched again after the localization
        // changes.
        UpdateTexts();
    }

    void SelectControl(int index)
    {
        switch (index)
        {
            case 0:
                PlayerPrefs.SetInt("control", 0);
                UIManager.instance.controlText.text = Localization.LocalizationService.Instance.GetTextByKey("steering");
                UIManager.instance.controlImg.sprite = UIManager.instance.sprites[5];
                break;
            case 1:
                PlayerPrefs.SetInt("control", 1);
                UIManager.instance.controlText.text = Localization.LocalizationService.Instance.GetTextByKey("tilt");
                UIManager.instance.controlImg.sprite = UIManager.instance.sprites[6];
                break;
            case 2:
                PlayerPrefs.SetInt("control", 2);
                UIManager.instance.controlText.text = Localization.LocalizationService.Instance.GetTextByKey("arrow");
                UIManager.instance.controlImg.sprite = UIManager.instance.sprites[7];
                break;
            // An unknown index leaves the stored value and the label as they were.
            default:
                break;
        }
    }

    void UpdateTexts()
    {
        switch (controlIndex)
        {
            case 0:
                UIManager.instance.controlText.text = Localization.LocalizationService.Instance.GetTextByKey("steering");
                break;
            case 1:
                UIManager.instance.controlText.text = Localization.LocalizationService.Instance.GetTextByKey("tilt");
                break;
            case 2:
                UIManager.instance.controlText.text = Localization.LocalizationService.Instance.GetTextByKey("arrow");
                break;
            default:
                break;
        }
    }

    void SetUserPrefs()
    {
        
        // Resets the global listener volume to full before the music and effects settings are
        // applied.
        AudioListener.volume = 1;

        if (PlayerPrefs.GetInt("music", 1) == 1)
        {
            SoundManager.instance.MenuMusic();
            UIManager.instance.musicImg.sprite = UIManager.instance.sprites[0];
        }
        else
        {
            SoundManager.instance.StopMusic();
            UIManager.instance.musicImg.sprite = UIManager.instance.sprites[1];
        }

        if (PlayerPrefs.GetInt("sfx", 1) == 1)
        {
            SoundManager.instance.UnmuteSfx();
            UIManager.instance.soundImg.sprite = UIManager.instance.sprites[0];
        }
        else
        {
            SoundManager.instance.MuteSfx();
            UIManager.instance.soundImg.sprite = UIManager.instance.sprites[1];
        }

        // Language is restored before control, so the control label is fetched in the restored
        // language.
        languageIndex = PlayerPrefs.GetInt("language", 0);
        SelectLanguage(languageIndex);
        controlIndex = PlayerPrefs.GetInt("control", 0);
        SelectControl(controlIndex);
    }

    void SetDefaultLanguage()
    {
        // The "defaultLanguage" flag is written once, so the device language only decides the
        // first run's choice and later choices are never overwritten here.
        if (!PlayerPrefs.HasKey("defaultLanguage"))
        {
            if (Application.systemLanguage == SystemLanguage.Turkish)
                PlayerPrefs.SetInt("language", 1);
            else if (Application.systemLanguage == SystemLanguage.German)
                PlayerPrefs.SetInt("language", 2);
            else
                PlayerPrefs.SetInt("language", 0);


            PlayerPrefs.SetInt("defaultLanguage", 1);
        }
        
    }
}
