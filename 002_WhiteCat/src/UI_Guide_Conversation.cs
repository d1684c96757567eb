/*
 * Plays short scripted dialogues between a left panel, a right panel and a pet panel. OnShow reads
 * SaveDataManager.ShowConversation, sets speaker names for some keys, and starts the coroutine
 * whose name matches that key. Each coroutine moves through a fixed list of lines. For each line
 * it sets a panel's Content text, plays that panel's TweenAlpha and TweenPosition forward, plays
 * the other panels' tweens in reverse, and waits for a left mouse click. At the end it calls
 * Hide() and sets SaveDataManager.ConversationFinished to 1, so other code can tell that the
 * dialogue has been read through.
 */
using UnityEngine;
using System.Collections;

public class UI_Guide_Conversation : UIBase
{
	/// <summary>
	/// All three panels are shared by every script, so labels and tween states left by one
	/// conversation remain until the next conversation overwrites them; PetDialog is only driven by
	/// the 3-x, 4-x and 5-x scripts.
	/// </summary>
	public UI_Guide_Dialog LeftDialog, RightDialog, PetDialog;

	public UI_Guide_Conversation()
	{
	}

	protected override void Init()
	{
		base.Init();
	}

	protected override void OnShow()
	{
        base.OnShow();

        // Keys are matched exactly with Equals, so a null ShowConversation throws here. A value
        // that matches no branch starts no coroutine, which leaves the panel shown and
        // ConversationFinished unchanged.
        if(SaveDataManager.ShowConversation.Equals("1"))
        {
            // Only this script starts a tween before its coroutine runs. Conversation1 never sets
            // LeftDialog's first line, so the text already in the label is what the player sees
            // and clicks past first.
            LeftDialog.GetComponent<TweenAlpha>().PlayForward();
            LeftDialog.GetComponent<TweenPosition>().PlayForward();

            // The coroutine is looked up by its string name at run time, so renaming a
            // Conversation method without changing this literal is not caught by the compiler and
            // that script just never starts.
            StartCoroutine("Conversation1");
        }
        else if (SaveDataManager.ShowConversation.Equals("2-1"))
        {
            StartCoroutine("Conversation2_1");
        }
        else if (SaveDataManager.ShowConversation.Equals("2-2"))
        {
            StartCoroutine("Conversation2_2");
        }
        else if (SaveDataManager.ShowConversation.Equals("3-1"))
        {
            // Names are written before the coroutine starts so they are in place for its first
            // line. Keys "1", "2-1" and "2-2" keep whatever names the labels already hold.
            LeftDialog.Name.text = "Grace";
            RightDialog.Name.text = "虎人";
            PetDialog.Name.text = "精灵";

            StartCoroutine("Conversation3_1");
        }
        else if (SaveDataManager.ShowConversation.Equals("3-2"))
        {
            LeftDialog.Name.text = "Grace";
            RightDialog.Name.text = "虎人";
            PetDialog.Name.text = "精灵";

            StartCoroutine("Conversation3_2");
        }
        else if (SaveDataManager.ShowConversation.Equals("4-1"))
        {
            // Unlike 4-2, this branch leaves PetDialog's name as it was; Conversation4_1 only ever
            // reverses the pet panel.
            LeftDialog.Name.text = "Grace";
            RightDialog.Name.text = "猫女";
            
            StartCoroutine("Conversation4_1");
        }
        else if (SaveDataManager.ShowConversation.Equals("4-2"))
        {
            LeftDialog.Name.text = "Grace";
            RightDialog.Name.text = "猫女";
            PetDialog.Name.text = "精灵";

            StartCoroutine("Conversation4_2");
        }
        else if (SaveDataManager.ShowConversation.Equals("5-1"))
        {
            LeftDialog.Name.text = "Grace";
            RightDialog.Name.text = "猫女";

            StartCoroutine("Conversation5_1");
        }
        else if (SaveDataManager.ShowConversation.Equals("5-2"))
        {
            LeftDialog.Name.text = "Grace";
            RightDialog.Name.text = "猫女";

            StartCoroutine("Conversation5_2");
        }
    }

