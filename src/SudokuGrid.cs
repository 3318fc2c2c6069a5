/*
 * A square board of count by count cells with one robot cell, WallE. Set paints and Move steps
 * only onto a White cell one step up, down, left or right of the robot. The index overloads map
 * list positions to row and column. ToString encodes the board as At, Blue and Red facts and then
 * Adj facts, and Reset whitens every cell and puts the robot back at the centre.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class SudokuGrid : MonoBehaviour
{
    public int count;
    public GameObject slotPrefab;
    public List<SudokuSlot> slots;
    public Solution solution;

    public SudokuSlot WallE;


    private void OnValidate()
    {
        // Children are collected only when the list is empty; a filled list keeps its order.
        if (slots.Count == 0) { slots = GetComponentsInChildren<SudokuSlot>().ToList(); }

        for (int i = 0; i < slots.Count; i++)
        {
            // Indices below 10 get a leading zero, so slot 7 becomes "07" and SudokuSlot labels it
            // "t07".
            slots[i].Set(i<10?"0"+i.ToString():i.ToString());
        }
    }

    private void Start()
    {
        // The robot starts at the centre, which is (2,2) for a 5-wide board.
        WallE = Slot(count/2, count/2); WallE.value = SudokuSlot.Colour.WallE;
    }

    internal bool Set(int index, SudokuSlot.Colour color)
    {
        // An index outside the slot list is refused.
        if (index < 0 || index >= slots.Count) { return false; }

        return Set(slots[index].row, slots[index].column, color);
    }

    internal bool Set(int row, int col, SudokuSlot.Colour colour)
    {
        // Only the robot's own cell and its four neighbours pass: with WallE at (2,2), (1,2)
        // passes but (1,1) does not.
        if ((System.Math.Abs(WallE.row - row) <= 1 && WallE.column == col) || (System.Math.Abs(WallE.column - col) <= 1 && WallE.row == row)) {
            // Slot returns null off the board, for example a neighbour row of -1.
            var slot = Slot(row, col);

            // Only White cells can be painted, so painted cells and the robot's cell are
            // refused.
            if (slot != null && slot.value == SudokuSlot.Colour.White) {

                slot.value = colour;

                return true;
            }
        }

        return false;
    }

    internal bool Move(int index)
    {
        if (index < 0 || index >= slots.Count) { return false; }

        return Move(slots[index].row,slots[index].column);
    }

    internal bool Move(int row, int col)
    {
        // Uses the same adjacency rule as painting.
        if ((System.Math.Abs(WallE.row - row) <= 1 && WallE.column == col) || (System.Math.Abs(WallE.column - col) <= 1 && WallE.row == row)) {

            var slot = Slot(row, col);

            if (slot != null && slot.value == SudokuSlot.Colour.White)
            {
                // The old cell turns White, so the robot leaves no mark, and it cannot enter a
                // painted cell.
                WallE.value = SudokuSlot.Colour.White;

                WallE = Slot(row, col); WallE.value = SudokuSlot.Colour.WallE;

                return true;
            }
        }

        return false;
    }

    public SudokuSlot Slot(int row, int col)
    {
        if (row >= count || row < 0 || col >= count || col < 0) { return null; }

        // First throws if no slot has that row and column.
        return slots.First(slot => slot.row == row && slot.column == col);
    }

    internal void Reset()
    {
        foreach (var slot in slots) {
            slot.value = SudokuSlot.Colour.White;
        }

        WallE.value = SudokuSlot.Colour.White;
        
        // The robot restarts at the centre, as in Start.
        WallE = Slot(count/2, count/2); WallE.value = SudokuSlot.Colour.WallE;
    }

    public override string ToString()
    {
        string r = "";

        // First pass: state facts in list order, for example "At(t12),Red(t07)", with White cells
        // omitted.
        for (int i = 0; i < slots.Count; i++)
        {
            SudokuSlot slot = slots[i];

            if (slot.value == SudokuSlot.Colour.WallE) {
                r += string.Format("At({0}),", slots[i].label);
            }
            else if (slot.value == SudokuSlot.Colour.Blue)
            {
                r += string.Format("Blue({0}),", slots[i].label);
            }
            else if (slot.value == SudokuSlot.Colour.Red)
            {
                r += string.Format("Red({0}),", slots[i].label);
            }
        }

        // Second pass: each neighbouring pair appears once from each side, so a 5 by 5 board gives
        // 40 pairs and 80 Adj facts.
        for (int i = 0; i < slots.Count; i++)
        {
            SudokuSlot slot = slots[i];

            if (slot.row > 0) {
                SudokuSlot neighbour = Slot(slot.row - 1, slot.column);
                r += string.Format("Adj({0},{1}),", slots[i].label, neighbour.label);
            }
            if (slot.row < count - 1)
            {
                SudokuSlot neighbour = Slot(slot.row + 1, slot.column);
                r += string.Format("Adj({0},{1}),", slots[i].label, neighbour.label);
            }
            if (slot.column > 0)
            {
                SudokuSlot neighbour = Slot(slot.row, slot.column - 1);
                r += string.Format("Adj({0},{1}),", slots[i].label, neighbour.label);
            }
            if (slot.column < count - 1)
            {
                SudokuSlot neighbour = Slot(slot.row, slot.column + 1);
                r += string.Format("Adj({0},{1}),", slots[i].label, neighbour.label);
            }
        }

        // Drops the trailing comma left by the last fact.
        r = r.Substring(0, r.Length - 1);

        return r;
    }
}
