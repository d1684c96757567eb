/*
 * A list under a UIScrollView: one row (a clone of the item template carrying a BaseListItem)
 * per data entry under area, laid out from top to bottom; index centres that row.
 */
using System.Collections.Generic;
using UnityEngine;

public class AdvenceListContent : MonoBehaviour
{
    //rows' parent
    public GameObject area;
    //row template
    public GameObject itemPrefab;
    //row height
    public float itemHeight = 80f;

    private int _index;

    public int index
    {
        get
        {
            return _index;
        }
        set
        {
            _index = value;
            Vector3 pos = area.transform.localPosition;
            area.transform.localPosition = new Vector3(pos.x, _index * itemHeight, pos.z);
        }
    }

    public void setData(List<object> data)
    {
        int count = data == null ? 0 : data.Count;

        for (int i = 0; i < count; i++)
        {
            GameObject item;
            if (i < area.transform.childCount)
            {
                item = area.transform.GetChild(i).gameObject;
            }
            else
            {
                item = NGUITools.AddChild(area, itemPrefab);
                item.name = itemPrefab.name + i;
            }
            NGUITools.SetActive(item, true);
            item.transform.localPosition = new Vector3(0f, -i * itemHeight, 0f);
            item.GetComponent<BaseListItem>().OnSetItemData(i, data[i]);
        }

        for (int i = count; i < area.transform.childCount; i++)
        {
            NGUITools.SetActive(area.transform.GetChild(i).gameObject, false);
        }

        for (int i = 0; i < count; i++)
        {
            area.transform.GetChild(i).GetComponent<BaseListItem>().OnStopedList();
        }
    }
}
