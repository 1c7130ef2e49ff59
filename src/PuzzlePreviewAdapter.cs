/*
 * Maps scroll rows to pairs of puzzle cards for one difficulty.
 */
using UnityEngine;
using DUI;

public class PuzzlePreviewAdapter : ScrollAdapter
{
    public Difficulty difficulty;


    public override void changeContent(int index, GameObject holder)
    {
        if(index < 0)
        {
            return;
        }
        // Row 0 is hidden and the other rows shift down by one, so row r shows puzzles 2(r−1) and
        // 2(r−1)+1. For example, row 3 shows puzzles 4 and 5.
        index--;

        if (index < 0)
        {
            holder.SetActive(false);
            return;
        }

        base.changeContent(index, holder);

        int countInd = 2 * index;
        holder.transform.GetChild(0).GetChild(0).GetComponent<PuzzlePreview>().setItem(difficulty, countInd);
        countInd++;
        holder.transform.GetChild(0).GetChild(1).GetComponent<PuzzlePreview>().setItem(difficulty, countInd);
    }

}
