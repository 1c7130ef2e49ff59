/*
 * A recycled list slot that moves its holder in steps of gap as the slot scrolls, and asks the
 * adapter to refill the holder each time it reaches a new step above top. multiplier caches the
 * current step so work runs once per step; setAdapter sets it to -999 and forceCalculatePosition
 * sets it to -1, so the next call always recomputes.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrollItem : MonoBehaviour
{

    public ScrollAdapter adapter;

    public int count;
    public float gap;
    public Transform holder;
    public float top, size;
    public int place, itemIndex;
    private int multiplier;
    public void setAdapter(ScrollAdapter a)
    {
        adapter = a;
        holder = transform.Find("Holder");
        multiplier = -999;
    }

    public void forceCalculatePosition()
    {
        multiplier = -1;
        calculatePosition();
    }

    public void calculatePosition()
    {

        if (transform.position.y < top)
        {
            int t = (int)((-transform.position.y + top) / gap);
            if (t == multiplier)
            {
                return;
            }
            multiplier = t;

            // Below top, the holder is offset but its content is left unchanged.
            holder.position = transform.position - Vector3.down * gap * multiplier;

        }
        else
        {
            int t = (int)((transform.position.y - top) / gap);
            if (t == multiplier)
            {
                return;
            }
            multiplier = t;
            // Example: count 5, place 2 and step 3 refill the holder with item 17.
            int indexToChange = multiplier * count + place;
            adapter.changeContent(indexToChange, holder.gameObject);
            holder.position = transform.position - Vector3.up * gap * multiplier;
        }

    }



    /// <summary>
    /// Records the index and, only above top, refills the holder with index - 1 on a step change.
    /// </summary>
    public void calculatePosition(int index)
    {
        itemIndex = index;

        if (transform.position.y <= top)
        {
        }
        else
        {
            int t = (int)((transform.position.y - top) / gap);
            if (t == multiplier)
            {
                return;
            }
            multiplier = t;
            int indexToChange = index - 1;
            adapter.changeContent(indexToChange, holder.gameObject);
            holder.position = transform.position - Vector3.up * gap * multiplier;
        }
    }

}
