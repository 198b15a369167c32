/*
 * Declares an empty behaviour, so attaching it adds no logic.
 */
using UnityEngine;

public class PenguinEvadeResetAnimationScript : MonoBehaviour
{
}
