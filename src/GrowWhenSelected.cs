/*
 * On the TV build only, makes the object pulse between normal size and 6% larger while it is the
 * UI camera's selected object, and holds it at normal size otherwise.
 */
using UnityEngine;

public class GrowWhenSelected : MonoBehaviour
{

    float GrowSize = 1.06f;
    float Frequency = 3;

    void OnSelect(bool selected)
    {
        if (GameManager.manager == null || !GameManager.manager.isTVVersion) return;
    }

    void Update()
    {
        if (GameManager.manager == null || !GameManager.manager.isTVVersion) return;

        float selected = 0;
        if (UICamera.selectedObject == this.gameObject)
            selected = 1;

        // The sine is mapped to 0..1; with Frequency 3 one full pulse takes two thirds of a
        // second.
        float val = (Mathf.Sin(Time.time * Mathf.PI * Frequency) + 1) / 2.0f;

        Vector3 Scale = Vector3.Lerp(Vector3.one, new Vector3(GrowSize, GrowSize, GrowSize), selected * val);
        transform.localScale = Scale;
    }
}
