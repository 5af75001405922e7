namespace CarRun
{
	/// <summary>
	/// Roadside scenery; type is a row of Common.otherObjectsTextureCoordinates.
	/// </summary>
	public class OtherSprites
	{
		public int 								type;
		public float 							offset;
		public float 							width;
		public float 							height;
	}
}
