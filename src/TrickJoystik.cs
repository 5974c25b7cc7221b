/*
 * Holds one static flag, readable and settable with no instance present.
 */
using UnityEngine;

public class TrickJoystik : MonoBehaviour
{
    public static bool oppositeSpin;
}
