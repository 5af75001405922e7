using System;

namespace CarRun
{
	/// <summary>
	/// Maths helpers of the pseudo-3D road: wrapping, clamping, easing, fog and projection.
	/// </summary>
	public class Util
	{
		/// <summary>
		/// start + increment, wrapped into [0, max) (increment may be negative).
		/// </summary>
		public float increase(float start, float increment, float max)
		{
			float result						= start + increment;
			while (result >= max)
				result							-= max;
			while (result < 0)
				result							+= max;
			return result;
		}

		public float limit(float value, float min, float max)
		{
			return Math.Max(min, Math.Min(value, max));
		}

		public float accelerate(float v, float accel, float dt)
		{
			return v + (accel * dt);
		}

		/// <summary>
		/// Whether two spans (centre x, width w) overlap, each shrunk to percent of its width.
		/// </summary>
		public bool overlap(float x1, float w1, float x2, float w2, float percent)
		{
			float half							= percent / 2;
			float min1							= x1 - (w1 * half);
			float max1							= x1 + (w1 * half);
			float min2							= x2 - (w2 * half);
			float max2							= x2 + (w2 * half);
			return !((max1 < min2) || (min1 > max2));
		}

		public float percentRemaining(float n, float total)
		{
			return (n % total) / total;
		}

		public float interpolate(float a, float b, float percent)
		{
			return a + (b - a) * percent;
		}

		public float easeIn(float a, float b, float percent)
		{
			return a + (b - a) * (float)Math.Pow(percent, 2);
		}

		public float easeInOut(float a, float b, float percent)
		{
			return a + (b - a) * (float)((-Math.Cos(percent * Math.PI) / 2) + 0.5);
		}

		public float exponentialFog(float distance, float density)
		{
			return (float)(1 / Math.Pow(Math.E, (distance * distance * density)));
		}

		/// <summary>
		/// A random int from min to max, both included.
		/// </summary>
		public int randomInt(int min, int max)
		{
			return (int)Math.Round(interpolate(min, max, (float)Common.rand.NextDouble()));
		}

		public int randomChoice(int[] options, int length)
		{
			return options[randomInt(0, length - 1)];
		}

		public void projectP1(ref SegmentType segment, float cameraX, float cameraY, float cameraZ, float cameraDepth, float width, float height, float roadWidth)
		{
			project(ref segment.p1, cameraX, cameraY, cameraZ, cameraDepth, width, height, roadWidth);
		}

		public void projectP2(ref SegmentType segment, float cameraX, float cameraY, float cameraZ, float cameraDepth, float width, float height, float roadWidth)
		{
			project(ref segment.p2, cameraX, cameraY, cameraZ, cameraDepth, width, height, roadWidth);
		}

		/// <summary>
		/// World to camera to screen; screen y runs down from the top, screen.w is half the road
		/// width in pixels.
		/// </summary>
		private void project(ref SegmentPoint p, float cameraX, float cameraY, float cameraZ, float cameraDepth, float width, float height, float roadWidth)
		{
			p.camera.x							= p.world.x - cameraX;
			p.camera.y							= p.world.y - cameraY;
			p.camera.z							= p.world.z - cameraZ;
			p.screen.scale						= cameraDepth / p.camera.z;
			p.screen.x							= (float)Math.Floor((width / 2) + (p.screen.scale * p.camera.x * width / 2) + 0.5);
			p.screen.y							= (float)Math.Floor((height / 2) - (p.screen.scale * p.camera.y * height / 2) + 0.5);
			p.screen.w							= (float)Math.Floor(p.screen.scale * roadWidth * width / 2 + 0.5);
		}
	}
}
