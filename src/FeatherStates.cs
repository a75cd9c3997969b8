/*
 * Serializable enum of five feather states, NORMAL through MOLTING, numbered 0 to 4.
 */
using System;

[Serializable]
public enum FeatherStates
{
	NORMAL,
	SUMMER,
	WINTER,
	ECLIPSE,
	MOLTING
}
