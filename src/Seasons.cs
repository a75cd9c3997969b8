using System;

/// <summary>
/// The season in which a bird appears.
/// </summary>
[Serializable]
public enum Seasons
{
	YEARLY,
	SUMMER,
	WINTER
}