	protected override void OnHide()
	{
		base.OnHide();
	}

    /// <summary>
    /// Alternates five lines between the left and right panels, then closes. Each step waits half a
    /// second after a click before switching panels, so the tweens have a gap between lines.
    /// </summary>
    IEnumerator Conversation1()
    {
        // This delay keeps a click that lands right after opening from skipping the first line.
        yield return new WaitForSeconds(0.5f);

        // GetMouseButtonDown is true only in the frame the button goes down; yielding null checks
        // again once per frame until that happens.
        while(!Input.GetMouseButtonDown(0))
        {
            yield return null;
        }

        yield return new WaitForSeconds(0.5f);

        LeftDialog.GetComponent<TweenAlpha>().PlayReverse();
        LeftDialog.GetComponent<TweenPosition>().PlayReverse();

        RightDialog.GetComponent<TweenAlpha>().PlayForward();
        RightDialog.GetComponent<TweenPosition>().PlayForward();

        // RightDialog's first shown line is also not set here, so it comes from whatever its label
        // held before.
        while (!Input.GetMouseButtonDown(0))
        {
            yield return null;
        }

        yield return new WaitForSeconds(0.5f);

        // The text is set before the forward tweens start, so the panel never plays in with the
        // previous line.
        LeftDialog.Content.text = "这是哪里,我是来找哥哥的,你见过他吗？这么高这么高,嗯嗯,差不多这么高";

        LeftDialog.GetComponent<TweenAlpha>().PlayForward();
        LeftDialog.GetComponent<TweenPosition>().PlayForward();

        RightDialog.GetComponent<TweenAlpha>().PlayReverse();
        RightDialog.GetComponent<TweenPosition>().PlayReverse();

        while (!Input.GetMouseButtonDown(0))
        {
            yield return null;
        }

        yield return new WaitForSeconds(0.5f);

        RightDialog.Content.text = "我不知道你说的那个人,这里是精灵之岛,不过如果他在这森林里,我就有办法帮你找到,但是前提是你要救我出去";

        LeftDialog.GetComponent<TweenAlpha>().PlayReverse();
        LeftDialog.GetComponent<TweenPosition>().PlayReverse();

        RightDialog.GetComponent<TweenAlpha>().PlayForward();
        RightDialog.GetComponent<TweenPosition>().PlayForward();

        while (!Input.GetMouseButtonDown(0))
        {
            yield return null;
        }

        yield return new WaitForSeconds(0.5f);

        LeftDialog.Content.text = "那我怎么救你呢？";

        LeftDialog.GetComponent<TweenAlpha>().PlayForward();
        LeftDialog.GetComponent<TweenPosition>().PlayForward();

        RightDialog.GetComponent<TweenAlpha>().PlayReverse();
        RightDialog.GetComponent<TweenPosition>().PlayReverse();

        while (!Input.GetMouseButtonDown(0))
        {
            yield return null;
        }

        yield return new WaitForSeconds(0.5f);

        RightDialog.Content.text = "去前方找找看,看看能不能获得一些线索吧";

        LeftDialog.GetComponent<TweenAlpha>().PlayReverse();
        LeftDialog.GetComponent<TweenPosition>().PlayReverse();

        RightDialog.GetComponent<TweenAlpha>().PlayForward();
        RightDialog.GetComponent<TweenPosition>().PlayForward();

        while (!Input.GetMouseButtonDown(0))
        {
            yield return null;
        }

        // Hide runs first and the finished flag is set second, so the flag only becomes 1 once the
        // last line has been clicked past.
        Hide();

        SaveDataManager.ConversationFinished = 1;
    }

