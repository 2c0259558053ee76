/*
 * Delegate type for a parameterless callback returning a Vector3.
 */
using UnityEngine;

public delegate Vector3 Vector3Getter();
