/*
 * Moves a character through its CharacterController: forward along movingDir at moveSpeed (turned
 * by pawnPitch), and up or down by fallSpeed, which gravity lowers every frame while useGravity is
 * on. enablePawnMove off (or Freeze) leaves the moving to someone else. Every frame's own move is
 * handed to OnMoveDelta in the pawn's running frame, so a mode can count distance from it.
 * MoveDefault adds a speed-up for a few seconds (or, given no speed, goes back to the default
 * speed); Jump starts a jump with an upward speed and the
 * gravity of its rise.
 */
using System;
using UnityEngine;

public class Pawn : MonoBehaviour
{
    public const float DefaultSpeed = 3f;
    public const float DefaultGravity = 9.8f;

    public float moveSpeed = DefaultSpeed;
    /// <summary>
    /// 竖直速度 大于0上升 小于0下落
    /// </summary>
    public float fallSpeed = 0f;
    public float gravity = DefaultGravity;
    public bool useGravity = true;
    public bool enablePawnMove = true;
    public Vector3 movingDir = Vector3.forward;

    /// <summary>
    /// 每帧的位移
    /// </summary>
    public Action<Vector3> OnMoveDelta;

    private CharacterController _controller;
    private Transform _shadow;
    private bool _freeze = false;
    private float _pitch = 0f;
    private float _addSpeedTime = 0f;

    /// <summary>
    /// 加速的时长
    /// </summary>
    private const float AddSpeedDuration = 3f;

    public bool isGrounded
    {
        get { return _controller != null && _controller.isGrounded; }
    }

    public float pawnPitch
    {
        get { return _pitch; }
    }

    public static implicit operator CharacterController(Pawn pawn)
    {
        return pawn == null ? null : pawn._controller;
    }

    void Awake()
    {
        _controller = GetComponent<CharacterController>();
        if (_controller == null)
        {
            _controller = gameObject.AddComponent<CharacterController>();
        }
        _shadow = transform.Find("Shadow");
    }

    void Update()
    {
        if (_addSpeedTime > 0f)
        {
            _addSpeedTime -= Time.deltaTime;
            if (_addSpeedTime <= 0f)
            {
                moveSpeed = DefaultSpeed;
            }
        }

        if (_freeze || !enablePawnMove || !_controller.enabled)
            return;

        float dt = Time.deltaTime;
        if (useGravity)
        {
            fallSpeed -= gravity * dt;
        }
        Vector3 delta = movingDir * moveSpeed * dt + Vector3.up * fallSpeed * dt;
        _controller.Move(Quaternion.Euler(0f, _pitch, 0f) * delta);
        if (_controller.isGrounded && fallSpeed < 0f)
        {
            fallSpeed = 0f;
        }

        if (OnMoveDelta != null)
        {
            OnMoveDelta(delta);
        }
    }

    /// <summary>
    /// 恢复初始状态
    /// </summary>
    public void Reset()
    {
        _freeze = false;
        enablePawnMove = true;
        useGravity = true;
        moveSpeed = DefaultSpeed;
        fallSpeed = 0f;
        gravity = DefaultGravity;
        movingDir = Vector3.forward;
        _addSpeedTime = 0f;
        SetRotation(0f);
        if (_controller != null)
        {
            _controller.enabled = true;
        }
    }

    /// <summary>
    /// 停止自身的移动,由别的控制移动
    /// </summary>
    public void Freeze()
    {
        _freeze = true;
        fallSpeed = 0f;
    }

    /// <summary>
    /// 死亡时停下
    /// </summary>
    public void Stop()
    {
        moveSpeed = 0f;
        fallSpeed = 0f;
        _addSpeedTime = 0f;
    }

    /// <summary>
    /// 加速前进,过一会回到默认速度;addSpeed不大于0时立即回到默认速度
    /// </summary>
    public void MoveDefault(float addSpeed)
    {
        if (addSpeed <= 0f)
        {
            moveSpeed = DefaultSpeed;
            _addSpeedTime = 0f;
            return;
        }
        moveSpeed = DefaultSpeed + addSpeed;
        _addSpeedTime = AddSpeedDuration;
    }

    public void Jump(float speed, float upGravity)
    {
        fallSpeed = speed;
        gravity = upGravity;
    }

    public void SetRotation(float pitch)
    {
        SetRotation(pitch, true);
    }

    /// <summary>
    /// 转向 0:向前 180:向后
    /// </summary>
    public void SetRotation(float pitch, bool changeDir)
    {
        _pitch = pitch;
        transform.rotation = Quaternion.Euler(0f, pitch, 0f);
        if (changeDir)
        {
            movingDir = Vector3.forward;
        }
    }

    public void EnableShadow(bool enable)
    {
        if (_shadow != null)
        {
            _shadow.gameObject.SetActive(enable);
        }
    }
}
