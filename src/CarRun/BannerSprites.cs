namespace CarRun
{
	/// <summary>
	/// A banner over the road: type 0 a star flag, 1 the best distance, 2 miles to the next star.
	/// </summary>
	public class BannerSprites
	{
		public int 								loop;
		public float 							offset;
		public float 							width;
		public float 							height;
		public float 							starNumber;
		public int 								type;
	}
}
