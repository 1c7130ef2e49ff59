/*
 * Sample adapter that, after the base visibility check, labels the TestItem on the holder's first
 * child with the index.
 */
using UnityEngine;
using UnityEngine.UI;

public class TestAdapter : ScrollAdapter
{

    public TestAdapter() { }

    public override void changeContent(int index, GameObject holder)
    {
        base.changeContent(index, holder);
        string item = index.ToString();
        holder.transform.GetChild(0).GetComponent<TestItem>().setItem(item);
    }
}
