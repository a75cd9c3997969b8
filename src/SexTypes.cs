using System;

/// <summary>
/// Sex codes, where C is for combined or common entries.
/// </summary>
[Serializable]
public enum SexTypes
{
	C,
	M,
	F
}