    /// <summary>
    /// Starts with the right panel speaking and the left panel reversed, then gives the left panel
    /// one reply. Unlike Conversation1, the 0.5 s wait here comes after the tweens start and before
    /// click polling.
    /// </summary>
    IEnumerator Conversation2_1()
    {
        RightDialog.Content.text = "Grace你终于回来了,有找到一些线索么？";

        LeftDialog.GetComponent<TweenAlpha>().PlayReverse();
        LeftDialog.GetComponent<TweenPosition>().PlayReverse();

        RightDialog.GetComponent<TweenAlpha>().PlayForward();
        RightDialog.GetComponent<TweenPosition>().PlayForward();

        yield return new WaitForSeconds(0.5f);

        while (!Input.GetMouseButtonDown(0))
        {
            yield return null;
        }

        yield return new WaitForSeconds(0.5f);

        LeftDialog.Content.text = "在前面发现了一把钥匙呢,看看能不能打开你的笼子";

        LeftDialog.GetComponent<TweenAlpha>().PlayForward();
        LeftDialog.GetComponent<TweenPosition>().PlayForward();

        RightDialog.GetComponent<TweenAlpha>().PlayReverse();
        RightDialog.GetComponent<TweenPosition>().PlayReverse();

        while (!Input.GetMouseButtonDown(0))
        {
            yield return null;
        }

        // The left panel is reversed before the final wait, so its tweens have half a second to
        // play before Hide.
        LeftDialog.GetComponent<TweenAlpha>().PlayReverse();
        LeftDialog.GetComponent<TweenPosition>().PlayReverse();

        yield return new WaitForSeconds(0.5f);

        Hide();

        SaveDataManager.ConversationFinished = 1;
    }

    /// <summary>
    /// Only the right panel is tweened. The left and pet panels keep whatever tween state earlier
    /// scripts left on them.
    /// </summary>
    IEnumerator Conversation2_2()
    {
        RightDialog.Content.text = "Grace你太棒了,我就知道你能救我出来！作为报答,这只精灵赠送给你,记得,精灵是拥有强大魔法的生物,他能帮你更快的找到哥哥。";
        
        RightDialog.GetComponent<TweenAlpha>().PlayForward();
        RightDialog.GetComponent<TweenPosition>().PlayForward();

        yield return new WaitForSeconds(0.5f);

        while (!Input.GetMouseButtonDown(0))
        {
            yield return null;
        }

        yield return new WaitForSeconds(0.5f);

        Hide();

        SaveDataManager.ConversationFinished = 1;
    }

    /// <summary>
    /// Three-panel pattern: every step calls PlayForward on the panel that speaks and PlayReverse
    /// on both others. This happens even if a panel is already reversed, so each step sets the full
    /// state of all three panels.
    /// </summary>
    IEnumerator Conversation3_1()
    {
        RightDialog.Content.text = "哪里来的小丫头,我好久没有吃小鲜肉了,呼哈哈！";

        LeftDialog.GetComponent<TweenAlpha>().PlayReverse();
        LeftDialog.GetComponent<TweenPosition>().PlayReverse();
        RightDialog.GetComponent<TweenAlpha>().PlayForward();
        RightDialog.GetComponent<TweenPosition>().PlayForward();
        PetDialog.GetComponent<TweenAlpha>().PlayReverse();
        PetDialog.GetComponent<TweenPosition>().PlayReverse();
        
        yield return new WaitForSeconds(0.5f);
        
        // The wait comes after the tweens start, so a click can only advance once half a second of
        // the tween has played.
        while (!Input.GetMouseButtonDown(0))
        {
            yield return null;
        }
        
        yield return new WaitForSeconds(0.5f);

        // The pet panel speaks here, so the left and right panels are both reversed.
        PetDialog.Content.text = "他好像又失去意志了,Grace,快躲开,让我用精灵之力为他净化";

        LeftDialog.GetComponent<TweenAlpha>().PlayReverse();
        LeftDialog.GetComponent<TweenPosition>().PlayReverse();
        RightDialog.GetComponent<TweenAlpha>().PlayReverse();
        RightDialog.GetComponent<TweenPosition>().PlayReverse();
        PetDialog.GetComponent<TweenAlpha>().PlayForward();
        PetDialog.GetComponent<TweenPosition>().PlayForward();

        while (!Input.GetMouseButtonDown(0))
        {
            yield return null;
        }

        // After the last click all speaking panels are reversed. The following wait gives those
        // reverse tweens half a second before Hide.
        PetDialog.GetComponent<TweenAlpha>().PlayReverse();
        PetDialog.GetComponent<TweenPosition>().PlayReverse();

        yield return new WaitForSeconds(0.5f);

        Hide();

        SaveDataManager.ConversationFinished = 1;
    }

