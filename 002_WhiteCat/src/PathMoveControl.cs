/*
 * Wraps iTween path movement for a GameObject. Each Move variant builds a linear path tween whose
 * completion calls OnMoveEnd, which removes this component and then runs the stored callback. Move
 * with local points converts them to world space from the current transform first,
 * MoveWorldBySpeed sets a speed instead of a time, and the level-config Move adds loop or
 * ping-pong playback. Paths with fewer than two points are ignored. FlyOff is a static helper that
 * throws an item off along a short arc, and DeathFly puts the player into the death-jump state.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// iTween运动管理类
/// </summary>
public class PathMoveControl : MonoBehaviour
{
	public System.Action _callback;

	#region /// <summary>
	/// 通用方法
	/// </summary>
	#endregion
	/// <summary>
	/// 物品飞行【飞入怪物嘴巴中】
	/// </summary>
	/// <param name="target"></param>
	/// <param name="orienttopath"></param>
	public static void FlyOff(GameObject target, bool orienttopath = true)
	{
		AudioController.Instance.Play(GameCommon.SoundID.TreadMonster);

		//飞行路管理
		List<Vector3> points = new List<Vector3>();
		// Local offsets from the item: its start, then 0.5 along x and 0.3 up, then down to 1
		// below; Move converts these with the item's transform.
		points.Add(Vector3.zero);
		points.Add(new Vector3(0.5f, 0.3f, 0));
		points.Add(new Vector3(0.5f, -1.0f, 0));

		//关闭碰撞
		if (target.collider)
		{
			target.collider.enabled = false;
		}

		//开始飞行
		target.AddComponent<PathMoveControl>().Move(0.8f, points, () => { Destroy(target); }, orienttopath);
	}

	/// <summary>
	/// 玩家死亡【启动iTween控制器控制飞行{来自编辑器控制器}】
	/// </summary>
	/// <param name="pb"></param>
	public static void DeathFly(PlayerBehaviour pb)
	{
		pb.SetState(PlayerState.eDead);
	}

	#region /// <summary>
	/// 基本移动方法
	/// </summary>
	#endregion
	/// <summary>
	/// 按时间运动【坐标转换为世界来实现的】
	/// </summary>
	/// <param name="time"></param>
	/// <param name="points"></param>
	/// <param name="callback"></param>
	/// <param name="orienttopath"></param>
	public void Move(float time, List<Vector3> points, System.Action callback, bool orienttopath = false)
	{
		points = Helper.ToWorldPoints(transform, points);
		MoveInWorldSpace(time, points, callback, orienttopath);
	}

	/// <summary>
	/// 按时间运动【直接按世界坐标来实现的】
	/// </summary>
	/// <param name="time"></param>
	/// <param name="points"></param>
	/// <param name="callback"></param>
	/// <param name="orienttopath"></param>
	public void MoveInWorldSpace(float time, List<Vector3> points, System.Action callback, bool orienttopath = false)
	{
		// The callback is stored before the point check, so a rejected path leaves it set but
		// never called.
		_callback = callback;

		//如果路少于基本的两点就不动
		if (points.Count < 2)
		{
			return;
		}

		Hashtable args = new Hashtable();

		args.Add("path", points.ToArray());
		args.Add("time", time);
		args.Add("easeType", iTween.EaseType.linear);
		args.Add("oncomplete", "OnMoveEnd");
		args.Add("orienttopath", orienttopath);
		// With movetopath false, iTween adds no lead-in segment from the current position to the
		// first point.
		args.Add("movetopath", false);

		iTween.MoveTo(gameObject, args);
	}

	/// <summary>
	/// 按速度运动
	/// </summary>
	/// <param name="speed"></param>
	/// <param name="points"></param>
	/// <param name="callback"></param>
	/// <param name="orienttopath"></param>
	public void MoveWorldBySpeed(float speed, List<Vector3> points, System.Action callback, bool orienttopath = false)
	{
		_callback = callback;

		//如果路少于基本的两点就不动
		if (points.Count < 2)
		{
			return;
		}

		Hashtable args = new Hashtable();

		args.Add("path", points.ToArray());
		args.Add("speed", speed);
		args.Add("easeType", iTween.EaseType.linear);
		args.Add("oncomplete", "OnMoveEnd");
		args.Add("orienttopath", orienttopath);
		args.Add("movetopath", false);

		iTween.MoveTo(gameObject, args);
	}

	/// <summary>
	/// 按关卡配置运动方案【怪物移动专用】
	/// </summary>
	public void Move(GameCommon.IIParam_Move m, bool orienttopath = false)
	{
		//按【world方式】取点，然后计算【物体cenetr的绝对位置】（因为路线都基于玩家坐标点为0坐标点进行设置的）
		List<Vector3> points = Helper.ToWorldPoints(transform, Helper.ToUnityVector3List(m.points));

		//如果路少于基本的两点就不动
		if (points.Count < 2)
		{
			return;
		}

		// Any mode other than LOOP or PING_PANG plays once. This variant sets no callback, so
		// OnMoveEnd only runs whatever an earlier call left in _callback.
		iTween.LoopType loopType = iTween.LoopType.none;

		if (m.moveMode == GameCommon.IIParam_Move.MoveModel.Loop)
		{
			loopType = iTween.LoopType.loop;
		}
		else if (m.moveMode == GameCommon.IIParam_Move.MoveModel.Pingpong)
		{
			loopType = iTween.LoopType.pingPong;
		}

		Hashtable args = new Hashtable();

		args.Add("path", points.ToArray());
		args.Add("time", m.costTime);
		args.Add("looptype", loopType);
		args.Add("easeType", iTween.EaseType.linear);
		args.Add("oncomplete", "OnMoveEnd");
		args.Add("orienttopath", orienttopath);
		args.Add("movetopath", false);

		iTween.MoveTo(gameObject, args);
	}

	private void OnMoveEnd()
	{
		// Destroy takes effect at the end of the frame, so the callback below still runs.
		Destroy(this);
		if (_callback != null)
		{
			_callback();
		}
	}
}
