/*
 * Level progress states numbered from one, so zero is not a named value.
 */
using UnityEngine;

public enum LevelState
{
    Completed = 1,
    Current = 2,
    Closed = 3
};
