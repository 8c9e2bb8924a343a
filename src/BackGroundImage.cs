/*
 * Sizes the attached GUITexture to the whole screen, offset by half the width and height so it
 * sits centred on its position.
 */
using UnityEngine;

[System.Serializable]
public class BackGroundImage : MonoBehaviour
{
    public BackGroundImage ()
    {
    }

    public virtual void Start ()
    {
        GetComponent<GUITexture> ().pixelInset = new Rect (-Screen.width / 2, -Screen.height / 2, Screen.width, Screen.height);
    }

    public virtual void Update ()
    {
    }

    public virtual void Main ()
    {
    }
}
