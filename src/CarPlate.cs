/*
 * Shows the plate text saved in PlayerPrefs under "plate" plus the car index, or hides this object
 * when that key is absent.
 */
using UnityEngine;
using TMPro;

public class CarPlate : MonoBehaviour
{
    public int carIndex;
    private TextMeshPro txt;
    void Start()
    {
        if(PlayerPrefs.HasKey("plate" + carIndex))
        {
            txt = GetComponent<TextMeshPro>();
            txt.text = PlayerPrefs.GetString("plate" + carIndex);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }
}
