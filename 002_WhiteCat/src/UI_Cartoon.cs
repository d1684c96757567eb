/*
 * Plays an intro comic made of several pages, where each child of a page is one picture animated
 * by its TweenAlpha and/or TweenPosition. Each mouse click either starts the next picture's tweens
 * or, if they are still running, snaps them to their end. When a page runs out of pictures the
 * next page is shown. After the last page the UI closes and reports through GlobalEvent whether
 * this was the first game, and OnHide rewinds every tween so the comic can play again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UI_Cartoon : UIBase
{
    public GameObject[] Cartoons;
    /// <summary>
    /// Index of the picture within the current page. It may pass the last child, which Update
    /// treats as the signal to move to the next page.
    /// </summary>
    int currentPic = 0;
    int currentCartoon = 0;
    /// <summary>
    /// Clicks since the last picture finished: 1 starts PlayTween and 2 skips to the end through
    /// EndTween. Both paths finish by resetting it to 0.
    /// </summary>
    int clickCount = 0;
    public enum ePlayType
    {
        AlphaOnly,
        PositionOnly,
        AlphaFirst,
        PositionFirst,
        Both,
        Null
    }
    ePlayType playType = ePlayType.AlphaFirst;

    public void OnFinish()
    {
        currentPic++;
    }

    protected override void OnHide()
    {
        base.OnHide();
        for (int i = 0; i < Cartoons.Length; i++)
        {
            for (int j = 0; j < Cartoons[i].transform.childCount; j++)
            {
                // Returns each picture to its tween's start state and disables the tween, so
                // nothing plays while the UI is hidden.
                if (GetTweenAlpha(i, j))
                {
                    Cartoons[i].transform.GetChild(j).GetComponent<UISprite>().alpha = GetTweenAlpha(i, j).from;
                    GetTweenAlpha(i, j).enabled = false;
                }
                if (GetTweenPosition(i, j))
                {
                    Cartoons[i].transform.GetChild(j).transform.localPosition = GetTweenPosition(i, j).from;
                    GetTweenPosition(i, j).enabled = false;
                }
            }
        }
        // Makes page 0's second picture transparent and re-enables the first picture's alpha
        // tween, setting up the opening state for the next show.
        Cartoons[0].transform.GetChild(1).GetComponent<UISprite>().alpha = 0;
        GetTweenAlpha(0, 0).enabled = true;
    }

    protected override void OnShow()
    {
        base.OnShow();
        currentPic = 0;
        currentCartoon = 0;
        clickCount = 0;
        ShowCratoon();
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            clickCount++;
            // For example, if page 0 has four pictures, currentPic is 4 after the fourth is
            // played, and 4 > 3, so this click moves to page 1 at picture 0.
            if (currentPic > Cartoons[currentCartoon].transform.childCount - 1)
            {
                currentCartoon++;
                currentPic = 0;
                ShowCratoon();
            }
            playType = ReturnType();
            // Once every page is done, any click starts PlayTween, which then closes the UI.
            if (clickCount == 1 || currentCartoon == Cartoons.Length)
            {
                // Started by name so that StopCoroutine("PlayTween") in EndTween can stop it.
                StartCoroutine("PlayTween");
            }
            else if (clickCount == 2)
            {
                EndTween();
            }
        }
    }

    IEnumerator PlayTween()
    {
        if (currentCartoon == Cartoons.Length)
        {
            UIManager.Instance.CloseUI("UI_Cartoon");

            if (SaveDataManager.IsFirstGame == 0)
            {
                GlobalEvent.Instance.Notify("Is_Play_Cartoon", true);
                SaveDataManager.IsFirstGame = 1;
            }
            else if (SaveDataManager.IsFirstGame == 1)
            {
                GlobalEvent.Instance.Notify("Is_Play_Cartoon", false);
            }
        }
        else
        {
            // Each step waits 2 seconds, so AlphaFirst and PositionFirst take 4 seconds in total.
            // A second click during a wait goes to EndTween.
            if (playType == ePlayType.Both)
            {
                GetTweenAlpha(currentCartoon, currentPic).PlayForward();
                GetTweenPosition(currentCartoon, currentPic).PlayForward();
                yield return new WaitForSeconds(2f);
            }
            else if (playType == ePlayType.AlphaFirst)
            {
                GetTweenAlpha(currentCartoon, currentPic).PlayForward();
                yield return new WaitForSeconds(2f);
                GetTweenPosition(currentCartoon, currentPic).PlayForward();
                yield return new WaitForSeconds(2f);
            }
            else if (playType == ePlayType.PositionFirst)
            {
                GetTweenPosition(currentCartoon, currentPic).PlayForward();
                yield return new WaitForSeconds(2f);
                GetTweenAlpha(currentCartoon, currentPic).PlayForward();
                yield return new WaitForSeconds(2f);
            }
            else if (playType == ePlayType.PositionOnly)
            {
                GetTweenPosition(currentCartoon, currentPic).PlayForward();
                yield return new WaitForSeconds(2f);
            }
            else if (playType == ePlayType.AlphaOnly)
            {
                GetTweenAlpha(currentCartoon, currentPic).PlayForward();
                yield return new WaitForSeconds(2f);
            }
        }
        // Reached only when the coroutine runs to the end, so the next click counts as a first
        // click again.
        currentPic++;
        clickCount = 0;
    }

    void EndTween()
    {
        StopCoroutine("PlayTween");
        if (GetTweenAlpha(currentCartoon, currentPic))
        {
            // Jumps the picture straight to the tweens' end values, the state PlayTween would have
            // reached.
            Cartoons[currentCartoon].transform.GetChild(currentPic).GetComponent<UISprite>().alpha = GetTweenAlpha(currentCartoon, currentPic).to;
            GetTweenAlpha(currentCartoon, currentPic).enabled = false;
        }
        if (GetTweenPosition(currentCartoon, currentPic))
        {
            Cartoons[currentCartoon].transform.GetChild(currentPic).transform.localPosition = GetTweenPosition(currentCartoon, currentPic).to;
            GetTweenPosition(currentCartoon, currentPic).enabled = false;
        }
        currentPic++;
        clickCount = 0;
    }

    public void ShowCratoon()
    {
        for (int i = 0; i < Cartoons.Length; i++)
        {
            // Exactly one page is active, except when currentCartoon equals the page count, which
            // hides every page.
            if (i == currentCartoon)
            {
                Cartoons[i].SetActive(true);
            }
            else
            {
                Cartoons[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Sets the tween order for each picture. Page 0 varies by picture index, page 1 uses
    /// AlphaFirst for its first picture and AlphaOnly after, and page 2 uses AlphaOnly throughout.
    /// Any other combination returns Null, for which PlayTween starts nothing but still advances
    /// the picture.
    /// </summary>
    public ePlayType ReturnType()
    {
        if (currentCartoon == 0)
        {
            if (currentPic == 0)
            {
                return ePlayType.PositionOnly;
            }
            else if (currentPic == 1)
            {
                return ePlayType.Both;
            }
            else if (currentPic == 2)
            {
                return ePlayType.PositionOnly;
            }
            else if (currentPic == 3)
            {
                return ePlayType.AlphaFirst;
            }
        }
        if (currentCartoon == 1)
        {
            if (currentPic == 0)
            {
                return ePlayType.AlphaFirst;
            }
            else
            {
                return ePlayType.AlphaOnly;
            }
        }
        if (currentCartoon == 2)
        {
            return ePlayType.AlphaOnly;
        }
        return ePlayType.Null;
    }

    private TweenAlpha GetTweenAlpha(int i, int j)
    {
        return Cartoons[i].transform.GetChild(j).GetComponent<TweenAlpha>();
    }

    private TweenPosition GetTweenPosition(int i, int j)
    {
        return Cartoons[i].transform.GetChild(j).GetComponent<TweenPosition>();
    }
}
