/*
 * Holds puzzles as digit strings. Start logs and removes each puzzle with fewer than 36 digits.
 * Get returns a puzzle by index, and Randomize returns one chosen uniformly, both giving null when
 * none is available.
 */
using System.Collections.Generic;
using UnityEngine;

public class Generator : MonoBehaviour
{
    [System.Serializable]
    public class SudokuPuzzle
    {
        public string values;
        public string solution;

        public int[] Get()
        {
            var result = new int[values.Length];

            // Each character is parsed as a single digit, so a character that is not a digit
            // throws FormatException.
            for (int i = 0; i < values.Length; i++) { result[i] = int.Parse(values[i].ToString()); }

            return result;
        }
    }

    public List<SudokuPuzzle> puzzles;


    private void Start()
    {
        var errors = new List<int>();

        for (int a = 0; a < puzzles.Count; a++) { if (puzzles[a].Get().Length < 36) { Debug.LogError("Length error: "+a); errors.Add(a); } }

        // Indices are removed from the highest down, so earlier indices stay valid: errors {1,3}
        // removes 3 and then 1.
        errors.Reverse();

        foreach (var item in errors) { puzzles.RemoveAt(item); }
    }

    public SudokuPuzzle Get(int index)
    {
        // An index past the end gives null.
        if (index >= puzzles.Count) { return null; }
        return puzzles[index];
    }

    public SudokuPuzzle Randomize()
    {
        if (puzzles.Count > 0) {
            return puzzles[Random.Range(0, puzzles.Count)];
        }

        return null;
    }
}
