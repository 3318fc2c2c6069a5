/*
 * An action with lists of precondition and effect propositions. Possible checks each precondition
 * with Contains, which matches propositions by name, so an empty precondition list is always
 * possible.
 */
using System.Collections.Generic;
using UnityEngine;

public class Action : MonoBehaviour
{
    public List<Proposition> preconditions = new List<Proposition>();
    public List<Proposition> effects = new List<Proposition>();

    public bool Possible(List<Proposition> props)
    {
        foreach (Proposition p in preconditions)
        {
            if (!props.Contains(p)) { return false; }
        }

        return true;
    }
}
