using UnityEngine;
using System;
/// <summary>
/// Value event arguments.
/// </summary>
public class ValueEventArgs : EventArgs
{
    /// <summary>
    /// The previous value.
    /// </summary>
    public float PreviousValue;
    /// <summary>
    /// The add value.
    /// </summary>
    public float AddValue;
}
