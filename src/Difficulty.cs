/// <summary>
/// Puzzle lists. The numbers line up with SudokuGrid.LevelDifficulty, and the menu tab of a
/// difficulty is its number minus 2.
/// </summary>
public enum Difficulty
{
    VERY_EASY = 1,
    EASY = 2,
    NORMAL = 3,
    HARD = 4,
    VERY_HARD = 5,
    DAILY = 6
}
