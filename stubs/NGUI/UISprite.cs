/*
 * Stand-in for NGUI's UISprite: a widget holding the name of the picture it shows, the atlas it is
 * taken from and how much of it is filled.
 */
using UnityEngine;

public class UISprite : UIWidget
{
    public UIAtlas atlas;
    public string spriteName = "";
    public float fillAmount = 1f;
}
