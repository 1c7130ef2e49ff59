/*
 * Generates an Evil-difficulty Sudoku grid once at startup, prints it and wraps it in a Game,
 * logging real time before and after so the log shows the generation cost; Update only counts a
 * timer down.
 */
using System;
using UnityEngine;
using System.Threading;
using Sudoku;
public class BoardGenerator : MonoBehaviour {
    float time;
	// Use this for initialization
	void Start () {
        time = 5;
        create();
	}
	
	// Update is called once per frame
	void Update () {
        time -= Time.deltaTime;
        if (time < 0)
        {
            time = 999999;
        }
	}

    void create() {
        Debug.Log(Time.realtimeSinceStartup);
        SudokuGrid sudokuGrid = SudokuGenerator.Generate(9, SudokuGrid.LevelDifficulty.Evil);
        sudokuGrid.Print(false);
        Game g = new Game(sudokuGrid);
        Console.WriteLine("Thread started.");
        Debug.Log(Time.realtimeSinceStartup);
    }
}
