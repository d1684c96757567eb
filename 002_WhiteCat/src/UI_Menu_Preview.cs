/*
 * Rotates the object it is attached to, together with the object tagged "Zhuantai", while the user
 * drags horizontally, and plays the current role's touch voice when a press that produces no
 * horizontal movement lands in the middle of the screen. Awake registers OnEvent for two UI events
 * and OnDestroy unregisters them; the events switch rotation and voice playback on or off. Every
 * object carrying this component reacts to the same drag.
 */
using UnityEngine;
using GameCommon;

/// <summary>
/// 挂在预览对象上，负责拖动时旋转预览对象及转台，点击屏幕中部时播放角色语音。
/// </summary>
public class UI_Menu_Preview : MonoBehaviour
{

    public static UI_Menu_Preview Instance;

    public static bool isScale = true;
    private GameObject zhuantai;

    private GameObject MenuPart;
    private Animation _animation;
    float rotateAngle = 1.0f;//拖动时角色的旋转量
    public bool audioPlay = true;
    bool RotateEnable = true;

    void Awake()
    {
        UIManager.RegisterUIEventHander(UIEventType.UIChangeRotate, OnEvent);
        UIManager.RegisterUIEventHander(UIEventType.AudioRolePauseBtn, OnEvent);
    }

    void Start()
    {
        MenuPart = GameObject.FindGameObjectWithTag("UI_Menu_Part");
    }
    void OnDestroy()
    {
        UIManager.UnregisterUIEventHander(UIEventType.UIChangeRotate, OnEvent);
        UIManager.UnregisterUIEventHander(UIEventType.AudioRolePauseBtn, OnEvent);
    }
    /// <summary>
    /// The parameter is turned into a string and parsed as an int. For rotation, 0 disables it and
    /// any other value enables it. For audio, 0 mutes and 1 unmutes, and other values leave the
    /// flag unchanged.
    /// </summary>
    void OnEvent(UIEventType eventType, object parma)
    {
        if (eventType == UIEventType.UIChangeRotate)
        {
            if (int.Parse(parma.ToString()) == 0)
            {
                RotateEnable = false;
            }
            else
            {
                RotateEnable = true;
            }
        }

        else if (eventType == UIEventType.AudioRolePauseBtn)
        {

            if (int.Parse(parma.ToString()) == 0)
            {
                audioPlay = false;
            }
            else if (int.Parse(parma.ToString()) == 1)
            {
                audioPlay = true;
            }
        }

    }
    void Update()
    {

        if (RotateEnable && Input.GetMouseButton(0))//按下左键并且能够旋转 用以旋转预览物体 					如果处于非拖动松手状态 则无操作
        {

            float deltax = Input.touchCount > 0 ? Input.GetTouch(0).deltaPosition.x : 0f;//取得手指当前屏幕坐标增量的X值

            if (deltax > 0 || deltax < 0)
            {


                if (Input.touchCount > 0)//旋转以多指中的第一指为准（排除4指问题）
                {
                    if (Input.GetTouch(0).phase == TouchPhase.Moved)//如果手指处于拖动状态
                    {
                        // The 1.1 factor scales the horizontal touch delta into degrees, so a 10
                        // pixel drag turns the model by 11 degrees.
                        rotateAngle = deltax * 1.1f;//旋转量   增加系数 减少触屏和转动量之间的误差
                        setRolePosition();//设置当前预览角色的位置


                        Debuger.Log("X轴的移动增量为：" + rotateAngle);
                    }
                }
            }
            else//5指摁下时没有移动量 只能取得手移动时产生的Input键盘点摁 需要判定点摁区域 而且只能一指 第二指以上无反应
            {

                // The voice region is the middle 20% of the screen width and the band from 30% to
                // 80% of its height.
                if (Input.mousePosition.x > 0.4 * Screen.width)
                {

                    if (Input.mousePosition.x < 0.6 * Screen.width)
                    {
                        if (Input.mousePosition.y > 0.3 * Screen.height)
                        {
                            if (Input.mousePosition.y < 0.8 * Screen.height)
                            {
                                if (MenuPart != null && MenuPart.active)
                                {
                                    // This runs every frame while the press is held, so the
                                    // playing check stops the voice from restarting on each frame
                                    // while it reports UI audio as playing.
                                    if (!AudioController.Instance.UIAudioIsPlay())
                                    {

                                        if (SaveDataManager.CurrentRoleID < 100 && audioPlay)
                                        {
                                            AudioController.Instance.Stop(false);
                                            AudioController.Instance.Play(SoundID.UI_TouchRole, SaveDataManager.CurrentRoleID, false);
                                        }
                                    }
                                }


                            }//高度限制
                        }//高度限制
                    }//宽度限制
                }//宽度限制

            }//如果没有产生移动并没有产生反应
        }
    }
    /// <summary>
    /// 设置角色的预览位置--旋转量
    /// </summary>
    private void setRolePosition()
    {
        // The turntable is looked up by tag on every drag step and must exist. The model and the
        // turntable each spin in place by the same angle, so they stay aligned.
        zhuantai = GameObject.FindGameObjectWithTag("Zhuantai");
        Debuger.Log(zhuantai.name);
        this.transform.RotateAround(this.transform.position, Vector3.down, rotateAngle);
        zhuantai.transform.RotateAround(zhuantai.transform.position, Vector3.down, rotateAngle);
    }


}
