/*
 * Computes the screen size in UI units once at Start, by scaling pixel width and height by the UI
 * root's pixel size adjustment and rounding up; the halves are cached for centring.
 */
using UnityEngine;

public class DisplaySize : Singleton<DisplaySize> {
    public UIRoot UI_Root;

    [System.NonSerialized]
    public float width;
    [System.NonSerialized]
    public float height;
    [System.NonSerialized]
    public float halfWidth;
    [System.NonSerialized]
    public float halfHeight;

    public float ratio
    {
        get
        {
            return UI_Root.pixelSizeAdjustment;
        }
    }


    void CalculateSize()
    {
        // Example: 1920 pixels with an adjustment of 0.5 gives 960 units and a halfWidth of 480.
        width = Mathf.Ceil(Screen.width * UI_Root.pixelSizeAdjustment);
        height = Mathf.Ceil(Screen.height * UI_Root.pixelSizeAdjustment);

        halfWidth = width * 0.5f;
        halfHeight = height * 0.5f;
    }

    void Start()
    {
        CalculateSize();
    }
}
