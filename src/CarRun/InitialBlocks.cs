using System;

namespace CarRun
{
	/// <summary>
	/// A roadblock piece; counter 0 is at rest, from 1 it flies with speed (x, y, z, angle).
	/// </summary>
	public class InitialBlocks
	{
		public int 								type;
		public UInt16 							index;
		public float 							offset;
		public float 							y;
		public float 							z;
		public float 							width;
		public float 							height;
		public float 							angle;
		public int 								counter;
		public bool 							destroyed;
		public float[] 							speed						= new float[4];
	}
}
