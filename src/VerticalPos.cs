using System;

/// <summary>
/// Vertical placement options.
/// </summary>
[Serializable]
public enum VerticalPos
{
	Top,
	Middle,
	Bottom
}
