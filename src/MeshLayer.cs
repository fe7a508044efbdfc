/*
 * Sets the MeshRenderer's sorting order to layer once at Start, also in the editor, and does not
 * reapply later changes.
 */
using UnityEngine;

[ExecuteInEditMode]
public class MeshLayer : MonoBehaviour
{
    public int layer = 10;
    MeshRenderer m_renderer;

    void Awake()
    {
        m_renderer = GetComponent<MeshRenderer>();
    }

    void Start()
    {
        m_renderer.sortingOrder = layer;
    }
}
