/// <summary>
/// A variable identified by its name; equality and hashing use only the name, so two instances with
/// the same name are equal.
/// </summary>
public class Variable
{
    public string name;

    public Variable(string name)
    {
        this.name = name;
    }

    public override bool Equals(object other)
    {
        return other is Variable variable && name.Equals(variable.name);
    }

    public override int GetHashCode()
    {
        return name.GetHashCode();
    }

    public override string ToString()
    {
        return name;
    }
}
