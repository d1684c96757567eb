/*
 * Gives the player a start sprint for up to 5 seconds: invincibility, a shield effect and 3 extra
 * move speed. The sprint ends early if the game leaves endless mode, and OnDestroy undoes each
 * change.
 */
using UnityEngine;

public class StartSprintControl : MonoBehaviour
{
    float time = 0.0f;
    GameObject effectObj = null;
    PlayerBehaviour pb;
    float existTime = 5.0f;
    void Start()
    {
        if (GameFlow.Instance.LocalPlayerObj)
        {
            ((G_EndlessMode)GameFlow.Instance.GetState((long)GameState.EndlessMode)).invincible = true;
            EffectAssetManager.CreateEffect("hudun_01", transform, (GameObject o) =>
            {
                effectObj = o;
            });
            pb = GameFlow.Instance.LocalPlayerObj.GetComponent<PlayerBehaviour>();
            // This +3 is paired with the -3 in OnDestroy, so the change only lasts while this
            // component exists.
            pb.PawnContorl.moveSpeed += 3.0f;
        }
    }

    void Update()
    {
        time += Time.deltaTime;
        if (time > existTime)
        {
            Destroy(this);
        }

        if (GameFlow.Instance.CurrentState != (long)GameState.EndlessMode)
        {
            Destroy(this);
        }
    }

    /// <summary>
    /// pb is set only when Start found a local player, so a null pb means there is nothing to undo.
    /// Example: speed 8 rises to 11 and returns to 8, while a result below 0 is reset to 3.
    /// Invincibility stays if a ShieldControl is still on the player.
    /// </summary>
    void OnDestroy()
    {
        if (pb == null)
            return;
        pb.PawnContorl.moveSpeed -= 3f;
        if (pb.PawnContorl.moveSpeed < 0.0f)
        {
            // 重制速度
            pb.PawnContorl.moveSpeed = 3f;
        }
        if (GameFlow.Instance.LocalPlayerObj.GetComponent<ShieldControl>() == null)
        {
            ((G_EndlessMode)GameFlow.Instance.GetState((long)GameState.EndlessMode)).invincible = false;
        }
        if (effectObj)
        {
            Destroy(effectObj);
        }
    }

}
