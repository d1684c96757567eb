/*
 * Added to every player by GameFlow; nothing calls into it.
 */
using UnityEngine;

public class PathFinding : MonoBehaviour
{
}
