/// <summary>
/// Lists five values from Height at zero to Pivot at four, so Height is the default.
/// </summary>
public enum TargetEnum
{
	Height,
	Distance,
	PanX,
	PanY,
	Pivot

};