    /// <summary>
    /// Three lines, right, left, right, then all panels are reversed before closing. Unlike 3-1,
    /// there is no wait after each click before the next line is set, only the half second after
    /// the tweens start.
    /// </summary>
    IEnumerator Conversation3_2()
    {
        RightDialog.Content.text = "那天从迷暗之地回来后,我的身体便不听使唤,仿佛被什么控制了一样,谢谢你,森之精灵";

        LeftDialog.GetComponent<TweenAlpha>().PlayReverse();
        LeftDialog.GetComponent<TweenPosition>().PlayReverse();
        RightDialog.GetComponent<TweenAlpha>().PlayForward();
        RightDialog.GetComponent<TweenPosition>().PlayForward();
        PetDialog.GetComponent<TweenAlpha>().PlayReverse();
        PetDialog.GetComponent<TweenPosition>().PlayReverse();
        
        yield return new WaitForSeconds(0.5f);

        while (!Input.GetMouseButtonDown(0))
        {
            yield return null;
        }

        LeftDialog.Content.text = "虎男哥哥,我哥哥在哪里你知道吗？";

        LeftDialog.GetComponent<TweenAlpha>().PlayForward();
        LeftDialog.GetComponent<TweenPosition>().PlayForward();
        RightDialog.GetComponent<TweenAlpha>().PlayReverse();
        RightDialog.GetComponent<TweenPosition>().PlayReverse();
        PetDialog.GetComponent<TweenAlpha>().PlayReverse();
        PetDialog.GetComponent<TweenPosition>().PlayReverse();
        
        yield return new WaitForSeconds(0.5f);

        while (!Input.GetMouseButtonDown(0))
        {
            yield return null;
        }

        RightDialog.Content.text = "你哥哥应该是去了“城堡“,我可以带你们过去,咱们马上动身,我只能带你们去一次,你们一定要记得路";

        LeftDialog.GetComponent<TweenAlpha>().PlayReverse();
        LeftDialog.GetComponent<TweenPosition>().PlayReverse();
        RightDialog.GetComponent<TweenAlpha>().PlayForward();
        RightDialog.GetComponent<TweenPosition>().PlayForward();
        PetDialog.GetComponent<TweenAlpha>().PlayReverse();
        PetDialog.GetComponent<TweenPosition>().PlayReverse();

        yield return new WaitForSeconds(0.5f);

        while (!Input.GetMouseButtonDown(0))
        {
            yield return null;
        }

        LeftDialog.GetComponent<TweenAlpha>().PlayReverse();
        LeftDialog.GetComponent<TweenPosition>().PlayReverse();
        RightDialog.GetComponent<TweenAlpha>().PlayReverse();
        RightDialog.GetComponent<TweenPosition>().PlayReverse();
        PetDialog.GetComponent<TweenAlpha>().PlayReverse();
        PetDialog.GetComponent<TweenPosition>().PlayReverse();

        yield return new WaitForSeconds(0.5f);

        Hide();

        SaveDataManager.ConversationFinished = 1;
    }

