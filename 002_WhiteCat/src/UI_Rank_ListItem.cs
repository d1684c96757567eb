/*
 * One leaderboard row bound by OnSetItemData. Null data turns the row into a separator that shows
 * only the points object. A data object shows the name, rank and score widgets instead, with
 * highlight colours and background when the row is the player's own.
 */
using UnityEngine;

public class UI_Rank_ListItem : BaseListItem
{

    [SerializeField]
    UILabel mLabelName;
    [SerializeField]
    UILabel mLabelRank;
    [SerializeField]
    UISprite mSpriteRank;
    [SerializeField]
    UILabel mLabelScore;
    [SerializeField]
    UISprite mSpriteBg;
    [SerializeField]
    GameObject mPoints;
    [SerializeField]
    UISprite mSpriteHighScore;

    private bool isMe = false;
    private bool IsMe
    {
        get
        {
            return isMe;
        }
        set
        {
            isMe = value;
        }
    }

    public override void OnSetItemData(int index, object obj)
    {
        base.OnSetItemData(index, obj);

        // A null object casts to null without error, which is how separator rows arrive.
        UI_Rank_ListItemData data = (UI_Rank_ListItemData)obj;
        if (data == null)
        {
            MarkPoint();
        }
        else
        {
            if (data.isMe)
            {
                MarkMe();
            }
            else
            {
                MarkNotMe();
            }

            // Runs before SetRank, because MarkNotPoint re-activates the rank sprite and SetRank
            // must hide it again.
            MarkNotPoint();
            SetName(data.name);
            SetRank(data.rank);
            SetScore(data.score);
        }
    }
    public override void OnStopedList()
    {
        base.OnStopedList();
    }
    private void SetName(string name)
    {
        mLabelName.text = name;
    }

    private void SetRank(int rank)
    {
        // Ranks are always shown as text; the rank sprite is hidden here even after MarkNotPoint
        // enabled it.
        NGUITools.SetActive(mSpriteRank.gameObject, false);
        NGUITools.SetActive(mLabelRank.gameObject, true);
        mLabelRank.text = rank.ToString();
    }

    private void SetScore(int score)
    {
        mLabelScore.text = score.ToString();
    }

    /// <summary>
    /// Colour components are 0–255 values scaled to Unity's 0–1 range, for example 170/255 ≈ 0.667.
    /// MarkMe and MarkNotMe both set colour, style, background and score colour, so a row can
    /// switch between the two states.
    /// </summary>
    private void MarkMe()
    {
        IsMe = true;
        mLabelName.color = Color.white;
        mLabelName.effectStyle = UILabel.Effect.Outline;
        mLabelName.effectColor = new Color(170f / 255f, 235f / 255f, 14f / 255f);
        mSpriteBg.spriteName = "UI_ListItem_Mine";
        mSpriteHighScore.color = new Color(123f / 255f, 214f / 255f, 5f / 255f);
    }

    private void MarkNotMe()
    {
        IsMe = false;
        mLabelName.color = new Color(227f / 255f, 181f / 255f, 8f / 255f);
        mLabelName.effectStyle = UILabel.Effect.None;
        mSpriteBg.spriteName = "UI_ListItem_Common";
        mSpriteHighScore.color = new Color(229f / 255f, 196f / 255f, 132f / 255f);
    }

    /// <summary>
    /// Separator mode: only the points object is shown and every data widget is hidden.
    /// MarkNotPoint is its exact inverse.
    /// </summary>
    private void MarkPoint()
    {
        NGUITools.SetActive(mPoints, true);
        NGUITools.SetActive(mLabelName.gameObject, false);
        NGUITools.SetActive(mLabelRank.gameObject, false);
        NGUITools.SetActive(mSpriteRank.gameObject, false);
        NGUITools.SetActive(mLabelScore.gameObject, false);
        NGUITools.SetActive(mSpriteBg.gameObject, false);
        NGUITools.SetActive(mSpriteHighScore.gameObject, false);

    }

    private void MarkNotPoint()
    {
        NGUITools.SetActive(mPoints, false);
        NGUITools.SetActive(mLabelName.gameObject, true);
        NGUITools.SetActive(mLabelRank.gameObject, true);
        NGUITools.SetActive(mSpriteRank.gameObject, true);
        NGUITools.SetActive(mLabelScore.gameObject, true);
        NGUITools.SetActive(mSpriteBg.gameObject, true);
        NGUITools.SetActive(mSpriteHighScore.gameObject, true);
    }

    /// <summary>
    /// Default -1 values mean not yet assigned. The local loader always overwrites id, and an id of
    /// -1 is what it treats as the player.
    /// </summary>
    public class UI_Rank_ListItemData
    {
        public string name;
        public int index;
        public bool isMe = false;
        public int rank = -1;
        public int score = -1;
        public int id = -1;
    }
}
