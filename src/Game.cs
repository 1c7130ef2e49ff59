/*
 * Builds and holds a Sudoku board as a grid of Cell objects, from a generated SudokuGrid, from a
 * serialized GameWrapper, or from a compact string. A generated board is rejected and regenerated
 * while any row or column has no hidden cell. GameWrapper is the flat serializable form: its cells
 * sit in a one-dimensional array, and the wrapper constructor places them back by each cell's X
 * and Y.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Sudoku;

[Serializable]
public class GameWrapper
{
    public Cell[] board;
    public int size;
    public Difficulty difficulty;
    public string id;
    public int mistakes;
    public static int maxMistakes = 3;
}

[Serializable]
public class Game
{
    public static DateTime date;
    public Cell[,] board;
    public int size;
    public Difficulty difficulty;
    public string id;
    public int mistakes;
    public static int maxMistakes = 3;

    public Game(int gridSize, Difficulty d)
    {
        difficulty = d;
        // Difficulty is cast straight to the generator's level enum, so both enums must keep
        // matching numeric values.
        construct(SudokuGenerator.Generate(gridSize, (SudokuGrid.LevelDifficulty)d));
    }

    public Game(GameWrapper wrapper)
    {
        size = wrapper.size;
        difficulty = wrapper.difficulty;
        id = wrapper.id;
        mistakes = wrapper.mistakes;
        board = new Cell[size, size];
        foreach (Cell cell in wrapper.board)
        {
            // Cells are placed by their stored coordinates, so array order does not matter. A
            // repeated coordinate overwrites the earlier cell, and a coordinate with no cell stays
            // null.
            board[cell.X, cell.Y] = cell;
        }
    }

    public Game(string cells)
    {
        int i = 0;
        size = 9;
        board = new Cell[size, size];
        for (int j = 0; j < cells.Length; j++)
        {
            char c;
            bool hidden;
            // '+' marks the following character as a given, not-hidden digit; any other character
            // is a hidden cell. For example, "+53" makes cell 0 a shown 5 and cell 1 a hidden 3.
            if (cells[j] == '+')
            {
                j++;
                c = cells[j];
                hidden = false;
            }
            else
            {
                c = cells[j];
                hidden = true;
            }
            // i counts cells, not characters. Cell 10 is row 1, column 1.
            int row = i / 9;
            int col = i - 9 * row;
            board[row, col] = new Cell();
            board[row, col].hidden = hidden;
            board[row, col].found = false;
            try
            {
                // A non-digit character throws here and is ignored, leaving number at 0.
                board[row, col].number = int.Parse(c.ToString());
            }
            catch (Exception ex)
            {
            }
            board[row, col].setPosition(row, col);
            i++;
        }

    }

    public Game()
    {
    }

    public Game(SudokuGrid grid)
    {
        construct(grid);
    }

    public void construct(SudokuGrid grid)
    {
        mistakes = 0;
        id = "12";
        size = grid._rowSize;
        board = new Cell[size, size];
        for (int row = 0; row < size; row++)
        {
            for (int col = 0; col < size; col++)
            {
                var g = grid.GetCellAtPoint(row, col);
                board[row, col] = new Cell();
                board[row, col].found = false;
                board[row, col].hidden = g.Hidden;
                board[row, col].number = g.Value;
                board[row, col].setPosition(row, col);

            }
        }
        // If any row or column is fully revealed, the whole board is rebuilt from a new 9x9
        // generation at this difficulty. The check repeats on each new board.
        if (checkQuality())
            construct(SudokuGenerator.Generate(9, (SudokuGrid.LevelDifficulty)difficulty));
        printBoard();
    }

    /// <summary>
    /// Returns true when some row or column has no hidden cell, which means the board should be
    /// rejected. It always scans 9 rows and 9 columns, whatever size is.
    /// </summary>
    bool checkQuality()
    {
        for (int i = 0; i < 9; i++)
        {
            if (checkRow(i) || checkColumn(i))
                return true;
        }
        return false;
    }

    bool checkColumn(int column)
    {
        for (int i = 0; i < 9; i++)
        {
            if (board[i, column].hidden)
                return false;
        }
        return true;
    }

    bool checkRow(int row)
    {
        for (int i = 0; i < 9; i++)
        {
            if (board[row, i].hidden)
                return false;
        }
        return true;
    }

    public void printBoard()
    {
        var s = string.Empty;
        for (int i = 0; i < size; i++)
        {
            for (int j = 0; j < size; j++)
            {
                s += board[i, j].number.ToString();
            }
            s += "\n";
        }
    }
}
