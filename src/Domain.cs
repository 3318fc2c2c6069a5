/*
 * A list of integer candidate values tied to one variable. ToString writes, for example,
 * "x={1,2,3}", and a null variable prints as "={1,2,3}".
 */
using System;
using System.Collections.Generic;
using System.Linq;

public class Domain : List<int>
{
    public Variable variable;

    public Domain(Variable variable, List<int>     values)
    {
        this.variable = variable;
        this.AddRange(values);
    }

    public override string ToString() {
        string dom = variable?.ToString()+"={";
        bool first = true;
        foreach (var value in this)
        {
            if (first) { first = false; } else { dom += ","; } dom += value;
        }
        return dom + "}";
    }

    /// <summary>
    /// The values are copied into a new list, but the variable reference is shared with the copy.
    /// </summary>
    public Domain clone()                            { return new Domain(variable, this); }
    public bool   contains(int      value)           { return Contains(value); }
    /// <summary>
    /// Succeeds only when exactly one value is left, for example after set; otherwise it throws and
    /// the message gives the count.
    /// </summary>
    public int    getValue()       { if (Count == 1) { return (this.First()); } throw new System.ArgumentException("Domain has "+Count+" values"); }
    /// <summary>
    /// Narrows the domain to the single given value, so a following getValue returns it; a value
    /// not in the list throws and leaves the domain unchanged.
    /// </summary>
    public void   set(int value) { if (!Contains(value)) throw new System.ArgumentException(value+" not in domain"); Clear(); Add(value); }
}
