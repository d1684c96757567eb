/*
 * Fills in and animates the end-of-run rank result panel. Init hides every widget. OnShow writes
 * the high score and player name from SaveDataManager and then scales in the star. When the star's
 * iTween completes, it starts the falling blur clones, the rotating and fading sun, and alpha
 * fades for the rank-up line, rank number, score and name, delayed by 0, 1, 2 and 3 seconds. The
 * first two fades hand off to InvokeRepeating tickers that count toward values from
 * UI_Rank_ResultData, and the name fade reveals the buttons. OnHide and Dispose both call Clear,
 * which stores the current rank as the new history value and stops every coroutine and ticker.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GameCommon;

/// <summary>
/// Init reads this component with GetComponent, so the attribute makes sure it exists on the same
/// GameObject.
/// </summary>
[RequireComponent(typeof(UI_Rank_ResultData))]
public class UI_Rank_Result : UIBase
{
    #region 开放给编辑器可拖拽的变量
    [SerializeField]
    private UISprite mSpriteStar;
    [SerializeField]
    private UISprite mSpriteSun;
    /// <summary>
    /// Parents for the blur clones. One is picked at random for each spawn, and the array length
    /// also sets the range of the tween duration.
    /// </summary>
    [SerializeField]
    private GameObject[] mBlurPoints;
    /// <summary>
    /// Template that is cloned under a blur point; it must carry a UISprite and a TweenPosition.
    /// </summary>
    [SerializeField]
    private UISprite mSpriteBlur;
    [SerializeField]
    private UISprite mSpriteRankUp;
    [SerializeField]
    private UILabel mLabelRankUp;
    [SerializeField]
    private UIWidget mWidgetNo;
    [SerializeField]
    private UILabel mLabelNo;
    [SerializeField]
    private UISprite mSpriteScore;
    [SerializeField]
    private UILabel mLabelName;
    [SerializeField]
    private GameObject mButtonZone;
    #endregion

    #region 成员变量
    /// <summary>
    /// 数据脚本
    /// </summary>
    private UI_Rank_ResultData mResultData;
    /// <summary>
    /// 表示当前前端的名次
    /// </summary>
    private int mRankNo;
    /// <summary>
    /// 表示当前前端显示的名次上升数量
    /// </summary>
    private int mRankUpAdd;
    #endregion

    protected override void Init()
    {
        base.Init();
        mResultData = GetComponent<UI_Rank_ResultData>();
        // Puts every animated widget in its start state so the fades and the star scale have
        // something to reveal.
        ResetAllWidget();
    }

    protected override void OnShow()
    {
        base.OnShow();
        SetScore();
        SetName();
        //做动画
        DoAnimationStar();
    }

    protected override void OnHide()
    {
        base.OnHide();
        Clear();
    }

    protected override void Dispose()
    {
        base.Dispose();
        Clear();
    }

    private void Clear()
    {
        // After this runs, GetBeforeRank returns the same value as GetMyRank, so the rank offset
        // reads zero until the data component's rank changes.
        mResultData.SaveNewRank();
        StopAllCoroutines();
        // The names passed to CancelInvoke must match the ticker method names exactly, or the
        // tickers keep running after the panel is hidden.
        CancelInvoke("DoAnimationRankUpFinishRepeating");
        CancelInvoke("DoAnimationRankNoFinishRepeating");
    }

    /// <summary>
    /// 按钮的响应方法
    /// </summary>
    /// <param name="clickedObj"></param>
    public override void OnClickEventEntry(GameObject clickedObj)
    {
        base.OnClickEventEntry(clickedObj);
        //点击了确定按钮
        if (clickedObj.name.Equals("1_Button_Go"))
        {
            // Closes this panel, returns to the menu, closes the balance panel and puts the game
            // flow back into the waiting state.
            UIManager.Instance.CloseUI(typeof(UI_Rank_Result).Name, true);
            UIManager.Instance.ShowUI("UI_Menu", null);
            UIManager.Instance.CloseUI("UI_Balance", true);
            GameFlow.Instance.SetState((long)GameState.Wait);
        }
        //点击了分享按钮
        else if (clickedObj.name.Equals("0_Button_Share"))
        {
            
        }
    }

    #region 基础控制
    /// <summary>
    /// 设置上升数显示文字
    /// </summary>
    /// <param name="rank"></param>
    private void SetRankUp(int rank)
    {
        mLabelRankUp.text = string.Format("名次上升{0}名", rank);
    }

    /// <summary>
    /// 设置分数
    /// </summary>
    private void SetScore()
    {
        // Expects the score label to be the first child of the score sprite.
        UILabel label = mSpriteScore.transform.GetChild(0).GetComponent<UILabel>();
        label.text = string.Format("分数:{0}", SaveDataManager.HighScore);
    }

    /// <summary>
    /// 设置名字
    /// </summary>
    private void SetName()
    {
        mLabelName.text = SaveDataManager.EndLessModePlayerName;
    }

    /// <summary>
    /// 补齐一位数
    /// </summary>
    /// <param name="no"></param>
    private void SetNo(int no)
    {
        // Zero or below shows an empty label, which ResetAllWidget relies on. Values 1 to 9 get a
        // leading zero, so 7 shows as "07" and 12 as "12".
        if (no < 1)
        {
            mLabelNo.text = string.Empty;
        }
        else
        {
            mLabelNo.text = no >= 10 ? no.ToString() : "0" + no.ToString();
        }
    }

    private void ResetAllWidget()
    {
        mSpriteStar.transform.localScale = Vector3.zero;
        mSpriteSun.alpha = 0;
        mSpriteRankUp.alpha = 0;
        SetRankUp(0);
        SetNo(0);
        mWidgetNo.alpha = 0;
        mSpriteScore.alpha = 0;
        mLabelName.alpha = 0;
        // The button zone stays hidden until the name fade completes in DoAnimationNameFinish.
        NGUITools.SetActive(mButtonZone.gameObject, false);
    }

    /// <summary>
    /// 开始显示星光
    /// </summary>
    private void DoAnimationStar()
    {
        if (mSpriteStar != null)
        {
            Hashtable ht = iTween.Hash("scale", Vector3.one, "easeType", iTween.EaseType.spring);
            // iTween calls the completion method by name on the target object, which is this
            // panel's GameObject, so the method can stay private.
            ht.Add("oncomplete", "DoAnimationStarFinish");
            ht.Add("oncompletetarget", base.gameObject);
            iTween.ScaleTo(mSpriteStar.gameObject, ht);
        }
    }

    /// <summary>
    /// 根据顺序播放接下来的动画
    /// </summary>
    private void DoAnimationStarFinish()
    {
        //光圈
        DoAnimationBlur();
        //光环
        DoAnimationSun();
        //排名上升数
        DoAnimationAlpha(mSpriteRankUp.gameObject, 1f, 0f, "DoAnimationRankUpFinish");
        //当前名次
        DoAnimationAlpha(mWidgetNo.gameObject, 1f, 1, "DoAnimationRankNoFinish");
        //分数
        DoAnimationAlpha(mSpriteScore.gameObject, 1f, 2f);
        //名字
        DoAnimationAlpha(mLabelName.gameObject, 1f, 3f, "DoAnimationNameFinish");
    }
    #endregion

    #region 增量动画
    /// <summary>
    /// 名次递减至当前名次,间隔0.01秒
    /// </summary>
    private void DoAnimationRankNoFinish()
    {
        // Starts at the stored previous rank and steps down by one per tick. With a previous rank
        // of 15 and a current rank of 12, the label shows 14, 13, 12 and the next tick cancels.
        mRankNo = mResultData.GetBeforeRank();
        // Cancelling first keeps a second show from running two tickers on the same counter.
        CancelInvoke("DoAnimationRankNoFinishRepeating");
        InvokeRepeating("DoAnimationRankNoFinishRepeating", 0f, 0.01f);
    }

    /// <summary>
    /// 名次递减至当前名次,间隔0.01秒
    /// </summary>
    private void DoAnimationRankNoFinishRepeating()
    {
        if (mRankNo > mResultData.GetMyRank())
        {
            mRankNo--;
        }
        else
        {
            CancelInvoke("DoAnimationRankNoFinishRepeating");
        }
        SetNo(mRankNo);
    }

    /// <summary>
    /// 间隔0.01秒
    /// </summary>
    private void DoAnimationRankUpFinish()
    {
        // Counts up from zero to the absolute rank difference; an offset of 3 shows 1, 2, 3 and
        // then stops on the following tick.
        mRankUpAdd = 0;
        CancelInvoke("DoAnimationRankUpFinishRepeating");
        InvokeRepeating("DoAnimationRankUpFinishRepeating", 0f, 0.01f);
    }

    /// <summary>
    /// 间隔0.01秒
    /// </summary>
    private void DoAnimationRankUpFinishRepeating()
    {
        if (mRankUpAdd < mResultData.GetRankOffset())
        {
            mRankUpAdd++;
        }
        else
        {
            CancelInvoke("DoAnimationRankUpFinishRepeating");
        }
        SetRankUp(mRankUpAdd);
    }
    #endregion

    /// <summary>
    /// 光圈动画
    /// </summary>
    private void DoAnimationBlur()
    {
        StartCoroutine(DoAnimationBlurCoroutine(1));
    }

    /// <summary>
    /// Loops until StopAllCoroutines runs in Clear, spawning one blur clone every frequency
    /// seconds.
    /// </summary>
    private IEnumerator DoAnimationBlurCoroutine(float frequency)
    {
        while (true)
        {
            int random = Random.Range(0, mBlurPoints.Length);
            GameObject blur = NGUITools.AddChild(mBlurPoints[random], mSpriteBlur.gameObject);
            UISprite sprite = blur.GetComponent<UISprite>();
            // Shrinks each clone to between 50 and 100 percent of the template size.
            float percent = Random.Range(0.5f, 1f);
            sprite.width = (int)(sprite.width * percent);
            sprite.height =(int)(sprite.height * percent);
            TweenPosition tweenPos = blur.GetComponent<TweenPosition>();
            // Both bounds are ints, so the integer Random.Range is used and the upper bound is
            // excluded; with 6 blur points the duration is 3, 4 or 5 seconds.
            tweenPos.duration = Random.Range(mBlurPoints.Length / 2, mBlurPoints.Length);
            tweenPos.from = Vector3.zero;
            // Converts the clone's world position into the UI camera's local space, so the end
            // point can be set far enough below the bottom of the screen for the clone to leave
            // view.
            float yInParent = UICamera.mainCamera.transform.InverseTransformPoint(blur.transform.position).y;
            tweenPos.to = new Vector3(tweenPos.from.x, -(Screen.height + sprite.height + yInParent), tweenPos.from.z);
            EventDelegate backMethod = new EventDelegate(this,"DoAnimationBlurFinish");
            // Binds this clone as the callback argument so DoAnimationBlurFinish destroys exactly
            // the clone whose tween ended.
            backMethod.parameters[0] = new EventDelegate.Parameter(blur, "param");
            tweenPos.onFinished.Add(backMethod);
            tweenPos.PlayForward();
            yield return new WaitForSeconds(frequency);
        }
    }

    private void DoAnimationBlurFinish(GameObject obj)
    {
        Destroy(obj);
    }

    /// <summary>
    /// 光环旋转
    /// </summary>
    private void DoAnimationSun()
    {
        if (mSpriteSun != null)
        {
            TweenRotation rotation = mSpriteSun.GetComponent<TweenRotation>();
            rotation.PlayForward();
            // Uses the default one-second fade with no delay, alongside the rotation.
            DoAnimationAlpha(mSpriteSun.gameObject);
        }
    }

    private void DoAnimationNameFinish()
    {
        NGUITools.SetActive(mButtonZone.gameObject, true);
    }

    /// <summary>
    /// 每个显示对象的闪现
    /// </summary>
    private void DoAnimationAlpha(GameObject obj,float duration = 1f, float delay = 0, string backmethod = null) 
    {
        // Expects a TweenAlpha on the object. The optional callback is added by method name and
        // runs when the fade ends.
        TweenAlpha alpha = obj.GetComponent<TweenAlpha>();
        if (!string.IsNullOrEmpty(backmethod))
        {
            EventDelegate back = new EventDelegate(this,backmethod);
            alpha.onFinished.Add(back);
        }
        alpha.delay = delay;
        alpha.duration = duration;
        alpha.PlayForward();
    }
}
