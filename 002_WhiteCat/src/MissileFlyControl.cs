/*
 * Flies a missile either homing onto an item or straight ahead, then removes itself. FollowMove
 * records the target and its starting distance and runs StartShoot, which each frame aims at the
 * target, tilts the nose and steps forward until within 0.5 units, then calls OnFollowMoveEnd.
 * DirectMove tweens 7 units forward in z over 0.3 s and ends in OnDirectMoveEnd. Both end handlers
 * spare an OPEN_SKILL target and play its dead clip instead; any other target is destroyed
 * together with the missile.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 【导弹】的具体实现（分跟随、直飞两种情况）
/// </summary>
public class MissileFlyControl : MonoBehaviour
{
	Vector3 start = Vector3.zero;
	Vector3 end = Vector3.zero;
	private float costTime = 1.05f;//飞行时间

	private float percent;
	private bool isStart;
	private Transform targetItem;
	private float distanceToTarget;
	private bool move = true;
	ScenceInteractItem item;

	/// <summary>
	/// 跟随动画-开始执行
	/// </summary>
	public void FollowMove(ScenceInteractItem target, float delay = 0)
	{
		item = target;
		targetItem = target.gameObject.transform;
		start = transform.position;
		end = targetItem.position;

		//距离目标距离
		distanceToTarget = Vector3.Distance(transform.position, target.transform.position);

		//导弹发射
		StartCoroutine(StartShoot());
	}

	/// <summary>
	/// 直飞动画-开始执行
	/// </summary>
	public void DirectMove(float delay = 0)
	{
		StartCoroutine(OnDirectMove(delay));
	}

	/// <summary>
	/// 【导弹】跟随移动
	/// </summary>
	IEnumerator OnFollowMove(Transform target, float delay)
	{
		yield return new WaitForSeconds(delay);

		percent = 0f;
		targetItem = target;
		start = transform.position;
		end = targetItem.position;

		//计算竖直偏移角度
		float angle = Mathf.Rad2Deg * Mathf.Atan((start.y - end.y) / (start.z - end.z));
		if (start.z - end.z < 0) { angle -= 90f; } else { angle += 90f; }
		if (angle > 80 || angle < -80) { angle = 0; }

		transform.rotation = Quaternion.Euler(transform.eulerAngles + new Vector3(angle, 0, 0));

		Hashtable args = new Hashtable();
		args.Add("time", 0.3f);
		args.Add("easeType", iTween.EaseType.linear);
		args.Add("oncomplete", "OnFollowMoveEnd");
		args.Add("oncompletetarget", this.gameObject);
		args.Add("position", end);
		iTween.MoveTo(this.gameObject, args);
	}

	/// <summary>
	/// 【导弹】直飞移动
	/// </summary>
	IEnumerator OnDirectMove(float delay)
	{
		yield return new WaitForSeconds(delay);

		percent = 0f;
		start = transform.position;

		Hashtable args = new Hashtable();
		args.Add("time", 0.3f);
		args.Add("easeType", iTween.EaseType.linear);
		args.Add("oncomplete", "OnDirectMoveEnd");
		args.Add("oncompletetarget", this.gameObject);
		// Only z is tweened, so x and y stay fixed while the missile travels 7 units in 0.3 s.
		args.Add("z", start.z + 7f);
		iTween.MoveTo(this.gameObject, args);

	}

	/// <summary>
	/// 跟随移动结束
	/// </summary>
	private void OnFollowMoveEnd()
	{
		AudioController.Instance.Play(GameCommon.SoundID.TransformMissileExplode);

		// An OPEN_SKILL target loses its BoxCollider and plays its dead clip instead of being
		// destroyed.
		if (item != null && item.InnerData.type == GameCommon.InteractItemType.OPEN_SKILL)
		{
			Destroy(item.gameObject.GetComponent<BoxCollider>());

			GameObject boxItem = item.gameObject;

			Animation anim = Helper.GetComponentInChildren<Animation>(boxItem, false);

			if (anim)
			{
				// Scanning the states means Play is only called when a clip named dead exists.
				foreach (AnimationState state in anim)
				{
					if (state.name == "dead")
					{
						anim.Play("dead");
					}
				}
			}

			if (gameObject != null)
			{
				Destroy(gameObject);
			}

			Destroy(this);
			return;
		}

		if (gameObject != null)
		{
			Destroy(gameObject);
		}
		if (targetItem != null && targetItem.gameObject != null)
		{
			Destroy(targetItem.gameObject);
		}
		Destroy(this);
	}

	/// <summary>
	/// 直飞移动结束
	/// </summary>
	private void OnDirectMoveEnd()
	{
		if (item != null && item.InnerData.type == GameCommon.InteractItemType.OPEN_SKILL)
		{
			Destroy(item.gameObject.GetComponent<BoxCollider>());

			GameObject boxItem = item.gameObject;

			Animation anim = Helper.GetComponentInChildren<Animation>(boxItem, false);

			if (anim)
			{
				foreach (AnimationState state in anim)
				{
					if (state.name == "dead")
					{
						anim.Play("dead");
					}
				}
			}

			if (gameObject != null)
			{
				Destroy(gameObject);
			}

			Destroy(this);
			return;
		}

		if (gameObject != null)
		{
			Destroy(gameObject);
		}
		if (targetItem != null && targetItem.gameObject != null)
		{
			Destroy(targetItem.gameObject);
		}

		Destroy(this);
	}

	/// <summary>
	/// 跟随移动协程开启
	/// </summary>
	/// <returns></returns>
	IEnumerator StartShoot()
	{
		while (move)
		{
			// If the target disappears, the flight ends as on a hit.
			if (targetItem)
			{
				Vector3 targetPos = targetItem.position;

				//改为按照自身X轴方向进行迎合引导【源效果是直接向相对应目标坐标飞行】
				transform.LookAt(targetPos);

				//按角度和时间方式计算，偏移俯仰度及模拟S型轨迹
				//指向玩家的速度矢量改为（角度比（炮弹到目标距离/起始的距离）*45度）角度
				float angle = Mathf.Min(1f, Vector3.Distance(transform.position, targetPos) / distanceToTarget) * 45f;
				transform.rotation = transform.rotation * Quaternion.Euler(Mathf.Clamp(-angle, -42f, 42f), 0, 0);

				//移动增加对接近距离的限制（改为X轴的Z偏移自身识别0.5距离方式，判断已经命中接近物体方式）
				float currentDist = Vector3.Distance(transform.position, targetItem.position);
				if (currentDist < 0.5f)
				{
					move = false;
				}

				// Each step is 10 units per second, but never longer than the current distance to
				// the target.
				transform.Translate(Vector3.forward * Mathf.Min(10f * Time.deltaTime, currentDist));
			}
			else
			{
				move = false;
			}

			yield return null;
		}

		if (!move)
		{
			OnFollowMoveEnd();
		}
	}
}
