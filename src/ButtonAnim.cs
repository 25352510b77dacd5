/*
 * Repeats an attention animation chosen by type while enabled. Type 0 flashes the text green while
 * scaling to 1.2 and back. Types 1 and 2 slide the rect sideways by 45 or 80 units. Disabling
 * stops the repeats.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonAnim : MonoBehaviour
{
    public int type;
    private Text text;
    private RectTransform rect;

    private void OnEnable()
    {
        if(type == 0)
        {
            text = GetComponent<Text>();
            // The first pulse comes after 2 s and then every 4 s, and each pulse takes 1 s, so
            // pulses never overlap.
            InvokeRepeating("AnimScale", 2, 4);
        } 
        else if (type == 1)
        {
            rect = GetComponent<RectTransform>();
            InvokeRepeating("AnimSlide", 3, 5);
        }
        else if (type == 2)
        {
            rect = GetComponent<RectTransform>();
            InvokeRepeating("AnimSlide2", 2, 4);
        }
    }

    private void OnDisable()
    {
        CancelAnim();
    }

    private void AnimScale()
    {
        if (text != null)
        {
            text.color = Color.green;
        }

        LeanTween.scale(gameObject, new Vector3(1.2f, 1.2f, 1.2f), 0.5f).setOnComplete(() => 
        {
            LeanTween.scale(gameObject, Vector3.one, 0.5f);
            if (text != null)
            {
                text.color = Color.white;
            }
        });
    }

    private void AnimSlide()
    {
        // Goes to anchored x 45 and then to -45, so after each cycle the rect rests at -45, not at
        // its starting x.
        LeanTween.moveX(rect, 45, .8f).setOnComplete(() => 
        {
            LeanTween.moveX(rect, -45, .8f);
        });
    }

    private void AnimSlide2()
    {
        LeanTween.moveX(rect, 80, .8f).setOnComplete(() =>
        {
            LeanTween.moveX(rect, -80, .8f);
        });
    }

    public void CancelAnim()
    {
        CancelInvoke();
    }
}
