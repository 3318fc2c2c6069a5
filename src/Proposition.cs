/// <summary>
/// A proposition identified only by its name. Equals and GetHashCode both use name, so list
/// Contains and hashing match propositions by name, and a null name throws in either.
/// </summary>
public class Proposition
{
    public string name
    {
        get;
        set;
    }

    public override string ToString()
    {
        return name;
    }

    public override bool Equals(object obj)
    {
        Proposition otherProposition = obj as Proposition;

        if (otherProposition == null) return false;

        return name.Equals(otherProposition.name);


    }

    public override int GetHashCode()
    {
        return name.GetHashCode();
    }
}
