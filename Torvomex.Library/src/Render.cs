namespace Torvomex.Library
{
	/// <summary>
	/// Number formatting shared by the SI quantities: the limits on decimal places and the
	/// format string for a given number of them.
	/// </summary>
	public static class Render
	{
		/// <summary>
		/// Fewest decimal places a quantity may default to.
		/// </summary>
		public const int MinDecPlaces = 0;

		/// <summary>
		/// Most decimal places a quantity may default to; Math.Round accepts no more.
		/// </summary>
		public const int MaxDecPlaces = 15;

		/// <summary>
		/// Fixed-point format string for the given number of decimal places, so 3 gives "F3".
		/// </summary>
		public static string ToDecPlaces(int DecPlaces)
		{
			return "F" + DecPlaces;
		}
	}
}
