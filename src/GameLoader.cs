using UnityEngine;

/// <summary>
/// The puzzle lists of the menu, one puzzle a line in Resources/Puzzles: 81 digits row by row, a
/// '+' before each given digit.
/// </summary>
public static class GameLoader
{
    public static string[] easy = Load("easy");
    public static string[] normal = Load("normal");
    public static string[] hard = Load("hard");
    public static string[] veryHard = Load("veryHard");

    static string[] Load(string name)
    {
        return Resources.Load<TextAsset>("Puzzles/" + name).text.Trim().Split('\n');
    }

    /// <summary>
    /// The puzzle at level (wrapping past the end of its list); its id is the level counted from 1.
    /// </summary>
    public static Game GetGame(int level, Difficulty difficulty)
    {
        string[] list;
        switch (difficulty)
        {
            case Difficulty.VERY_EASY:
            case Difficulty.EASY:
                list = easy;
                break;
            case Difficulty.HARD:
                list = hard;
                break;
            case Difficulty.VERY_HARD:
                list = veryHard;
                break;
            default:
                list = normal;
                break;
        }
        int index = (level % list.Length + list.Length) % list.Length;
        Game game = new Game(list[index].Trim());
        game.id = (level + 1).ToString();
        game.difficulty = difficulty;
        return game;
    }
}
