namespace HelperLibrary.Models
{
	/// <summary>
	/// Wind directions; 0 is left for the selects' "Choose Direction" placeholder.
	/// </summary>
	public enum Directions
	{
		N = 1,
		NE,
		E,
		SE,
		S,
		SW,
		W,
		NW
	}
}
