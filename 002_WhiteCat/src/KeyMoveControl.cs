/*
 * Tweens this object linearly to a fixed point over 3 seconds with iTween. On arrival OnMoveEnd,
 * found by name on this object, sets KeyMoveFinish to 1 and destroys the object.
 */
using UnityEngine;
using System.Collections;

public class KeyMoveControl : MonoBehaviour
{
	private void Start()
	{
		Hashtable _ht = new Hashtable();
		_ht.Add("time", 3f);
		_ht.Add("easeType", iTween.EaseType.linear);
		_ht.Add("oncomplete", "OnMoveEnd");
		_ht.Add("oncompletetarget", this.gameObject);
		_ht.Add("position", new Vector3(-0.75f, 0.4f, 19.45f));
		iTween.MoveTo(this.gameObject, _ht);
	}

	private void OnMoveEnd()
	{
		SaveDataManager.KeyMoveFinish = 1;
		Destroy(this.gameObject);
	}
}
