/*
 * Per-level save record: stars -1 means locked, 0 unlocked with no stars earned, and above 0 the
 * best star count.
 */
using System;
using UnityEngine;

[Serializable]
public class LevelData
{
	public int stars;

	public LevelData ()
	{
	}

	public void Reset()
	{
		stars = -1;
	}

	public void Enable()
	{
		stars = 0;
	}

	public bool IsEnable()
	{
		return stars >= 0;
	}
}
