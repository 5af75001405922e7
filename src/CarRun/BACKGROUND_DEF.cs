namespace CarRun
{
	/// <summary>
	/// The background layers' rectangles in the background texture.
	/// </summary>
	public class BACKGROUND_DEF
	{
		public RECT_DEF 						HILLS;
		public RECT_DEF 						SKY;
		public RECT_DEF 						TREES;

		public BACKGROUND_DEF(RECT_DEF hills, RECT_DEF sky, RECT_DEF trees)
		{
			HILLS								= hills;
			SKY									= sky;
			TREES								= trees;
		}
	}
}
