/*
 * Sets the ParticleRenderer's sorting order to layer once at Start, also in the editor, and does
 * not reapply later changes.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ParticleLayer : MonoBehaviour
{
    public int layer = 8;
	ParticleRenderer m_renderer;

    void Awake()
    {
		m_renderer = GetComponent<ParticleRenderer>();
    }

    void Start()
    {
		m_renderer.sortingOrder = layer;
    }
}
