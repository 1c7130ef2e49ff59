using System;
using Random = System.Random;
using UnityEngine;

namespace Sudoku
{
    /// <summary>
    /// Sudoku generator that generates square and complete Sudoku grids;
    /// </summary>
    public class SudokuGenerator
    {
        /// <summary>
        /// Generates a square and complete Sudoku grid with blank (unassigned) cells,
        /// the n defines the grid size as (n * n) X (n * n)
        /// </summary>
        /// <param name="n">grid size</param>
        /// <param name="levelDifficulty">level difficulty</param>
        /// <returns>sudoku grid</returns>
        public static SudokuGrid Generate(int n, SudokuGrid.LevelDifficulty levelDifficulty)
        {
            // Each call works on its own new SudokuGrid, so no state carries over between calls.
            var grid = new SudokuGrid();
            return grid.Generate(n, levelDifficulty);
        }
    }
}
