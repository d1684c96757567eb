/*
 * Declares an empty MonoBehaviour base and a State made of enter, exit and update callbacks.
 */
using System;
using UnityEngine;

namespace WhiteCat
{
	public class BaseBehaviour : MonoBehaviour
	{

	}

	// 状态。
	public class State
	{
		// 在进入状态时执行。
		public Action onEnter;

		// 在退出状态时执行。
		public Action onExit;

		// 在更新状态时执行。
		public Action<float> onUpdate;
	}

}
