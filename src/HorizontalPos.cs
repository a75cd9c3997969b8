/*
 * Serializable enum of three horizontal positions, Left, Center and Right, numbered 0 to 2.
 */
using System;

[Serializable]
public enum HorizontalPos
{
	Left,
	Center,
	Right
}
