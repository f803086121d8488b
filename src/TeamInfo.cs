/*
 * Holds one unit's transform, target, class name and level; new entries start alive with an empty
 * class.
 */
using System;

using UnityEngine;

[Serializable]
internal class TeamInfo
{
    public Transform trans;

    public bool Alive;

    public Transform Target;

    public string Class;

    public int Level;

    public TeamInfo()
    {
        this.Alive = true;
        this.Class = string.Empty;
    }
}