    /// <summary>
    /// Six alternating lines between right and left, all on the same pattern: set text, tween all
    /// three panels, wait 0.5 s, wait for a click.
    /// </summary>
    IEnumerator Conversation4_1()
    {
        RightDialog.Content.text = "你就是Grace？";

        LeftDialog.GetComponent<TweenAlpha>().PlayReverse();
        LeftDialog.GetComponent<TweenPosition>().PlayReverse();
        RightDialog.GetComponent<TweenAlpha>().PlayForward();
        RightDialog.GetComponent<TweenPosition>().PlayForward();
        PetDialog.GetComponent<TweenAlpha>().PlayReverse();
        PetDialog.GetComponent<TweenPosition>().PlayReverse();

        yield return new WaitForSeconds(0.5f);

        while (!Input.GetMouseButtonDown(0))
        {
            yield return null;
        }

        LeftDialog.Content.text = "你认识我！？那你一定知道我哥哥在哪里,快告诉我";

        LeftDialog.GetComponent<TweenAlpha>().PlayForward();
        LeftDialog.GetComponent<TweenPosition>().PlayForward();
        RightDialog.GetComponent<TweenAlpha>().PlayReverse();
        RightDialog.GetComponent<TweenPosition>().PlayReverse();
        PetDialog.GetComponent<TweenAlpha>().PlayReverse();
        PetDialog.GetComponent<TweenPosition>().PlayReverse();

        yield return new WaitForSeconds(0.5f);

        while (!Input.GetMouseButtonDown(0))
        {
            yield return null;
        }

        RightDialog.Content.text = "Joe么？";

        LeftDialog.GetComponent<TweenAlpha>().PlayReverse();
        LeftDialog.GetComponent<TweenPosition>().PlayReverse();
        RightDialog.GetComponent<TweenAlpha>().PlayForward();
        RightDialog.GetComponent<TweenPosition>().PlayForward();
        PetDialog.GetComponent<TweenAlpha>().PlayReverse();
        PetDialog.GetComponent<TweenPosition>().PlayReverse();

        yield return new WaitForSeconds(0.5f);

        while (!Input.GetMouseButtonDown(0))
        {
            yield return null;
        }

        LeftDialog.Content.text = "你能叫出他的名字,你一定知道他在哪！";

        LeftDialog.GetComponent<TweenAlpha>().PlayForward();
        LeftDialog.GetComponent<TweenPosition>().PlayForward();
        RightDialog.GetComponent<TweenAlpha>().PlayReverse();
        RightDialog.GetComponent<TweenPosition>().PlayReverse();
        PetDialog.GetComponent<TweenAlpha>().PlayReverse();
        PetDialog.GetComponent<TweenPosition>().PlayReverse();

        yield return new WaitForSeconds(0.5f);

        while (!Input.GetMouseButtonDown(0))
        {
            yield return null;
        }

        RightDialog.Content.text = "哈,如果你想找到他先帮我完成一些事情我就给你指引一点方向~";

        LeftDialog.GetComponent<TweenAlpha>().PlayReverse();
        LeftDialog.GetComponent<TweenPosition>().PlayReverse();
        RightDialog.GetComponent<TweenAlpha>().PlayForward();
        RightDialog.GetComponent<TweenPosition>().PlayForward();
        PetDialog.GetComponent<TweenAlpha>().PlayReverse();
        PetDialog.GetComponent<TweenPosition>().PlayReverse();

        yield return new WaitForSeconds(0.5f);

        while (!Input.GetMouseButtonDown(0))
        {
            yield return null;
        }

        LeftDialog.Content.text = "好的,我一定帮你完成,只要能见到Joe！";

        LeftDialog.GetComponent<TweenAlpha>().PlayForward();
        LeftDialog.GetComponent<TweenPosition>().PlayForward();
        RightDialog.GetComponent<TweenAlpha>().PlayReverse();
        RightDialog.GetComponent<TweenPosition>().PlayReverse();
        PetDialog.GetComponent<TweenAlpha>().PlayReverse();
        PetDialog.GetComponent<TweenPosition>().PlayReverse();

        yield return new WaitForSeconds(0.5f);

        while (!Input.GetMouseButtonDown(0))
        {
            yield return null;
        }

        RightDialog.Content.text = "稍后我会用魔法把任务内容传达给你们,你按吩咐去做就是了！";

        LeftDialog.GetComponent<TweenAlpha>().PlayReverse();
        LeftDialog.GetComponent<TweenPosition>().PlayReverse();
        RightDialog.GetComponent<TweenAlpha>().PlayForward();
        RightDialog.GetComponent<TweenPosition>().PlayForward();
        PetDialog.GetComponent<TweenAlpha>().PlayReverse();
        PetDialog.GetComponent<TweenPosition>().PlayReverse();

        yield return new WaitForSeconds(0.5f);

        while (!Input.GetMouseButtonDown(0))
        {
            yield return null;
        }

        // Reversing all three panels here is the closing step shared by the later scripts; it
        // leaves every panel in the reversed state for whichever conversation is shown next.
        LeftDialog.GetComponent<TweenAlpha>().PlayReverse();
        LeftDialog.GetComponent<TweenPosition>().PlayReverse();
        RightDialog.GetComponent<TweenAlpha>().PlayReverse();
        RightDialog.GetComponent<TweenPosition>().PlayReverse();
        PetDialog.GetComponent<TweenAlpha>().PlayReverse();
        PetDialog.GetComponent<TweenPosition>().PlayReverse();

        yield return new WaitForSeconds(0.5f);

        Hide();

        SaveDataManager.ConversationFinished = 1;
    }

