/*
 * Builds a random goal on the given grid. It resets the grid, then repeatedly either moves the
 * robot or paints a neighbour until max cells are painted. Each move that is tried makes moving
 * less likely, down to 0.1. The goal keeps a reference to the grid, so ToString reflects its
 * current cells, and Equals checks another SudokuGrid against the painted cells.
 */
using System;
using UnityEngine;

public class Solution
{
    SudokuGrid grid;

    int max = 8;

    public Solution(SudokuGrid grid)
    {
        this.grid = grid;
        this.grid.Reset();

        int painted = 0, attempts = 0;

        float moveChance = 0.7f;

        while (painted < max)
        {
            attempts++;

            // Attempts count every loop pass, including paints, so a goal not finished within 100
            // passes is restarted from a reset grid.
            if (attempts > 100)
            {
                grid.Reset();
                painted = 0;
                attempts = 0;
                moveChance = 0.7f;
            }


            if (UnityEngine.Random.Range(0f,1f) <= moveChance) {
                
                ChooseDirection();
                // After 10 moves are tried the chance is 0.6; it reaches the 0.1 floor after 60.
                moveChance -= 0.01f;
                moveChance = Mathf.Max(0.1f, moveChance);
            }
            else {

                if (ChooseColor()) { painted++; }
            }
        }
    }


    private void ChooseDirection()
    {
        var r = UnityEngine.Random.Range(0f,1f);

        // The boundary values 0.25, 0.5 and 0.75 match no branch, so those draws make no move.
        if      (r < 0.25f                 ) { grid.Move(grid.WallE.row - 1, grid.WallE.column); }
        else if (r < 0.50f && r > 0.25f    ) { grid.Move(grid.WallE.row + 1, grid.WallE.column); }
        else if (r < 0.75f && r > 0.50f    ) { grid.Move(grid.WallE.row, grid.WallE.column - 1); }
        else if (r < 1f && r > 0.75f       ) { grid.Move(grid.WallE.row, grid.WallE.column + 1); }
    }

    private bool ChooseColor()
    {
        var c = SudokuSlot.Colour.Blue;
        var r = UnityEngine.Random.Range(0f,1f);

        // The colour is drawn separately from the direction, red when the draw is 0.5 or less.
        if (UnityEngine.Random.Range(0f, 1f) <= 0.5f) { c = SudokuSlot.Colour.Red; }

        if      (r < 0.25f                 ) { return grid.Set(grid.WallE.row - 1, grid.WallE.column, c); }
        else if (r < 0.50f && r > 0.25f    ) { return grid.Set(grid.WallE.row + 1, grid.WallE.column, c); }
        else if (r < 0.75f && r > 0.50f    ) { return grid.Set(grid.WallE.row, grid.WallE.column - 1, c); }
        else                                 { return grid.Set(grid.WallE.row, grid.WallE.column + 1, c); }
    }

    public override bool Equals(object obj)
    {
        // Only a SudokuGrid can compare equal; another Solution gives false.
        var other = obj as SudokuGrid;
        
        if (other == null) { return false; }

        for (int i = 0; i < grid.count; i++)
        {
            for (int j = 0; j < grid.count; j++)
            {
                // Cells the goal leaves white, and the robot's cell, place no requirement on the
                // other grid.
                if (grid.Slot(i, j).value == SudokuSlot.Colour.Blue && other.Slot(i, j).value != SudokuSlot.Colour.Blue) { return false; }
                if (grid.Slot(i, j).value == SudokuSlot.Colour.Red  && other.Slot(i, j).value != SudokuSlot.Colour.Red)  { return false; }
            }
        }

        return true;
    }

    public override string ToString()
    {
        return grid.ToString();
    }
}
