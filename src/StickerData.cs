/*
 * Editor-creatable asset that holds an array of sticker textures.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Sticker Data", menuName="gamestudio/Sticker Data")]
public class StickerData : ScriptableObject
{
    public Texture2D[] stickers;
}
