using UnityEngine;

namespace CarRun
{
	/// <summary>
	/// The racer's data tables (cars, maps, flags, sprite atlas rows) and the stars earned per map.
	/// </summary>
	public static class Common
	{
		public static System.Random 					rand							= new System.Random();

		/// <summary>
		/// Track segments (400 units each) per mile.
		/// </summary>
		public const int 								SEGMENTSPERMILE					= 100;
		public const int 								MAX_FLAGS_PER_MAP				= 20;
		/// <summary>
		/// Map 2, the sand-coloured one.
		/// </summary>
		public const int 								WORLD_DESERT					= 2;

		// Scene colour sets: the second index of GameController.globalColors (0 is the base).
		public const int 								TYPE_SCENE_2					= 1;
		public const int 								TYPE_SCENE_3					= 2;
		public const int 								TYPE_SCENE_4					= 3;
		public const int 								TYPE_SCENE_5					= 4;
		public const int 								TYPE_SCENE_7					= 6;
		public const int 								TYPE_SCENE_8					= 7;

		// Scenery sprite types: rows of otherObjectsTextureCoordinates.
		public const int 								TYPE_TREE_1						= 0;
		public const int 								TYPE_TREE_2						= 1;
		public const int 								TYPE_TREE_3						= 2;
		public const int 								TYPE_TREE_4						= 3;
		public const int 								TYPE_SMALLOBJECT_1				= 4;
		public const int 								TYPE_SMALLOBJECT_3				= 6;
		public const int 								TYPE_BIGROCK_1					= 7;
		public const int 								TYPE_BILLBOARD_1				= 8;
		public const int 								TYPE_BILLBOARD_4				= 11;
		public const int 								TYPE_SIGNBOARD_1				= 12;
		public const int 								TYPE_SIGNBOARD_3				= 14;
		public const int 								TYPE_SIGNBOARD_4				= 15;

		/// <summary>
		/// Per car (Game.currentCar 0..11):
		/// 0 speed factor, 1 segments per fuel unit, 2 starting fuel, 3 fuel cap,
		/// 4 / 5 player sprite width / height factor, 6 centrifugal push, 7 curve lean divisor,
		/// 8 collision reach ahead (world units), 9 overlap % for the cop and normal cars (used
		/// halved), 10 overlap % for slow cars.
		/// </summary>
		public static float[,] 							carProperties					= new float[,]{
			{ 1.00f,  4f, 30f, 40f, 1.00f, 1.00f, 0.40f, 20f, 300f, 1.60f, 0.70f },
			{ 1.02f,  4f, 30f, 40f, 1.00f, 1.00f, 0.38f, 21f, 300f, 1.60f, 0.70f },
			{ 1.05f,  5f, 32f, 42f, 1.00f, 1.00f, 0.37f, 22f, 300f, 1.58f, 0.70f },
			{ 1.07f,  5f, 32f, 44f, 1.05f, 1.05f, 0.35f, 23f, 300f, 1.56f, 0.68f },
			{ 1.10f,  5f, 34f, 45f, 1.00f, 1.00f, 0.34f, 24f, 300f, 1.54f, 0.68f },
			{ 1.11f,  5f, 35f, 46f, 1.00f, 1.00f, 0.32f, 25f, 300f, 1.52f, 0.66f },
			{ 1.10f,  6f, 36f, 48f, 1.00f, 1.00f, 0.31f, 26f, 300f, 1.50f, 0.66f },
			{ 1.10f,  6f, 38f, 50f, 1.05f, 1.00f, 0.27f, 29f, 300f, 1.45f, 0.64f },
			{ 1.12f,  6f, 40f, 52f, 1.00f, 1.00f, 0.25f, 30f, 300f, 1.42f, 0.62f },
			{ 1.02f,  5f, 40f, 50f, 1.00f, 1.05f, 0.40f, 20f, 300f, 1.60f, 0.70f },
			{ 1.20f,  7f, 45f, 60f, 1.05f, 1.00f, 0.22f, 32f, 300f, 1.36f, 0.60f },
			{ 1.18f,  7f, 45f, 60f, 1.05f, 1.05f, 0.22f, 32f, 300f, 1.36f, 0.60f }
		};

		/// <summary>
		/// Head start in segments per car (0 = none).
		/// </summary>
		public static int[] 							headStartSegmentCar				= new int[]{ 0, 0, 0, 0, 200, 250, 300, 350, 400, 0, 500, 600 };

		/// <summary>
		/// Flags (stars) already earned per map; saved with PlayerPrefs.
		/// </summary>
		public static int[] 							starsCollected					= new int[3];

		/// <summary>
		/// Distance of each flag in segments, ascending, per map.
		/// </summary>
		public static float[,] 							flagsDistances					= new float[,]{
			{ 110, 250, 400, 600, 800, 1000, 1250, 1500, 1750, 2000, 2300, 2600, 2900, 3200, 3600, 4000, 4500, 5000, 5500, 6000 },
			{ 110, 280, 450, 650, 870, 1100, 1350, 1620, 1900, 2200, 2500, 2800, 3150, 3500, 3900, 4400, 4900, 5400, 6000, 6600 },
			{ 110, 300, 500, 720, 950, 1200, 1480, 1760, 2050, 2350, 2700, 3050, 3400, 3800, 4250, 4750, 5300, 5900, 6500, 7200 }
		};

		/// <summary>
		/// Rows of the 1024 x 1024 scenery atlas: left x, top y (from the top), width, height (px),
		/// base size in percent. Rows 0..15 are the TYPE_* sprites, 16 the banner, 17 its star.
		/// </summary>
		public static float[,] 							otherObjectsTextureCoordinates	= new float[,]{
			{   0,   0, 200, 300, 120 },	// tree 1
			{ 205,   0, 200, 300, 120 },	// tree 2
			{ 410,   0, 200, 300, 120 },	// tree 3
			{ 615,   0, 200, 300, 120 },	// tree 4
			{   0, 305, 120,  80,  60 },	// small object 1
			{ 125, 305, 120,  80,  60 },	// small object 2
			{ 250, 305, 150, 100,  60 },	// small object 3
			{ 820,   0, 200, 150, 120 },	// big rock
			{   0, 540, 250, 180, 100 },	// billboard 1
			{ 255, 540, 250, 180, 100 },	// billboard 2
			{ 510, 540, 250, 180, 100 },	// billboard 3
			{ 765, 540, 250, 180, 100 },	// billboard 4
			{   0, 725, 120, 150,  80 },	// signboard 1
			{ 125, 725, 120, 150,  80 },	// signboard 2
			{ 250, 725, 120, 150,  80 },	// signboard 3
			{ 375, 725, 120, 150,  80 },	// signboard 4
			{ 500, 725, 520, 110, 100 },	// banner
			{   0, 880,  64,  64, 150 }		// star on a banner
		};

		public static int TOTAL_STARS()
		{
			return starsCollected[0] + starsCollected[1] + starsCollected[2] + Game.starsBought;
		}

		public static void LoadStars()
		{
			for (int i = 0; i < starsCollected.Length; i++) {
				starsCollected[i]					= PlayerPrefs.GetInt("cStars" + i, 0);
			}
		}

		public static void SaveStars()
		{
			for (int i = 0; i < starsCollected.Length; i++) {
				PlayerPrefs.SetInt("cStars" + i, starsCollected[i]);
			}
			PlayerPrefs.Save();
		}
	}
}
