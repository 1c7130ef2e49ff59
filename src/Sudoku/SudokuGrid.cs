using System;
using System.Collections.Generic;
using Random = System.Random;
using UnityEngine;

namespace Sudoku
{
    /// <summary>
    /// A square Sudoku grid holding a complete solution, with the cells a player must find marked
    /// hidden.
    /// </summary>
    public class SudokuGrid
    {
        /// <summary>
        /// Numbered as Difficulty, so a Difficulty casts straight to its level.
        /// </summary>
        public enum LevelDifficulty
        {
            VeryEasy = 1,
            Easy = 2,
            Medium = 3,
            Hard = 4,
            Evil = 5
        }

        public class GridCell
        {
            public int Value;
            public bool Hidden;
        }

        public int _rowSize;
        int _boxSize;
        GridCell[,] _cells;
        static readonly Random random = new Random();

        /// <summary>
        /// Fills an n x n grid (boxes of √n x √n) with a random complete solution, then hides as
        /// many cells as the level asks while the solution stays unique.
        /// </summary>
        public SudokuGrid Generate(int n, LevelDifficulty levelDifficulty)
        {
            _rowSize = n;
            _boxSize = (int)Math.Sqrt(n);
            int[,] values = new int[n, n];
            Solve(values, 1, true);

            _cells = new GridCell[n, n];
            for (int row = 0; row < n; row++)
            {
                for (int col = 0; col < n; col++)
                {
                    _cells[row, col] = new GridCell { Value = values[row, col] };
                }
            }

            int toHide = HiddenCount(levelDifficulty);
            int hidden = 0;
            List<int> order = new List<int>();
            for (int i = 0; i < n * n; i++)
            {
                order.Add(i);
            }
            Shuffle(order);
            foreach (int index in order)
            {
                if (hidden >= toHide)
                {
                    break;
                }
                int row = index / n;
                int col = index % n;
                int value = values[row, col];
                values[row, col] = 0;
                if (Solve((int[,])values.Clone(), 2, false) == 1)
                {
                    _cells[row, col].Hidden = true;
                    hidden++;
                }
                else
                {
                    values[row, col] = value;
                }
            }
            return this;
        }

        /// <summary>
        /// How many of the 81 cells a level hides; Evil hides as many as uniqueness allows up to
        /// its number.
        /// </summary>
        int HiddenCount(LevelDifficulty levelDifficulty)
        {
            switch (levelDifficulty)
            {
                case LevelDifficulty.VeryEasy: return _rowSize * _rowSize * 30 / 81;
                case LevelDifficulty.Easy: return _rowSize * _rowSize * 40 / 81;
                case LevelDifficulty.Hard: return _rowSize * _rowSize * 52 / 81;
                case LevelDifficulty.Evil: return _rowSize * _rowSize * 58 / 81;
                default: return _rowSize * _rowSize * 46 / 81;
            }
        }

        public GridCell GetCellAtPoint(int row, int col)
        {
            return _cells[row, col];
        }

        /// <summary>
        /// Writes the grid through Debug.Log; hidden cells show as '.' unless the solution is asked
        /// for.
        /// </summary>
        public void Print(bool withSolution)
        {
            string s = string.Empty;
            for (int row = 0; row < _rowSize; row++)
            {
                for (int col = 0; col < _rowSize; col++)
                {
                    GridCell cell = _cells[row, col];
                    s += cell.Hidden && !withSolution ? "." : cell.Value.ToString();
                }
                s += "\n";
            }
            Debug.Log(s);
        }

        /// <summary>
        /// Backtracking solver filling the emptiest-choice cell first. Counts solutions up to
        /// limit; with randomOrder the first solution found is left in values.
        /// </summary>
        int Solve(int[,] values, int limit, bool randomOrder)
        {
            int bestRow = -1;
            int bestCol = -1;
            List<int> bestOptions = null;
            for (int row = 0; row < _rowSize; row++)
            {
                for (int col = 0; col < _rowSize; col++)
                {
                    if (values[row, col] != 0)
                    {
                        continue;
                    }
                    List<int> options = Options(values, row, col);
                    if (bestOptions == null || options.Count < bestOptions.Count)
                    {
                        bestRow = row;
                        bestCol = col;
                        bestOptions = options;
                    }
                }
            }
            if (bestOptions == null)
            {
                return 1;
            }
            if (randomOrder)
            {
                Shuffle(bestOptions);
            }
            int count = 0;
            foreach (int option in bestOptions)
            {
                values[bestRow, bestCol] = option;
                count += Solve(values, limit - count, randomOrder);
                if (count >= limit)
                {
                    return count;
                }
            }
            values[bestRow, bestCol] = 0;
            return count;
        }

        List<int> Options(int[,] values, int row, int col)
        {
            bool[] used = new bool[_rowSize + 1];
            int boxRow = row - row % _boxSize;
            int boxCol = col - col % _boxSize;
            for (int i = 0; i < _rowSize; i++)
            {
                used[values[row, i]] = true;
                used[values[i, col]] = true;
                used[values[boxRow + i / _boxSize, boxCol + i % _boxSize]] = true;
            }
            List<int> options = new List<int>();
            for (int v = 1; v <= _rowSize; v++)
            {
                if (!used[v])
                {
                    options.Add(v);
                }
            }
            return options;
        }

        static void Shuffle(List<int> list)
        {
            for (int i = list.Count - 1; i > 0; i--)
            {
                int j = random.Next(i + 1);
                int t = list[i];
                list[i] = list[j];
                list[j] = t;
            }
        }
    }
}
