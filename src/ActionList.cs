/*
 * Holds a list of Action components beside a grid reference. Start visits every row and column
 * index pair of that grid.
 */
using System.Collections.Generic;
using UnityEngine;

public class ActionList : MonoBehaviour
{
    [SerializeField] private SudokuGrid grid;

    public List<Action> actions = new List<Action>();

    private void Start()
    {
        for (int i = 0; i < grid.count; i++)
        {
            for (int j = 0; j < grid.count; j++)
            {
            }
        }
    }
}
