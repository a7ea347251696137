/*
 * Declares an empty class; it holds no state or behaviour.
 */
using UnityEngine;

public class ClayGame
{
}
