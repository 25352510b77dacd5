/*
 * Connects the quit dialog's buttons on every enable: the first Button among the children closes
 * the dialog through MainMenu.CloseQuit, and the second calls Application.Quit. Listeners are
 * cleared before each add, so repeated enables leave one handler on each button.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopUpQuit : MonoBehaviour
{
    private Button cancel;
    private Button quit;

    void OnEnable()
    {
        if (cancel == null)
        {
            cancel = GetComponentsInChildren<Button>()[0];
            cancel.onClick.RemoveAllListeners();
            cancel.onClick.AddListener(() => Close());
        }
        else
        {
            cancel.onClick.RemoveAllListeners();
            cancel.onClick.AddListener(() => Close());
        }

        if (quit == null)
        {
            // Relies on child order: GetComponentsInChildren lists Buttons depth-first in
            // hierarchy order, so the cancel button has to come before the quit button.
            quit = GetComponentsInChildren<Button>()[1];
            quit.onClick.RemoveAllListeners();
            quit.onClick.AddListener(() => QuitGame());
        }
        else
        {
            quit.onClick.RemoveAllListeners();
            quit.onClick.AddListener(() => QuitGame());
        }
    }

    void QuitGame()
    {
        Application.Quit();
    }


    void Close()
    {
        MainMenu.instance.CloseQuit();
    }
}
