/*
 * One board cell with a row and column, a Colour value and a UI label "t" followed by its index.
 * Setting value recolours the image, shows the robot texture only for WallE and raises
 * valueChanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class SudokuSlot : MonoBehaviour
{
    public enum Colour { White, Red, Blue, WallE }

    public int row;
    public int column;

    [SerializeField] Colour _value;
    public System.Action<SudokuSlot> valueChanged;

    [SerializeField] private RawImage image;
    [SerializeField] private Text     _label;

    [SerializeField] private Texture2D wallETexture;

    public string label
    {
        // Returns the label's current UI text, for example "t07", which the grid's fact encoding
        // uses.
        get { return _label.text; }
    }

    public void Set(string index)
    {
        _label.text = "t" + index;
    }

    public Colour value
    {
        get { return _value; }
        set { _value = value; image.color = GetColor(); 
            if (_value == Colour.WallE) { image.texture = wallETexture; }
            else { image.texture = null; }
            valueChanged?.Invoke(this); }
    }

    private Color GetColor() {
        switch (_value) {
            case Colour.Red   : return Color.red;
            case Colour.Blue  : return Color.blue;
            case Colour.White : return Color.white;
            // The robot cell is drawn white, with its texture on top.
            case Colour.WallE : return Color.white;
            default: return Color.white;
        }
    }

    /// <summary>
    /// Gives the Unity colour text rather than the enum name, so Red and Blue print their RGBA
    /// values.
    /// </summary>
    public override string ToString() { return GetColor().ToString(); }
}
