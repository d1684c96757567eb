/*
 * Picks catchCount distinct indices from 0 to arrayCount − 1 with a partial Fisher–Yates shuffle.
 * It returns each index as index × 3 plus an offset: 2 for the first slot, 1 for the others, and 0
 * moved to a random slot. Dividing by 3 recovers the index and the remainder gives the offset.
 */
using UnityEngine;
using System.Threading;

public class UtilsScript {
	// 随机一个无需重复的数组元素
	public static int[] Array_RandomNoRepeatElement(int arrayCount, int catchCount)
	{
		// arrayCount 总数，catchCount 抓取数量
		if (catchCount > arrayCount) 
		{
			// Asking for more picks than exist logs an error and returns null.
			Debuger.LogError ("The Array count can't less than catchCount.");
			return null;
		}

		int[] resultData = new int[catchCount];

		// 数组初始化
		int[] array = new int[arrayCount];
		for (int i = 0; i < arrayCount; ++i) 
		{
			array [i] = i;
		}

		int current = 0;
		int count = arrayCount;
		int temp = 0;
		for (int i = 0; i < catchCount; ++i) 
		{
			// The chosen element is swapped to the end and count shrinks, so it cannot be drawn
			// again.
			current = Random.Range (0, count);
			resultData [i] = array [current];

			// 交换 current 与 count - 1 的位置
			if (current != count - 1)
			{
				temp = array [current];
				array [current] = array [count - 1];
				array [count - 1] = temp;
			}

			--count;
		}

		// 将随机策略转化为1，2，3策略
		int[] resultArray = new int[catchCount];
		for (int i = 0; i < catchCount; ++i) 
		{
			System.Threading.Thread.Sleep(2);
			int num = Random.Range (0, 2);
			if (i == 0)
				resultArray [i] = resultData [i] * 3;
			else
				resultArray [i] = resultData [i] * 3 + 1;
		}

		 // Example: picks {4, 1, 7} encode to {12, 4, 22}; with current = 2 the slots become {23,
		 // 4, 12}, and with current = 0 they become {14, 4, 22}.
		 current = Random.Range (0, catchCount);
		resultArray [current] = resultArray [0];
		resultArray [0] = resultData[current] * 3 + 2;
		return resultArray;
	}
}
