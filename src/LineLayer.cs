/*
 * Sets the LineRenderer's sorting order to layer once at Start; later changes to layer are not
 * applied.
 */
using UnityEngine;

public class LineLayer : MonoBehaviour
{
    public int layer = 8;
	LineRenderer m_renderer;

    void Awake()
    {
		m_renderer = GetComponent<LineRenderer>();
    }

    void Start()
    {
        m_renderer.sortingOrder = layer;
    }
}
