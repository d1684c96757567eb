/*
 * Stand-in for NGUI's UIImageButton: a button that swaps its target sprite between its normal, hover
 * and pressed pictures.
 */
using UnityEngine;

public class UIImageButton : MonoBehaviour
{
    public UISprite target;
    public string normalSprite = "";
    public string hoverSprite = "";
    public string pressedSprite = "";
    public bool isEnabled = true;

    void Awake()
    {
        if (target == null) target = GetComponentInChildren<UISprite>();
    }

    void OnHover(bool isOver)
    {
        if (target != null && isEnabled) target.spriteName = isOver ? hoverSprite : normalSprite;
    }

}
