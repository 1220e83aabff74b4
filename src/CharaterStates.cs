/*
 * Defines three character state values, with None listed last.
 */
using UnityEngine;

public enum CharaterStates
{
    Bay,
    Liec,
    None
}
