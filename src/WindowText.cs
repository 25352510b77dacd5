/*
 * Shows the window text saved in PlayerPrefs under "windowText" plus carIndex, or deactivates this
 * object when that key is absent.
 */
using UnityEngine;
using TMPro;

public class WindowText : MonoBehaviour
{
	public int carIndex;

	TextMeshPro txt;

	void Start()
	{
		if (PlayerPrefs.HasKey("windowText"+carIndex))
		{
			txt = GetComponent<TextMeshPro>();
			txt.text = PlayerPrefs.GetString("windowText"+carIndex);
		}
		else
		{
			gameObject.SetActive(false);
		}
    }
}
