using System;

namespace CarRun
{
	/// <summary>
	/// A car on the road (type 0 the cop, or the convict for car 9; 1 slow; 2 normal traffic),
	/// linked to the other cars of its segment.
	/// </summary>
	public class OtherCars
	{
		public int 								type;
		public float 							offset;
		public float 							z;
		public float 							speedCar;
		public float 							actualSpeed;
		public float 							steer;
		public float 							prevCarX;
		public float 							percent;
		public float 							lastCurrentX;
		public int 								hitImpact;
		public UInt16 							index;
		public int 								segmentIndex;
		public int 								tiltOn;
		public int 								timeSinceLastTilt;
		public bool 							nextCarExist;
		public bool 							prevCarExist;
		public OtherCars 						nextOtherCar;
		public OtherCars 						prevOtherCar;
	}
}
