/*
 * At Start, shows the game version with the prefix "Version " in a 3D text mesh.
 */
using UnityEngine;

public class SetVersionTo3DText : MonoBehaviour
{
    public TextMesh Text3D;

    void Start()
    {
        Text3D.text = "Version " + GameManager.manager.version;
    }
}
