/*
 * Holds the per-cell data of a 9x9 board and its snapshot form. Cell keeps the number, position
 * and found/hidden flags, and relies on its CellScript for notes and displayed text. CellState is
 * a snapshot of one cell, and GameState is a 9x9 grid of them used for undo and saving. getState
 * and setState convert between a live cell and its snapshot.
 */
using UnityEngine;
using UnityEngine.UI;

public class Cell
{
    public CellScript cellScript;
    public int number;
    public bool hidden;
    public bool found;
    public int X;
    public int Y;
    public int groupRow;
    public int groupCollum;

    public Cell()
    {

    }

    public void setState(CellState state)
    {
        hidden = state.hidden;
        found = state.found;

        // Only hidden and found are stored in the Cell itself; the state's notes and value reach
        // the screen through cellScript.
        cellScript.setState(state);
    }

    public CellState getState()
    {
        CellState newState = new CellState();
        // Copies the nine note flags one by one, so the snapshot does not share the CellScript's
        // array.
        for (int i = 0; i < 9; i++)
        {
            if (cellScript.notes[i])
                newState.notes[i] = true;
            else
                newState.notes[i] = false;
        }
        string s = string.Empty;
        foreach (bool b in newState.notes)
        {
            if (b)
                s += "1";
            else
                s += "0";
        }

        newState.found = found;
        newState.hidden = hidden;

        // The value comes from the displayed text, not from number, so it records what the player
        // sees.
        newState.value = cellScript.numberText.text;
        return newState;
    }

    public void setPosition(int x, int y)
    {
        X = x;
        Y = y;
        // Box indices come from integer division. Position (4, 7) gives groupRow 7/3 = 2 and
        // groupCollum 4/3 = 1.
        groupRow = Y / 3;
        groupCollum = X / 3;
    }
}

public class GameState
{
    public CellState[,] cells;
    public GameState()
    {
        cells = new CellState[9,9];
    }
}

public class CellState
{
    public bool[] notes;
    public bool hidden;
    public bool found;
    public string value;
    public CellState()
    {
        notes = new bool[9];
    }
}
