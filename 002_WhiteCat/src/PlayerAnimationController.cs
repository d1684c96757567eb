/*
 * Plays a character's clips on the Animation of its model: one method per action, each naming its
 * clip. A model without an Animation gets an empty one, so _animation is always there for the
 * states that turn it. Used by the player and by the guide's NPCs alike.
 */
using UnityEngine;

public class PlayerAnimationController : MonoBehaviour
{
    public Animation _animation;

    void Awake()
    {
        GameObject model = transform.childCount > 0 ? transform.GetChild(transform.childCount - 1).gameObject : gameObject;
        SetModel(model);
    }

    /// <summary>
    /// 换模型后重新绑定动画
    /// </summary>
    public void SetModel(GameObject model)
    {
        _animation = model.GetComponentInChildren<Animation>();
        if (_animation == null)
        {
            _animation = model.AddComponent<Animation>();
        }
    }

    private void Play(string clip, WrapMode mode, float speed = 1f)
    {
        if (_animation == null)
            return;
        if (_animation[clip] != null)
        {
            _animation[clip].wrapMode = mode;
            _animation[clip].speed = speed;
        }
        _animation.CrossFade(clip);
    }

    public bool AnimationStillPlaying(string clip)
    {
        return _animation != null && _animation.IsPlaying(clip);
    }

    public void StopAnimation()
    {
        if (_animation != null)
            _animation.Stop();
    }

    public void RunAnimation() { Play("run", WrapMode.Loop); }

    public void StandAnimation() { Play("stand", WrapMode.Loop); }

    public void StaticAnimation() { Play("static", WrapMode.Loop); }

    public void DeadAnimation() { Play("dead", WrapMode.ClampForever); }

    public void FlyingAnimation() { Play("fly", WrapMode.Loop); }

    public void GlidingAnimation() { Play("gliding", WrapMode.Loop); }

    /// <summary>
    /// 起跳
    /// </summary>
    public void JumpAnimation01() { Play("jump01", WrapMode.Once); }

    /// <summary>
    /// 落地
    /// </summary>
    public void JumpAnimation03() { Play("jump03", WrapMode.Once); }

    /// <summary>
    /// 下落
    /// </summary>
    public void JumpAnimation05() { Play("jump05", WrapMode.Loop); }

    /// <summary>
    /// 空翻(二段跳)
    /// </summary>
    public void JumpAnimation06(float speed) { Play("jump06", WrapMode.Once, speed); }

    public void JumpFlyAnimation() { Play("jumpfly", WrapMode.Loop); }

    public void JumpFlyAnimation2(float speed) { Play("jumpfly02", WrapMode.Loop, speed); }

    public void SlideAnimation() { Play("slide", WrapMode.Loop); }

    public void ClimbingAnimation01() { Play("climbing01", WrapMode.Loop); }

    public void ClimbingAnimation02() { Play("climbing02", WrapMode.Loop); }

    public void ChainingAnimation() { Play("chaining", WrapMode.Loop); }

    public void ChainingAnimation02() { Play("chaining02", WrapMode.Once); }

    /// <summary>
    /// 变身
    /// </summary>
    public void TransformAnimation() { Play("bianshen", WrapMode.Once); }

    public void TransformAnimation(float speed) { Play("bianshen", WrapMode.Once, speed); }
}
