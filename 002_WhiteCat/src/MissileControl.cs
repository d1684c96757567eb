/*
 * Moves the missile along its forward axis at 2 units per second, but only while it is within
 * disMax of the local player. disMax defaults to 5 and is replaced by the item's simpleData,
 * parsed as a float, when that is present. playerTransform here is the local player's transform,
 * fetched on first use.
 */
using UnityEngine;

public class MissileControl : MonoBehaviour
{
	private float disMax = 5;

	const float speed = 2f;

	private GameObject playerObj;

	Vector3 dir;

	private Transform mTrans = null;

	public Transform playerTransform
	{
		get
		{
			if (mTrans == null) mTrans = GameFlow.Instance.LocalPlayerObj.transform;
			return mTrans;
		}
	}



	private void Start()
	{
		ScenceInteractItem si = GetComponent<ScenceInteractItem>();
		if (!string.IsNullOrEmpty(si.InnerData.simpleData))
		{
			disMax = System.Convert.ToSingle(si.InnerData.simpleData);
		}
	}

	//更新导弹飞行方向（如果与玩家距离够近就飞行，否者就销毁导弹）
	private void Update()
	{
		if (!playerTransform)
		{
			return;
		}

		float dis = Vector3.Distance(transform.position, playerTransform.position);
		if (dis < disMax)
		{
			transform.Translate(transform.forward * Time.deltaTime * speed, Space.World);
		}

		if (transform.position.z - playerTransform.position.z < -10f)
		{
			Destroy(this);
		}
	}
}
