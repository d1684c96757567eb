/*
 * Flies this object toward a target transform over costTime seconds, following the target as it
 * moves. On arrival it either runs a callback or removes itself. The StartMove overloads and
 * FlyCoinMove only start the delay coroutine; LateUpdate does the motion once that coroutine has
 * set the target.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FlyObjControl : MonoBehaviour 
{
    private Transform playerObj;

    private Vector3 start =  Vector3.zero;
    private Vector3 end = Vector3.zero;

    public float offset = 0.3f;
    private float costTime = 0.26f;
    private float percent = 0;

    private bool isStart = false;

    private System.Action _callback;

    public void StartMove(Transform target , float delay = 0 , System.Action callback = null)
    {
        _callback = callback;
        StartCoroutine(OnStartMove(target, delay));
    }
	public void StartMove (Transform target, float delay = 0, float costTime = 0, System.Action callback = null)
	{
		// With a costTime of 0, the first step is Time.deltaTime / 0, which Clamp01 turns into 1,
		// so the object lands in one frame.
		this.costTime = costTime;
		_callback = callback;
		StartCoroutine (OnStartMove (target, delay));
	}
    public void FlyCoinMove(Transform target ,float delay)
    {
        var pathMove = gameObject.AddComponent<PathMoveControl>();
        List<Vector3> points = new List<Vector3>();
        points.Add(gameObject.transform.position + new Vector3(2f, 0.5f, 1.5f));
        points.Add(gameObject.transform.position + new Vector3(0, 2.2f, 8));
        // The object first follows a one-second path out to the side and up, and only then starts
        // homing.
        pathMove.MoveInWorldSpace(1f, points, delegate
        {
            StartCoroutine(OnStartMove(target, delay));
        }, false);
    }
    IEnumerator OnStartMove(Transform target , float delay)
    {
        yield return new WaitForSeconds(delay);
        percent = 0;
        playerObj = target;
        start = this.transform.position;
        end = playerObj.position + Vector3.up * offset;
    }
    void LateUpdate()
    {
        if (playerObj == null)
        {
            return;
        }
        // The end point is refreshed only when the target has moved more than 0.1 units (0.01
        // squared).
        if ((end - playerObj.position).sqrMagnitude > 0.01f)
        {
            end = playerObj.position + Vector3.up * offset;
        }
        this.percent += Time.deltaTime / costTime;
        this.percent = Mathf.Clamp01(this.percent);

        // Vector3.Slerp treats the positions as vectors from the world origin, so the flight
        // curves rather than running straight.
        this.transform.position = Vector3.Slerp(start, end, this.percent);

        if(percent >= 1)
        {
            if (_callback != null)
            {
                _callback();
            }
            else
            {
                Destroy(this);
            }
        }
    }
}
