/*
 * Makes this button's click call BackAll on the main menu's shared instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class BackButton : MonoBehaviour
{
    private Button b;

    private void Start()
    {
        b = GetComponent<Button>();
        b.onClick.AddListener(() => 
        {
            MainMenu.instance.BackAll();
        });
    }
}
