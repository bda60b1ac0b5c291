/*
 * Defines gradient directions and whether a gradient applies globally or locally.
 */
using UnityEngine;


public enum GradientDir 
{
	Vertical	,
	Horizontal	,
	DiagonalLeftToRight,
	DiagonalRightToLeft
}

public enum GradientMode
{
	Global,
	Local
}
