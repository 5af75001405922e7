namespace CarRun
{
	/// <summary>
	/// A rectangle of a texture atlas in pixels, y from the top.
	/// </summary>
	public class RECT_DEF
	{
		public float 							x;
		public float 							y;
		public float 							w;
		public float 							h;

		public RECT_DEF(float x, float y, float w, float h)
		{
			this.x								= x;
			this.y								= y;
			this.w								= w;
			this.h								= h;
		}
	}
}
