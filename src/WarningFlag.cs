/*
 * Side bits: Both is 3, Left 1 combined with Right 2.
 */
using UnityEngine;

public enum WarningFlag
{
    None = 0,
    Left = 1,
    Right = 2,
    Both = 3
}
