/*
 * One row of an AdvenceListContent: the list hands each row its index and data.
 */
using UnityEngine;

public class BaseListItem : MonoBehaviour
{
    public virtual void OnSetItemData(int index, object obj)
    {
    }

    public virtual void OnStopedList()
    {
    }
}
