/*
 * Static helpers for the menu and garage. They instantiate part prefabs, run LeanTween slide,
 * scale and fade transitions, record purchases in save data and animate money text. Transitions
 * that hide an object deactivate it in the tween's completion callback, so the object stays active
 * and visible until the animation ends.
 */
using UnityEngine;
using UnityEngine.UI;

public static class Utilities
{
	

    /// <summary>
    /// Instantiates the i-th wheel prefab as a child of parent. The spoiler and scoop helpers below
    /// work the same way, and i must be a valid index into the prefab array.
    /// </summary>
    public static GameObject CreateWheels(int i, WheelData wheelData, GameObject parent)
    {
        return Object.Instantiate(wheelData.wheels[i], parent.transform);
    }

	public static GameObject CreateSpoilers(int i, SpoilerData spoilerData, GameObject parent)
    {
        return Object.Instantiate(spoilerData.spoilers[i], parent.transform);
    }

	public static GameObject CreateScoops(int i, ScoopData scoopData, GameObject parent)
    {
        return Object.Instantiate(scoopData.scoops[i], parent.transform);
    }

	/// <summary>
	/// Slides rect in to x=0 over 0.5 s. The second tween starts after a 1 s delay, so the image
	/// rests at the centre for about 0.5 s before sliding to x=600. On completion it is hidden and
	/// moved back to x=-600, so the next call enters from the left again.
	/// </summary>
	public static void GolImg(RectTransform rect)
    {
		rect.gameObject.SetActive(true);
		LeanTween.moveX(rect, 0f, 0.5f).setEaseOutCirc();
		LeanTween.moveX(rect, 600f, 0.5f).setDelay(1f).setOnComplete(()=>{
			rect.gameObject.SetActive(false);
			rect.anchoredPosition = new Vector3(-600f , 0f, 0f);
		});
    }

    /// <summary>
    /// Collapses down to zero height first. Only when that tween finishes is down deactivated and
    /// up activated and grown to full height. The grow starts from up's current Y scale.
    /// </summary>
    public static void Scale(GameObject up, GameObject down)
    {
		LeanTween.scaleY(down, 0f, 0.2f).setEaseOutQuint().setOnComplete(()=>{
			down.SetActive(false);
			up.SetActive(true);
			LeanTween.scaleY(up, 1f, 0.2f).setEaseOutQuint();
		});
    }

	/// <summary>
	/// Activates the object before tweening, then grows its Y scale from its current value to 1
	/// over 0.2 s.
	/// </summary>
	public static void ScaleUp(GameObject up)
    {
		up.gameObject.SetActive(true);
		LeanTween.scaleY(up, 1f, 0.2f).setEaseInOutQuint();
    }

	public static void ScaleDown(GameObject down)
    {
		LeanTween.scaleY(down, 0f, 0.2f).setEaseOutQuint().setOnComplete(()=>{
			down.SetActive(false);
		});
    }

	public static void Move(GameObject go, Transform to)
    {
		LeanTween.move(go, to, 1.5f).setEaseInOutSine();
    }

	public static void MoveX(RectTransform rect, float to)
    {
		rect.gameObject.SetActive(true);
		LeanTween.moveX(rect, to, 0.3f).setEaseOutQuint();
    }

	/// <summary>
	/// Counterpart of MoveX: the object stays active during the 0.3 s slide and is deactivated only
	/// in the completion callback.
	/// </summary>
	public static void MoveXOut(RectTransform rect, float to)
    {
		LeanTween.moveX(rect, to, 0.3f).setEaseOutQuint().setOnComplete(()=>{
			rect.gameObject.SetActive(false);
		});
    }

	public static void MoveY(RectTransform rect, float to)
    {
		rect.gameObject.SetActive(true);
		LeanTween.moveY(rect, to, 0.4f);
    }

	public static void MoveYOut(RectTransform rect, float to)
    {
		LeanTween.moveY(rect, to, 0.4f).setOnComplete(()=>{
			rect.gameObject.SetActive(false);
		});
    }

	/// <summary>
	/// Fades to 0.9 alpha rather than fully opaque, leaving the content behind slightly visible.
	/// </summary>
	public static void FadeInImage(RectTransform rect)
    {
		rect.gameObject.SetActive(true);
		LeanTween.alpha(rect, 0.9f, 0.3f);
    }

	public static void FadeOutImage(RectTransform rect)
    {
		LeanTween.alpha(rect, 0f, 0.3f).setOnComplete(()=>{
			rect.gameObject.SetActive(false);
		});
    }

	/// <summary>
	/// The colour, alpha included, is assigned before the tween. The passed alpha is only the
	/// starting point; the image always ends at 0.3 alpha.
	/// </summary>
	public static void FadeInGameBackground(RectTransform rect, Color32 color)
    {
		rect.gameObject.SetActive(true);
		rect.GetComponent<Image>().color = color;
		LeanTween.alpha(rect, 0.3f, 0.3f);
    }

