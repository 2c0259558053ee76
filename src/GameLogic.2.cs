using UnityEngine;

/// <summary>
/// Level goal kinds: reaching a score or collecting words.
/// </summary>
public enum ERuleType {
	CollectScore,
	CollectWords
}

/// <summary>
/// Gives a position on demand, so it is read at call time.
/// </summary>
public delegate Vector3 Vector3Getter();