    /// <summary>
    /// Two lines, left then pet. The pet line reuses the PetDialog name that OnShow set for key
    /// 4-2.
    /// </summary>
    IEnumerator Conversation4_2()
    {
        LeftDialog.Content.text = "等等,我还有问题要问题！";

        LeftDialog.GetComponent<TweenAlpha>().PlayForward();
        LeftDialog.GetComponent<TweenPosition>().PlayForward();
        RightDialog.GetComponent<TweenAlpha>().PlayReverse();
        RightDialog.GetComponent<TweenPosition>().PlayReverse();
        PetDialog.GetComponent<TweenAlpha>().PlayReverse();
        PetDialog.GetComponent<TweenPosition>().PlayReverse();

        yield return new WaitForSeconds(0.5f);

        while (!Input.GetMouseButtonDown(0))
        {
            yield return null;
        }

        PetDialog.Content.text = "grace别急,先利用我的魔法追踪下猫女往什么地方去了再追也不迟";

        LeftDialog.GetComponent<TweenAlpha>().PlayReverse();
        LeftDialog.GetComponent<TweenPosition>().PlayReverse();
        RightDialog.GetComponent<TweenAlpha>().PlayReverse();
        RightDialog.GetComponent<TweenPosition>().PlayReverse();
        PetDialog.GetComponent<TweenAlpha>().PlayForward();
        PetDialog.GetComponent<TweenPosition>().PlayForward();

        yield return new WaitForSeconds(0.5f);

        while (!Input.GetMouseButtonDown(0))
        {
            yield return null;
        }

        LeftDialog.GetComponent<TweenAlpha>().PlayReverse();
        LeftDialog.GetComponent<TweenPosition>().PlayReverse();
        RightDialog.GetComponent<TweenAlpha>().PlayReverse();
        RightDialog.GetComponent<TweenPosition>().PlayReverse();
        PetDialog.GetComponent<TweenAlpha>().PlayReverse();
        PetDialog.GetComponent<TweenPosition>().PlayReverse();

        yield return new WaitForSeconds(0.5f);

        Hide();

        SaveDataManager.ConversationFinished = 1;
    }

