/*
 * Stand-in for NGUI's UICamera: the camera that turns touches into clicks on UI objects. Without a
 * screen, Click is how the start program and the tests click an object, and Look writes down what
 * the shown screens show (the renderer stand-in).
 */
using System.Text;
using UnityEngine;

public class UICamera : MonoBehaviour
{
    /// <summary>
    /// The camera of the first UICamera, or the main camera when there is none.
    /// </summary>
    public static Camera mainCamera
    {
        get
        {
            UICamera ui = Object.FindObjectOfType(typeof(UICamera)) as UICamera;
            if (ui != null)
            {
                Camera cam = ui.GetComponent<Camera>();
                if (cam != null) return cam;
            }
            return Camera.main;
        }
    }

    /// <summary>
    /// A click on the object as a touch gives it: refused (false) on an inactive object and on a
    /// disabled button; a toggle flips first; then the object's UIEventListener.onClick, its
    /// UIButton.onClick delegates and the OnClick message. A click is also a tap at the screen centre.
    /// </summary>
    public static bool Click(GameObject go)
    {
        if (go == null || !go.activeInHierarchy) return false;

        UIButton button = go.GetComponent<UIButton>();
        if (!ButtonsEnabled(button, go.GetComponent<UIImageButton>())) return false;

        // As in Unity, an exception in a click handler is logged and the game goes on.
        try
        {
            UIToggle toggle = go.GetComponent<UIToggle>();
            if (toggle != null && toggle.enabled) toggle.OnClickFlip();

            UIEventListener listener = go.GetComponent<UIEventListener>();
            if (listener != null && listener.onClick != null) listener.onClick(go);

            if (button != null) EventDelegate.Execute(button.onClick);

            if (go != null) go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        }
        catch (System.Exception e)
        {
            Debug.LogException(e);
        }

        EasyTouch.Tap(new Vector2(Screen.width * 0.5f, Screen.height * 0.5f));
        return true;
    }

    /// <summary>
    /// The shown screens (the active children of each UIRoot), each with its active labels' text,
    /// sprites' names and buttons, one per line.
    /// </summary>
    public static string Look()
    {
        StringBuilder sb = new StringBuilder();
        Object[] roots = Object.FindObjectsOfType(typeof(UIRoot));

        for (int r = 0; r < roots.Length; ++r)
        {
            UIRoot root = roots[r] as UIRoot;
            if (root == null || !root.gameObject.activeInHierarchy) continue;

            Transform rt = root.transform;
            for (int i = 0; i < rt.childCount; ++i)
            {
                Transform screen = rt.GetChild(i);
                if (!screen.gameObject.activeInHierarchy) continue;
                sb.Append(screen.name).Append('\n');
                for (int j = 0; j < screen.childCount; ++j) LookAt(screen.GetChild(j), sb);
            }
        }
        return sb.ToString();
    }

    // A click gets through unless the object's button or image button is disabled.
    static bool ButtonsEnabled(UIButton button, UIImageButton imageButton)
    {
        return (button == null || button.isEnabled) && (imageButton == null || imageButton.isEnabled);
    }

    static void LookAt(Transform t, StringBuilder sb)
    {
        if (!t.gameObject.activeInHierarchy) return;

        UILabel label = t.GetComponent<UILabel>();
        if (label != null && label.enabled)
            sb.Append("  label ").Append(t.name).Append(": ").Append(label.text).Append('\n');

        UISprite sprite = t.GetComponent<UISprite>();
        if (sprite != null && sprite.enabled)
            sb.Append("  sprite ").Append(t.name).Append(": ").Append(sprite.spriteName).Append('\n');

        UIButton button = t.GetComponent<UIButton>();
        UIImageButton imageButton = t.GetComponent<UIImageButton>();
        if (button != null || imageButton != null)
        {
            sb.Append("  button ").Append(t.name).Append(ButtonsEnabled(button, imageButton) ? "" : " (disabled)").Append('\n');
        }

        UIToggle toggle = t.GetComponent<UIToggle>();
        if (toggle != null)
            sb.Append("  toggle ").Append(t.name).Append(": ").Append(toggle.value ? "on" : "off").Append('\n');

        UIInput input = t.GetComponent<UIInput>();
        if (input != null)
            sb.Append("  input ").Append(t.name).Append(": ").Append(input.value).Append('\n');

        for (int i = 0; i < t.childCount; ++i) LookAt(t.GetChild(i), sb);
    }
}
