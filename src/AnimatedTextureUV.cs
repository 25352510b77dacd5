using UnityEngine;
 
public class AnimatedTextureUV : MonoBehaviour
{
    public int colCount = 4;
    public int rowCount = 4;
 
    public int rowNumber;
    public int colNumber;
    public int totalCells = 4;
    public int fps = 10; // x number of frame per secs
 
    private Vector2 offset;
 
    void Update()
    {
        SetSpriteAnimation(colCount, rowCount, rowNumber, colNumber, totalCells, fps);
    }
 
    /// <summary>
    /// Frame index wraps over totalCells, so totalCells and colCount must be above zero. At 10 fps
    /// and 2.35 s, index 23 % 4 = 3, giving column 3, row 0 on a 4x4 sheet.
    /// </summary>
    void SetSpriteAnimation(int colCount, int rowCount, int rowNumber, int colNumber, int totalCells, int fps)
    {
        // Calculate index
        int index = (int)(Time.time * fps);
        // Repeat when exhausting all cells
        index = index % totalCells;
 
        // Size of every cell
        Vector2 size = new Vector2(1.0f / colCount, 1.0f / rowCount);
 
        // split into horizontal and vertical index
        var uIndex = index % colCount;
        var vIndex = index / colCount;
 
        // build offset
        Vector2 offset = new Vector2((uIndex + colNumber) * size.x, (vIndex + rowNumber) * size.y);
 
        GetComponent<Renderer>().material.SetTextureOffset("_MainTex", offset);
        GetComponent<Renderer>().material.SetTextureScale("_MainTex", size);
 
        // The renderer needs at least two materials; the second shows the same frame.
        GetComponent<Renderer>().materials[1].SetTextureOffset("_MainTex", offset);
        GetComponent<Renderer>().materials[1].SetTextureScale("_MainTex", size);
 
    }
}
