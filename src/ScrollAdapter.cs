/*
 * Base data source for recycled scroll items. changeContent shows the holder only for an index
 * from 0 to list.Count - 1; subclasses call it first and then fill the content.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ScrollAdapter
{

    public ArrayList list;
    public int size;

    public ScrollAdapter() { }
    public ScrollAdapter(ArrayList l)
    {

        list = l;
    }

    public virtual void changeContent(int index, GameObject holder)
    {
        holder.SetActive(index < list.Count && index >= 0);
        if (!holder.activeSelf) return;

    }
}
