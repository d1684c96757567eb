/*
 * Runs a timed shield or speed-up on the player. A shield sets endless-mode invincibility and
 * attaches a shield effect to the player; a speed-up only lengthens the lifetime to 6 seconds.
 * Update removes the effect at existTime and the component half a second later.
 */
using UnityEngine;

public class ShieldControl : MonoBehaviour
{
    public GameCommon.InteractItemType ControlType;
    float time = 0.0f;
    GameObject effectObj = null;
    public float existTime = 5.0f;
    void Start()
    {
        if (GameFlow.Instance.LocalPlayerObj)
        {
            if (ControlType == GameCommon.InteractItemType.Shield)
            {
                ((G_EndlessMode)GameFlow.Instance.GetState((long)GameState.EndlessMode)).invincible = true;
                EffectAssetManager.CreateEffect("effect_hudun_all", GameFlow.Instance.LocalPlayerObj.transform, (GameObject o) =>
                {
                    effectObj = o;
                });
            }
            else if (ControlType == GameCommon.InteractItemType.SpeedUp)
            {
                existTime = 6.0f;
            }
        }
    }

    void Update()
    {
        time += Time.deltaTime;
        if (time > existTime && effectObj)
        {
            GameObject.DestroyImmediate(effectObj);
        }
        // Example: with existTime 5, the effect goes after 5 s and this component after 5.5 s.
        // Invincibility is kept if an InvincibleControl is still on the player.
        if (time > existTime + 0.5f)
        {
            if (GameFlow.Instance.LocalPlayerObj.GetComponent<InvincibleControl>() == null)
            {
                ((G_EndlessMode)GameFlow.Instance.GetState((long)GameState.EndlessMode)).invincible = false;
            }
            Destroy(this);
        }
    }
}
