/*
 * Plays a fresh scene and calls SudokuGrid and Solution directly, without clicks. The tests cover
 * the board's move and paint rules, Reset, the text form of the board, and how a goal is matched.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// The board's and the goal's rules that the jobs rest on.
/// </summary>
public class RuleTests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so each test gets its own played scene.
    /// </summary>
    private readonly Scene scene = Students.Play();
    private SudokuGrid grid { get { return scene.grid; } }

    [Fact]
    public void MoveAndSetReachOnlyWhiteNeighbours()
    {
        // The robot is on 12, at row 2, column 2. Slot 6 is diagonal to it, 12 is its own slot,
        // and 25 and -1 are outside 0 to 24.
        Assert.False(grid.Move(6));
        Assert.False(grid.Set(6, SudokuSlot.Colour.Red));
        Assert.False(grid.Move(12));
        Assert.False(grid.Set(12, SudokuSlot.Colour.Red));
        Assert.False(grid.Move(25));
        Assert.False(grid.Set(-1, SudokuSlot.Colour.Red));

        // Slot 7 is directly above 12. Once it is painted, it can't be painted again or entered.
        Assert.True(grid.Set(7, SudokuSlot.Colour.Red));
        Assert.False(grid.Set(7, SudokuSlot.Colour.Blue));
        Assert.False(grid.Move(7));

        Assert.True(grid.Move(13));
        Assert.Equal(SudokuSlot.Colour.White, grid.slots[12].value);
        Assert.Same(grid.slots[13], grid.WallE);
    }

    [Fact]
    public void ResetLeavesOnlyTheRobotInTheCentre()
    {
        grid.Set(7, SudokuSlot.Colour.Red);
        grid.Move(13);

        grid.Reset();

        Assert.Same(grid.slots[12], grid.WallE);
        // Every slot but one is White again, with the robot back on 12.
        Assert.Equal(24, grid.slots.Count(s => s.value == SudokuSlot.Colour.White));
    }

    [Fact]
    public void TheBoardsTextListsCellsInOrderAndEveryAdjacencyBothWays()
    {
        grid.Set(13, SudokuSlot.Colour.Blue);
        grid.Set(7, SudokuSlot.Colour.Red);

        var text = grid.ToString();

        // Cells come first in slot order (t07, t12, t13), then each cell's adjacencies, with the
        // one below listed before the one to the right.
        Assert.StartsWith("Red(t07),At(t12),Blue(t13),Adj(t00,t05),Adj(t00,t01),Adj(t01,t06),", text);
        // A 5 by 5 board has 40 neighbouring pairs, and each appears both ways, giving 80.
        Assert.Equal(80, Regex.Matches(text, @"Adj\(").Count);
        Assert.EndsWith("Adj(t24,t23)", text);
    }

    [Fact]
    public void TheGoalHasEightPaintedCellsAndMatchesOnlyOnThem()
    {
        var testGrid = scene.testGrid;
        var goal = new Solution(testGrid);
        var painted = Enumerable.Range(0, 25).Where(i => testGrid.slots[i].value is SudokuSlot.Colour.Red or SudokuSlot.Colour.Blue).ToList();

        Assert.Equal(8, painted.Count);
        Assert.False(goal.Equals(grid));
        Students.PaintGoal(scene);
        // An extra red cell outside the goal still matches, because only the goal's eight painted
        // cells are compared.
        grid.slots.First(s => s.value == SudokuSlot.Colour.White).value = SudokuSlot.Colour.Red;
        Assert.True(goal.Equals(grid));
        Assert.False(goal.Equals(goal));

        var last = grid.slots[painted.Last()];
        // Flipping the colour of one goal cell breaks the match.
        last.value = last.value == SudokuSlot.Colour.Red ? SudokuSlot.Colour.Blue : SudokuSlot.Colour.Red;
        Assert.False(goal.Equals(grid));
    }
}