	#region Buy Something

	/// <summary>
	/// Deducts price from saved money and hides the buy panel. For the chosen part type, it hides
	/// that part's lock, marks partIndex as owned in the car's slot and makes it the car's selected
	/// part. partIndex must be at least 1, because the lock arrays are offset by one: partIndex 3
	/// hides locks[2]. Both save calls and the purchase sound run after the switch, even for an
	/// enum value the switch does not list.
	/// </summary>
	public static void BuySomething(GarageObjects obj, int carIndex, int price, int partIndex)
	{
		SaveManager.instance.PlayerMoney -= price;
		UIManager.instance.buy.SetActive(false);

		switch(obj)
		{
			case GarageObjects.WHEEL:
					UIManager.instance.locksWheel[partIndex-1].SetActive(false);
					SaveManager.instance.carDatas.carDataSlots[carIndex].wheels[partIndex] = true;
					SaveManager.instance.carDatas.carDataSlots[carIndex].wheelIndex = partIndex;
					break;
			case GarageObjects.SPOILER:
					UIManager.instance.locksSpoiler[partIndex-1].SetActive(false);
					SaveManager.instance.carDatas.carDataSlots[carIndex].spoilers[partIndex] = true;
					SaveManager.instance.carDatas.carDataSlots[carIndex].spoilerIndex = partIndex;
					break;
			case GarageObjects.CAR_COLOR:
					UIManager.instance.locksCarColor[partIndex-1].SetActive(false);
					SaveManager.instance.carDatas.carDataSlots[carIndex].carColor[partIndex] = true;
					SaveManager.instance.carDatas.carDataSlots[carIndex].carColorIndex = partIndex;
					break;
			case GarageObjects.STICKER:
					UIManager.instance.locksSticker[partIndex-1].SetActive(false);
					SaveManager.instance.carDatas.carDataSlots[carIndex].stickers[partIndex] = true;
					SaveManager.instance.carDatas.carDataSlots[carIndex].stickerIndex = partIndex;
					break;
			case GarageObjects.WINDOW_COLOR:
					UIManager.instance.locksWindow[partIndex-1].SetActive(false);
					SaveManager.instance.carDatas.carDataSlots[carIndex].windows[partIndex] = true;
					SaveManager.instance.carDatas.carDataSlots[carIndex].windowIndex = partIndex;
					break;
			case GarageObjects.SCOOP:
					UIManager.instance.locksScoop[partIndex-1].SetActive(false);
					SaveManager.instance.carDatas.carDataSlots[carIndex].scoops[partIndex] = true;
					SaveManager.instance.carDatas.carDataSlots[carIndex].scoopIndex = partIndex;
					break;
		}
		
		// Save
		SaveManager.instance.SaveCars();
		SaveManager.instance.SaveGameData();
		SoundManager.instance.PlayPurchaseSound();
	}
	#endregion

	/// <summary>
	/// Turns the text green and grows it to 1.1 scale over 0.5 s. Then it restores white and scale
	/// 1 over another 0.5 s; MoneyTextAnimDown does the same in red.
	/// </summary>
	public static void MoneyTextAnimUp(Text text)
	{
		text.color = new Color32(50, 255, 0 ,255);
        RectTransform rect = text.GetComponent<RectTransform>();

        LeanTween.scale(rect, new Vector3(1.1f, 1.1f, 1f), 0.5f).setOnComplete(()=>{
            text.color = new Color32(255, 255, 255 ,255);
            LeanTween.scale(rect, new Vector3(1f, 1f, 1f), 0.5f);
        });
	}

	public static void MoneyTextAnimDown(Text text)
	{
		text.color = new Color32(255, 0, 0 ,255);
        RectTransform rect = text.GetComponent<RectTransform>();

        LeanTween.scale(rect, new Vector3(1.1f, 1.1f, 1f), 0.5f).setOnComplete(()=>{
            text.color = new Color32(255, 255, 255 ,255);
            LeanTween.scale(rect, new Vector3(1f, 1f, 1f), 0.5f);
        });
	}

	/// <summary>
	/// Resets rect to its anchor point, then raises it 200 units while its text fades out over 1 s.
	/// Afterwards it hides the object and restores opaque green, so the next call starts visible.
	/// </summary>
	public static void MoneyUpAnim(RectTransform rect)
	{
		rect.anchoredPosition = new Vector2(0f, 0f);
        rect.gameObject.SetActive(true);

        LeanTween.moveY(rect, 200f, 1f);
        LeanTween.alphaText(rect, 0f, 1f).setOnComplete(()=>{
            rect.gameObject.SetActive(false);
            rect.GetComponent<Text>().color = new Color32(56, 255, 0 ,255);
        });
	}
}
