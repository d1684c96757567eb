/*
 * Scene decoration for a scene's shore, made once when the scene is added (at low quality the
 * scene destroys it instead). HasCreated tells whether it was made.
 */
using UnityEngine;

public class ShoreCreator : MonoBehaviour
{
    public bool HasCreated { get; private set; }

    public void CreateShore()
    {
        HasCreated = true;
    }
}
