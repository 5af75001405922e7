namespace CarRun
{
	/// <summary>
	/// A short animated effect (1 spark, 2 dust, 3 smoke); counter is its frames left.
	/// </summary>
	public class Effects
	{
		public int 								type;
		public float 							offset;
		public float 							width;
		public float 							height;
		public float 							z;
		public bool 							destroy;
		public int 								counter;
	}
}
