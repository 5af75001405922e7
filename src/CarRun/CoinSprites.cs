using System;

namespace CarRun
{
	/// <summary>
	/// A fuel coin; consumed counts the pickup animation down from 10.
	/// </summary>
	public class CoinSprites
	{
		public int 								type;
		public bool 							destroyed;
		public int 								consumed;
		public float 							offset;
		public float 							width;
		public float 							height;
		public UInt16 							rotation;
	}
}
