using System.Collections.Generic;
using UnityEngine;

namespace CarRun
{
	/// <summary>
	/// One road segment: its two edge points (p1 near, p2 far), colours, and what stands on it.
	/// </summary>
	public class SegmentType
	{
		public int 								index;
		public float 							curve;
		public bool 							curveContributed;
		public bool 							laneYes;
		public bool 							looped;
		public float 							fog;
		public float 							clip;
		public Color 							grassColor;
		public Color 							fogColor;
		public Color 							skyTopColor;
		public Color 							skyBottomColor;
		public List<OtherSprites> 				sprites;
		public OtherCars 						cars;
		public List<CoinSprites> 				coins;
		public List<Effects> 					effectsList;
		public List<InitialBlocks> 				initialBlocksList;
		public BannerSprites 					banner1;
		public BannerSprites 					banner2;
		public bool 							banner1Exist;
		public bool 							banner2Exist;
		public SegmentPoint 					p1;
		public SegmentPoint 					p2;
	}

	/// <summary>
	/// An edge point of a segment in world, camera and screen space (Util.projectP1/P2 fill the
	/// last two).
	/// </summary>
	public struct SegmentPoint
	{
		public PointCoords 						world;
		public PointCoords 						camera;
		public PointCoords 						screen;
	}

	/// <summary>
	/// x, y, z and scale; w (half the road width in pixels) is used on screen only.
	/// </summary>
	public struct PointCoords
	{
		public float 							x;
		public float 							y;
		public float 							z;
		public float 							scale;
		public float 							w;
	}
}