    /// <summary>
    /// One exchange, left then right, then all panels reversed and the dialogue closed.
    /// </summary>
    IEnumerator Conversation5_1()
    {
        LeftDialog.Content.text = "终于找到你了,现在你可以告诉我关于Joe的信息了吧？";

        LeftDialog.GetComponent<TweenAlpha>().PlayForward();
        LeftDialog.GetComponent<TweenPosition>().PlayForward();
        RightDialog.GetComponent<TweenAlpha>().PlayReverse();
        RightDialog.GetComponent<TweenPosition>().PlayReverse();
        PetDialog.GetComponent<TweenAlpha>().PlayReverse();
        PetDialog.GetComponent<TweenPosition>().PlayReverse();

        yield return new WaitForSeconds(0.5f);

        while (!Input.GetMouseButtonDown(0))
        {
            yield return null;
        }

        RightDialog.Content.text = "有时候知道真相未必是件好事,你真的了解joe吗？要是你知道他的身世,看你还会不会认他做哥哥";

        LeftDialog.GetComponent<TweenAlpha>().PlayReverse();
        LeftDialog.GetComponent<TweenPosition>().PlayReverse();
        RightDialog.GetComponent<TweenAlpha>().PlayForward();
        RightDialog.GetComponent<TweenPosition>().PlayForward();
        PetDialog.GetComponent<TweenAlpha>().PlayReverse();
        PetDialog.GetComponent<TweenPosition>().PlayReverse();

        // This step waits a full second instead of half a second, so the longer right-panel line
        // stays on screen for at least one second before a click can close the dialogue.
        yield return new WaitForSeconds(1f);

        while (!Input.GetMouseButtonDown(0))
        {
            yield return null;
        }

        LeftDialog.GetComponent<TweenAlpha>().PlayReverse();
        LeftDialog.GetComponent<TweenPosition>().PlayReverse();
        RightDialog.GetComponent<TweenAlpha>().PlayReverse();
        RightDialog.GetComponent<TweenPosition>().PlayReverse();
        PetDialog.GetComponent<TweenAlpha>().PlayReverse();
        PetDialog.GetComponent<TweenPosition>().PlayReverse();

        yield return new WaitForSeconds(0.5f);

        Hide();

        SaveDataManager.ConversationFinished = 1;
    }

    /// <summary>
    /// A single left-panel line. The right and pet panels are reversed alongside it even though
    /// they have no line in this script.
    /// </summary>
    IEnumerator Conversation5_2()
    {
        LeftDialog.Content.text = "你在说什么……喂！别走！";

        LeftDialog.GetComponent<TweenAlpha>().PlayForward();
        LeftDialog.GetComponent<TweenPosition>().PlayForward();
        RightDialog.GetComponent<TweenAlpha>().PlayReverse();
        RightDialog.GetComponent<TweenPosition>().PlayReverse();
        PetDialog.GetComponent<TweenAlpha>().PlayReverse();
        PetDialog.GetComponent<TweenPosition>().PlayReverse();

        yield return new WaitForSeconds(0.5f);

        while (!Input.GetMouseButtonDown(0))
        {
            yield return null;
        }

        LeftDialog.GetComponent<TweenAlpha>().PlayReverse();
        LeftDialog.GetComponent<TweenPosition>().PlayReverse();
        RightDialog.GetComponent<TweenAlpha>().PlayReverse();
        RightDialog.GetComponent<TweenPosition>().PlayReverse();
        PetDialog.GetComponent<TweenAlpha>().PlayReverse();
        PetDialog.GetComponent<TweenPosition>().PlayReverse();

        yield return new WaitForSeconds(0.5f);

        Hide();

        // As in every script, this assignment is the last statement, so ConversationFinished only
        // becomes 1 after Hide has been called.
        SaveDataManager.ConversationFinished = 1;
    }
}
