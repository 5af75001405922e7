/*
 * Runs one session of a pseudo-3D road chase. It builds a looping track of fixed-length segments
 * carrying scenery, coins, banners and traffic, then each frame advances the player, the traffic
 * and the cop, and draws the result back to front. Render is the per-frame entry: it refreshes
 * segmentCount, calls update(step) with a fixed step, projects drawDistance segments and paints
 * effects, cars, the player, sprites, banners, coins and the HUD. Touch and tilt handlers only set
 * flags and rates that update reads on the next frame. Each segment keeps its cars in a doubly
 * linked list headed by segment.cars, and a car that crosses a segment boundary is relinked, so
 * collision checks only walk neighbouring segments. The constructor must run initInitialVariables,
 * ready and reset in that order, and much shared state is static (gameOver, gamePaused, UtilInst,
 * RenderInst, segmentCount).
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace CarRun
{
	public class  GameController
	{
		/// <summary>
		/// Updates per second; step = 1/fps is the dt that Render passes to update, so every
		/// per-frame rate below assumes 30 updates a second, whatever the real frame time.
		/// </summary>
		public float 									fps								= 0;
		public float 									step							= 0;
		public float 									width							= 0;
		public float 									height							= 0;
		/// <summary>
		/// All track segments in index order. A segment's index equals its place in this list,
		/// which is what lets findSegment turn a z distance straight into an entry.
		/// </summary>
		public List<SegmentType> 						segments 						= new List<SegmentType>();
		/// <summary>
		/// Every traffic car plus the cop. resetCars always creates the cop first, so cars[0] is
		/// the cop in the game-over code, in Render's cop effects and in updateCars (n == 0).
		/// </summary>
		public List<OtherCars>							cars							= new List<OtherCars>();
		/// <summary>
		/// Global list of the roadside blocks placed before the cop's start. Each block also sits
		/// in its segment's initialBlocksList; Render removes a destroyed block from both lists,
		/// matching on its index.
		/// </summary>
		public List<InitialBlocks>						initialBlocksList				= new List<InitialBlocks>();
		/// <summary>
		/// Effects tied to the player rather than to a segment; addEffect fills it and Render draws
		/// it when it reaches the player's segment.
		/// </summary>
		public List<Effects>							playerEffectsList				= new List<Effects>();
		/// <summary>
		/// Static helpers shared by every instance. Each new controller replaces them and destroy
		/// clears them, so update and Render need a controller built after the last destroy.
		/// </summary>
		public static Util								UtilInst						= null;
		public static RenderHelper						RenderInst						= null;

		public float 									orginalBeforeBreakSpeed			= 0;
		public float 									centrifugal						= 0;
		public float 									offRoadDecel					= 0;
		public float 									skySpeed						= 0;
		public float 									hillSpeed						= 0;
		public float 									treeSpeed						= 0;
		public float 									skyOffset						= 0;
		public float 									hillOffset						= 0;
		public float 									treeOffset						= 0;
		public int 										background						= 0;
		public int 										sprites							= 0;
		public float 									resolution						= 0;
		public float 									roadWidth						= 0;
		public float 									segmentLength					= 0;
		/// <summary>
		/// Static segment count used by all index wrapping; addSegment increments it, resetRoad
		/// zeroes it and Render resets it from segments.Count every frame before update.
		/// </summary>
		public static int 								segmentCount					= 1;
		/// <summary>
		/// Segments per colour stripe: floor(index/3) % 2 alternates the grass colour and laneYes
		/// every three segments, e.g. segments 0–2 light, 3–5 dark.
		/// </summary>
		public float 									rumbleLength					= 0;
		public float 									trackLength						= 0;
		public float 									lanes							= 0;
		public float 									fieldOfView						= 0;
		public float 									cameraHeight					= 0;
		/// <summary>
		/// Projection depth; resetCamera derives it from fieldOfView as 1/tan(fov/2), about 0.839
		/// for the starting 100 degrees.
		/// </summary>
		public float 									cameraDepth						= 0;
		/// <summary>
		/// Segments projected per frame; it also bounds which cars steer in updateCarOffset and
		/// scales the 0-to-1 distance fade sent with every sprite.
		/// </summary>
		public int 										drawDistance					= 0;
		/// <summary>
		/// Sideways position on the road: 0 is the centre, beyond ±0.56 counts as off road and
		/// ±0.72 is the hard limit. update rebuilds it each frame as playerXWithCurveOffset plus
		/// curveOffset.
		/// </summary>
		public float 									playerX							= 0;
		public float 									playerXWithCurveOffset			= 0;
		public float 									curveOffset						= 0;
		/// <summary>
		/// Distance from the camera to the player car along the track. This starting value is
		/// replaced in resetCamera by cameraHeight × cameraDepth + 250, about 1425 in play.
		/// </summary>
		public float 									playerZ							= 0;
		public float 									fogDensity						= 0;
		/// <summary>
		/// Camera distance along the track; the player sits at position + playerZ, which every
		/// player segment lookup uses.
		/// </summary>
		public float 									position						= 0;
		public float 									speed							= 0;
		public float 									maxSpeed						= 0;
		/// <summary>
		/// Base top speed from the car's properties; update recomputes maxSpeed from it every frame
		/// as the run goes on.
		/// </summary>
		public float 									ActualMaxSpeed					= 0;
		public float 									accel							= 0;
		public float 									breaking						= 0;
		public float 									decel							= 0;
		public float 									offRoadLimit					= 0;
		public float 									totalCars						= 0;

		public float 									currentLapTime					= 0;
		public float 									lastLapTime						= 0;
		public int 										coinsCollected					= 0;
		/// <summary>
		/// Fuel shown to the player. It is not stored incrementally but recomputed every frame from
		/// coinsCollected and the distance covered.
		/// </summary>
		public int 										coinsLeft						= 0;
		public int 										prevCoinsLeft					= 0;
		/// <summary>
		/// Latch for the low-fuel sound: set to 5 when the sound plays and cleared only once fuel
		/// rises above 12, so the sound plays once per dip below 10.
		/// </summary>
		public int 										coinLeftCounter					= 0;
		/// <summary>
		/// Smoothed device tilt in [-1, 1] from OnYTilt; it steers the car, picks the skid side and
		/// sets the tilt skid effects.
		/// </summary>
		public float 									lastYTilt						= 0;

		public bool 									keyLeft;
		public bool 									keyRight;
		public bool 									keyFaster;
		public bool 									keySlower;
		public bool 									keyHorn;
		/// <summary>
		/// Sign table handed to UtilInst.randomChoice when jittering the cop sprite vertically.
		/// </summary>
		public static int[]								arrRandom						= new int[]{-1, 1};
		/// <summary>
		/// Static so code that holds no controller reference can read it; initInitialVariables
		/// clears it for each new run.
		/// </summary>
		public static bool 								gameOver						= false;
		/// <summary>
		/// Signed gap from the player (position + playerZ) back to the cop; positive means the
		/// player is ahead. For normal cars it is capped at 4000, for car 9 it is floored at
		/// -12000.
		/// </summary>
		public float 									copDistance						= 0;
		/// <summary>
		/// Trailing threshold for the cop's catch-up boost: it follows copDistance down to
		/// copDistance + 150 and creeps back up 0.2 a frame to 4000.
		/// </summary>
		public float 									copDistanceLimit				= 0;
		public static bool 								gamePaused						= false;
		/// <summary>
		/// Cop target speed, refreshed by updateCars each frame as 1.02 × maxSpeed so the cop
		/// tracks the rising top speed.
		/// </summary>
		public float 									speedActualCop					= 0;

		/// <summary>
		/// Frames of live play; it drives the maxSpeed ramp in update.
		/// </summary>
		public int 										frameCounter					= 0;
		/// <summary>
		/// Sideways jolt handed to the player renderer; its sign gives the side of the hit, and a
		/// non-zero value also triggers skid effects.
		/// </summary>
		public int 										hitImpact						= 0;
		/// <summary>
		/// While zero or above, the cop is in its opening phase: it eases toward maxSpeed and is
		/// kept near the middle. updateCars counts it down, and once it is negative the chase logic
		/// applies.
		/// </summary>
		public int 										copBackingCounter				= 0;
		public int 										copLightCounter					= 0;
		public int 										hornCounter						= 0;
		/// <summary>
		/// Laps finished; added to position when computing miles and fuel, and compared with banner
		/// loops so each banner appears on its own lap only.
		/// </summary>
		public int 										loopsCompleted					= 0;
		public int 										fuelEmptyCounter				= 0;
		/// <summary>
		/// Window, in cop updates, during which the cop's recorded steering direction cannot be
		/// reversed.
		/// </summary>
		public int 										copSteerDirectionCounter		= 0;
		public float 									copSteerDirection				= 0;
		/// <summary>
		/// Consecutive cop updates with zero steer; past six, a cop stuck off the road is turned
		/// back in.
		/// </summary>
		public int 										sideCopStuckCounter				= 0;
		public int 										currentStars					= 0;
		public float 									currentMiles					= 0;
		/// <summary>
		/// playerX at the start of this update; together with a car's prevCarX it gives the closing
		/// sideways speed in side collisions.
		/// </summary>
		public float 									prevHeroX						= 0;
		/// <summary>
		/// False until the player passes the blocks; while false the cop is frozen in updateCars
		/// and the police volume is not set.
		/// </summary>
		public bool										blocksBroken					= false;
		/// <summary>
		/// Distance from the track start at which the blocks stand and the cop starts; it also sets
		/// when blocksBroken turns true.
		/// </summary>
		public float 									distanceOfBlocks 				= 0;


		public int 										addAccelerationEffectCounter	= 0;
		/// <summary>
		/// Step of the player sprite's lean: 7, 6, 5 then held at 4 while accelerating, and 3, 2,
		/// 1, 0 after release. Render maps each step to a depth offset.
		/// </summary>
		public int 										accelerationCounter				= 0;
		/// <summary>
		/// Frames left in a sideways shove after a side hit; while positive, OnYTilt is ignored.
		/// </summary>
		public int 										xCounter						= 0;
		public float 									xAcceleration					= 0;
		public float 									xHitImpact						= 0;
		/// <summary>
		/// Frames since game over: traffic moves until 300, the cop zoom runs from 471 to 484, the
		/// screen fades to black until 500 and the result screen opens at 520. Endings without a
		/// catch start it at 470.
		/// </summary>
		public int 										gameOverCounter					= 0;
		public bool 									gameOverSteeringPositive		= false;
		public int 										initialBlockSegNumber			= 0;
		/// <summary>
		/// Set by touch handlers and consumed by update, which plays the sound once and clears the
		/// flag, so each touch starts its sound once.
		/// </summary>
		public bool 									accerelatorSound				= false;
		public bool 									hornSound 						= false;
		public int 										skidLongSound					= 0;
		/// <summary>
		/// Cooldown frames before the off-road brake sound can play again.
		/// </summary>
		public int 										heroOutsideCounter				= 0;
		/// <summary>
		/// Cooldown frames before the tilt skid sound can play again.
		/// </summary>
		public int 										heroTiltCounter					= 0;
		/// <summary>
		/// Counterpart of accelerationCounter for leaving the road: 7, 6, 5 then held at 4 while
		/// off road; back on the road it drops to 3 or lower and counts down to 0.
		/// </summary>
		public int 										delerationCounter				= 0;
		/// <summary>
		/// Cooldown frames between curve skid sounds.
		/// </summary>
		public int 										curveSkidCounter				= 0;

		/// <summary>
		/// Deadline for the coin pitch streak: each pickup sets it 200 ms after now, a pickup
		/// before it raises multiplierCoin and a pickup after it resets it.
		/// </summary>
		public static DateTime							counterLastCoin					= new DateTime();
		public static int 								multiplierCoin					= 0;

		/// <summary>
		/// Palette indexed [map, scene, slot]. Slots 0 and 1 alternate as grass colours by stripe,
		/// slot 2 is the lower sky (also the camera clear colour) and slot 3 the upper sky; slot 1
		/// also serves as fog. addSegment uses scene 0 and the scene builders blend toward other
		/// scenes.
		/// </summary>
		public static UnityEngine.Color[,,]				globalColors 					=  new UnityEngine.Color[,,]{
					{
						{ new UnityEngine.Color(0.6627451f, 0.80784315f, 0.22745098f, 1f), // light grass
						  new UnityEngine.Color(0.54901963f, 0.6784314f, 0.1764706f, 1f), // dark grass
						  new UnityEngine.Color(1f, 1f, 1f, 1f),
						  new UnityEngine.Color(0.6f, 0.8627451f, 0.91764706f, 1f) },

						 { new UnityEngine.Color(0.023529412f, 0.8156863f, 0.28235295f, 1f), // light grass
						   new UnityEngine.Color(0.007843138f, 0.7019608f, 0.24313726f, 1f), // dark grass
						   new UnityEngine.Color(0.54509807f, 0.80784315f, 0.9372549f, 1f),
						   new UnityEngine.Color(0.4627451f, 0.40392157f, 0.95686275f, 1f) },

						 { new UnityEngine.Color(0.89411765f, 0.6392157f, 0.19215687f, 1f), // light grass
						   new UnityEngine.Color(0.7647059f, 0.56078434f, 0.15294118f, 1f), // dark grass
						   new UnityEngine.Color(1f, 0.9647059f, 0.6666667f, 1f),
						   new UnityEngine.Color(0.627451f, 0.8117647f, 1f, 1f) },

						 { new UnityEngine.Color(0.56078434f, 0.90588236f, 0.12941177f, 1f), // light grass
						   new UnityEngine.Color(0.45882353f, 0.76862746f, 0.09803922f, 1f), // dark grass
						   new UnityEngine.Color(0.654902f, 0.88235295f, 1f, 1f),
						   new UnityEngine.Color(0.62352943f, 0.80784315f, 1f, 1f) },

						 { new UnityEngine.Color(0.6666667f, 0.80784315f, 0.22745098f, 1f), // light grass
						  new UnityEngine.Color(0.54901963f, 0.6745098f, 0.1764706f, 1f), // dark grass
						  new UnityEngine.Color(0.6117647f, 0.8509804f, 0.9843137f, 1f),
						  new UnityEngine.Color(0.21568628f, 0.69411767f, 1f, 1f) },

						  { new UnityEngine.Color(0.8745098f, 0.78039217f, 0.15294118f, 1f), // light grass
						   new UnityEngine.Color(0.7411765f, 0.6745098f, 0.11764706f, 1f), // dark grass
						    new UnityEngine.Color(0.9607843f, 0.89411765f, 0.6784314f, 1f),
						   new UnityEngine.Color(0.4745098f, 0.7921569f, 0.9764706f, 1f) },

						  { new UnityEngine.Color(0.68235296f, 0.79607844f, 0.33333334f, 1f), // light grass
						   new UnityEngine.Color(0.5764706f, 0.6784314f, 0.28235295f, 1f), // dark grass
						    new UnityEngine.Color(0.5803922f, 0.6784314f, 1f, 1f),
						  new UnityEngine.Color(0.53333336f, 0.54509807f, 1f, 1f) },

						  { new UnityEngine.Color(0.69411767f, 0.37254903f, 0.1882353f, 1f), // light grass
						   new UnityEngine.Color(0.6039216f, 0.32156864f, 0.16470589f, 1f), // dark grass
						    new UnityEngine.Color(0.9607843f, 0.8901961f, 0.6784314f, 1f),
						   new UnityEngine.Color(0.4745098f, 0.7921569f, 0.9764706f, 1f) }
					},
					{ 
						{ new UnityEngine.Color(0.85882354f, 0.92941177f, 1f, 1f), // light grass
						   new UnityEngine.Color(0.67058825f, 0.7882353f, 1f, 1f), // dark grass
						   new UnityEngine.Color(0.8784314f, 0.9764706f, 0.9882353f, 1f),
						   new UnityEngine.Color(0.47058824f, 0.7529412f, 0.99215686f, 1f) },

						 { new UnityEngine.Color(0.78039217f, 0.84705883f, 0.68235296f, 1f), // light grass
						   new UnityEngine.Color(0.60784316f, 0.69803923f, 0.41568628f, 1f), // dark grass
						   new UnityEngine.Color(0.87058824f, 0.91764706f, 1f, 1f),
						   new UnityEngine.Color(0.6901961f, 0.84313726f, 1f, 1f) },

						 { new UnityEngine.Color(0.8666667f, 0.9607843f, 1f, 1f), // light grass
						   new UnityEngine.Color(0.7058824f, 0.8352941f, 0.95686275f, 1f), // dark grass
						   new UnityEngine.Color(0.8235294f, 0.99607843f, 0.9411765f, 1f),
						   new UnityEngine.Color(0.69803923f, 0.8627451f, 1f, 1f) },

						 { new UnityEngine.Color(0.7058824f, 0.84313726f, 0.8509804f, 1f), // light grass
						   new UnityEngine.Color(0.627451f, 0.7764706f, 0.81960785f, 1f), // dark grass
						   new UnityEngine.Color(0.8901961f, 0.91764706f, 0.9882353f, 1f),
						   new UnityEngine.Color(0.7058824f, 0.8392157f, 0.99607843f, 1f) },

						  { new UnityEngine.Color(0.90588236f, 0.9529412f, 1f, 1f), // light grass
						   new UnityEngine.Color(0.78431374f, 0.84313726f, 0.93333334f, 1f), // dark grass
						   new UnityEngine.Color(0.81960785f, 1f, 0.9411765f, 1f),
						   new UnityEngine.Color(0.69803923f, 0.8627451f, 1f, 1f) },

						  { new UnityEngine.Color(0.8509804f, 0.92156863f, 1f, 1f), // light grass
						   new UnityEngine.Color(0.6666667f, 0.7921569f, 0.9843137f, 1f), // dark grass
						    new UnityEngine.Color(0.8745098f, 0.9764706f, 0.9882353f, 1f),
						   new UnityEngine.Color(0.47058824f, 0.7529412f, 0.99215686f, 1f) },

						  { new UnityEngine.Color(0.9098039f, 0.92156863f, 1f, 1f), // light grass
						   new UnityEngine.Color(0.7882353f, 0.7882353f, 0.94509804f, 1f), // dark grass
						    new UnityEngine.Color(0.8784314f, 0.92941177f, 0.9882353f, 1f),
						  new UnityEngine.Color(0.47058824f, 0.54509807f, 0.99215686f, 1f) },

						  { new UnityEngine.Color(0.8901961f, 0.9411765f, 0.8901961f, 1f), // light grass
						   new UnityEngine.Color(0.8117647f, 0.8666667f, 0.8117647f, 1f), // dark grass
						    new UnityEngine.Color(0.89411765f, 1f, 1f, 1f),
						   new UnityEngine.Color(0.63529414f, 0.76862746f, 1f, 1f) }

					},
					{ 
						{ new UnityEngine.Color(1f, 0.8980392f, 0.14901961f, 1f), // light grass
						   new UnityEngine.Color(0.8627451f, 0.77254903f, 0.09019608f, 1f), // dark grass
						   new UnityEngine.Color(0.8784314f, 0.9411765f, 0.9882353f, 1f),
						   new UnityEngine.Color(0.6784314f, 0.8980392f, 0.99215686f, 1f) },

						 { new UnityEngine.Color(0.9882353f, 0.80784315f, 0.08627451f, 1f), // light grass
						   new UnityEngine.Color(0.92941177f, 0.7372549f, 0.18039216f, 1f), // dark grass
						   new UnityEngine.Color(0.7529412f, 0.80784315f, 1f, 1f),
						   new UnityEngine.Color(0.7254902f, 0.7294118f, 1f, 1f) },

						 { new UnityEngine.Color(1f, 0.8784314f, 0.003921569f, 1f), // light grass
						   new UnityEngine.Color(0.9529412f, 0.77254903f, 0f, 1f), // dark grass
						   new UnityEngine.Color(1f, 0.9372549f, 0.6156863f, 1f),
						   new UnityEngine.Color(0.7529412f, 0.9137255f, 0.90588236f, 1f) },

						 { new UnityEngine.Color(0.93333334f, 0.85882354f, 0.38431373f, 1f), // light grass
						   new UnityEngine.Color(0.8509804f, 0.8f, 0.3529412f, 1f), // dark grass
						   new UnityEngine.Color(0.65882355f, 0.88235295f, 1f, 1f),
						   new UnityEngine.Color(0.62352943f, 0.80784315f, 1f, 1f) },

						  { new UnityEngine.Color(1f, 0.8666667f, 0.03529412f, 1f), // light grass
						   new UnityEngine.Color(0.9254902f, 0.78039217f, 0.1254902f, 1f), // dark grass
						   new UnityEngine.Color(0.98039216f, 1f, 0.6666667f, 1f),
						   new UnityEngine.Color(0.75686276f, 0.9411765f, 0.9607843f, 1f) },

						  { new UnityEngine.Color(0.99607843f, 0.77254903f, 0.08627451f, 1f), // light grass
						   new UnityEngine.Color(0.9137255f, 0.69803923f, 0f, 1f), // dark grass
						    new UnityEngine.Color(1f, 0.9372549f, 0.69803923f, 1f),
						   new UnityEngine.Color(0.83137256f, 0.90588236f, 0.96862745f, 1f) },

						  { new UnityEngine.Color(1f, 0.8980392f, 0.14901961f, 1f), // light grass
						   new UnityEngine.Color(0.8627451f, 0.77254903f, 0.09019608f, 1f), // dark grass
						    new UnityEngine.Color(0.88235295f, 0.9372549f, 0.9882353f, 1f),
						  new UnityEngine.Color(0.6784314f, 0.8980392f, 0.99215686f, 1f) },

						  { new UnityEngine.Color(0.85882354f, 0.5372549f, 0.047058824f, 1f), // light grass
						   new UnityEngine.Color(0.75686276f, 0.45490196f, 0f, 1f), // dark grass
						    new UnityEngine.Color(1f, 0.9254902f, 0.7294118f, 1f),
						   new UnityEngine.Color(0.7647059f, 1f, 0.92156863f, 1f) }
					}
		};
		
		public static float 							SPRITES_SCALE			        = 0.3f * (1.0f / 82.0f);  // the reference sprite width should be 1/82nd of the camera views
		/// <summary>
		/// Player sprite width in texture units; times SPRITES_SCALE it gives playerW, about 0.457
		/// road units, used in every player overlap test.
		/// </summary>
		public static float							SPRITES_PLAYER_STRAIGHT_w		= 125f;
		/// <summary>
		/// Background strip rectangles; Render passes its HILLS and TREES members to
		/// RenderInst.background.
		/// </summary>
		public static BACKGROUND_DEF					BACKGROUND						= new BACKGROUND_DEF(
															new RECT_DEF(   1,   1, 1023, 240 ),
															new RECT_DEF(   1, 352, 1023, 340 ),
															new RECT_DEF(   1, 256, 1023, 250 )
														);
		/// <summary>
		/// Scratch buffers for renderFinalLines' full-screen quad over the 480 by 320 virtual
		/// screen; that method rewrites them before each use.
		/// </summary>
		private float[] 								texCoords						= new float[]{ 0, 0, 1, 0, 0, 320, 1, 320 };
		private UnityEngine.Vector3[]					vertices						= new UnityEngine.Vector3[4]{ new UnityEngine.Vector3(0, 0, 0),
																								  new UnityEngine.Vector3((480 * 1) / 1, 0, 0),
																								  new UnityEngine.Vector3(0, (320 * 1) / 1, 0),
																								  new UnityEngine.Vector3((480 * 1) / 1, (320 * 1) / 1, 0)};
		
		/// <summary>
		/// Car types: 0 is the cop, and traffic picks type 1 or 2 from this table.
		/// </summary>
		public static int[] 							otherCarType					=  new int[]{ 0, 1, 2 };
		
		/// <summary>
		/// True while a head start applies; the many checks of headStartSegmentCar in update and
		/// Render switch traffic, coins and collisions off until the player reaches that segment.
		/// </summary>
		public bool 									headStartOn						= false;
		/// <summary>
		/// Frames in which a new lap cannot be counted, so passing segment 0 registers only once.
		/// </summary>
		public int 										loopCompletedCounter			= 0;
		/// <summary>
		/// Frames of the collected-coin HUD animation (30 per pickup) and how many have played;
		/// Render resets both when the animation ends.
		/// </summary>
		public static int 								coinRotateCounter				= 0;
		public static int 								coinRotatedCounter				= 0;
		/// <summary>
		/// Tutorial state: it counts from -20 to 70, then rests at checkpoints 70, 90, 120 and 150,
		/// where update freezes play until the matching touch or event moves it on. From 151 to 181
		/// the tutorial banner slides out and the tutorial ends.
		/// </summary>
		public int 										tutorialCounter					= 0;
		/// <summary>
		/// Mirrors keyHorn during one updateCars pass; when set at the end of the pass, both flags
		/// are cleared.
		/// </summary>
		public bool										KeyHornExecuted					= false;
		
		/// <summary>
		/// Width and height per car type; width × SPRITES_SCALE is the footprint in overlap tests,
		/// e.g. 127 × 0.3/82 ≈ 0.465 for type 0.
		/// </summary>
		public static int[,] 							otherCarSizes					= new int[,]{ { 127, 100 }, { 190, 155 }, { 127, 112 } };

		public int 										headStartMessageCounter			= 0;
		/// <summary>
		/// Selects the ending text shown by Render: 0 Game Over, 1 Fuel Empty, 2 Convict Escaped, 3
		/// Good Job.
		/// </summary>
		public int 										gameOverType					= 0;
		/// <summary>
		/// Last controller created by CreateGameControllerInstance; update reads fuelEmptyCounter
		/// through it.
		/// </summary>
		public static GameController 					gameInstance					= null;

		/// <summary>
		/// initInitialVariables must run first because reset builds the track and cars from the
		/// speeds, distances and flags it sets.
		/// </summary>
		public GameController() {
			initInitialVariables();
			ready();
			reset();
		}

		/// <summary>
		/// Builds a controller and also stores it in gameInstance.
		/// </summary>
		public static GameController CreateGameControllerInstance (int level)
		{
			return gameInstance = new GameController();
		}

		public bool												playingTutorial				= false;
		/// <summary>
		/// Returns every per-run value to its starting state from the selected car, map and mode.
		/// Its results feed reset: maxSpeed sets car speeds, distanceOfBlocks places the blocks and
		/// the cop, headStartOn keeps the head-start zone free of traffic.
		/// </summary>
		public void initInitialVariables()
		{
			fps								= 30;
			step							= 1 / fps;
			width							= 480;
			height							= 320;
			
			centrifugal						= Common.carProperties [Game.currentCar, 6];
			offRoadDecel					= 0.99f;
			skySpeed						= 0.001f;
			hillSpeed						= 0.002f;
			treeSpeed						= 0.003f;
			skyOffset						= 0;
			hillOffset						= 0;
			treeOffset						= 0;
			orginalBeforeBreakSpeed			= 0;
			
			background						= 0;
			sprites 						= 0;
			resolution						= 0;
			roadWidth						= 1750f;
			segmentLength					= 400f;
			rumbleLength					= 3;
			trackLength						= 0;
			lanes							= 3;
			fieldOfView						= 100;
			// The home screen uses a lower camera; resetCamera turns cameraHeight into playerZ,
			// about 963 on the home screen and about 1425 in play.
			cameraHeight					= Game.isHomeScreenVisible ? 850 : 1400;
			cameraDepth						= 0;
			drawDistance					= 60;
			playerXWithCurveOffset			= 0;
			playerX							= 0;
			curveOffset						= 0;
			playerZ							= 15f;
			fogDensity						= 5;
			// The home screen starts 50000 into the track rather than at the start.
			position						= Game.isHomeScreenVisible ? 50000 : 0;
			// Segment length over a multiple of step gives units per second; the only difference
			// between speed and maxSpeed is 2.3 versus 2.2, so a run starts at about 96% of top
			// speed, e.g. 4348 against 4545 when property 0 is 1.
			speed							= (segmentLength / (step * 2.3f * 1.2f)) * Common.carProperties [Game.currentCar, 0];
			maxSpeed						= (segmentLength / (step * 2.2f * 1.2f)) * Common.carProperties [Game.currentCar, 0];
			// Handling rates are fractions of maxSpeed so they scale with each car: at maxSpeed
			// 4545, accel is 909, breaking -4545, decel -455, off-road drag -2273 and offRoadLimit
			// 1515.
			accel							= maxSpeed / 5;
			breaking						= -maxSpeed;
			decel							= -maxSpeed / 10;
			offRoadDecel					= -maxSpeed/2;
			offRoadLimit					= maxSpeed/3f;
			// Base traffic count; resetCars triples it and scales it by track length.
			totalCars						= 200;
			
			currentLapTime					= 0;
			lastLapTime						= 0;
			hitImpact						= 0;
			
			keyLeft							= false;
			keyRight						= false;
			keyFaster						= false;
			keySlower						= false;
			keyHorn							= false;
			KeyHornExecuted					= true;
			hornCounter						= 0;

			UtilInst						= new Util();
			RenderInst						= new RenderHelper();
			
			gameOver						= false;
			copDistance						= 0;
			// Starting trail threshold; updateCars pulls it down to 150 above the real gap once
			// the chase runs.
			copDistanceLimit				= 6000;

			lastYTilt						= 0;
			coinsCollected					= 0;
			coinsLeft						= 0;
			prevCoinsLeft					= 0;
			coinLeftCounter					= 0;

			frameCounter					= 0;
			ActualMaxSpeed					= maxSpeed;
			// Length of the cop's opening phase in frames: none on the home screen, 300 in the
			// tutorial, 200 otherwise (about 6.7 seconds at 30 updates a second). A head start
			// shortens it to 100 below.
			copBackingCounter				= Game.isHomeScreenVisible ? 0 : (Game.tutorialOn ? 300 : 200);
			copLightCounter					= 0;
			loopsCompleted					= 0;
			fuelEmptyCounter				= 0;
			copSteerDirectionCounter		= 0;
			copSteerDirection				= 0;
			sideCopStuckCounter				= 0;
			// Stars already earned on this map; update counts up from here and resetSprites only
			// places flag banners still to be won.
			currentStars					= Common.starsCollected[Game.currentMap];
			currentMiles					= 0;
			gamePaused						= false;
			addAccelerationEffectCounter	= 0;
			prevHeroX						= 0;
			xCounter						= 0;
			xAcceleration					= 0;
			xHitImpact						= 0;
			gameOverCounter					= 0;
			gameOverSteeringPositive		= false;
			accerelatorSound				= false;
			hornSound						= false;
			skidLongSound					= 0;
			accelerationCounter				= 0;
			heroOutsideCounter				= 0;
			heroTiltCounter					= 0;
			delerationCounter				= 0;
			curveSkidCounter				= 0;
			// Starting below zero gives the tutorial banner 40 frames to slide in while the
			// counter climbs to 20.
			tutorialCounter					= -20;
			coinRotateCounter				= 0;
			coinRotatedCounter				= 0;
			// A head start only applies in a normal run and only if the car has a non-zero
			// head-start segment count.
			headStartOn						= (!Game.isHomeScreenVisible && !Game.tutorialOn) ? (Common.headStartSegmentCar[Game.currentCar] > 0) : false;
			// Car 9 has no blocks, so its cop is active from the first frame.
			blocksBroken					= (Game.currentCar == 9);
			if (!Game.isHomeScreenVisible && !Game.tutorialOn && headStartOn && Game.currentCar != 9) 
			{
				// With a head start the blocks sit just short of where it ends: headStart × 400 −
				// 800 − min(car × 100, 600). E.g. 500 segments for car 2 give 200000 − 800 − 200 =
				// 199000.
				distanceOfBlocks			= ((Common.headStartSegmentCar[Game.currentCar] * segmentLength) - (segmentLength * 2) - ((Game.currentCar * 100) >= 600 ? 600 : (Game.currentCar * 100)));
			} 
			else 
			{
				distanceOfBlocks			= 4000;
			}
			loopCompletedCounter			= 0;
			
			headStartMessageCounter			= 0;

			gameOverType					= 0;
			
			// A head start begins at full speed with a shorter opening phase for the cop.
			if (headStartOn) {
				copBackingCounter = 100;
				speed = maxSpeed;
			}
			
			if (Game.tutorialOn) {
				playingTutorial = true;
			} else {
				playingTutorial = false;
			}
		}
		
		/// <summary>
		/// Sliding a finger into the region below y 145 turns acceleration on without the other
		/// effects of OnFingerDown.
		/// </summary>
		public void					OnFingerMove (float oldLocationX, float oldLocationY, float newLocationX, float newLocationY) {
			if (newLocationY < 145f) {
				keyFaster = true;
			}
		}
		
		/// <summary>
		/// Ends a touch: it restores the standard rates and starts the return of the lean with
		/// accelerationCounter 3. If braking was active, shouldLast measures how far braking went
		/// past -maxSpeed, in multiples of maxSpeed (0 to 19 within its clamp). Below 5, decel and
		/// speed are adjusted from the speed lost since the touch began. E.g. breaking -3 ×
		/// maxSpeed gives shouldLast 2, decel = 50 × (start speed − speed) and speed regains a
		/// quarter of the loss.
		/// </summary>
		public void 				OnFingerUp (float locationX, float locationY) {
			decel = -maxSpeed/5;
			if (keySlower) {
				float shouldLast = (-maxSpeed - breaking)/(maxSpeed);
				if (shouldLast < 5 && shouldLast!=0) {
					decel = maxSpeed * (orginalBeforeBreakSpeed - speed) * 100f / (-maxSpeed - breaking);
					speed = speed + maxSpeed * (orginalBeforeBreakSpeed - speed) / (2 * (-maxSpeed - breaking));
				}
			}
			accel = maxSpeed/5;
			breaking = -maxSpeed;
			keyFaster = false;
			keySlower = false;
			accelerationCounter = 3;
		}
		
		/// <summary>
		/// Starts a touch. Below y 145 it accelerates: sound flag, a fresh acceleration effect if
		/// none is running, the lean starting at 7, and the current speed saved for OnFingerUp.
		/// Elsewhere it sounds the horn. A positive decel left by OnFingerUp is carried into accel.
		/// Tutorial checkpoints 70 (accelerate), 90 (horn), 120 and 150 (any touch) are released
		/// here.
		/// </summary>
		public void 				OnFingerDown (float locationX, float locationY) {
			keyFaster = false;
			keySlower = false;
			keyHorn = false;
			if (decel>0) {
				accel = maxSpeed/5 + decel;
			} else {
				accel = maxSpeed/5;
			}
			breaking = -maxSpeed;
			decel = -maxSpeed/5;
			if (Game.tutorialOn) {
				if (tutorialCounter==120) {
					tutorialCounter = 140;
				} else if (tutorialCounter==150) {
					tutorialCounter = 151;
				}
			}
			if (locationY < 145f) {
				accerelatorSound = true;
				keyFaster = true;
				if (addAccelerationEffectCounter <= 0) {
					addAccelerationEffectCounter = 11;
				}
				accelerationCounter = 7;
				orginalBeforeBreakSpeed = speed;
				if (Game.tutorialOn && tutorialCounter==70) {
					tutorialCounter = 71;
				}
			} else {								//Sound Horn
				keyHorn = true;
				hornCounter = 20;
				hornSound = true;
				if (Game.tutorialOn && tutorialCounter==90) {
					tutorialCounter = 91;
				}
			}
		}
		
		/// <summary>
		/// Low-pass filters the tilt: each reading counts 60% and the previous value 40%, e.g. a
		/// steady 0.5 from rest gives 0.3, 0.42, 0.468. Within ±0.07 both steer flags clear.
		/// Readings are ignored during a side-hit shove, after game over and while paused.
		/// </summary>
		public void					OnYTilt (float tilt) {
			if ((xCounter > 0) || gameOver || gamePaused) {
				return;
			}
			lastYTilt = (tilt * 0.6f) + 0.4f * lastYTilt;
			if (lastYTilt > 1) {
				lastYTilt = 1;
			}
			if (lastYTilt < -1) {
				lastYTilt = -1;
			}
			if (lastYTilt < -0.07) {
				keyLeft = true;
			} else if (lastYTilt > 0.07) {
				keyRight = true;
			} else
			{
				keyLeft = false;
				keyRight = false;
			}
		}
		
		/// <summary>
		/// Empties every list the controller owns and the per-segment lists, then clears the static
		/// helpers. Each loop's i++, i-- pair leaves the index at 0, so it keeps removing the first
		/// entry until the list is empty.
		/// </summary>
		public void					destroy () {
			//Clean Objects
			for (int i = 0; i < playerEffectsList.Count; i++, i--) {
				playerEffectsList.RemoveAt(i);
			}

			for (int i = 0; i < initialBlocksList.Count; i++, i--) {
				initialBlocksList.RemoveAt(i);
			}

			for (int i = 0; i < segments.Count; i++, i--) {
				SegmentType currSegment		= segments[i];
				
				for (int k = 0; k < currSegment.initialBlocksList.Count; k++, k--) {
					currSegment.initialBlocksList.RemoveAt(k);
				}

				for (int k = 0; k < currSegment.effectsList.Count; k++, k--) {
					currSegment.effectsList.RemoveAt(k);
				}

				for (int k = 0; k < currSegment.sprites.Count; k++, k--) {
					currSegment.sprites.RemoveAt(k);
				}
				
				currSegment.cars 			= null;
				
				for (int k = 0; k < currSegment.coins.Count; k++, k--) {
					currSegment.coins.RemoveAt(k);
				}

				segments.RemoveAt(i);
			}
			
			if (UtilInst != null) {
				UtilInst					= null;
			}
			
			if (RenderInst != null) {
				RenderInst					= null;
			}
		}

		public static void 			pause () {
			if (gamePaused) {
			}
		}
		
		/// <summary>
		/// Advances one frame by dt. Tutorial checkpoints and the game-over countdown come first
		/// and can return early; then the top speed and field of view, traffic through updateCars,
		/// the forward move, laps, miles and stars, steering and speed, coin pickup, collisions
		/// with cars in the segments around the player, the final clamps, effects, parallax, lap
		/// time and fuel. Collisions run after steering so they can override playerX and speed for
		/// this frame.
		/// </summary>
		public void					update (float dt) {
			// Passing 100 beyond distanceOfBlocks sets blocksBroken, which releases the cop in
			// updateCars.
			if (position > distanceOfBlocks+100) {
				blocksBroken				= true;
			}
			
			// The tutorial also advances by position: reaching segment 72 lifts the counter to 90,
			// reaching segment 108 lifts it to 150, each only if it is still lower.
			if (Game.tutorialOn && !gameOver) {
				if (tutorialCounter < 90) {
					SegmentType currentSegment	= findSegment(position + playerZ);
					if (currentSegment.index>=72) {
						tutorialCounter = 90;
					}
				}
				if (tutorialCounter < 150) {
					SegmentType currentSegment	= findSegment(position + playerZ);
					if (currentSegment.index>=108) {
						tutorialCounter = 150;
					}
				}
				// At the four checkpoints the whole update returns here, so the world stands still
				// while Render shows the prompt, until a touch or a coin moves the counter on.
				if (tutorialCounter==70 || tutorialCounter==90 || tutorialCounter==120 || tutorialCounter==150) {
					return;
				}
				// Only the stretch below 70 counts by frames; past it the counter changes only at
				// checkpoints.
				if (!gamePaused && !gameOver && tutorialCounter < 70) {
					tutorialCounter++;
				}
			}
			
			// After game over the scene keeps animating for 520 frames, even while paused: traffic
			// moves for the first 300 and the counter advances every frame.
			if (gameOver && gameOverCounter<520) {
				if (gameOverCounter < 300) {
					updateCarsGameOver (dt, findSegment(position + playerZ), SPRITES_PLAYER_STRAIGHT_w * SPRITES_SCALE);
				}
				gameOverCounter++;
				// At exactly 520 the run's miles and stars become the score and the game-over
				// screen opens; the block stops at 520, so this runs once.
				if (gameOverCounter==520)
				{
					float[] storedInfo = {currentMiles, currentStars};
					Game.currentScore = currentMiles;
					Game.currentStars = currentStars;
					RenderingEngine.rdrEngine.showGameOver();
				}
				// On every second frame before 470, two type 3 effects are placed 600 ahead of the
				// cop. The second one goes 0.1 to the left when the cop's steer is zero or
				// positive, and 0.1 to the right otherwise.
				if (cars.Count > 0 && gameOverCounter<470 && gameOverCounter%2==0) {
					OtherCars cop = cars[0];
					SegmentType copSegment   = findSegment(cop.z + 600);
					bool fromLeft = true;
					if (cop.steer < 0) {
						fromLeft				= false;
					}
					if (fromLeft)
					{
						addSegmentEffect(copSegment.index, 3, cop.offset,		60, 70, 11, cop.z + 600);
						addSegmentEffect(copSegment.index, 3, cop.offset-0.1f,	60, 70, 11, cop.z + 600);
					}
					else
					{
						addSegmentEffect(copSegment.index, 3, cop.offset, 	60, 60, 11, cop.z + 600);
						addSegmentEffect(copSegment.index, 3, cop.offset+0.1f, 	60, 70, 11, cop.z + 600);
					}
				}
			}
			
			// Nothing below runs while paused or after game over.
			if (gameOver || gamePaused) {
				return;
			}
			
			// Outside the home screen and for every car but car 9, the top speed rises over the
			// run and the field of view reacts to the cop's distance.
			if (!Game.isHomeScreenVisible && Game.currentCar!=9) {
				frameCounter++;
				// frameCounter/3 is integer division, so maxSpeed gains 1 every three frames: from
				// 4545 it reaches the 1.5× cap of about 6818 after some 6800 frames, roughly 227
				// seconds.
				maxSpeed 					= ActualMaxSpeed + frameCounter/3;
				if (maxSpeed > ActualMaxSpeed*1.5f) {
					maxSpeed 				= ActualMaxSpeed*1.5f;
				}
				// The field of view eases toward 125 by 0.5 a frame while the cop is within 2000
				// and back toward 100 beyond 2500; between the two it holds, which gives a dead
				// band rather than a single threshold.
				if (copDistance < 2000) {
					if (fieldOfView < 125f) {
						fieldOfView			+= 0.5f;
					}
				} else if (copDistance > 2500)
				{
					if (fieldOfView > 100) {
						fieldOfView			-= 0.5f;
					}
				}
				if (fieldOfView > 125) {
					fieldOfView				= 125;
				}
			}

			SegmentType playerSegment		= findSegment(position + playerZ);
			float playerW					= SPRITES_PLAYER_STRAIGHT_w * SPRITES_SCALE;
			// Speed as a fraction of maxSpeed, capped at 1; it scales tilt response, curve drift
			// and hit strength.
			float dangerLevel				= speed/maxSpeed;
			if (dangerLevel>1) {
				dangerLevel					= 1;
			}
			float collideLimit				= dt*2*dangerLevel;

			float oldPosition				= position;
			
			prevHeroX						= playerX;
			
	        // This guard recurs below: traffic, coins and collisions are live unless a head start
	        // is still running, that is, headStartOn is set, the player is short of the head-start
	        // segment and no lap is done.
	        if(!headStartOn || Common.headStartSegmentCar[Game.currentCar]<=playerSegment.index || loopsCompleted!=0)
			{
				updateCars(dt, playerSegment, playerW);
			}
			
			// The home screen only animates traffic; player physics, sounds and scoring stop here.
			if (Game.isHomeScreenVisible) {
				return;
			}
			
			if (accerelatorSound) {
				AudioManager.instance.accelaration.Play();
				accerelatorSound			= false;
			}
			if (hornSound) {
				AudioManager.instance.horn.Play();
				hornSound					= false;
			}
			// Forward move. Normal play moves dt × speed. A head start with more than 200 segments
			// to go jumps a fixed 1/80 of its length per frame, so most of it passes in about 80
			// frames; in the last 200 segments the step blends linearly toward maxSpeed × dt.
			if (!headStartOn || Common.headStartSegmentCar[Game.currentCar]<=playerSegment.index || loopsCompleted!=0) {
				position					= UtilInst.increase(position, dt * speed, trackLength);
			} else if (Common.headStartSegmentCar[Game.currentCar]-200 > playerSegment.index) {
				position					= UtilInst.increase(position, (Common.headStartSegmentCar[Game.currentCar] * segmentLength) / 80, trackLength);
			} else {
				float distance				= Common.headStartSegmentCar[Game.currentCar] - playerSegment.index;
				// E.g. a 1000-segment head start moves 1000 × 400 / 80 = 5000 per frame; 100
				// segments from its end the step is halfway between 5000 and maxSpeed × dt.
				float speedAdd				= ((Common.headStartSegmentCar[Game.currentCar] * segmentLength) / 80) + ((maxSpeed * dt) - ((Common.headStartSegmentCar[Game.currentCar] * segmentLength) / 80))*(200-distance)/200;
				position					= UtilInst.increase(position, speedAdd, trackLength);
			}

			SegmentType newSegment				= findSegment(position+playerZ);
			// A lap counts when the player's segment becomes 0 from another index; the 100-frame
			// counter blocks a second count in the same crossing.
			if (newSegment.index==0 && newSegment.index!=playerSegment.index && loopCompletedCounter<=0) {
				loopsCompleted++;
				loopCompletedCounter			= 100;
			}
			
			if (loopCompletedCounter<0) //Prevent Decrement issue
			{
				loopCompletedCounter 			= 0;
			}
			else if (loopCompletedCounter>0)
			{
				loopCompletedCounter			--;
			}

			// The player's segment (at position + playerZ) wraps before position does, and the lap
			// has already been counted by then. When the segment's start lies behind position, one
			// lap is taken back out, e.g. position 1599500 on a 1600000 track with playerZ 1425
			// gives segment 2, start 800, so loopsCompleted − 1 laps are added.
			if (position > newSegment.index * segmentLength && loopsCompleted > 0) {
				currentMiles						= (position + ((loopsCompleted-1) * trackLength))/(Common.SEGMENTSPERMILE * segmentLength);
			} else {
				currentMiles						= (position + (loopsCompleted * trackLength))/(Common.SEGMENTSPERMILE * segmentLength);
			}
			
			// Flags are checked from the current star count upward; flag distances are in
			// segments, so dividing by SEGMENTSPERMILE compares them in miles. Several flags
			// passed in one frame are all counted, and the first unreached flag ends the scan.
			for (int loop = currentStars; loop < Common.MAX_FLAGS_PER_MAP; loop++) {
				if ((Common.flagsDistances[Game.currentMap, loop]/Common.SEGMENTSPERMILE) <= currentMiles) {
					currentStars				= loop+1;
				} else {
					break;
				}
			}
			
			// Tilt steers only while moving, scaled by dangerLevel/15, so full tilt at top speed
			// moves about 0.067 a frame. The curve then pushes outward by dangerLevel² × curve ×
			// centrifugal / 36, so a slow car barely drifts.
			if(speed>0)
			{
				playerXWithCurveOffset   = playerXWithCurveOffset + ((lastYTilt*(dangerLevel/15)));
			}
			playerXWithCurveOffset	=playerXWithCurveOffset-(dangerLevel*dangerLevel*(playerSegment.curve*centrifugal/36f));
			// During a side-hit shove, each frame adds xAcceleration × xCounter × 0.06, strongest
			// first: with xAcceleration 0.043 and xCounter 18 the first push is about 0.046.
			// hitImpact rises from xHitImpact toward twice that as the counter runs down.
			if (xCounter > 0) {
				playerXWithCurveOffset  = playerXWithCurveOffset + (xAcceleration*xCounter*0.6f/10.0f); 
				xCounter				--;
				hitImpact				= (int)(xHitImpact * (1+ ((20-xCounter)/20f)));
			}
			playerX					= playerXWithCurveOffset + (curveOffset);
			
			// Both positions are clamped so that curveOffset cannot carry playerX past the road's
			// hard limit.
			playerX					= UtilInst.limit(playerX, -0.72f, 0.72f);
			playerXWithCurveOffset	= UtilInst.limit(playerXWithCurveOffset, -0.72f, 0.72f);
			
			// On the road, accelerating uses accel kept between maxSpeed/5 and 15 × maxSpeed. Off
			// the road (beyond ±0.56) the car only crawls back up toward maxSpeed/3.5 and gains
			// nothing if already faster.
			if (keyFaster)
			{
				if(playerX>-0.56f && playerX<0.56f)
				{
					accel 				= UtilInst.limit(accel, maxSpeed/5, maxSpeed*15);
					speed 				= UtilInst.accelerate(speed, accel, dt*5);
				}
				else if (speed < (maxSpeed/3.5))
				{
					// if you are out in the side acceleration should not exceed max speed/ 3.5
					speed 				= UtilInst.accelerate(speed, (maxSpeed/10), dt);
					speed 				= UtilInst.limit(speed, 0, maxSpeed/3.5f);
				}
			}
			else if (keySlower)
			{
				// Braking deepens each frame toward −20 × maxSpeed, so a long brake stops harder;
				// OnFingerUp reads how far it went.
				breaking 					= UtilInst.accelerate(breaking, -maxSpeed, dt*10);
				breaking 					= UtilInst.limit(breaking, -maxSpeed*20, -maxSpeed);
				speed 						= UtilInst.accelerate(speed, breaking, dt);
			}
			else
			{
				// With no input on the road, speed is driven by −decel. When decel is negative, as
				// initInitialVariables and OnFingerDown leave it, this pulls speed up toward
				// maxSpeed, and the clamp keeps it between a quarter of maxSpeed and maxSpeed.
				if(playerX>-0.56f && playerX<0.56f)
				{
					speed					= UtilInst.accelerate(speed, -decel, dt*20);
					speed 					= UtilInst.limit(speed, maxSpeed/4, maxSpeed);
				}
			}
			
			if (heroTiltCounter > 0) {
				heroTiltCounter				--;
			}
			
			if (heroOutsideCounter > 0) {
				heroOutsideCounter			--;
			}
			
			// Off the road: the sprite lean starts if it is not already held, the brake sound
			// plays at most every 10 frames when at top speed, and drag slows the car.
			if (playerX < -0.56 || playerX > 0.56) {
				if (delerationCounter < 4) {
					delerationCounter		= 7;
				}
				if (speed >= maxSpeed) {
					if (heroOutsideCounter <= 0) {
						AudioManager.instance.brakes.pitch = 0.9f + Common.rand.Next(10)/10.0f;
						AudioManager.instance.brakes.Play();
						heroOutsideCounter = 10;
					}
				}
				// Drag scales with speed/maxSpeed: at top speed it is the full offRoadDecel of
				// −maxSpeed/2, at half speed half of that.
				speed 						= UtilInst.accelerate(speed, offRoadDecel * (speed/maxSpeed), dt);
			} else if (delerationCounter>=4)
			{
				if (delerationCounter<=5) {
					delerationCounter		= 3;
				} else {
					delerationCounter		= 3-(delerationCounter-5);
				}
			}
			// Skid widens every overlap test; it grows with the curve and the tilt, e.g. curve 4
			// with tilt 0.9 gives 0.22 × (0.4 + 0.5) = 0.198, and its sign is dropped.
			float skidValue					= 0.22f * ((playerSegment.curve/10)+(lastYTilt/1.8f));
			if (skidValue < 0) {
				skidValue					= skidValue*-1;
			}

			// Coins Update
			if(!headStartOn || Common.headStartSegmentCar[Game.currentCar]<=playerSegment.index || loopsCompleted!=0)
			{
				for (int n = 0; n < playerSegment.coins.Count; n++) {
				CoinSprites cSprite		= playerSegment.coins[n];
				float cSpriteW			= cSprite.width * SPRITES_SCALE;
				if (UtilInst.overlap(playerX, playerW, cSprite.offset, cSpriteW, (0.8f + skidValue*10))) {
					// destroyed hides the coin and consumed gives it 10 frames of pickup
					// animation; a coin still animating cannot be taken again.
					if (!cSprite.destroyed && cSprite.consumed==0) {
						cSprite.destroyed	= true;
						cSprite.consumed	= 10;
						// A new HUD coin animation starts only when none is running.
						if (coinRotateCounter <=0) {
							coinRotateCounter = 30;
						}
						coinsCollected		++;
						// Taking a coin before the tutorial's coin step jumps the counter to
						// checkpoint 120.
						if (Game.tutorialOn && tutorialCounter<100) {
							tutorialCounter	= 120;
						}
						// Coins taken within 200 ms of each other form a streak that raises the
						// pitch: three coins 100 ms apart play at 0.7, 0.8 and 0.9.
						DateTime now	= DateTime.Now;
						if (now > counterLastCoin) {
							multiplierCoin			= 0;
						} else {
							multiplierCoin 			++;
						}
						counterLastCoin	= now.AddMilliseconds(200);
						// With no free coin channel (−1) the pickup is silent.
						int freeIndex		= AudioManager.instance.freeCoinSoundIndex();
						if (freeIndex != -1) {
							AudioManager.instance.coin[freeIndex].pitch	= 0.7f + (multiplierCoin/10.0f);
							AudioManager.instance.coin[freeIndex].Play();
						}
						break;// Only one coins is consumed at one time (for simplicity)
					}
				}
			}
		}

			// Collision with first car to front
			SegmentType carSegment				= segments[(playerSegment.index+1)%segmentCount];
			OtherCars eachCar					= carSegment.cars;
			
			// Overlap factor from the car's properties: half of property 9 for most cars, property
			// 10 for type 1.
			float dynamicCollide				= 0.5f * Common.carProperties[Game.currentCar, 9];
			float otherW;
		if(!headStartOn || Common.headStartSegmentCar[Game.currentCar]<=playerSegment.index || loopsCompleted!=0)
			{
			while (eachCar!=null)
			{
				dynamicCollide					= 0.5f * Common.carProperties[Game.currentCar, 9];
				if (eachCar.type == 1) {
					dynamicCollide				= Common.carProperties[Game.currentCar, 10];
				}
				otherW							= otherCarSizes[eachCar.type, 0] * SPRITES_SCALE;
				// Cars further ahead than property 8 are skipped; list order is not by z, so the
				// walk moves on instead of stopping.
				if (eachCar.z - position - playerZ > Common.carProperties[Game.currentCar, 8])
				{
					if (eachCar.nextCarExist) {
						eachCar					= eachCar.nextOtherCar;
					}
					else
					{
						break;
					}
				}
				else
				{
					// The player strikes a car from behind only when faster and overlapping.
					// Against traffic the player is stopped and position set to car.z − 1.5 ×
					// playerZ, leaving the player half a playerZ behind the car; the final clamp
					// later lifts speed back to maxSpeed/4. The cop only takes the jolt and the
					// speed change.
					if (speed>eachCar.speedCar && UtilInst.overlap(playerX, playerW, eachCar.offset, otherW, dynamicCollide+skidValue))
					{
						if (eachCar.type!=0) {
							speed					= 0;
							position				= UtilInst.increase(eachCar.z, -playerZ*1.5f, trackLength);
							AudioManager.instance.brakes.pitch	= 0.9f + Common.rand.Next(10)/10.0f;
							AudioManager.instance.brakes.Play();
						}
						AudioManager.instance.crash_front.pitch	= 0.9f + Common.rand.Next(10)/10.0f;
						AudioManager.instance.crash_front.Play();

						// Jolts push the two apart: car offset 0.3 against playerX 0.1 at full
						// speed gives the car +8 and the player −8.
						eachCar.hitImpact		= (int) ((eachCar.offset - playerX) * 42 * dangerLevel);
						hitImpact				= (int) ((playerX - eachCar.offset) * 42 * dangerLevel);
						// The struck car speeds up by half to pull away; the cop's net change is
						// 1.5 × 0.8 = 1.2.
						eachCar.speedCar		*= 1.5f;
						if (eachCar.type==0) {
							eachCar.speedCar	*= 0.8f;
						}
						break;
					}
					else
					{
						if (eachCar.nextCarExist) {
							eachCar				= eachCar.nextOtherCar;
						}
						else
						{
							break;
						}
					}
				}
			}
		}

			// Coins Update
			if(!headStartOn || Common.headStartSegmentCar[Game.currentCar]<=playerSegment.index || loopsCompleted!=0)
			{
				// The pickup is repeated for the next segment's coins, so a coin just ahead of the
				// player's segment is also taken this frame.
				for (int n = 0; n < carSegment.coins.Count; n++) {
					CoinSprites cSprite		= carSegment.coins[n];
					float cSpriteW			= cSprite.width * SPRITES_SCALE;
					if (UtilInst.overlap(playerX, playerW, cSprite.offset, cSpriteW, (0.8f + skidValue*10))) {
						if (!cSprite.destroyed && cSprite.consumed==0) {
							cSprite.destroyed	= true;
							cSprite.consumed	= 10;
							if (coinRotateCounter <=0) {
								coinRotateCounter = 30;
							}
							coinsCollected		++;
							if (Game.tutorialOn && tutorialCounter<100) {
								tutorialCounter	= 120;
							}
							DateTime now	= DateTime.Now;
							if (now > counterLastCoin) {
								multiplierCoin			= 0;
							} else {
								multiplierCoin 			++;
							}
							counterLastCoin	= now.AddMilliseconds(200);
							int freeIndex		= AudioManager.instance.freeCoinSoundIndex();
							if (freeIndex != -1) {
								AudioManager.instance.coin[freeIndex].pitch	= 0.7f + (multiplierCoin/10.0f);
								AudioManager.instance.coin[freeIndex].Play();
							}
							break;// Only one coins is consumed at one time (for simplicity)
						}
					}
				}
			}

			// Collision with Second car to front
			carSegment				= segments[(playerSegment.index+2)%segmentCount];
			eachCar					= carSegment.cars;
			dynamicCollide			= 0.5f*Common.carProperties[Game.currentCar, 9];
		if(!headStartOn || Common.headStartSegmentCar[Game.currentCar]<=playerSegment.index || loopsCompleted!=0)
			{
			while (eachCar!=null)
			{
				dynamicCollide				= 0.5f*Common.carProperties[Game.currentCar, 9];
				if (eachCar.type == 1) {
					dynamicCollide			= Common.carProperties[Game.currentCar, 10];
				}
				otherW						= otherCarSizes[eachCar.type, 0] * SPRITES_SCALE;
				if (eachCar.z - position - playerZ > Common.carProperties[Game.currentCar, 8])
				{
					if (eachCar.nextCarExist) {
						eachCar				= eachCar.nextOtherCar;
					}
					else
					{
						break;
					}
				}
				else
				{
					if (speed>eachCar.speedCar && UtilInst.overlap(playerX, playerW, eachCar.offset, otherW, dynamicCollide+skidValue))
					{
						if(eachCar.type!=0)
						{
							speed				= 0;
							position			= UtilInst.increase(eachCar.z, -playerZ*1.5f, trackLength);
							AudioManager.instance.brakes.pitch	= 0.9f + Common.rand.Next(10)/10.0f;
							AudioManager.instance.brakes.Play();
						}
						AudioManager.instance.crash_front.pitch	= 0.9f + Common.rand.Next(10)/10.0f;
						AudioManager.instance.crash_front.Play();

						eachCar.hitImpact	= (int) ((eachCar.offset - playerX) * 46 * dangerLevel);
						hitImpact			= (int) ((playerX - eachCar.offset) * 46 * dangerLevel);
						eachCar.speedCar	*= 1.5f;
						break;
					}
					else
					{
						if (eachCar.nextCarExist) {
							eachCar			= eachCar.nextOtherCar;
						}
						else
						{
							break;
						}
					}
				}
			}
		}

			// Collision with car you at currently
			carSegment				= segments[playerSegment.index];
			// Cars beside the player. distZ is how far the player is past the car (negative means
			// the car is ahead); distX is ten times the sideways movement of both this frame, at
			// least 0.8, and scales how hard the shove is.
			eachCar					= carSegment.cars;
		if(!headStartOn || Common.headStartSegmentCar[Game.currentCar]<=playerSegment.index || loopsCompleted!=0)
			{
			while (eachCar!=null)
			{
				dynamicCollide				= 0.5f*Common.carProperties[Game.currentCar, 9];
				if (eachCar.type == 1) {
					dynamicCollide			= Common.carProperties[Game.currentCar, 10];
				}
				float distZ					= (position + playerZ) - eachCar.z;
				float distX					= (eachCar.offset - eachCar.prevCarX) + (playerX - prevHeroX);
				distX						*= 10;
				if (distX < 0) {
					distX					*= -1;
				}
				if (distX < 0.8f) {
					distX					= 0.8f;
				}
				// Only cars from 200 ahead of the player to property 8 behind it are tested.
				if (distZ > Common.carProperties[Game.currentCar, 8] || distZ < -200)
				{
					if (eachCar.nextCarExist) {
						eachCar				= eachCar.nextOtherCar;
					}
					else
					{
						break;
					}
				}
				else
				{
					otherW			= otherCarSizes[eachCar.type, 0] * SPRITES_SCALE;
					// Side contact with the cop uses a factor 0.1 tighter. If the cop is more than
					// 150 ahead, the player is moved level with it. Then both are shoved apart: at
					// the minimum distX of 0.8, xCounter is 18, xAcceleration ±0.043, the player
					// shifts 0.04 at once and the cop 0.08 the other way, and speed drops 10%.
					if (eachCar.type == 0) {
						if (UtilInst.overlap(playerX, playerW, eachCar.offset, otherW, dynamicCollide-0.1f+skidValue)) {
							if (distZ < -150) {
								position				= UtilInst.increase(eachCar.z, -playerZ, trackLength);
							}
							
							eachCar.hitImpact = (int) ((eachCar.offset - playerX) * 10 * dangerLevel * distX);
							hitImpact				= (int) ((playerX - eachCar.offset) * 42 * distX);
							
							xHitImpact				= -hitImpact;
							xCounter				= (int) (10 + 10*distX);
							AudioManager.instance.skid_long.Play();
							if (eachCar.offset > playerX) {
								playerXWithCurveOffset	-= 0.05f * distX;
								xAcceleration			= -0.015f -0.035f*distX;
							} else {
								playerXWithCurveOffset	+= 0.05f * distX;
								xAcceleration			= 0.015f +0.035f*distX;
							}
							// With tilt cleared and OnYTilt ignored while xCounter is positive,
							// the shove alone steers the car for those frames.
							lastYTilt				= 0;
							
							speed					*= 0.9f;
							if (eachCar.type==0 && distZ > -150) {
								if (eachCar.offset > playerX) {
									eachCar.offset			+= 0.1f*distX;
								} else {
									eachCar.offset			-= 0.1f*distX;
								}
							}
							// A cop shoved beyond ±0.55 loses 40% of its speed.
							if (eachCar.offset > 0.55 || eachCar.offset < -0.55) {
								eachCar.speedCar			*= 0.6f;
							}
							AudioManager.instance.crash_front.pitch	= 0.9f + Common.rand.Next(10)/10.0f;
							AudioManager.instance.crash_front.Play();
							break;
						}
					} else if (speed < eachCar.speedCar) {
						if (UtilInst.overlap(playerX, playerW, eachCar.offset, otherW, dynamicCollide+skidValue)) {
							if(eachCar.type!=0 || distZ < -150)
							{
								speed						= 0;
								position					= UtilInst.increase(eachCar.z, -playerZ, trackLength);
								AudioManager.instance.brakes.pitch	= 0.9f + Common.rand.Next(10)/10.0f;
								AudioManager.instance.brakes.Play();
							}

							eachCar.hitImpact			= (int) ((eachCar.offset - playerX) * 42 * dangerLevel);
							hitImpact					= (int) ((playerX - eachCar.offset) * 46 * dangerLevel);
							
							if (eachCar.offset > playerX) {
								playerXWithCurveOffset		-= 0.15f;
							} else {
								playerXWithCurveOffset		+= 0.15f;
							}
							eachCar.speedCar			*= 1.2f;
							AudioManager.instance.crash_front.pitch	= 0.9f + Common.rand.Next(10)/10.0f;
							AudioManager.instance.crash_front.Play();

							if (eachCar.type==0 && distZ > -150) {
								eachCar.speedCar		*= 0.6f;
								if (eachCar.offset > playerX) {
									eachCar.offset	+= 0.15f;
								} else {
									eachCar.offset	-= 0.15f;
								}
							}
							break;
						}
					}
					if (eachCar.nextCarExist) {
						eachCar					= eachCar.nextOtherCar;
					}
					else
					{
						break;
					}
				}
			}
		}

			// Collision with dude infont of you
			carSegment				= segments[(playerSegment.index-1+segmentCount)%segmentCount];
			eachCar					= carSegment.cars;
		if(!headStartOn || Common.headStartSegmentCar[Game.currentCar]<=playerSegment.index || loopsCompleted!=0)
			{
			while (eachCar!=null)
			{
				if (eachCar.type != 1) {
					if (eachCar.nextCarExist) {
						eachCar					= eachCar.nextOtherCar;
					} else {
						break;
					}
				} else {
					dynamicCollide					= 0.5f*Common.carProperties[Game.currentCar, 9];
					if (eachCar.type == 1) {
						dynamicCollide			= Common.carProperties[Game.currentCar, 10];
					}
					otherW							= otherCarSizes[eachCar.type, 0] * SPRITES_SCALE;
					float distX						= (eachCar.offset - eachCar.prevCarX) + (playerX - prevHeroX);
					distX							*= 10;
					if (distX < 0) {
						distX						*= -1;
					}
					if (distX < 0.8f) {
						distX						= 0.8f;
					}
					if ((position + playerZ) - eachCar.z > 1750f)
					{
						if (eachCar.nextCarExist) {
							eachCar					= eachCar.nextOtherCar;
						}
						else
						{
							break;
						}
					}
					else
					{
						if (speed<eachCar.speedCar && eachCar.type!=0 && UtilInst.overlap(playerX, playerW, eachCar.offset, otherW, dynamicCollide+skidValue))
						{
							if(eachCar.type!=0)
							{
								speed				= 0;
								position			= UtilInst.increase(eachCar.z, -playerZ*1.5f, trackLength);
								AudioManager.instance.brakes.pitch	= 0.9f + Common.rand.Next(10)/10.0f;
								AudioManager.instance.brakes.Play();
							}
							eachCar.hitImpact		= (int) ((eachCar.offset - playerX) * 46 * dangerLevel);
							hitImpact				= (int) ((playerX - eachCar.offset) * 46 * dangerLevel);

							eachCar.speedCar		*= 0f;
							AudioManager.instance.crash_front.pitch	= 0.9f + Common.rand.Next(10)/10.0f;
							AudioManager.instance.crash_front.Play();

							break;
						}
						else if (eachCar.type == 0 && UtilInst.overlap(playerX, playerW, eachCar.offset, otherW, dynamicCollide-0.1f+skidValue))
						{
							if (playerX < eachCar.offset) {
								playerX					-= 0.05f * distX;
								eachCar.offset			+= 0.1f * distX;
								xAcceleration			= -0.015f -0.035f*distX;

							} else if (playerX > eachCar.offset) {
								playerX					+= 0.05f * distX;
								eachCar.offset			-= 0.1f * distX;
								xAcceleration			= 0.015f +0.035f*distX;
							}
							if (eachCar.offset > 0.55 || eachCar.offset < -0.55) {
								eachCar.speedCar			*= 0.6f;
							}
							lastYTilt				= 0;
							
							eachCar.hitImpact = (int) ((eachCar.offset - playerX) * 5 * dangerLevel * distX);
							hitImpact				= (int) ((playerX - eachCar.offset) * 42 * distX);

							xHitImpact				= -hitImpact;
							xCounter				= (int) (10 + 6*distX);
							speed					*= 0.9f;
							AudioManager.instance.crash_front.pitch	= 0.9f + Common.rand.Next(10)/10.0f;
							AudioManager.instance.crash_front.Play();
							
							AudioManager.instance.skid_long.Play();
							break;

						}
						if (eachCar.nextCarExist) {
							eachCar				= eachCar.nextOtherCar;
						}
						else
						{
							break;
						}
					}
				}
			}
		}
			// Impact of tree on sides
			playerX				= playerXWithCurveOffset + (curveOffset);

			playerX				= UtilInst.limit(playerX, -0.72f, 0.72f);
			playerXWithCurveOffset	= UtilInst.limit(playerXWithCurveOffset, -0.72f, 0.72f);

			// Final speed range for the frame: maxSpeed/4 to 1.2 × maxSpeed, so a car stopped by a
			// collision keeps a quarter of top speed, about 1136 at maxSpeed 4545.
			speed				= UtilInst.limit(speed, maxSpeed/4, maxSpeed*1.2f);

			// Depth offset for effects drawn with the player, chosen by the segment's slope: 1200
			// uphill, 400 downhill, 600 on the flat.
			float heroRelativeBottom	= 1200f;
			
			if ((playerSegment.p2.world.y - playerSegment.p1.world.y) > 0) {
				heroRelativeBottom		= 1200f;
			} else if ((playerSegment.p2.world.y - playerSegment.p1.world.y) < 0) {
				heroRelativeBottom		= 400f;
			} else {
				heroRelativeBottom		= 600f;
			}

			// Beyond ±0.62 a type 2 effect is left 0.35 further out on that side, ahead of the
			// player.
			if (playerX > 0.62) {
				addSegmentEffect(playerSegment.index, 2, playerX + 0.35f, 30, 35, 9, position + playerZ + 50 + ((Game.currentCar!=1) ? heroRelativeBottom : heroRelativeBottom));
			} else if (playerX < -0.62)
			{
				addSegmentEffect(playerSegment.index, 2, playerX - 0.35f, 30, 35, 9, position + playerZ + 50 + ((Game.currentCar!=1) ? heroRelativeBottom : heroRelativeBottom));
			}
			
			// Un-skid
			if (curveSkidCounter > 0) {
				curveSkidCounter--;
			}
			// Curve skid: on a curve of 2 or more while accelerating, or while a jolt is active,
			// two type 1 effects are placed per frame. The sound needs a curve above 3,
			// acceleration and the 5-frame cooldown.
			if (((playerSegment.curve <= -2f || playerSegment.curve >= 2f) && keyFaster) || hitImpact!=0)  {
				if (curveSkidCounter<=0 ) {
					if (playerSegment.curve>3 || playerSegment.curve<-3)
					{
						if(keyFaster)
						{
							AudioManager.instance.skid.volume = 0.3f;
							AudioManager.instance.skid.pitch = 0.5f + Common.rand.Next(10)/100.0f;
							AudioManager.instance.skid.Play();
							curveSkidCounter = 5;
						}
					}
				}
				// The side comes from the curve when it exceeds ±2, otherwise a negative jolt
				// flips it to the right-hand pattern.
				bool fromLeft	= true;
				if (playerSegment.curve>2f) {
					fromLeft = true;
				} else if (playerSegment.curve<-2f)
				{
					fromLeft = false;
				} else if (hitImpact<0)
				{
					fromLeft = false;
				}
				if (fromLeft)
				{
					addSegmentEffect(playerSegment.index, 1, playerX-0.2f+(0.5f+playerX)*0.4f, 30, 35, 11, position + playerZ + ((Game.currentCar!=1) ? heroRelativeBottom : heroRelativeBottom));
					addSegmentEffect(playerSegment.index, 1, playerX-0.3f+(0.5f+playerX)*0.44f, 30, 35, 11, position + playerZ + ((Game.currentCar!=1) ? heroRelativeBottom : heroRelativeBottom));
				}
				else
				{
					addSegmentEffect(playerSegment.index, 1, playerX+0.2f+(-0.5f+playerX)*0.3f,	30, 35, 11, position + playerZ + ((Game.currentCar!=1) ? heroRelativeBottom : heroRelativeBottom));
					addSegmentEffect(playerSegment.index, 1, playerX+0.3f+(-0.5f+playerX)*0.3f,	30, 35, 11, position + playerZ + ((Game.currentCar!=1) ? heroRelativeBottom : heroRelativeBottom));
				}
			} else if ((lastYTilt > 0.6f || lastYTilt < -0.6f)) {
				if (heroTiltCounter <= 0) {
						AudioManager.instance.skid.volume = 0.6f;
						AudioManager.instance.skid.pitch = 0.5f + Common.rand.Next(10)/100.0f;
						AudioManager.instance.skid.Play();
						heroTiltCounter = 10;
				}
				bool fromDir = true;
				if (lastYTilt < 0) {
					fromDir = false;
				}
				if (fromDir)
				{
					addSegmentEffect(playerSegment.index, 1, playerX - 0.1f, 30, 35, 11, position + playerZ + ((Game.currentCar!=1) ? heroRelativeBottom : heroRelativeBottom));
					addSegmentEffect(playerSegment.index, 1, playerX - 0.2f, 30, 35, 11, position + playerZ + ((Game.currentCar!=1) ? heroRelativeBottom : heroRelativeBottom));
				}
				else
				{
					addSegmentEffect(playerSegment.index, 1, playerX + 0.2f, 30, 35, 11, position + playerZ + ((Game.currentCar!=1) ? heroRelativeBottom : heroRelativeBottom));
					addSegmentEffect(playerSegment.index, 1, playerX + 0.3f, 30, 35, 11, position + playerZ + ((Game.currentCar!=1) ? heroRelativeBottom : heroRelativeBottom));

				}
			}

			// Background layers scroll with curve × distance moved in segments, faster for nearer
			// layers: a frame of 151.5 on a curve of 4 shifts the sky 0.0015, the hills 0.003 and
			// the trees 0.0045.
			skyOffset					= UtilInst.increase(skyOffset,  skySpeed * playerSegment.curve * (position-oldPosition)/segmentLength, 1);
			hillOffset					= UtilInst.increase(hillOffset, hillSpeed * playerSegment.curve * (position-oldPosition)/segmentLength, 1);
			treeOffset					= UtilInst.increase(treeOffset, treeSpeed * playerSegment.curve * (position-oldPosition)/segmentLength, 1);
			
			// Lap time runs once the camera is past playerZ; crossing playerZ again after a wrap
			// files the running time as lastLapTime and restarts it.
			if (position > playerZ) {
				if (currentLapTime != 0 && (oldPosition < playerZ)) {
					lastLapTime			= currentLapTime;
					currentLapTime		= 0;
				} else {
					currentLapTime		+= dt;
				}
			}
			// Fuel = coins collected + starting fuel (property 2, or 102/property 1 in the
			// tutorial) + head-start segments/property 1 − segments driven/property 1, laps
			// included. E.g. property 1 of 10, property 2 of 50, segment 300, no laps and 5 coins
			// give 25.
			coinsLeft						= (int)(coinsCollected + (!playingTutorial ? Common.carProperties[Game.currentCar, 2] : 102f/Common.carProperties[Game.currentCar, 1]) + (!headStartOn ? 0 : Common.headStartSegmentCar[Game.currentCar]/Common.carProperties[Game.currentCar, 1]) - (playerSegment.index/Common.carProperties[Game.currentCar, 1]) - ((loopsCompleted*segmentCount)/Common.carProperties[Game.currentCar, 1]));
			// During a head start, fuel stays at the starting amount.
			if (!Game.tutorialOn && !Game.isHomeScreenVisible && headStartOn && Common.headStartSegmentCar[Game.currentCar]>playerSegment.index && loopsCompleted==0) {
				coinsLeft					= (int)(Common.carProperties[Game.currentCar, 2]);
			}
			// Fuel is capped at property 3; the excess is taken back out of coinsCollected so
			// coins above a full tank are not banked, e.g. 53 against a cap of 50 removes 3.
			if (coinsLeft > Common.carProperties[Game.currentCar, 3]) {
				coinsCollected				-= (int)(coinsLeft - Common.carProperties[Game.currentCar, 3]);
				coinsLeft					= (int)Common.carProperties[Game.currentCar, 3];
			}
			if (coinsLeft < 0) {
				coinsLeft					= 0;
			}
			if (coinsLeft > 12) {
				coinLeftCounter				= 0;
			}
			if (coinsLeft < 10 && coinLeftCounter == 0) {
				AudioManager.instance.fuel_low.Play();
				coinLeftCounter				= 5;
			}
			// Empty fuel ends a car 9 run at once (the countdown starts at 470). Other cars keep
			// driving at maxSpeed/2 or maxSpeed/4, picked from fuelEmptyCounter modulo 6 (2 to 5
			// give half), until the cop ends the run.
			if (coinsLeft<=0 && !Game.isHomeScreenVisible) {
				if (Game.currentCar!=9) {
					gameOverType				= 1;
					speed						= gameInstance.fuelEmptyCounter%6 >= 2 ? maxSpeed/2 : maxSpeed/4;
				} else {
					gameOverType				= 1;
					AudioManager.instance.StopGameplaySTK();
					AudioManager.instance.game_over.Play();
					gameOver					= true;
					gameOverCounter				= 470;
				}
			}
		}

		/// <summary>
		/// Moves every car one frame and keeps each segment's list in step with the cars' z. For
		/// each car: find its segment, get a steer from updateCarOffset, apply the cop's steering
		/// rules, move it, find its new segment, resolve cop bumps into traffic, decay hitImpact,
		/// relink it if its segment changed, run lane changes for type 2, and update copDistance
		/// and the end conditions from the cop.
		/// </summary>
		public void updateCars (float dt, SegmentType playerSegment, float playerW) {
			// KeyHornExecuted mirrors keyHorn for this pass; if set, the end of the pass clears
			// both, so one horn press acts on a single pass.
			if (keyHorn) {
				KeyHornExecuted				= true;
			} else {
				KeyHornExecuted				= false;
			}
			
			for (int n = 0; n < cars.Count; n++) {
				OtherCars car				= cars[n];
				// The cop is frozen until the blocks are broken, except for car 9.
				if (car.type == 0 && !blocksBroken && Game.currentCar != 9) {
					continue;
				}
				
				SegmentType findSegType;
				// A car is looked up again only once it has passed the end of its cached segment or
				// wrapped back to the track start. If it is still within the next segment, that one
				// is taken directly instead of calling findSegment. Car 0, the cop, is always looked
				// up in full because it can move more than one segment in a frame.
				if (car.segmentIndex*segmentLength + segmentLength <= car.z || car.z < car.segmentIndex*segmentLength || n==0) {
					//Optimization
					if (car.segmentIndex*segmentLength + (2*segmentLength) >= car.z && n!=0) {
						findSegType			= segments[(car.segmentIndex+1)%segmentCount];
					} else {
						findSegType			= findSegment(car.z);
					}
				} else {
					findSegType				= segments[car.segmentIndex];
				}
			
				// The offset before this frame's steer is kept so side collisions can measure the
				// car's sideways speed.
				car.prevCarX				= car.offset;
				car.steer					= updateCarOffset(car, findSegType, playerSegment, playerW);
				// Zero steer frames are counted to detect a cop stuck at the edge.
				if (car.type == 0) {
					if (car.steer == 0) {
						sideCopStuckCounter++;
					} else {
						sideCopStuckCounter	= 0;
					}
					
					// A recorded direction holds for two updates: while copSteerDirectionCounter
					// runs down, a steer that reverses it is replaced by the recorded one, and a
					// cop close by (copDistance under 500, or above −4000 for car 9) slows to 70%.
					// When the counter is out, the current steer is recorded and the window
					// restarts.
					if (copSteerDirectionCounter>0) {
						copSteerDirectionCounter--;
						if (copSteerDirection > 0) {
							if (car.steer < 0) {
								car.steer		= copSteerDirection;

								if (Game.currentCar!=9) {
									if (copDistance < 500) {
										car.speedCar*= 0.7f;
									}
								} else if (copDistance > -4000) {
									car.speedCar*= 0.7f;
								}
								
							}
						} else if (copSteerDirection < 0)
						{
							if (car.steer > 0 ) {
								car.steer		= copSteerDirection;
								
								if (Game.currentCar!=9) {
									if (copDistance < 500) {
										car.speedCar*= 0.7f;
									}
								} else if (copDistance > -4000) {
									car.speedCar*= 0.7f;
								}
							}
						}
					} else {
						copSteerDirectionCounter = 2;
						copSteerDirection	= car.steer;
					}
					
					// After more than six updates without steering, a cop past ±0.56 turns back in
					// at 0.05 an update.
					if (sideCopStuckCounter > 6) {
						if (car.offset > 0.56) {
							car.steer		= -0.05f;
						} else if (car.offset < -0.56) {
							car.steer		= 0.05f;
						}
					}
					
					// In the opening phase the cop is steered gently back inside ±0.4.
					if (copBackingCounter>0) {
						if (car.offset < -0.4) {
							car.steer		= 0.01f;
						} else if (car.offset > 0.4) {
							car.steer		= -0.01f;
						}
					}
				} else if (Game.tutorialOn && tutorialCounter<=89) {
					continue;
				}
				car.offset					+= car.steer;
				
				if (car.type==0) { //cop
					// Chase phase: below half its target speed the cop gains 0.6% of it per
					// update, otherwise it closes 1% of the gap to the target.
					speedActualCop				= maxSpeed * 1.02f;
					car.actualSpeed				= speedActualCop;
					float initialSpeed			= car.speedCar;
					if (copBackingCounter<0) {
						if (car.speedCar > (car.actualSpeed/2)) {
							if (car.speedCar != car.actualSpeed) {
								car.speedCar		+= (car.actualSpeed - car.speedCar)/100f;
							}
							if (Game.currentCar!=9 && copDistance > copDistanceLimit) {
								// Far behind the trail threshold, this update's move is boosted by
								// copDistance/10000, e.g. 3000 behind gives 1.3 times;
								// initialSpeed is the speed before this update's easing, so the
								// easing shows from the next update.
								initialSpeed		*= 1 + (copDistance/10000f);
							}
						} else {
							car.speedCar			+= (car.actualSpeed*0.006f);
						}
						
						// From 2000 behind, the cop runs at exactly its target speed.
						if (copDistance >= 2000) {
							car.speedCar			= car.actualSpeed;
						}
						
						car.z					= UtilInst.increase(car.z, dt*initialSpeed, trackLength);
					} else {
						// Opening phase: the cop closes 1% of the gap to maxSpeed per update while
						// the counter runs down.
						if (car.speedCar != maxSpeed) {
							car.speedCar		+= (maxSpeed - car.speedCar)/100f;
						}
						copBackingCounter--;
						car.z					= UtilInst.increase(car.z, dt*car.speedCar, trackLength);
						// Going faster than maxSpeed during the opening phase ends it at once,
						// outside the tutorial.
						if (speed > (maxSpeed+1.0f) && !Game.tutorialOn) {
							copBackingCounter	= -1;
						}
					}
				} else {
					// Traffic moves at its current speed and then closes 1% of the gap to its own
					// cruising speed, so boosts from hits fade over many frames.
					car.z					= UtilInst.increase(car.z, dt*car.speedCar, trackLength);
					if (car.speedCar != car.actualSpeed) {
						car.speedCar		+= (car.actualSpeed - car.speedCar)/100f;
					}
					
					// Horn: a type 2 car up to 8 segments ahead that overlaps the player is sped
					// to 1.5 times the player's speed or maxSpeed, whichever is higher.
					if(car.type==2) {
						if (keyHorn || KeyHornExecuted) {
							if (findSegType.index < (playerSegment.index+8) && findSegType.index >= playerSegment.index && UtilInst.overlap(playerX, playerW, car.offset, otherCarSizes[car.type,0] * SPRITES_SCALE, 0.6f)) {
								car.speedCar	= ((speed<maxSpeed)?maxSpeed:speed)*1.5f;
							}
						}
					}
				}

				SegmentType newSegType;
				// Same lookup rule as before the move, now for the car's new z.
				if (n==0 || car.segmentIndex*segmentLength + segmentLength <= car.z || car.z < car.segmentIndex*segmentLength) {
					//Optimization
					if (car.segmentIndex*segmentLength + (2*segmentLength) >= car.z && n!=0) {
						newSegType			= segments[(car.segmentIndex+1)%segmentCount];
					} else {
						newSegType			= findSegment(car.z);
					}
				} else {
					newSegType				= findSegType;
				}
				car.segmentIndex			= newSegType.index;
				// Fraction of the way through the new segment, used for drawing the car.
				car.percent					= (car.z - newSegType.index*segmentLength) / segmentLength;
				
				// Car 9's cop pushes through traffic within 350 ahead, first in the next segment,
				// then in its own; the overlap factor is 0.4 for every type.
				if (Game.currentCar==9 && car.type == 0 && copDistance > -4000) {
					float range				= 350;
					SegmentType nextSegT	= segments[(newSegType.index+1)%segmentCount];
					float otherW			= otherCarSizes[0, 0] * SPRITES_SCALE;
					float speedprop			= car.speedCar/maxSpeed;
					OtherCars findAnotherCar= nextSegT.cars;
					while (findAnotherCar!=null)
					{
						float dynamicCollide= 0.4f;
						if (findAnotherCar.type == 1) {
							dynamicCollide	= 0.4f;
						}
						float otherCarW		= otherCarSizes[findAnotherCar.type, 0] * SPRITES_SCALE;
						if (findAnotherCar.z - car.z > range)
						{
							if (findAnotherCar.nextCarExist) {
								findAnotherCar= findAnotherCar.nextOtherCar;
							}
							else
							{
								break;
							}
						}
						else
						{
							// A faster cop overlapping a car loses 5% of its speed and the other
							// car is sent off at 1.5 times its speed.
							if (car.speedCar > findAnotherCar.speedCar && UtilInst.overlap(car.offset, otherW, findAnotherCar.offset, otherCarW, dynamicCollide))
							{
								car.speedCar	*=0.95f;
								
								findAnotherCar.hitImpact = (int) ((findAnotherCar.offset - car.offset) * 42 * speedprop);
								car.hitImpact			= (int) ((car.offset - findAnotherCar.offset) * 42 * speedprop);
								
								findAnotherCar.speedCar	*= 1.5f;
								break;
							}
							else
							{
								if (findAnotherCar.nextCarExist) {
									findAnotherCar		= findAnotherCar.nextOtherCar;
								}
								else
								{
									break;
								}
							}
						}
					}
					
					nextSegT					= newSegType;
					findAnotherCar				= nextSegT.cars;
					while (findAnotherCar!=null)
					{
						float dynamicCollide= 0.4f;
						if (findAnotherCar.type == 1) {
							dynamicCollide	= 0.4f;
						}
						float otherCarW		= otherCarSizes[findAnotherCar.type, 0] * SPRITES_SCALE;
						if (findAnotherCar.z - car.z > range)
						{
							if (findAnotherCar.nextCarExist) {
								findAnotherCar= findAnotherCar.nextOtherCar;
							}
							else
							{
								break;
							}
						}
						else
						{
							if (car.speedCar > findAnotherCar.speedCar && UtilInst.overlap(car.offset, otherW, findAnotherCar.offset, otherCarW, dynamicCollide))
							{
								// Within 325 of the cop in its own segment, the cop sidesteps 0.05
								// away and the car speeds up; farther off, the cop slows and the
								// car is nudged 0.05 aside instead.
								if (findAnotherCar.z - car.z < range-25) {
									if (findAnotherCar.offset > car.offset) {
										car.offset = car.offset - 0.05f;
									} else {
										car.offset = car.offset + 0.05f;
									}
								} else {
									car.speedCar*=0.95f;
								}
								
								findAnotherCar.hitImpact = (int) ((findAnotherCar.offset - car.offset) * 42 * speedprop);
								car.hitImpact			= (int) ((car.offset - findAnotherCar.offset) * 42 * speedprop);
								
								if (findAnotherCar.z - car.z < range-25) {
									findAnotherCar.speedCar	*= 1.5f;
								} else {
									if (car.offset > findAnotherCar.offset) {
										findAnotherCar.offset = findAnotherCar.offset - 0.05f;
									} else {
										findAnotherCar.offset = findAnotherCar.offset + 0.05f;
									}
								}
								break;
							}
							else
							{
								if (findAnotherCar.nextCarExist) {
									findAnotherCar		= findAnotherCar.nextOtherCar;
								}
								else
								{
									break;
								}
							}
						}
					}
				} else if (car.type == 0 && copDistance < 500) {
					float range				= 350;
					if(copDistance >= 200) {
						range					= 350 - ((500-copDistance) * 350 / 300);
					}
					SegmentType nextSegT	= segments[(newSegType.index+1)%segmentCount];
					float otherW			= otherCarSizes[0, 0] * SPRITES_SCALE;
					float speedprop			= car.speedCar/maxSpeed;
					OtherCars findAnotherCar= nextSegT.cars;
					while (findAnotherCar!=null)
					{
						float dynamicCollide= 0.4f;
						if (findAnotherCar.type == 1) {
							dynamicCollide	= 0.4f;
						}
						float otherCarW		= otherCarSizes[findAnotherCar.type, 0] * SPRITES_SCALE;
						if (findAnotherCar.z - car.z > range)
						{
							if (findAnotherCar.nextCarExist) {
								findAnotherCar= findAnotherCar.nextOtherCar;
							}
							else
							{
								break;
							}
						}
						else
						{
							if (car.speedCar > findAnotherCar.speedCar && UtilInst.overlap(car.offset, otherW, findAnotherCar.offset, otherCarW, dynamicCollide))
							{
								car.speedCar	*=0.6f;
								
								findAnotherCar.hitImpact = (int) ((findAnotherCar.offset - car.offset) * 42 * speedprop);
								car.hitImpact			= (int) ((car.offset - findAnotherCar.offset) * 42 * speedprop);
								
								findAnotherCar.speedCar	*= 1.5f;
								break;
							}
							else
							{
								if (findAnotherCar.nextCarExist) {
									findAnotherCar		= findAnotherCar.nextOtherCar;
								}
								else
								{
									break;
								}
							}
						}
					}
					
					nextSegT					= newSegType;
					findAnotherCar				= nextSegT.cars;
					while (findAnotherCar!=null)
					{
						float dynamicCollide= 0.4f;
						if (findAnotherCar.type == 1) {
							dynamicCollide	= 0.4f;
						}
						float otherCarW		= otherCarSizes[findAnotherCar.type, 0] * SPRITES_SCALE;
						if (findAnotherCar.z - car.z > range)
						{
							if (findAnotherCar.nextCarExist) {
								findAnotherCar= findAnotherCar.nextOtherCar;
							}
							else
							{
								break;
							}
						}
						else
						{
							if (car.speedCar > findAnotherCar.speedCar && UtilInst.overlap(car.offset, otherW, findAnotherCar.offset, otherCarW, dynamicCollide))
							{
								if (findAnotherCar.z - car.z < range-25) {
									if (findAnotherCar.offset > car.offset) {
										car.offset = car.offset - 0.05f;
									} else {
										car.offset = car.offset + 0.05f;
									}
								} else {
									car.speedCar*=0.6f;
								}
								
								findAnotherCar.hitImpact = (int) ((findAnotherCar.offset - car.offset) * 42 * speedprop);
								car.hitImpact			= (int) ((car.offset - findAnotherCar.offset) * 42 * speedprop);
								
								if (findAnotherCar.z - car.z < range-25) {
									findAnotherCar.speedCar	*= 1.5f;
								} else {
									if (car.offset > findAnotherCar.offset) {
										findAnotherCar.offset = findAnotherCar.offset - 0.05f;
									} else {
										findAnotherCar.offset = findAnotherCar.offset + 0.05f;
									}
								}
								break;
							}
							else
							{
								if (findAnotherCar.nextCarExist) {
									findAnotherCar		= findAnotherCar.nextOtherCar;
								}
								else
								{
									break;
								}
							}
						}
					}
				}
				
				// Jolts decay by one per update toward zero.
				if (car.hitImpact > 0) {
					car.hitImpact--;
				} else if (car.hitImpact < 0) {
					car.hitImpact++;
				}
				
				// When the car changed segment it is unlinked from the old list (the old head
				// moves to its next car when it had no previous car) and pushed onto the head of
				// the new segment's list.
				if (findSegType.index != newSegType.index)
				{
					int carPos				= -1;
					if(car.prevCarExist && car.nextCarExist)
					{
						car.prevOtherCar.nextOtherCar = car.nextOtherCar;
						car.nextOtherCar.prevOtherCar = car.prevOtherCar;
					}
					else if (car.prevCarExist)
					{
						car.prevOtherCar.nextOtherCar = null;
						car.prevOtherCar.nextCarExist = false;
					}else if (car.nextCarExist)
					{
						car.nextOtherCar.prevOtherCar = null;
						car.nextOtherCar.prevCarExist = false;
						findSegType.cars		= car.nextOtherCar;
					} else {
						findSegType.cars		= null;
					}
					
					car.nextCarExist			= false;
					car.nextOtherCar			= null;
					car.prevCarExist			= false;
					car.prevOtherCar			= null;
					
					if (newSegType.cars!=null)
					{
						newSegType.cars.prevCarExist = true;
						newSegType.cars.prevOtherCar = car;
						car.nextOtherCar		= newSegType.cars;
						car.nextCarExist		= true;
					}
					newSegType.cars				= car;
				}
				
				// Type 2 lane changes: 200 updates after the last one, and only if more than two
				// segments ahead of the player, a car picks a side at random, forced inward beyond
				// ±0.35. It then moves 0.02 per update for 21 updates, 0.42 in all, and the count
				// starts again.
				if (car.type == 2) {
					car.timeSinceLastTilt++;
					
					if (car.timeSinceLastTilt == 200 && car.tiltOn == 0 && newSegType.index > (playerSegment.index + 2)) {
						car.tiltOn				= (Common.rand.Next(2) != 0) ? -1 : 1;
						
						if (car.offset>0.35) {
							car.tiltOn				= -1;
						}
						if (car.offset<-0.35) {
							car.tiltOn				= 1;
						}
						car.timeSinceLastTilt	= 0;
					}
					
					if (car.tiltOn != 0) {
						car.offset				+= (car.tiltOn/50f);
						car.steer				+= (car.tiltOn/50f);
						
						if (car.timeSinceLastTilt == 20) {
							car.timeSinceLastTilt	= 0;
							car.tiltOn				= 0;
						}
					}
				}
				
				// Normal chase bookkeeping, active once the blocks are broken and the opening
				// phase is over.
				if (Game.currentCar!=9 && car.type==0 && blocksBroken) {
					if (copBackingCounter < 0) {
						// With the cop up to 10 segments ahead in index, copDistance is the real
						// gap, capped at 4000; otherwise it is taken as 3000.
						if ((newSegType.index-playerSegment.index)<=10) {
							copDistance					= (position + playerZ) - car.z;
							if (copDistance > 4000) {
								copDistance				= 4000;
							}
						} else {
							copDistance					= 3000;
						}
						// The trail threshold follows the cop down to 150 above the gap and
						// otherwise creeps up 0.2 an update to 4000.
						if (copDistanceLimit-150 > copDistance) {
							copDistanceLimit			= copDistance+150;
						}
						else if (copDistanceLimit < 4000) {
							copDistanceLimit			+= 0.2f;
						}
						// Within 1000 of the player the cop takes its target speed if that is
						// faster than the player, or 99% of the player's speed, so it closes in
						// slowly; farther back it runs at its target.
						if (copDistance<1000) {
							if (car.speedCar > (car.actualSpeed*0.8f)) {
								if (speedActualCop > speed) {
									car.speedCar		= speedActualCop;
								} else {
									car.speedCar		= speed*0.99f;
								}
							}
						} else if (car.speedCar > (car.actualSpeed/2)) {
							car.speedCar				= speedActualCop;
						}
					}
					
					// The cop getting more than property 8 + 100 ahead of the player ends the run
					// as caught; the upper bound of 100000 keeps a cop that wrapped the track from
					// counting. The side the player ends up on steers the game-over pursuit.
					if (car.z-position-playerZ > Common.carProperties[Game.currentCar, 8] + 100 && car.z-position-playerZ < 100000 && Game.isHomeScreenVisible==false) {
						//Game Over
						AudioManager.instance.StopGameplaySTK();
						AudioManager.instance.game_over.Play();
						gameOver				= true;
						gameOverCounter			= 0;
						AudioManager.instance.skid_long.Play();
						if (playerX > car.offset) {
							gameOverSteeringPositive = true;
						} else {
							gameOverSteeringPositive = false;
						}
					}
				} else if (car.type==0) { // Cop
					copDistance					= (position + playerZ) - car.z;
					if (copDistance < -12000) {
						copDistance				= -12000;
					}
					copDistanceLimit			= -4000;
					if ((position+playerZ)-car.z > 500 && (position+playerZ)-car.z < 100000 || copDistance<=-12000) {
						//Good Job
						if (!Game.isHomeScreenVisible) {
							AudioManager.instance.StopGameplaySTK();
							AudioManager.instance.game_over.Play();
							gameOver			= true;
							gameOverCounter		= 470;
							if (copDistance <= -12000) {
								gameOverType =2;
							} else {
								gameOverType =3;
							}
						}
					}
				}
			}
			
			// Clearing here makes the horn act on a single pass.
			if (KeyHornExecuted) {
				keyHorn						= false;
				KeyHornExecuted				= false;
			}
		}

		/// <summary>
		/// Game-over animation for cars within 400 behind to 5000 ahead of the player. Traffic
		/// keeps steering and moves 300 an update. The cop closes toward playerX at 0.033 an update
		/// while its steer swings 0.01 toward ±0.1, and until it lines up it gains 100 while the
		/// player gains 90. Lined up within 0.05 with its steer past 0.1, the countdown jumps to
		/// 470. Segment lists are relinked as in updateCars.
		/// </summary>
		public void updateCarsGameOver (float dt, SegmentType playerSegment, float playerW) {
			for (int n = 0; n < cars.Count; n++) {
				OtherCars car				= cars[n];
				SegmentType findSegType		= findSegment(car.z);
				if (!(car.z < position+playerZ-400 || car.z > position+playerZ+5000)) {
					car.prevCarX			= car.offset;
					if(car.type!=0) {
						car.steer			= updateCarOffset(car, findSegType, playerSegment, playerW);
						car.offset			+= car.steer;
					}
					if(car.type==0) { //cop
						if (car.offset > playerX+0.05) {
							car.offset		-= 0.033f;
						} else if (car.offset < playerX-0.05) {
							car.offset		+= 0.033f;
						}
						
						if (gameOverSteeringPositive && car.steer < 0.1) {
							car.steer		+= 0.01f;
						} else if (car.steer > -0.1) {
							car.steer		-= 0.01f;
						}
						
						if ((car.steer > 0.1 || car.steer < -0.1) && car.offset < playerX+0.05 && car.offset > playerX-0.05) {
							gameOverCounter	= 470;
						} else {
							car.z				= UtilInst.increase(car.z, 100, trackLength);
							position			= UtilInst.increase(position, 90, trackLength);
						}
					} else {
						car.z				= UtilInst.increase(car.z, 300, trackLength);
					}

					car.percent				= UtilInst.percentRemaining(car.z, segmentLength);
					SegmentType newSegType	= findSegment(car.z);
					if (car.hitImpact > 0) {
						car.hitImpact		--;
					} else if (car.hitImpact < 0) {
						car.hitImpact		++;
					}
					
					if (findSegType.index != newSegType.index)
					{
						int carPos				= -1;
						if(car.prevCarExist && car.nextCarExist)
						{
							car.prevOtherCar.nextOtherCar = car.nextOtherCar;
							car.nextOtherCar.prevOtherCar = car.prevOtherCar;
						}
						else if (car.prevCarExist)
						{
							car.prevOtherCar.nextOtherCar = null;
							car.prevOtherCar.nextCarExist = false;
						}else if (car.nextCarExist)
						{
							car.nextOtherCar.prevOtherCar = null;
							car.nextOtherCar.prevCarExist = false;
							findSegType.cars		= car.nextOtherCar;
						} else {
							findSegType.cars		= null;
						}
						
						car.nextCarExist			= false;
						car.nextOtherCar			= null;
						car.prevCarExist			= false;
						car.prevOtherCar			= null;
						
						if (newSegType.cars!=null)
						{
							newSegType.cars.prevCarExist = true;
							newSegType.cars.prevOtherCar = car;
							car.nextOtherCar		= newSegType.cars;
							car.nextCarExist		= true;
						}
						newSegType.cars				= car;
					}
				}
			}
		}
		
		/// <summary>
		/// Returns how far a car should steer this update. Type 1 never steers, and cars more than
		/// drawDistance ahead of or 5 behind the player do not either. It looks 14 segments ahead
		/// (9 for the cop) and steers away from the first thing it would run into; a nearer
		/// obstacle steers harder, the step being divided by its segment distance i. With nothing
		/// ahead it drifts back inside ±0.66 (0.2 on the right on the home screen).
		/// </summary>
		private float 				updateCarOffset (OtherCars car, SegmentType carSegment, SegmentType playerSegment, float playerW) {
			if (car.type == 1) {
				return 0;
			}
			float lookAhead						= 0;

			float newSpeed						= 0;
			SegmentType segment;
			OtherCars otherCar;
			float dynamicCollide;

			int limitFind						= car.type != 0 ? 15 : 10;
		
			float otherW						= otherCarSizes[car.type, 0] * SPRITES_SCALE;
			
			if (carSegment.index - playerSegment.index > drawDistance || carSegment.index - playerSegment.index < -5) {
				return 0;
			}
			
			for (int i = 1; i < limitFind; i++) {
				segment							= segments[(carSegment.index + i)%segmentCount];
				// A faster car reaching the player's segment steers away: left if the player is
				// right of 0.25, right if left of −0.25, otherwise away from the player. E.g. the
				// player two segments ahead at 0.4 gives −0.05, or −0.02 for the cop.
				if (segment.index == playerSegment.index && car.speedCar > speed && UtilInst.overlap(playerX, playerW, car.offset, otherW, 0.6f)) {
					float left					= car.type != 0 ? 0.25f : 0.25f;
					
					if (playerX > left) {
						newSpeed				= -0.1f;
					} else if (playerX < -left) {
						newSpeed				= 0.1f;
					} else {
						newSpeed				= (car.offset > playerX) ? 0.1f : -0.1f;
					}
					
					newSpeed					*= car.type != 0 ? 1 : 0.4f;
					return newSpeed * 1/(i*1.0f);
				}
				for (otherCar = segment.cars; otherCar!=null; otherCar = otherCar.nextOtherCar) {
					dynamicCollide				= 0.6f;
					otherW						= otherCarSizes[car.type, 0] * SPRITES_SCALE;
					
					//TYpeOfCars AND Are they Colliding
					if (car.speedCar > otherCar.speedCar && UtilInst.overlap(car.offset, otherW, otherCar.offset, otherW, dynamicCollide)) {
						float left				= car.type != 0 ? 0.25f : 0.25f;
						
						if (otherCar.offset > left) {
							newSpeed			= -0.1f;
						} else if (otherCar.offset < -left) {
							newSpeed			= 0.1f;
						} else {
							newSpeed			= (car.offset > otherCar.offset) ? 0.11f : -0.1f;
						}
						
						newSpeed				*= car.type != 0 ? 1 : 0.4f;
						// For traffic level with or behind the player past segment 6, an obstacle
						// only causes a swerve when the car is more than 0.4 from the player.
						// Otherwise the car keeps its line, taking the obstacle's speed when it is
						// within two segments, and the next car in that segment is checked.
						if (playerSegment.index >= carSegment.index && playerSegment.index>6 && car.type != 0) {
							if ((car.offset-playerX) > 0.4 || (car.offset-playerX) < -0.4) {
								return newSpeed * 1/(i*1.0f);
							} else {
								if (segment.index - carSegment.index <= 2) {
									car.speedCar=otherCar.speedCar;
								}
								continue;
							}
						}
						return newSpeed * 1/(i*1.0f);
					}
				}
			}
			
			if (car.offset < -0.66f){
				return 0.05f;
			} else if (car.offset > (Game.isHomeScreenVisible ? 0.2f : 0.66f)) {
				return -0.05f;
			} else {
				return 0;
			}
		}

		/// <summary>
		/// Per-frame entry: it runs update with the fixed step, then projects the road front to
		/// back and draws everything back to front over it. GL.PushMatrix here is matched by a
		/// PopMatrix both on the home-screen return and at the end.
		/// </summary>
		public void 		Render() {
			// update and findSegment wrap with segmentCount, so it is brought in line with the
			// list first.
			segmentCount						= segments.Count;
			update(step);
			
			// The game-over zoom runs for counts 471 to 484.
			if (gameOverCounter > 470 && gameOverCounter < 485) {
				RenderZoomEffect();
			}
			SegmentType 							baseSegment		= findSegment(position);
			float 									basePercent		= UtilInst.percentRemaining(position, segmentLength);
			SegmentType 							playerSegment	= findSegment(position + playerZ);
			float 									playerPercent	= UtilInst.percentRemaining(position + playerZ, segmentLength);
			float									playerY			= UtilInst.interpolate(playerSegment.p1.world.y, playerSegment.p2.world.y, playerPercent);
			float									 maxy				= height;
			float 									x					= 0;
			// dx starts at minus the part of the current curve already driven through, so the road
			// does not jump when the camera crosses a segment boundary.
			float 									dx					= -(baseSegment.curve * basePercent);
			
			// The clear colour and sky come from the segment under the camera, so scene colour
			// blends show as the player drives through them.
			Camera.main.backgroundColor					= baseSegment.skyBottomColor;
			GL.PushMatrix();
			RenderInst.RenderSky(baseSegment.skyTopColor);
			RenderInst.background(background, width, height, BACKGROUND.HILLS, hillOffset, (resolution * hillSpeed * playerY) + 25);
			RenderInst.background(background, width, height, BACKGROUND.TREES, treeOffset, (resolution * treeSpeed * playerY) + 50);
			
			/**************** Painter's Algorithm ****************/
			int bob								= 0;
			for (int n = 0; n < drawDistance; n++)
			{
				SegmentType currSegment			= segments[(baseSegment.index + n) % segmentCount];
				// A segment whose index is below the camera's lies past the track's end;
				// projecting it against position − trackLength places it ahead.
				currSegment.looped				= currSegment.index < baseSegment.index;
				currSegment.fog					= UtilInst.exponentialFog((n * 1f) / drawDistance, fogDensity);
				currSegment.clip				= maxy;

				UtilInst.projectP1(ref currSegment, (0 * roadWidth) - x,      playerY + cameraHeight, position - (currSegment.looped ? trackLength : 0), cameraDepth, width, height, roadWidth);
				UtilInst.projectP2(ref currSegment, (0 * roadWidth) - x - dx, playerY + cameraHeight, position - (currSegment.looped ? trackLength : 0), cameraDepth, width, height, roadWidth);
				
				// Curves accumulate: x moves by dx and dx grows by each segment's curve, bending
				// the projected road ever more with distance.
				x 								= x + dx;
				dx 								= dx + currSegment.curve;
								
				// A segment is skipped when it is behind the camera, faces away, or sits entirely
				// below a hill crest already drawn; maxy tracks the lowest screen y reached so
				// far.
				if ((currSegment.p1.camera.z <= cameraDepth) || 						// behind us
					(currSegment.p2.screen.y >= currSegment.p1.screen.y) || 			// back face cull
					(currSegment.p2.screen.y >= maxy)) {                			  	// clip by (already rendered) hill
					continue;
				}
				
				RenderInst.segment(width, (int)lanes, currSegment.p1.screen.x, currSegment.p1.screen.y, currSegment.p1.screen.w, currSegment.p2.screen.x, currSegment.p2.screen.y, currSegment.p2.screen.w, currSegment.fog, currSegment.laneYes, currSegment.index, n, currSegment.grassColor, currSegment.fogColor);
				maxy							= currSegment.p1.screen.y;
			}
			
			bool playerSnakeDrawn				= false;
			if (Game.isHomeScreenVisible) {
				HomeNativeScreen.RenderChecker();
			}
			
			// Blocks are only handled while the player is within 20 segments past the last block's
			// segment.
			if (playerSegment.index<=initialBlockSegNumber+20) {
				for (int i = 0; i < initialBlocksList.Count; i++) {
					InitialBlocks initialBlocks = initialBlocksList[i];
					// A hit block flies with its four speeds multiplied by a counter that grows
					// each frame, so it accelerates away; crossing into another segment moves it
					// to that segment's list, found by its index.
					if (initialBlocks.counter>=1) {
						SegmentType prevSegment	= findSegment(initialBlocks.z);
						initialBlocks.offset	+= initialBlocks.speed[0]*initialBlocks.counter/300.0f;
						initialBlocks.y			+= initialBlocks.speed[1]*initialBlocks.counter;
						initialBlocks.z			+= initialBlocks.speed[2]*initialBlocks.counter;
						initialBlocks.angle		+= initialBlocks.speed[3]*initialBlocks.counter;
						initialBlocks.counter++;
						SegmentType currSegment	= findSegment(initialBlocks.z);
						if (currSegment.index!=prevSegment.index) {
							int blockPos			= -1;
							for (int p=0; p<prevSegment.initialBlocksList.Count; p++) {
								if (prevSegment.initialBlocksList[p].index==initialBlocks.index) {
									blockPos=p;
									break;
								}
							}
							if (blockPos!=-1) {
								prevSegment.initialBlocksList.RemoveAt(blockPos);
								currSegment.initialBlocksList.Add(initialBlocks);
							}
						}
					}
					// An untouched block from 800 ahead of the player to 50 behind is hit when it
					// overlaps the car; it then gets random speeds, sideways away from the player,
					// and starts flying.
					if (initialBlocks.counter == 0 && (initialBlocks.z - (playerZ + position)) <=  800 && (initialBlocks.counter == 0) && (initialBlocks.z - (playerZ + position)) > -50) {
						//Check Hit
						float playerW		= SPRITES_PLAYER_STRAIGHT_w * SPRITES_SCALE;
					
						float skidValue		= 0.22f * ((playerSegment.curve/10)+(lastYTilt/1.8f));
						if (skidValue < 0) {
							skidValue		= skidValue*-1;
						}
						if (UtilInst.overlap(playerX, playerW, initialBlocks.offset, initialBlocks.width * SPRITES_SCALE, 0.8f)) {
							initialBlocks.speed[0] = (Common.rand.Next(50)+35) * ((playerX>initialBlocks.offset) ? -1 : 1);
							initialBlocks.speed[1] = (Common.rand.Next(5)+20);
							initialBlocks.speed[2] = (Common.rand.Next(50)+30);
							initialBlocks.speed[3] = (Common.rand.Next(50)+10);
							initialBlocks.counter = 1;
							AudioManager.instance.crash_front.pitch	= 0.9f + Common.rand.Next(10)/10.0f;
							AudioManager.instance.crash_front.Play();
						}
					}
				}
			}
			
			// Drawing runs far to near so nearer objects cover farther ones; n = 0, the camera's
			// own segment, is not drawn.
			for (int n = drawDistance-1; n > 0; n--)
			{
				SegmentType segment				= segments[(baseSegment.index + n) % segmentCount];
				for (int k=0; k<segment.effectsList.Count; k++) {
					Effects playerEffects		= segment.effectsList[k];
					// Effects die when their counter goes negative, when flagged, or when more
					// than 30 segments out; an effect starting at 11 is drawn 12 times.
					if (playerEffects.counter < 0 || playerEffects.destroy || n>30) {
						playerEffects.destroy	= true;
						segment.effectsList.RemoveAt(k);
						k--;
						continue;
					}
					float effectP				= UtilInst.percentRemaining(playerEffects.z, segmentLength);
					float renderScale			= cameraDepth/(segment.p1.camera.z + (effectP * segmentLength));
					// Effects are raised by the player's fixed depth scale rather than their own,
					// except type 3, which uses its own renderScale.
					float Y						= (height/2)-(cameraDepth/playerZ*UtilInst.interpolate(segment.p1.camera.y, segment.p2.camera.y, effectP) * height/2);
					float offset				= (playerEffects.type==1 || playerEffects.type==2) ? 0 : 0;
					if (playerEffects.type == 3) {
						if (cars.Count <= 0) {
							continue;
						}
						OtherCars cop	= cars[0];
						Y						= (height/2)-(renderScale*UtilInst.interpolate(segment.p1.camera.y, segment.p2.camera.y, effectP) * height/2);
					}
					float X						= segment.p1.screen.x + (renderScale * (playerEffects.offset+offset) * roadWidth * width/2);
					RenderInst.spriteEffect(width, height, resolution, renderScale, X, Y, roadWidth, segment, playerEffects);
					playerEffects.counter		--;
				}
				// Player-bound effects are drawn at the player's position while the loop is at the
				// player's segment; type 0 ones sit 300 further ahead.
				if (playerSegment.index == segment.index) {
					for (int k=0; k<playerEffectsList.Count; k++) {
						Effects playerEffects	= playerEffectsList[k];
						if (playerEffects.counter < 0 || playerEffects.destroy || n>30) {
							playerEffects.destroy	= true;
							playerEffectsList.RemoveAt(k);
							k--;
							continue;
						}
						SegmentType tmpSegment	= findSegment(position + playerZ + (playerEffects.type!=0 ? 0 : 300));
						float effectP			= UtilInst.percentRemaining(position + playerZ + (playerEffects.type!=0 ? 0 : 300), segmentLength);
						float renderScale		= cameraDepth/(tmpSegment.p1.camera.z + (effectP * segmentLength));
						float X					= (playerX*width/2) + (width/2);
						float Y					= (height/2)-(cameraDepth/playerZ*UtilInst.interpolate(tmpSegment.p1.camera.y, tmpSegment.p2.camera.y, effectP) * height/2);
						RenderInst.spriteEffect(width, height, resolution, renderScale, X, Y, roadWidth, tmpSegment, playerEffects);
						playerEffects.counter--;
					}
				}
				// Cars inside an unfinished head-start zone are not drawn.
				if (!(headStartOn && Common.headStartSegmentCar[Game.currentCar]>segment.index && loopsCompleted==0)) {
					for (OtherCars car = segment.cars; car!=null; )
					{
						// The player is drawn just before the first car in its segment that lies
						// behind it, so that car is painted over it; the first switch maps the
						// lean step to a depth offset and the second subtracts the off-road lean.
						if (car.z < (position+playerZ) && playerSnakeDrawn==false && segment.index == playerSegment.index) {
							float newRotateY				= 0;
							switch(accelerationCounter)
							{
								case 0:
									newRotateY				= 0;
									break;
								case 7:
									newRotateY				= 15;
									accelerationCounter		--;
									break;
								case 6:
									newRotateY				= 30;
									accelerationCounter		--;
									break;
								case 5:
									newRotateY				= 55;
									accelerationCounter		--;
									break;
								case 4:
									newRotateY				= 55;
									break;
								case 3:
									newRotateY				= 30;
									accelerationCounter		--;
									break;
								case 2:
									newRotateY				= 15;
									accelerationCounter		--;
									break;
								case 1:
									newRotateY				= 5;
									accelerationCounter		--;
									break;
							}
							switch(delerationCounter)
							{
								case 0:
									newRotateY				= newRotateY;
									break;
								case 7:
									newRotateY				-= 15;
									delerationCounter		--;
									break;
								case 6:
									newRotateY				-= 30;
									delerationCounter		--;
									break;
								case 5:
									newRotateY				-= 55;
									delerationCounter		--;
									break;
								case 4:
									newRotateY				-= 55;
									break;
								case 3:
									newRotateY				-= 30;
									delerationCounter		--;
									break;
								case 2:
									newRotateY				-= 15;
									delerationCounter		--;
									break;
								case 1:
									newRotateY				-= 5;
									delerationCounter		--;
									break;
							}
							
							
							// The depth offset is added to playerZ, so accelerating shrinks the
							// sprite (step 4 gives cameraDepth/(playerZ + 55)) and leaving the
							// road enlarges it.
							RenderInst.player(width, height, resolution, roadWidth, sprites,
								(speed/maxSpeed),cameraDepth/(playerZ+(newRotateY)), 
								(playerX*width/2) + (width/2), 
								(height/2) - (cameraDepth/(playerZ+(newRotateY)) * UtilInst.interpolate(playerSegment.p1.camera.y, playerSegment.p2.camera.y, playerPercent) * height/2),
								lastYTilt, playerSegment.p2.world.y - playerSegment.p1.world.y, playerSegment.curve);
								playerSnakeDrawn= true;
						}
						int carType					= car.type;
						float copJitterY		= 0f;
						if (car.type == 0) {
							// The cop shakes vertically by up to 0.6 × its speed ratio ×
							// resolution, with a sign from arrRandom.
							copJitterY		= 0.6f*Common.rand.Next(100)/100f * car.speedCar/maxSpeed * resolution * UtilInst.randomChoice(arrRandom, 2);
						}
						float renderScale		= cameraDepth/(segment.p1.camera.z + (car.percent * segmentLength));
						renderScale				= cameraDepth/(segment.p1.camera.z + (car.percent * segmentLength));
						float X					= UtilInst.interpolate(segment.p1.screen.x, segment.p2.screen.x, car.percent) + (renderScale * car.offset * roadWidth * width/2);
						float Y					= (height/2)-(renderScale*UtilInst.interpolate(segment.p1.camera.y, segment.p2.camera.y, car.percent) * height/2);
						
						// Jolts are scaled for the renderer: divided by 20, or by 90 for type 1.
						float hitImpactValue		= car.hitImpact/(car.type!=1 ? 20f : 90f);
						
						// dist runs from 1 at the camera to 0 at the far end of the draw range,
						// e.g. 12000 ahead of a 24000 range gives 0.5.
						float dist				= 1-((((segment.looped ? trackLength : 0) + segment.p1.world.z) + (car.percent * segmentLength)) - position)/(drawDistance*segmentLength);
						RenderInst.spriteOtherCars(width, height, resolution, roadWidth, sprites,
							carType, renderScale,X, Y+copJitterY, -0.5f, -1, segment.clip, 
							otherCarSizes[carType, 0], otherCarSizes[carType, 1], dist,
							segment.curve, car.offset, playerSegment, car.steer, 
							segment.p2.world.y - segment.p1.world.y, hitImpactValue, car);
						if (!car.nextCarExist) {
							break;
						}
						car						= car.nextOtherCar;
					}
				}
				for (int k = 0; k < segment.sprites.Count; k++)
				{
					OtherSprites sprite			= segment.sprites[k];
					float renderScale			= segment.p1.screen.scale;
					float X						= segment.p1.screen.x + (renderScale * sprite.offset * roadWidth * width/2);
					// Type 16 sprites are always drawn at offset −1.2.
					if (sprite.type == 16) {
						X						= segment.p1.screen.x + (renderScale * -1.2f * roadWidth * width/2);
					}
					float Y						= segment.p1.screen.y;
					if (renderScale > 0) {
						renderScale				= renderScale;
					}
					float dist					= 1-((((segment.looped ? trackLength : 0) + segment.p1.world.z) - position)/(drawDistance*segmentLength));

					RenderInst.spriteOtherObjects(width, height, resolution, roadWidth, sprites, 
						sprite.type, renderScale, X, Y, (sprite.offset < 0 ? -1 : 0), -1, segment.clip, sprite.width, sprite.height, dist);
				}
				// banner2 is drawn only when banner1 is absent. A banner shows only on its own
				// lap: for a segment past the wrap, banner.loop − 1 must equal loopsCompleted, so
				// a banner at segment 4100 of 4000 appears on lap 1, or on lap 0 once visible
				// across the wrap.
				if (segment.banner2Exist && !segment.banner1Exist) {
					if (segment.banner2.loop - ((!segment.looped) ? 0 : 1) == loopsCompleted) {
						BannerSprites banner	= segment.banner2;
						float renderScale		= segment.p1.screen.scale;
						float X					= segment.p1.screen.x + (renderScale * -1.2f * roadWidth * width/2);
						float Y					= segment.p1.screen.y;
						float dist				= 1-((((segment.looped ? trackLength : 0) + segment.p1.world.z) - position)/(drawDistance*segmentLength));

						RenderInst.spritebanner(width, height, resolution, roadWidth, sprites, 
							16, renderScale, X, Y, (banner.offset < 0 ? -1 : 0), -1, segment.clip, banner.width, banner.height, dist, banner.type, banner.starNumber);
					}
				}
				if (segment.banner1Exist) {
					if (segment.banner1.loop - ((!segment.looped) ? 0 : 1) == loopsCompleted) {
						BannerSprites banner	= segment.banner1;
						float renderScale		= segment.p1.screen.scale;
						float X					= segment.p1.screen.x + (renderScale * -1.2f * roadWidth * width/2);
						float Y					= segment.p1.screen.y;
						float dist				= 1-((((segment.looped ? trackLength : 0) + segment.p1.world.z) - position)/(drawDistance*segmentLength));

						RenderInst.spritebanner(width, height, resolution, roadWidth, sprites, 
							16, renderScale, X, Y, (banner.offset < 0 ? -1 : 0), -1, segment.clip, banner.width, banner.height, dist, banner.type, banner.starNumber);
					}
				}
				if (!(headStartOn && Common.headStartSegmentCar[Game.currentCar]>segment.index && loopsCompleted==0)) {
					for (int k = 0; k < segment.coins.Count; k++)
					{
						CoinSprites cSprite			= segment.coins[k];
						// Coins more than 20 segments out are restored, so coins taken on one lap
						// are back on the next.
						if (n>20) {
							cSprite.destroyed		= false;
							cSprite.consumed		= 0;
						}
						if (cSprite.destroyed && cSprite.consumed==0) {
							continue;
						}
						// The pickup animation runs down only while the game is live; a taken coin
						// with no animation left is skipped.
						if (!gameOver && cSprite.consumed>0) {
							cSprite.consumed--;
						}
						float renderScale			= segment.p1.screen.scale;
						float X						= segment.p1.screen.x + (renderScale * cSprite.offset * roadWidth * width/2);
						float Y						= segment.p1.screen.y;
						
						float dist					= 1-((((segment.looped ? trackLength : 0) + segment.p1.world.z) - position)/(drawDistance*segmentLength));

						RenderInst.spriteCoinObjects(width, height, resolution, roadWidth, sprites, 
							cSprite.rotation, renderScale, X, Y, -0.5f, -1,  segment.clip, cSprite.width, cSprite.height, dist, cSprite.consumed);
						// Coin rotation steps through 42 frames and wraps to 0.
						cSprite.rotation			= (UInt16)((cSprite.rotation + 1)%42);
					}
				}
				// If no car in the player's segment triggered the player drawing, it is drawn here
				// after the segment's sprites and coins.
				if (segment.index == playerSegment.index && playerSnakeDrawn==false && !Game.isHomeScreenVisible) {
					float newRotateY				= 0;
					switch(accelerationCounter)
					{
						case 0:
							newRotateY				= 0;
							break;
						case 7:
							newRotateY				= 15;
							accelerationCounter		--;
							break;
						case 6:
							newRotateY				= 30;
							accelerationCounter		--;
							break;
						case 5:
							newRotateY				= 55;
							accelerationCounter		--;
							break;
						case 4:
							newRotateY				= 55;
							break;
						case 3:
							newRotateY				= 30;
							accelerationCounter		--;
							break;
						case 2:
							newRotateY				= 15;
							accelerationCounter		--;
							break;
						case 1:
							newRotateY				= 5;
							accelerationCounter		--;
							break;
					}
					switch(delerationCounter)
					{
						case 0:
							newRotateY				= newRotateY;
							break;
						case 7:
							newRotateY				-= 15;
							delerationCounter		--;
							break;
						case 6:
							newRotateY				-= 30;
							delerationCounter		--;
							break;
						case 5:
							newRotateY				-= 55;
							delerationCounter		--;
							break;
						case 4:
							newRotateY				-= 55;
							break;
						case 3:
							newRotateY				-= 30;
							delerationCounter		--;
							break;
						case 2:
							newRotateY				-= 15;
							delerationCounter		--;
							break;
						case 1:
							newRotateY				-= 5;
							delerationCounter		--;
							break;
					}
					
					RenderInst.player(width, height, resolution, roadWidth, sprites,
						(speed / maxSpeed), cameraDepth/(playerZ+(newRotateY)), 
						(playerX*width/2) + (width/2),
						(height/2) - (cameraDepth/(playerZ+(newRotateY)) * UtilInst.interpolate(playerSegment.p1.camera.y, playerSegment.p2.camera.y, playerPercent) * height/2),
						lastYTilt, (playerSegment.p2.world.y - playerSegment.p1.world.y), playerSegment.curve);
				}
				if (playerSegment.index<=initialBlockSegNumber+20) {
					for (int k=0; k<segment.initialBlocksList.Count; k++) {
						InitialBlocks initialBlocks		= segment.initialBlocksList[k];
						// A destroyed block is removed from its segment and from the global list,
						// matched by index; k is stepped back so the next block is not skipped.
						if (initialBlocks.destroyed) {
							segment.initialBlocksList.RemoveAt(k);
							int removePos				= -1;
							//Check Global Initial List
							for (int pos=0; pos<initialBlocksList.Count; pos++) {
								InitialBlocks listedBlock	= initialBlocksList[pos];
								if (listedBlock.index == initialBlocks.index) {
									removePos			= pos;
									break;
								}
							}
							if (removePos!=-1 && initialBlocksList.Count>removePos) {
								initialBlocksList.RemoveAt(removePos);
							}
							k--;
							continue;
						}
						// Flagged after its counter passes 7, the block disappears on a later
						// pass.
						if (initialBlocks.counter>7) {
							initialBlocks.destroyed	= true;
						}
						float iBlP					= UtilInst.percentRemaining(initialBlocks.z, segmentLength);
						float renderScale			= cameraDepth/(segment.p1.camera.z + (iBlP * segmentLength));
						float X						= UtilInst.interpolate(segment.p1.screen.x, segment.p2.screen.x, iBlP) + (renderScale * initialBlocks.offset * roadWidth * width/2);
						float Y						= (height/2)-(renderScale*UtilInst.interpolate(segment.p1.camera.y, segment.p2.camera.y, iBlP) * height/2);
						RenderInst.spriteInitialBlock(width, height, resolution, renderScale, X, Y, roadWidth, segment, initialBlocks);
					}
				}
			}
			// The HUD coin animation plays while coinRotatedCounter is below coinRotateCounter,
			// and both reset when it ends.
			if (!Game.isHomeScreenVisible && coinRotatedCounter<coinRotateCounter) {
				RenderInst.renderConsumedCoin();
				if (!gameOver && !gamePaused) {
					coinRotatedCounter++;
				}
			} else {
				coinRotatedCounter	= 0;
				coinRotateCounter	= 0;
			}
			
			if (!gameOver) {
				// Siren volume falls with the cop's distance: (1.2 − copDistance/1000) × 0.3
				// clamped to [0, 0.3], so 0.3 within 200, 0.18 at 600 and silent from 1200.
				float volPolice				= (1.2f - (copDistance/1000));
				volPolice					*= 0.3f;
				if (blocksBroken) {
					AudioManager.instance.police.volume = volPolice < 0 ? 0 : (volPolice > 0.3f ? 0.3f : volPolice);
				}
			} else if (gameOverCounter < 480) {
				float volPolice				= (1.2f - (copDistance/1000));
				volPolice					*= 0.3f;
				if (blocksBroken) {
					AudioManager.instance.police.volume = (volPolice) < 0 ? 0 : ((volPolice) > 0.3f ? 0.3f : (volPolice));
				}
			} else if (gameOverCounter == 481) {
				AudioManager.instance.police.Stop();
			}
			// The meter shows during play and until 470 after game over; then the screen fades to
			// black until 500 and stays black until 525.
			if ((!gameOver || gameOverCounter<470) && !Game.isHomeScreenVisible) {
				RenderInst.renderMeter();
			} else if (gameOver) {
				if (gameOverCounter<500) {
					renderBlackScreen(500-gameOverCounter);
				} else if (gameOverCounter < 525) {
					renderBlackScreen(0);
				}
			}
			
			if (Game.isHomeScreenVisible) {
				GL.PopMatrix();
				return;
			}
			
			
			// Past 500 frames the ending text for gameOverType is shown, positioned on the 480 by
			// 320 layout scaled to the real screen.
			if (gameOver && gameOverCounter>500) {
				switch(gameOverType) {
					case 0:
						RenderingEngine.rdrEngine.textCanvas[9].text		= "Game Over";
						RenderingEngine.rdrEngine.textCanvas[9].rectTransform.position			= new Vector3(200*Screen.width/480, 140*Screen.height/320, 0);
						break;
					case 1:
						RenderingEngine.rdrEngine.textCanvas[9].text		= "Fuel Empty";
						RenderingEngine.rdrEngine.textCanvas[9].rectTransform.position				= new Vector3(200*Screen.width/480, 140*Screen.height/320, 0);
						break;
					case 2:
						RenderingEngine.rdrEngine.textCanvas[9].text		= "Convict Escaped";
						RenderingEngine.rdrEngine.textCanvas[9].rectTransform.position			= new Vector3(180*Screen.width/480, 140*Screen.height/320, 0);
						break;
					case 3:
						RenderingEngine.rdrEngine.textCanvas[9].text 		= "Good Job";
						RenderingEngine.rdrEngine.textCanvas[9].rectTransform.position			= new Vector3(200*Screen.width/480, 140*Screen.height/320, 0);
						break;
				}
				RenderingEngine.rdrEngine.textCanvas[9].rectTransform.localScale				= new Vector3((RenderingEngine.parentScaleX*1.1f)*Screen.width/480, (RenderingEngine.parentScaleY*1.1f)*Screen.height/320, 1);
			}

			// Tutorial prompts: 0 while the counter is below 50, 1 to 4 at checkpoints 70, 90, 120
			// and 150, and none in the gaps.
			if (Game.tutorialOn && !gameOver) {
				int tutMessageToShow		= -1;
				if ( tutorialCounter<50) {
					tutMessageToShow		= 0;
				} else if(tutorialCounter==70) {
					tutMessageToShow		= 1;
				} else if(tutorialCounter>70 && tutorialCounter<90) {
					tutMessageToShow		= -1;
				} else if(tutorialCounter==90) {
					tutMessageToShow		= 2;
				} else if(tutorialCounter>90 && tutorialCounter<110) {
					tutMessageToShow		= -1;
				} else if(tutorialCounter==120) {
					tutMessageToShow		= 3;
				} else if(tutorialCounter==150) {
					tutMessageToShow		= 4;
				}
				RenderInst.renderTut(tutMessageToShow);
			}
			if (headStartOn && headStartMessageCounter<100) {
				RenderHeadStartMessage();
			}
			if (Game.tutorialOn) {
				RenderTutorialMessage();
			}

			GL.PopMatrix();
		}

		/// <summary>
		/// Returns the segment containing z, after findSegmentIndex has wrapped z to the track.
		/// </summary>
		public SegmentType findSegment(float z)
		{
			return segments[findSegmentIndex(z)];
		}
		
		/// <summary>
		/// Floors z by segment length and subtracts whole track lengths, e.g. z 1600100 on a
		/// 4000-segment track gives 4000 then 0. A negative z is not wrapped, so callers pass
		/// non-negative distances.
		/// </summary>
		public int findSegmentIndex(float z)
		{
			int index						= (int) Math.Floor(z / segmentLength);
			while (index >= segmentCount)
				index						-= segmentCount;
			return index;
		}
		
		/// <summary>
		/// Height at which the next segment starts; 0 on an empty track.
		/// </summary>
		private float lastY() {
			return (segmentCount==0) ? 0 : segments[segmentCount-1].p2.world.y;
		}

		/// <summary>
		/// Appends one segment that starts at the previous segment's end height, so the road has no
		/// steps; its stripe and base colours come from scene 0 of the current map.
		/// </summary>
		public void addSegment(float curve, float y) {  
			int index						= segmentCount;
			SegmentType segment 			= new SegmentType();
		  	
			segment.banner1Exist			= false;
			segment.banner2Exist			= false;
			
			segment.sprites					= new List<OtherSprites>(3);
			segment.cars					= null;
			segment.coins					= new List<CoinSprites>();
			segment.effectsList				= new List<Effects>();
			segment.initialBlocksList		= new List<InitialBlocks>();
			
			segment.index					= index;
			
			segment.p1.world.x				= 0;
			segment.p1.world.y				= lastY();
			segment.p1.world.z				= index * segmentLength;
			segment.p1.world.scale			= 0;
			
			segment.p1.camera.x				= 0;
			segment.p1.camera.y				= 0;
			segment.p1.camera.z				= 0;
			segment.p1.camera.scale			= 0;

			segment.p1.screen.x				= 0;
			segment.p1.screen.y				= 0;
			segment.p1.screen.z				= 0;
			segment.p1.screen.scale			= 0;

			segment.p2.world.x				= 0;
			segment.p2.world.y				= y;
			segment.p2.world.z				= (index + 1) * segmentLength;
			segment.p2.world.scale			= 0;
			
			segment.p2.camera.x				= 0;
			segment.p2.camera.y				= 0;
			segment.p2.camera.z				= 0;
			segment.p2.camera.scale			= 0;

			segment.p2.screen.x				= 0;
			segment.p2.screen.y				= 0;
			segment.p2.screen.z				= 0;
			segment.p2.screen.scale			= 0;

			segment.curveContributed		= false;
			segment.curve					= curve;
			// Stripe parity: segments 0–2 get lanes and grass colour 0, segments 3–5 none and
			// colour 1, and so on.
			segment.laneYes					= (Math.Floor(index/rumbleLength)%2 != 0) ? false : true;
			
			int newIndex					= (int) Math.Floor(index/rumbleLength)%2;
			
			segment.grassColor.r			= globalColors[Game.currentMap, 0, newIndex].r;
			segment.grassColor.g			= globalColors[Game.currentMap, 0, newIndex].g;
			segment.grassColor.b			= globalColors[Game.currentMap, 0, newIndex].b;
			segment.grassColor.a			= 1;
			
			
			segment.skyBottomColor.r		= globalColors[Game.currentMap, 0, 2].r;
			segment.skyBottomColor.g		= globalColors[Game.currentMap, 0, 2].g;
			segment.skyBottomColor.b		= globalColors[Game.currentMap, 0, 2].b;
			segment.skyBottomColor.a		= 1;
			
			segment.skyTopColor.r			= globalColors[Game.currentMap, 0, 3].r;
			segment.skyTopColor.g			= globalColors[Game.currentMap, 0, 3].g;
			segment.skyTopColor.b			= globalColors[Game.currentMap, 0, 3].b;
			segment.skyTopColor.a			= 1;
			
			segment.fogColor.r				= globalColors[Game.currentMap, 0, 1].r;
			segment.fogColor.g				= globalColors[Game.currentMap, 0, 1].g;
			segment.fogColor.b				= globalColors[Game.currentMap, 0, 1].b;
			segment.fogColor.a				= 1;
			segments.Add(segment);
			segmentCount					++;
		}

		/// <summary>
		/// Adds a scenery sprite; the segment index wraps, so callers may pass indices past the
		/// end. Desert tree type 3 is drawn at 40% height.
		/// </summary>
		public void addSprite(int n, int type, float offset, float widthObj, float heightObj) {
			OtherSprites sprite				= new OtherSprites();
			n								= n % segmentCount;
			
			sprite.type						= type;
			sprite.offset					= offset;
			float	treeTypeCorrection		= (Game.currentMap==Common.WORLD_DESERT && type==Common.TYPE_TREE_3) ? 0.4f : 1;
			sprite.width					= widthObj;
			sprite.height					= heightObj * treeTypeCorrection;
			segments[n].sprites.Add(sprite);
		}

		/// <summary>
		/// Queues an effect on the player rather than on a segment.
		/// </summary>
		public void addEffect(int n, int type, float offset, float widthObj, float heightObj, int counter, float z) {
			Effects playerEffects			= new Effects();
			n								= n % segmentCount;
			
			playerEffects.type				= type;
			playerEffects.offset			= offset;
			playerEffects.width				= widthObj;
			playerEffects.height			= heightObj;
			playerEffects.destroy			= false;
			playerEffects.counter			= counter;
			playerEffects.z					= z;
			playerEffectsList.Add(playerEffects);
		}
		
		/// <summary>
		/// Queues an effect on the segment that contains z; the n argument is replaced by that
		/// lookup.
		/// </summary>
		public void addSegmentEffect(int n, int type, float offset, float widthObj, float heightObj, int counter, float z) {
			Effects playerEffects			= new Effects();
			n								= findSegment(z).index;
			
			playerEffects.type				= type;
			playerEffects.offset			= offset;
			playerEffects.width				= widthObj;
			playerEffects.height			= heightObj;
			playerEffects.destroy			= false;
			playerEffects.counter			= counter;
			playerEffects.z					= z;
			segments[n].effectsList.Add(playerEffects);
		}
		
		/// <summary>
		/// Adds a block to its segment and to the global list with a 1-based index used to match
		/// the two, and records its segment for Render's proximity check.
		/// </summary>
		public void addInitialBlock(int n, int type, float offset, float widthObj, float heightObj, int counter, float z) {
			InitialBlocks initialBlocksObj			= new InitialBlocks();
			n										= findSegment(z).index;
			initialBlockSegNumber					= n;
			
			initialBlocksObj.type					= type;
			initialBlocksObj.index					= (UInt16)(initialBlocksList.Count+1);
			initialBlocksObj.offset					= offset;
			initialBlocksObj.y						= 0;
			initialBlocksObj.counter				= counter;
			initialBlocksObj.width					= widthObj;
			initialBlocksObj.height					= heightObj;
			initialBlocksObj.destroyed				= false;
			initialBlocksObj.speed[0]				= 0f;
			initialBlocksObj.speed[1]				= 0f;
			initialBlocksObj.speed[2]				= 0f;
			initialBlocksObj.speed[3]				= 0f;
			initialBlocksObj.angle					= 0f;
			initialBlocksObj.z						= z;
			segments[n].initialBlocksList.Add(initialBlocksObj);
			initialBlocksList.Add(initialBlocksObj);
		}

		/// <summary>
		/// Builds an unattached banner: loop is how many whole tracks n lies beyond. The caller
		/// sets starNumber and type and stores it on the segment.
		/// </summary>
		public BannerSprites addBanner(int n) {
			BannerSprites sprite			= new BannerSprites();
			sprite.loop						= n/segmentCount;
			n								= n % segmentCount;
			
			sprite.offset					= 1;
			sprite.width					= Common.otherObjectsTextureCoordinates[16, 2] * 1.2f;
			sprite.height					= Common.otherObjectsTextureCoordinates[16, 3] * 1.9f;
			return sprite;
		}
		
		/// <summary>
		/// Adds a coin to segment n, which is not wrapped, so n must be a valid index.
		/// </summary>
		public void addCoin(int n, int type, float offset, float widthObj, float heightObj) {
			CoinSprites cSprite				= new CoinSprites();
			
			cSprite.type					= type;
			cSprite.destroyed				= false;
			cSprite.consumed				= 0;
			cSprite.offset					= offset;
			cSprite.width					= widthObj;
			cSprite.height					= heightObj;
			cSprite.rotation				= 0;
			segments[n].coins.Add(cSprite);
		}
		
		/// <summary>
		/// Appends enter + hold + leave segments: the curve eases in, holds and eases out, while
		/// the height eases from the current end to y segment lengths higher over the whole piece.
		/// </summary>
		public void addRoad(float enter, float hold, float leave, float curve, float y) {
			float startY					= lastY();
			float endY						= startY + (y * segmentLength);
			int n;
			float total						= enter + hold + leave;
			for(n = 0; n < enter; n++)
				addSegment(UtilInst.easeIn(0, curve, n/enter),
						   UtilInst.easeInOut(startY, endY, n/total));
			for(n = 0; n < hold; n++)
				addSegment(curve,
						   UtilInst.easeInOut(startY, endY, (enter+n)/total));
			for(n = 0; n < leave; n++)
				addSegment(UtilInst.easeInOut(curve, 0, n/leave),
						   UtilInst.easeInOut(startY, endY, (enter+hold+n)/total));
		}
		
		/// <summary>
		/// Zero means the default of 50 per part, 150 segments.
		/// </summary>
		public void addStraight(int num) {
			num								= num!=0 ? num : 50;
			addRoad(num, num, num, 0, 0);
		}
		
		/// <summary>
		/// Builds the track: a straight start, random curves and hills until 4000 segments, then
		/// ten flat pieces that return the height to zero so the end meets the start across the
		/// wrap. It then places sprites and cars and sets trackLength.
		/// </summary>
		public void resetRoad() {
			segmentCount					= 0;
			if (Game.isHomeScreenVisible)
			{
				addStraight(100);
			}
			else
			{
				float roadType					= 0;
				if (Game.tutorialOn) {
					addStraight(100);
				} else {
					addStraight(5);
				}
				int roadsAdded					= 0;
				while(segmentCount < 4000) {
					int type					= Common.rand.Next(10);
					// Map 0 keeps its first 250 segments straight.
					if (segmentCount<250 && Game.currentMap == 0) {
						type					= 0;
					}
					// Curves get sharper further in: at most 4 before segment 500, 5 before 700
					// and 6 after; a pick above the limit becomes straight and a pick of 1 becomes
					// 2.
					int maxCurveType				= segmentCount < 500 ? 4 : (segmentCount < 700 ? 5 : 6);

					if (type>maxCurveType) {
						type					= 0;
					}

					if (type == 1) {
						type					= 2;
					}

					type						*= Common.rand.Next(2) != 0 ? -1 : 1;
					// Hill change in segment lengths, −45 to 45 in steps of 5, with drops limited
					// to −30; the end height stays within −12000 to 60000, shrinking the change to
					// fit.
					int totalHM					= (Common.rand.Next(10) * 5) * ((Common.rand.Next(2) != 0 ? -1 : 1));

					if (totalHM < -30) {
						totalHM					= -30;
					}

					float curHMy				= lastY() + (totalHM * segmentLength);

					if (curHMy > 60000) {
						curHMy					= 60000;
						totalHM					= (int)((curHMy - lastY())/segmentLength);
					} else if (curHMy<-12000) {
						curHMy					= -12000;
						totalHM					= (int)((curHMy - lastY())/segmentLength);
					}
					// Hills get 50 to 95 segments per part and curves on them are limited to ±2.
					// On the flat only positive types have their own cases; straights and left
					// curves take the default 25 to 130.
					float minIncrease			= 25;
					if (totalHM > 0 || totalHM < 0) {
						minIncrease				= 50 + (Common.rand.Next(10)*5);
						if (type > 2) {
							type				= 2;
						} else if (type < -2) {
							type				= -2;
						}
					} else {
						switch(type){
							case 6:
								minIncrease		= 25;
								break;
							case 5:
								minIncrease		= 30 + Common.rand.Next(10);
								break;
							case 4:
								minIncrease		= 35 + (Common.rand.Next(10));
								break;
							case 3:
								minIncrease		= 35 + (Common.rand.Next(10));
								break;
							case 2:
								minIncrease		= 35 + (Common.rand.Next(10));
								break;
							case 1:
								minIncrease		= 35 + (Common.rand.Next(10));
								break;
							default:
								minIncrease		= 25 + 15*Common.rand.Next(8);
								break;
						}
					}
					roadType					+= type;
					addRoad(minIncrease, minIncrease, minIncrease, type, totalHM);
					// Every curve is followed by a short straight of 15 to 27 segments.
					if (type > 0 || type < 0) {
						minIncrease				= 5 + Common.rand.Next(5);
						addRoad(minIncrease, minIncrease, minIncrease, 0, 0); // Making straight road(s)
					}
					roadsAdded++;
				}
				
				float yLastEnd				= lastY();
				float gentleIterates		= 10f;
				for (int i=0; i<gentleIterates; i++) {
					// Each of the ten pieces drops a tenth of the final height, e.g. an end at
					// 20000 falls 2000 per piece to reach 0.
					float changeHeight		= -yLastEnd/(gentleIterates*segmentLength);
					float minIncrease		= 50;
					addRoad(minIncrease, minIncrease, minIncrease, 0, changeHeight); // Making straight road(s)
				}
			}
			resetSprites();
			resetCars();
			// trackLength is only set here, after the sprites and cars have been placed.
			trackLength						= segmentCount * segmentLength;
		}

		/// <summary>
		/// Dresses a block of endIndex segments with trees of one type and blends its colours
		/// toward sceneType. In the first 20% the trees close in from about ±8 to ±2 while the
		/// colours blend in; in the middle 60% the trees stand 1 to 3 out and the colours match the
		/// scene; in the last 20% the colours fade back and a third of segments get trees. On the
		/// desert map tree types 1 and 3 are placed only one time in five.
		/// </summary>
		public void forest
		(int sceneType, int type, int startSegmentIndex, int endIndex)
		{
			for (int n = startSegmentIndex; n < startSegmentIndex + endIndex * 0.2; n++)
			{
				int randVal						= Common.rand.Next(10);
				
				if ((Game.currentMap == Common.WORLD_DESERT && ((type == Common.TYPE_TREE_1 || type == Common.TYPE_TREE_3) && Common.rand.Next(5) == 0)) ||
					Game.currentMap != Common.WORLD_DESERT || 
					(Game.currentMap == Common.WORLD_DESERT &&             (type != Common.TYPE_TREE_1 && type != Common.TYPE_TREE_3))){
					// Size is the texture size times (base percent + 0 to 9)/100, e.g. 200 at 80%
					// plus 5 gives 170.
					int widthSprite					= (int)(Common.otherObjectsTextureCoordinates[type, 2]*((Common.otherObjectsTextureCoordinates[type, 4] + (randVal))/100.0));
					int heightSprite				= (int)(Common.otherObjectsTextureCoordinates[type, 3]*((Common.otherObjectsTextureCoordinates[type, 4] + (randVal))/100.0));
					// Sprite positions jitter forward by up to five segments (one in the desert);
					// addSprite wraps the index.
					addSprite(n + UtilInst.randomInt(0, (Game.currentMap==Common.WORLD_DESERT ? 1 : 5)), type, (-7 + 6*(n - startSegmentIndex) / (endIndex * 0.2f) - Common.rand.Next(100) / 100f * 2), widthSprite, heightSprite);
					randVal						= Common.rand.Next(10);
					widthSprite					= (int)(Common.otherObjectsTextureCoordinates[type, 2]*((Common.otherObjectsTextureCoordinates[type, 4] + (randVal))/100.0));
					heightSprite				= (int)(Common.otherObjectsTextureCoordinates[type, 3]*((Common.otherObjectsTextureCoordinates[type, 4] + (randVal))/100.0));
					addSprite(n + UtilInst.randomInt(0, (Game.currentMap==Common.WORLD_DESERT ? 1 : 5)), type, (7 - 6*(n - startSegmentIndex) / (endIndex * 0.2f) + Common.rand.Next(100) / 100f * 2), widthSprite, heightSprite);
				}
				SegmentType segment = segments[n];
				float multiplier = endIndex * 0.2f;
				bool upCol = ((Math.Floor(n/rumbleLength)%2 != 0) ? false : true);
				
				if (upCol) {
					// Each blend step moves the colour toward the target by (n − start)/(0.2 ×
					// endIndex), so the first segment is unchanged and the pull strengthens along
					// the stretch.
					segment.grassColor.r	+= (globalColors[Game.currentMap, sceneType, 1].r-segment.grassColor.r)*(n-startSegmentIndex)/multiplier;
					segment.grassColor.g	+= (globalColors[Game.currentMap, sceneType, 1].g-segment.grassColor.g)*(n-startSegmentIndex)/multiplier;
					segment.grassColor.b	+= (globalColors[Game.currentMap, sceneType, 1].b-segment.grassColor.b)*(n-startSegmentIndex)/multiplier;
				} else {
					segment.grassColor.r	+= (globalColors[Game.currentMap, sceneType, 0].r-segment.grassColor.r)*(n-startSegmentIndex)/multiplier;
					segment.grassColor.g	+= (globalColors[Game.currentMap, sceneType, 0].g-segment.grassColor.g)*(n-startSegmentIndex)/multiplier;
					segment.grassColor.b	+= (globalColors[Game.currentMap, sceneType, 0].b-segment.grassColor.b)*(n-startSegmentIndex)/multiplier;
				}
				
				segment.skyBottomColor.r	+= (globalColors[Game.currentMap, sceneType, 2].r-segment.skyBottomColor.r)*(n-startSegmentIndex)/multiplier;
				segment.skyBottomColor.g	+= (globalColors[Game.currentMap, sceneType, 2].g-segment.skyBottomColor.g)*(n-startSegmentIndex)/multiplier;
				segment.skyBottomColor.b	+= (globalColors[Game.currentMap, sceneType, 2].b-segment.skyBottomColor.b)*(n-startSegmentIndex)/multiplier;
				
				segment.skyTopColor.r		+= (globalColors[Game.currentMap, sceneType, 3].r-segment.skyTopColor.r)*(n-startSegmentIndex)/multiplier;
				segment.skyTopColor.g		+= (globalColors[Game.currentMap, sceneType, 3].g-segment.skyTopColor.g)*(n-startSegmentIndex)/multiplier;
				segment.skyTopColor.b		+= (globalColors[Game.currentMap, sceneType, 3].b-segment.skyTopColor.b)*(n-startSegmentIndex)/multiplier;
				
				segment.fogColor.r			+= (globalColors[Game.currentMap, sceneType, 1].r-segment.fogColor.r)*(n-startSegmentIndex)/multiplier;
				segment.fogColor.g			+= (globalColors[Game.currentMap, sceneType, 1].g-segment.fogColor.g)*(n-startSegmentIndex)/multiplier;
				segment.fogColor.b			+= (globalColors[Game.currentMap, sceneType, 1].b-segment.fogColor.b)*(n-startSegmentIndex)/multiplier;
			}
			
			for (int n = (int)(startSegmentIndex + endIndex * 0.2f); n < startSegmentIndex + endIndex * 0.8f; n++) {
				int randVal						= Common.rand.Next(10);
				if ((Game.currentMap == Common.WORLD_DESERT && ((type == Common.TYPE_TREE_1 || type == Common.TYPE_TREE_3) && Common.rand.Next(5) == 0)) ||
					Game.currentMap != Common.WORLD_DESERT || 
					(Game.currentMap == Common.WORLD_DESERT &&             (type != Common.TYPE_TREE_1 && type != Common.TYPE_TREE_3))){
					int widthSprite					= (int)(Common.otherObjectsTextureCoordinates[type, 2]*((Common.otherObjectsTextureCoordinates[type, 4] + (randVal))/100.0));
					int heightSprite				= (int)(Common.otherObjectsTextureCoordinates[type, 3]*((Common.otherObjectsTextureCoordinates[type, 4] + (randVal))/100.0));
					addSprite(n + UtilInst.randomInt(0, (Game.currentMap==Common.WORLD_DESERT ? 1 : 5)), type, (-1 - Common.rand.Next(100) / 100f * 2), widthSprite, heightSprite);
					widthSprite						= (int)(Common.otherObjectsTextureCoordinates[type, 2]*((Common.otherObjectsTextureCoordinates[type, 4] + (randVal))/100.0));
					heightSprite					= (int)(Common.otherObjectsTextureCoordinates[type, 3]*((Common.otherObjectsTextureCoordinates[type, 4] + (randVal))/100.0));
					addSprite(n + UtilInst.randomInt(0, (Game.currentMap==Common.WORLD_DESERT ? 1 : 5)), type, (1 + Common.rand.Next(100) / 100f * 2), widthSprite, heightSprite);
				}
				SegmentType segment				= segments[n];
				bool upCol						= ((Math.Floor(n/rumbleLength)%2 != 0) ? false : true);
				if (upCol) {
					segment.grassColor.r		= globalColors[Game.currentMap, sceneType, 1].r;
					segment.grassColor.g		= globalColors[Game.currentMap, sceneType, 1].g;
					segment.grassColor.b		= globalColors[Game.currentMap, sceneType, 1].b;
				} else {
					segment.grassColor.r		= globalColors[Game.currentMap, sceneType, 0].r;
					segment.grassColor.g		= globalColors[Game.currentMap, sceneType, 0].g;
					segment.grassColor.b		= globalColors[Game.currentMap, sceneType, 0].b;
				}
				
				segment.skyBottomColor.r		= globalColors[Game.currentMap, sceneType, 2].r;
				segment.skyBottomColor.g		= globalColors[Game.currentMap, sceneType, 2].g;
				segment.skyBottomColor.b		= globalColors[Game.currentMap, sceneType, 2].b;
				segment.skyBottomColor.a		= 1;
				
				segment.skyTopColor.r			= globalColors[Game.currentMap, sceneType, 3].r;
				segment.skyTopColor.g			= globalColors[Game.currentMap, sceneType, 3].g;
				segment.skyTopColor.b			= globalColors[Game.currentMap, sceneType, 3].b;
				segment.skyTopColor.a			= 1;
				
				segment.fogColor.r				= globalColors[Game.currentMap, sceneType, 1].r;
				segment.fogColor.g				= globalColors[Game.currentMap, sceneType, 1].g;
				segment.fogColor.b				= globalColors[Game.currentMap, sceneType, 1].b;
			}

			for (int n = (int)(startSegmentIndex + endIndex * 0.8f); n < startSegmentIndex + endIndex; n++) {
				SegmentType segment				= segments[n];
				float multiplier				= endIndex * 0.2f;
				bool upCol						= ((Math.Floor(n/rumbleLength)%2 != 0) ? false : true);
				if (upCol) {
					// In the last stretch the colour is target + (current − target) × progress, so
					// it is fully the target at the 80% mark and close to the segment's own colour
					// at the end.
					segment.grassColor.r		= globalColors[Game.currentMap, sceneType, 1].r + (segment.grassColor.r-globalColors[Game.currentMap, sceneType, 1].r)*(n-startSegmentIndex-endIndex*0.8f)/multiplier;
					segment.grassColor.g		= globalColors[Game.currentMap, sceneType, 1].g + (segment.grassColor.g-globalColors[Game.currentMap, sceneType, 1].g)*(n-startSegmentIndex-endIndex*0.8f)/multiplier;
					segment.grassColor.b		= globalColors[Game.currentMap, sceneType, 1].b + (segment.grassColor.b-globalColors[Game.currentMap, sceneType, 1].b)*(n-startSegmentIndex-endIndex*0.8f)/multiplier;
				} else {
					segment.grassColor.r		= globalColors[Game.currentMap, sceneType, 0].r + (segment.grassColor.r-globalColors[Game.currentMap, sceneType, 0].r)*(n-startSegmentIndex-endIndex*0.8f)/multiplier;
					segment.grassColor.g		= globalColors[Game.currentMap, sceneType, 0].g + (segment.grassColor.g-globalColors[Game.currentMap, sceneType, 0].g)*(n-startSegmentIndex-endIndex*0.8f)/multiplier;
					segment.grassColor.b		= globalColors[Game.currentMap, sceneType, 0].b + (segment.grassColor.b-globalColors[Game.currentMap, sceneType, 0].b)*(n-startSegmentIndex-endIndex*0.8f)/multiplier;
				}
				
				segment.skyBottomColor.r		= globalColors[Game.currentMap, sceneType, 2].r + (segment.skyBottomColor.r-globalColors[Game.currentMap, sceneType, 2].r)*(n-startSegmentIndex-endIndex*0.8f)/multiplier;
				segment.skyBottomColor.g		= globalColors[Game.currentMap, sceneType, 2].g + (segment.skyBottomColor.g-globalColors[Game.currentMap, sceneType, 2].g)*(n-startSegmentIndex-endIndex*0.8f)/multiplier;
				segment.skyBottomColor.b		= globalColors[Game.currentMap, sceneType, 2].b + (segment.skyBottomColor.b-globalColors[Game.currentMap, sceneType, 2].b)*(n-startSegmentIndex-endIndex*0.8f)/multiplier;
				
				segment.skyTopColor.r			= globalColors[Game.currentMap, sceneType, 3].r + (segment.skyTopColor.r-globalColors[Game.currentMap, sceneType, 3].r)*(n-startSegmentIndex-endIndex*0.8f)/multiplier;
				segment.skyTopColor.g			= globalColors[Game.currentMap, sceneType, 3].g + (segment.skyTopColor.g-globalColors[Game.currentMap, sceneType, 3].g)*(n-startSegmentIndex-endIndex*0.8f)/multiplier;
				segment.skyTopColor.b			= globalColors[Game.currentMap, sceneType, 3].b + (segment.skyTopColor.b-globalColors[Game.currentMap, sceneType, 3].b)*(n-startSegmentIndex-endIndex*0.8f)/multiplier;
				
				segment.fogColor.r				= globalColors[Game.currentMap, sceneType, 1].r + (segment.fogColor.r-globalColors[Game.currentMap, sceneType, 1].r)*(n-startSegmentIndex-endIndex*0.8f)/multiplier;
				segment.fogColor.g				= globalColors[Game.currentMap, sceneType, 1].g + (segment.fogColor.g-globalColors[Game.currentMap, sceneType, 1].g)*(n-startSegmentIndex-endIndex*0.8f)/multiplier;
				segment.fogColor.b				= globalColors[Game.currentMap, sceneType, 1].b + (segment.fogColor.b-globalColors[Game.currentMap, sceneType, 1].b)*(n-startSegmentIndex-endIndex*0.8f)/multiplier;
				if (Common.rand.Next(3) == 0)	{
					if ((Game.currentMap == Common.WORLD_DESERT && ((type == Common.TYPE_TREE_1 || type == Common.TYPE_TREE_3) && Common.rand.Next(5) == 0)) ||
						Game.currentMap != Common.WORLD_DESERT || 
						(Game.currentMap == Common.WORLD_DESERT &&             (type != Common.TYPE_TREE_1 && type != Common.TYPE_TREE_3))){
						int randVal						= Common.rand.Next(10);
						int widthSprite					= (int)(Common.otherObjectsTextureCoordinates[type, 2]*((Common.otherObjectsTextureCoordinates[type, 4] + (randVal))/100.0));
						int heightSprite				= (int)(Common.otherObjectsTextureCoordinates[type, 3]*((Common.otherObjectsTextureCoordinates[type, 4] + (randVal))/100.0));
						addSprite(n + UtilInst.randomInt(0, (Game.currentMap==Common.WORLD_DESERT ? 1 : 5)), type, (-1 - Common.rand.Next(100) / 100f * 2), widthSprite, heightSprite);
						randVal							= Common.rand.Next(10);
						widthSprite						= (int)(Common.otherObjectsTextureCoordinates[type, 2]*((Common.otherObjectsTextureCoordinates[type, 4] + (randVal))/100.0));
						heightSprite					= (int)(Common.otherObjectsTextureCoordinates[type, 3]*((Common.otherObjectsTextureCoordinates[type, 4] + (randVal))/100.0));
						addSprite(n + UtilInst.randomInt(0, (Game.currentMap==Common.WORLD_DESERT ? 1 : 5)), type, (1 + Common.rand.Next(100) / 100f * 2), widthSprite, heightSprite);
					}
				}
			}
		}
		
		/// <summary>
		/// Same three-stage layout as forest, but with pairs of small objects at double size on
		/// opposite sides. The optional type sprite, skipped when type is −1, appears on half the
		/// opening segments and a third of the middle ones; in the middle the objects stand 1 to 6
		/// out.
		/// </summary>
		public void scene2 (int sceneType, int type, int startSegmentIndex, int endIndex)
		{
			for (int n = startSegmentIndex; n < startSegmentIndex + endIndex * 0.2; n++) {
				int randVal						= Common.rand.Next(10);
				int randomPickedSmallOther		= Common.TYPE_SMALLOBJECT_1 + Common.rand.Next(2);
				int widthSprite					= (int)(Common.otherObjectsTextureCoordinates[randomPickedSmallOther, 2]*((Common.otherObjectsTextureCoordinates[randomPickedSmallOther, 4] + (randVal))/100.0));
				int heightSprite				= (int)(Common.otherObjectsTextureCoordinates[randomPickedSmallOther, 3]*((Common.otherObjectsTextureCoordinates[randomPickedSmallOther, 4] + (randVal))/100.0));
				int randomDirection				= (Common.rand.Next(2) != 0 ? -1 : 1);
				addSprite(n + UtilInst.randomInt(0, 5), randomPickedSmallOther, randomDirection * (7 - 6*(n - startSegmentIndex) / (endIndex * 0.2f) + Common.rand.Next(100) / 100f * 2), widthSprite*(2), heightSprite*(2));
				randVal							= Common.rand.Next(10);
				randomDirection					*= -1;
				widthSprite						= (int)(Common.otherObjectsTextureCoordinates[Common.TYPE_SMALLOBJECT_3, 2]*((Common.otherObjectsTextureCoordinates[Common.TYPE_SMALLOBJECT_3, 4] + (randVal))/100.0));
				heightSprite					= (int)(Common.otherObjectsTextureCoordinates[Common.TYPE_SMALLOBJECT_3, 3]*((Common.otherObjectsTextureCoordinates[Common.TYPE_SMALLOBJECT_3, 4] + (randVal))/100.0));
				addSprite(n + UtilInst.randomInt(0, 5), Common.TYPE_SMALLOBJECT_3, randomDirection * (7 - 6*(n - startSegmentIndex) / (endIndex * 0.2f) + Common.rand.Next(100) / 100f * 2), widthSprite*(2), heightSprite*(2));
				
				if (type!=-1 && Common.rand.Next(2)==0) {
					randomDirection				= (Common.rand.Next(2) != 0 ? -1 : 1);
					randVal						= Common.rand.Next(10);
					widthSprite					= (int)(Common.otherObjectsTextureCoordinates[type, 2]*((Common.otherObjectsTextureCoordinates[type, 4] + (randVal))/100.0));
					heightSprite				= (int)(Common.otherObjectsTextureCoordinates[type, 3]*((Common.otherObjectsTextureCoordinates[type, 4] + (randVal))/100.0));
					addSprite(n + UtilInst.randomInt(0, 5), type, randomDirection * (7 - 6*(n - startSegmentIndex) / (endIndex * 0.2f) + Common.rand.Next(100) / 100f * 2), widthSprite, heightSprite);
				}
				
				SegmentType segment					= segments[n];
				float multiplier					= endIndex * 0.2f;
				bool upCol							= ((Math.Floor(n/rumbleLength)%2 != 0) ? false : true);
				if (upCol) {
					segment.grassColor.r			+= (globalColors[Game.currentMap, sceneType, 1].r-segment.grassColor.r)*(n-startSegmentIndex)/multiplier;
					segment.grassColor.g			+= (globalColors[Game.currentMap, sceneType, 1].g-segment.grassColor.g)*(n-startSegmentIndex)/multiplier;
					segment.grassColor.b			+= (globalColors[Game.currentMap, sceneType, 1].b-segment.grassColor.b)*(n-startSegmentIndex)/multiplier;
				} else {
					segment.grassColor.r			+= (globalColors[Game.currentMap, sceneType, 0].r-segment.grassColor.r)*(n-startSegmentIndex)/multiplier;
					segment.grassColor.g			+= (globalColors[Game.currentMap, sceneType, 0].g-segment.grassColor.g)*(n-startSegmentIndex)/multiplier;
					segment.grassColor.b			+= (globalColors[Game.currentMap, sceneType, 0].b-segment.grassColor.b)*(n-startSegmentIndex)/multiplier;
				}

				segment.skyBottomColor.r				+= (globalColors[Game.currentMap, sceneType, 2].r-segment.skyBottomColor.r)*(n-startSegmentIndex)/multiplier;
				segment.skyBottomColor.g				+= (globalColors[Game.currentMap, sceneType, 2].g-segment.skyBottomColor.g)*(n-startSegmentIndex)/multiplier;
				segment.skyBottomColor.b				+= (globalColors[Game.currentMap, sceneType, 2].b-segment.skyBottomColor.b)*(n-startSegmentIndex)/multiplier;
				
				segment.skyTopColor.r			+= (globalColors[Game.currentMap, sceneType, 3].r-segment.skyTopColor.r)*(n-startSegmentIndex)/multiplier;
				segment.skyTopColor.g			+= (globalColors[Game.currentMap, sceneType, 3].g-segment.skyTopColor.g)*(n-startSegmentIndex)/multiplier;
				segment.skyTopColor.b			+= (globalColors[Game.currentMap, sceneType, 3].b-segment.skyTopColor.b)*(n-startSegmentIndex)/multiplier;
				
				segment.fogColor.r				+= (globalColors[Game.currentMap, sceneType, 1].r-segment.fogColor.r)*(n-startSegmentIndex)/multiplier;
				segment.fogColor.g				+= (globalColors[Game.currentMap, sceneType, 1].g-segment.fogColor.g)*(n-startSegmentIndex)/multiplier;
				segment.fogColor.b				+= (globalColors[Game.currentMap, sceneType, 1].b-segment.fogColor.b)*(n-startSegmentIndex)/multiplier;
			}
			for (int n = (int)(startSegmentIndex + endIndex * 0.2f); n < startSegmentIndex + endIndex * 0.8f; n++) {
				int randVal						= Common.rand.Next(10);
				int randomDirection				= (Common.rand.Next(2) != 0 ? -1 : 1);
				int randomPickedSmallOther		= Common.TYPE_SMALLOBJECT_1 + Common.rand.Next(2);
				int widthSprite					= (int)(Common.otherObjectsTextureCoordinates[randomPickedSmallOther, 2]*((Common.otherObjectsTextureCoordinates[randomPickedSmallOther, 4] + (randVal))/100.0));
				int heightSprite				= (int)(Common.otherObjectsTextureCoordinates[randomPickedSmallOther, 3]*((Common.otherObjectsTextureCoordinates[randomPickedSmallOther, 4] + (randVal))/100.0));
				addSprite(n + UtilInst.randomInt(0, 5), randomPickedSmallOther, randomDirection * (1 + Common.rand.Next(100) / 100f * 5), widthSprite*2, heightSprite*2);
				randomDirection					*= -1;
				widthSprite						= (int)(Common.otherObjectsTextureCoordinates[Common.TYPE_SMALLOBJECT_3, 2]*((Common.otherObjectsTextureCoordinates[Common.TYPE_SMALLOBJECT_3, 4] + (randVal))/100.0));
				heightSprite					= (int)(Common.otherObjectsTextureCoordinates[Common.TYPE_SMALLOBJECT_3, 3]*((Common.otherObjectsTextureCoordinates[Common.TYPE_SMALLOBJECT_3, 4] + (randVal))/100.0));
				addSprite(n + UtilInst.randomInt(0, 5), Common.TYPE_SMALLOBJECT_3, randomDirection * (1 + Common.rand.Next(100) / 100f * 5), widthSprite*2, heightSprite*2);
				
				SegmentType segment				= segments[n];
				if (type!=-1 && Common.rand.Next(3) == 0) {
					randVal						= Common.rand.Next(10);
					randomDirection				= (Common.rand.Next(2) != 0 ? -1 : 1);
					widthSprite					= (int)(Common.otherObjectsTextureCoordinates[type, 2]*((Common.otherObjectsTextureCoordinates[type, 4] + (randVal))/100.0));
					heightSprite				= (int)(Common.otherObjectsTextureCoordinates[type, 3]*((Common.otherObjectsTextureCoordinates[type, 4] + (randVal))/100.0));
					addSprite(n + UtilInst.randomInt(0, 5), type, randomDirection * (1 + Common.rand.Next(100) / 100f * 5), widthSprite, heightSprite);
				}
				
				bool upCol						= ((Math.Floor(n/rumbleLength)%2 != 0) ? false : true);
				if (upCol) {
					segment.grassColor.r		= globalColors[Game.currentMap, sceneType, 1].r;
					segment.grassColor.g		= globalColors[Game.currentMap, sceneType, 1].g;
					segment.grassColor.b		= globalColors[Game.currentMap, sceneType, 1].b;
				} else {
					segment.grassColor.r		= globalColors[Game.currentMap, sceneType, 0].r;
					segment.grassColor.g		= globalColors[Game.currentMap, sceneType, 0].g;
					segment.grassColor.b		= globalColors[Game.currentMap, sceneType, 0].b;
				}
				
				segment.skyBottomColor.r		= globalColors[Game.currentMap, sceneType, 2].r;
				segment.skyBottomColor.g		= globalColors[Game.currentMap, sceneType, 2].g;
				segment.skyBottomColor.b		= globalColors[Game.currentMap, sceneType, 2].b;
				segment.skyBottomColor.a		= 1;
				
				segment.skyTopColor.r			= globalColors[Game.currentMap, sceneType, 3].r;
				segment.skyTopColor.g			= globalColors[Game.currentMap, sceneType, 3].g;
				segment.skyTopColor.b			= globalColors[Game.currentMap, sceneType, 3].b;
				segment.skyTopColor.a			= 1;
				
				segment.fogColor.r				= globalColors[Game.currentMap, sceneType, 1].r;
				segment.fogColor.g				= globalColors[Game.currentMap, sceneType, 1].g;
				segment.fogColor.b				= globalColors[Game.currentMap, sceneType, 1].b;
			}
			
			for (int n = (int)(startSegmentIndex + endIndex * 0.8); n < startSegmentIndex + endIndex; n++) {
				SegmentType segment				= segments[n];
				float multiplier				= endIndex * 0.2f;
				bool upCol						= ((Math.Floor(n/rumbleLength)%2 != 0) ? false : true);
				if (upCol) {
					segment.grassColor.r		= globalColors[Game.currentMap, sceneType, 1].r + (segment.grassColor.r-globalColors[Game.currentMap, sceneType, 1].r)*(n-startSegmentIndex-endIndex*0.8f)/multiplier;
					segment.grassColor.g		= globalColors[Game.currentMap, sceneType, 1].g + (segment.grassColor.g-globalColors[Game.currentMap, sceneType, 1].g)*(n-startSegmentIndex-endIndex*0.8f)/multiplier;
					segment.grassColor.b		= globalColors[Game.currentMap, sceneType, 1].b + (segment.grassColor.b-globalColors[Game.currentMap, sceneType, 1].b)*(n-startSegmentIndex-endIndex*0.8f)/multiplier;
				} else {
					segment.grassColor.r		= globalColors[Game.currentMap, sceneType, 0].r + (segment.grassColor.r-globalColors[Game.currentMap, sceneType, 0].r)*(n-startSegmentIndex-endIndex*0.8f)/multiplier;
					segment.grassColor.g		= globalColors[Game.currentMap, sceneType, 0].g + (segment.grassColor.g-globalColors[Game.currentMap, sceneType, 0].g)*(n-startSegmentIndex-endIndex*0.8f)/multiplier;
					segment.grassColor.b		= globalColors[Game.currentMap, sceneType, 0].b + (segment.grassColor.b-globalColors[Game.currentMap, sceneType, 0].b)*(n-startSegmentIndex-endIndex*0.8f)/multiplier;
				}
				
				segment.skyBottomColor.r		= globalColors[Game.currentMap, sceneType, 2].r + (segment.skyBottomColor.r-globalColors[Game.currentMap, sceneType, 2].r)*(n-startSegmentIndex-endIndex*0.8f)/multiplier;
				segment.skyBottomColor.g		= globalColors[Game.currentMap, sceneType, 2].g + (segment.skyBottomColor.g-globalColors[Game.currentMap, sceneType, 2].g)*(n-startSegmentIndex-endIndex*0.8f)/multiplier;
				segment.skyBottomColor.b		= globalColors[Game.currentMap, sceneType, 2].b + (segment.skyBottomColor.b-globalColors[Game.currentMap, sceneType, 2].b)*(n-startSegmentIndex-endIndex*0.8f)/multiplier;
				
				segment.skyTopColor.r			= globalColors[Game.currentMap, sceneType, 3].r + (segment.skyTopColor.r-globalColors[Game.currentMap, sceneType, 3].r)*(n-startSegmentIndex-endIndex*0.8f)/multiplier;
				segment.skyTopColor.g			= globalColors[Game.currentMap, sceneType, 3].g + (segment.skyTopColor.g-globalColors[Game.currentMap, sceneType, 3].g)*(n-startSegmentIndex-endIndex*0.8f)/multiplier;
				segment.skyTopColor.b			= globalColors[Game.currentMap, sceneType, 3].b + (segment.skyTopColor.b-globalColors[Game.currentMap, sceneType, 3].b)*(n-startSegmentIndex-endIndex*0.8f)/multiplier;
				
				segment.fogColor.r				= globalColors[Game.currentMap, sceneType, 1].r + (segment.fogColor.r-globalColors[Game.currentMap, sceneType, 1].r)*(n-startSegmentIndex-endIndex*0.8f)/multiplier;
				segment.fogColor.g				= globalColors[Game.currentMap, sceneType, 1].g + (segment.fogColor.g-globalColors[Game.currentMap, sceneType, 1].g)*(n-startSegmentIndex-endIndex*0.8f)/multiplier;
				segment.fogColor.b				= globalColors[Game.currentMap, sceneType, 1].b + (segment.fogColor.b-globalColors[Game.currentMap, sceneType, 1].b)*(n-startSegmentIndex-endIndex*0.8f)/multiplier;
				if (Common.rand.Next(3) == 0)	{
					int randomDirection			= (Common.rand.Next(2) != 0 ? -1 : 1);
					int randVal					= Common.rand.Next(10);
					int randomPickedSmallOther	= Common.TYPE_SMALLOBJECT_1 + Common.rand.Next(2);
					float widthSprite			= Common.otherObjectsTextureCoordinates[randomPickedSmallOther, 2]*((Common.otherObjectsTextureCoordinates[randomPickedSmallOther, 4] + (randVal))/100f);
					float heightSprite			= Common.otherObjectsTextureCoordinates[randomPickedSmallOther, 3]*((Common.otherObjectsTextureCoordinates[randomPickedSmallOther, 4] + (randVal))/100f);
					addSprite(n + UtilInst.randomInt(0, 5), randomPickedSmallOther, randomDirection * (1 + Common.rand.Next(100) / 100f * 5), widthSprite*2, heightSprite*2);
					randVal						= Common.rand.Next(10);
					randomDirection				*= -1;
					widthSprite					= Common.otherObjectsTextureCoordinates[Common.TYPE_SMALLOBJECT_3, 2]*((Common.otherObjectsTextureCoordinates[Common.TYPE_SMALLOBJECT_3, 4] + (randVal))/100f);
					heightSprite				= Common.otherObjectsTextureCoordinates[Common.TYPE_SMALLOBJECT_3, 3]*((Common.otherObjectsTextureCoordinates[Common.TYPE_SMALLOBJECT_3, 4] + (randVal))/100f);
					addSprite(n + UtilInst.randomInt(0, 5), Common.TYPE_SMALLOBJECT_3, randomDirection * (1 + Common.rand.Next(100) / 100f * 5), widthSprite*2, heightSprite*2);
				
					if (type!=-1 && Common.rand.Next(3) == 0) {
						randomDirection			= (Common.rand.Next(2) != 0 ? -1 : 1);
						randVal					= Common.rand.Next(10);
						widthSprite				= Common.otherObjectsTextureCoordinates[type, 2]*((Common.otherObjectsTextureCoordinates[type, 4] + (randVal))/100f);
						heightSprite			= Common.otherObjectsTextureCoordinates[type, 3]*((Common.otherObjectsTextureCoordinates[type, 4] + (randVal))/100f);
						addSprite(n + UtilInst.randomInt(0, 5), type, randomDirection * (1 + Common.rand.Next(100) / 100f * 5), widthSprite, heightSprite);
					}
				}
			}
		}
		
		/// <summary>
		/// Same three-stage colour layout with type trees in the opening stretch and from 20% to
		/// 35%, then big rocks at ±1 on even segments from 30% to 80%, and trees on a third of the
		/// closing segments.
		/// </summary>
		public void chattan (int sceneType, int type, int startSegmentIndex, int endIndex)
		{
			for (int n = startSegmentIndex; n < startSegmentIndex + endIndex * 0.2; n++) {
				int randVal						= Common.rand.Next(10);
				float widthSprite				= Common.otherObjectsTextureCoordinates[type, 2]*((Common.otherObjectsTextureCoordinates[type, 4] + (randVal))/100f);
				float heightSprite				= Common.otherObjectsTextureCoordinates[type, 3]*((Common.otherObjectsTextureCoordinates[type, 4] + (randVal))/100f);
				addSprite(n + UtilInst.randomInt(0, 5), type, (-7 + 6*(n - startSegmentIndex) / (endIndex * 0.2f) - Common.rand.Next(100) / 100.0f * 2), widthSprite, heightSprite);
				randVal							= Common.rand.Next(10);
				widthSprite						= Common.otherObjectsTextureCoordinates[type, 2]*((Common.otherObjectsTextureCoordinates[type, 4] + (randVal))/100f);
				heightSprite					= Common.otherObjectsTextureCoordinates[type, 3]*((Common.otherObjectsTextureCoordinates[type, 4] + (randVal))/100f);
				addSprite(n + UtilInst.randomInt(0, 5), type, (7 - 6*(n - startSegmentIndex) / (endIndex * 0.2f) + Common.rand.Next(100) / 100.0f * 2), widthSprite, heightSprite);
				
				SegmentType segment					= segments[n];
				float multiplier 					= endIndex * 0.2f;
				bool upCol							= ((Math.Floor(n/rumbleLength)%2 != 0) ? false : true);
				if (upCol) {
					segment.grassColor.r			+= (globalColors[Game.currentMap, sceneType, 1].r-segment.grassColor.r)*(n-startSegmentIndex)/multiplier;
					segment.grassColor.g			+= (globalColors[Game.currentMap, sceneType, 1].g-segment.grassColor.g)*(n-startSegmentIndex)/multiplier;
					segment.grassColor.b			+= (globalColors[Game.currentMap, sceneType, 1].b-segment.grassColor.b)*(n-startSegmentIndex)/multiplier;
				} else {
					segment.grassColor.r			+= (globalColors[Game.currentMap, sceneType, 0].r-segment.grassColor.r)*(n-startSegmentIndex)/multiplier;
					segment.grassColor.g			+= (globalColors[Game.currentMap, sceneType, 0].g-segment.grassColor.g)*(n-startSegmentIndex)/multiplier;
					segment.grassColor.b			+= (globalColors[Game.currentMap, sceneType, 0].b-segment.grassColor.b)*(n-startSegmentIndex)/multiplier;
				}
				
				segment.skyBottomColor.r				+= (globalColors[Game.currentMap, sceneType, 2].r-segment.skyBottomColor.r)*(n-startSegmentIndex)/multiplier;
				segment.skyBottomColor.g				+= (globalColors[Game.currentMap, sceneType, 2].g-segment.skyBottomColor.g)*(n-startSegmentIndex)/multiplier;
				segment.skyBottomColor.b				+= (globalColors[Game.currentMap, sceneType, 2].b-segment.skyBottomColor.b)*(n-startSegmentIndex)/multiplier;
				
				segment.skyTopColor.r			+= (globalColors[Game.currentMap, sceneType, 3].r-segment.skyTopColor.r)*(n-startSegmentIndex)/multiplier;
				segment.skyTopColor.g			+= (globalColors[Game.currentMap, sceneType, 3].g-segment.skyTopColor.g)*(n-startSegmentIndex)/multiplier;
				segment.skyTopColor.b			+= (globalColors[Game.currentMap, sceneType, 3].b-segment.skyTopColor.b)*(n-startSegmentIndex)/multiplier;
				
				segment.fogColor.r				+= (globalColors[Game.currentMap, sceneType, 1].r-segment.fogColor.r)*(n-startSegmentIndex)/multiplier;
				segment.fogColor.g				+= (globalColors[Game.currentMap, sceneType, 1].g-segment.fogColor.g)*(n-startSegmentIndex)/multiplier;
				segment.fogColor.b				+= (globalColors[Game.currentMap, sceneType, 1].b-segment.fogColor.b)*(n-startSegmentIndex)/multiplier;
			}
			
			//Restricted till x*0.35*segmentLength
			for (int n = (int)(startSegmentIndex + endIndex * 0.2f); n < startSegmentIndex + endIndex * 0.35f; n++) {
				int randVal						= Common.rand.Next(10);
				float widthSprite				= Common.otherObjectsTextureCoordinates[type, 2]*((Common.otherObjectsTextureCoordinates[type, 4] + (randVal))/100f);
				float heightSprite				= Common.otherObjectsTextureCoordinates[type, 3]*((Common.otherObjectsTextureCoordinates[type, 4] + (randVal))/100f);
				addSprite(n + UtilInst.randomInt(0, 5), type, (-1 - Common.rand.Next(100) / 100.0f * 2), widthSprite, heightSprite);
				widthSprite						= Common.otherObjectsTextureCoordinates[type, 2]*((Common.otherObjectsTextureCoordinates[type, 4] + (randVal))/100f);
				heightSprite					= Common.otherObjectsTextureCoordinates[type, 3]*((Common.otherObjectsTextureCoordinates[type, 4] + (randVal))/100f);
				addSprite(n + UtilInst.randomInt(0, 5), type, (1 + Common.rand.Next(100) / 100.0f * 2), widthSprite, heightSprite);
				
				SegmentType segment				= segments[n];
				    
				bool upCol						= ((Math.Floor(n/rumbleLength)%2 != 0) ? false : true);
				if (upCol) {
					segment.grassColor.r		= globalColors[Game.currentMap, sceneType, 1].r;
					segment.grassColor.g		= globalColors[Game.currentMap, sceneType, 1].g;
					segment.grassColor.b		= globalColors[Game.currentMap, sceneType, 1].b;
				} else {
					segment.grassColor.r		= globalColors[Game.currentMap, sceneType, 0].r;
					segment.grassColor.g		= globalColors[Game.currentMap, sceneType, 0].g;
					segment.grassColor.b		= globalColors[Game.currentMap, sceneType, 0].b;
				}
				
				segment.skyBottomColor.r		= globalColors[Game.currentMap, sceneType, 2].r;
				segment.skyBottomColor.g		= globalColors[Game.currentMap, sceneType, 2].g;
				segment.skyBottomColor.b		= globalColors[Game.currentMap, sceneType, 2].b;
				segment.skyBottomColor.a		= 1;
				
				segment.skyTopColor.r			= globalColors[Game.currentMap, sceneType, 3].r;
				segment.skyTopColor.g			= globalColors[Game.currentMap, sceneType, 3].g;
				segment.skyTopColor.b			= globalColors[Game.currentMap, sceneType, 3].b;
				segment.skyTopColor.a			= 1;
				
				segment.fogColor.r				= globalColors[Game.currentMap, sceneType, 1].r;
				segment.fogColor.g				= globalColors[Game.currentMap, sceneType, 1].g;
				segment.fogColor.b				= globalColors[Game.currentMap, sceneType, 1].b;
			}

			for (int n = (int)(startSegmentIndex + endIndex * 0.3f); n < startSegmentIndex + endIndex * 0.8f; n++) {
				int randVal						= Common.rand.Next(10);
				float widthSprite;
				float heightSprite;
				if (n % 2 == 0)
				{
					widthSprite					= Common.otherObjectsTextureCoordinates[Common.TYPE_BIGROCK_1, 2]*((Common.otherObjectsTextureCoordinates[Common.TYPE_BIGROCK_1, 4] + (randVal))/100f);
					heightSprite				= Common.otherObjectsTextureCoordinates[Common.TYPE_BIGROCK_1, 3]*((Common.otherObjectsTextureCoordinates[Common.TYPE_BIGROCK_1, 4] + (randVal))/100f);
					if (n > (startSegmentIndex + endIndex * 0.8f)) {
						heightSprite			*= 1.7f - ((n-startSegmentIndex)/endIndex);
					}
					addSprite(n + UtilInst.randomInt(0, 5), Common.TYPE_BIGROCK_1, -1 * 1, widthSprite, heightSprite);
					
					widthSprite					= Common.otherObjectsTextureCoordinates[Common.TYPE_BIGROCK_1, 2]*((Common.otherObjectsTextureCoordinates[Common.TYPE_BIGROCK_1, 4] + (randVal))/100f);
					heightSprite				= Common.otherObjectsTextureCoordinates[Common.TYPE_BIGROCK_1, 3]*((Common.otherObjectsTextureCoordinates[Common.TYPE_BIGROCK_1, 4] + (randVal))/100f);
					if (n > (startSegmentIndex + endIndex * 0.8f)) {
						heightSprite			*= 1.7f - ((n-startSegmentIndex)/endIndex);
					}
					addSprite(n + UtilInst.randomInt(0, 5), Common.TYPE_BIGROCK_1, 1 * 1, widthSprite, heightSprite);
				}
				
				SegmentType segment				= segments[n];
				bool upCol						= ((Math.Floor(n/rumbleLength)%2 != 0) ? false : true);
				if (upCol) {
					segment.grassColor.r		= globalColors[Game.currentMap, sceneType, 1].r;
					segment.grassColor.g		= globalColors[Game.currentMap, sceneType, 1].g;
					segment.grassColor.b		= globalColors[Game.currentMap, sceneType, 1].b;
				} else {
					segment.grassColor.r		= globalColors[Game.currentMap, sceneType, 0].r;
					segment.grassColor.g		= globalColors[Game.currentMap, sceneType, 0].g;
					segment.grassColor.b		= globalColors[Game.currentMap, sceneType, 0].b;
				}
				
				segment.skyBottomColor.r		= globalColors[Game.currentMap, sceneType, 2].r;
				segment.skyBottomColor.g		= globalColors[Game.currentMap, sceneType, 2].g;
				segment.skyBottomColor.b		= globalColors[Game.currentMap, sceneType, 2].b;
				segment.skyBottomColor.a		= 1;
				
				segment.skyTopColor.r			= globalColors[Game.currentMap, sceneType, 3].r;
				segment.skyTopColor.g			= globalColors[Game.currentMap, sceneType, 3].g;
				segment.skyTopColor.b			= globalColors[Game.currentMap, sceneType, 3].b;
				segment.skyTopColor.a			= 1;
				
				segment.fogColor.r				= globalColors[Game.currentMap, sceneType, 1].r;
				segment.fogColor.g				= globalColors[Game.currentMap, sceneType, 1].g;
				segment.fogColor.b				= globalColors[Game.currentMap, sceneType, 1].b;
			}

			for (int n = (int)(startSegmentIndex + endIndex * 0.8f); n < startSegmentIndex + endIndex; n++) {
				SegmentType segment				= segments[n];
				float multiplier				= endIndex * 0.2f;
				bool upCol						= ((Math.Floor(n/rumbleLength)%2 != 0) ? false : true);
				if (upCol) {
					segment.grassColor.r		= globalColors[Game.currentMap, sceneType, 1].r + (segment.grassColor.r-globalColors[Game.currentMap, sceneType, 1].r)*(n-startSegmentIndex-endIndex*0.8f)/multiplier;
					segment.grassColor.g		= globalColors[Game.currentMap, sceneType, 1].g + (segment.grassColor.g-globalColors[Game.currentMap, sceneType, 1].g)*(n-startSegmentIndex-endIndex*0.8f)/multiplier;
					segment.grassColor.b		= globalColors[Game.currentMap, sceneType, 1].b + (segment.grassColor.b-globalColors[Game.currentMap, sceneType, 1].b)*(n-startSegmentIndex-endIndex*0.8f)/multiplier;
				} else {
					segment.grassColor.r		= globalColors[Game.currentMap, sceneType, 0].r + (segment.grassColor.r-globalColors[Game.currentMap, sceneType, 0].r)*(n-startSegmentIndex-endIndex*0.8f)/multiplier;
					segment.grassColor.g		= globalColors[Game.currentMap, sceneType, 0].g + (segment.grassColor.g-globalColors[Game.currentMap, sceneType, 0].g)*(n-startSegmentIndex-endIndex*0.8f)/multiplier;
					segment.grassColor.b		= globalColors[Game.currentMap, sceneType, 0].b + (segment.grassColor.b-globalColors[Game.currentMap, sceneType, 0].b)*(n-startSegmentIndex-endIndex*0.8f)/multiplier;
				}
				
				segment.skyBottomColor.r		= globalColors[Game.currentMap, sceneType, 2].r + (segment.skyBottomColor.r-globalColors[Game.currentMap, sceneType, 2].r)*(n-startSegmentIndex-endIndex*0.8f)/multiplier;
				segment.skyBottomColor.g		= globalColors[Game.currentMap, sceneType, 2].g + (segment.skyBottomColor.g-globalColors[Game.currentMap, sceneType, 2].g)*(n-startSegmentIndex-endIndex*0.8f)/multiplier;
				segment.skyBottomColor.b		= globalColors[Game.currentMap, sceneType, 2].b + (segment.skyBottomColor.b-globalColors[Game.currentMap, sceneType, 2].b)*(n-startSegmentIndex-endIndex*0.8f)/multiplier;
				
				segment.skyTopColor.r			= globalColors[Game.currentMap, sceneType, 3].r + (segment.skyTopColor.r-globalColors[Game.currentMap, sceneType, 3].r)*(n-startSegmentIndex-endIndex*0.8f)/multiplier;
				segment.skyTopColor.g			= globalColors[Game.currentMap, sceneType, 3].g + (segment.skyTopColor.g-globalColors[Game.currentMap, sceneType, 3].g)*(n-startSegmentIndex-endIndex*0.8f)/multiplier;
				segment.skyTopColor.b			= globalColors[Game.currentMap, sceneType, 3].b + (segment.skyTopColor.b-globalColors[Game.currentMap, sceneType, 3].b)*(n-startSegmentIndex-endIndex*0.8f)/multiplier;
				
				segment.fogColor.r				= globalColors[Game.currentMap, sceneType, 1].r + (segment.fogColor.r-globalColors[Game.currentMap, sceneType, 1].r)*(n-startSegmentIndex-endIndex*0.8f)/multiplier;
				segment.fogColor.g				= globalColors[Game.currentMap, sceneType, 1].g + (segment.fogColor.g-globalColors[Game.currentMap, sceneType, 1].g)*(n-startSegmentIndex-endIndex*0.8f)/multiplier;
				segment.fogColor.b				= globalColors[Game.currentMap, sceneType, 1].b + (segment.fogColor.b-globalColors[Game.currentMap, sceneType, 1].b)*(n-startSegmentIndex-endIndex*0.8f)/multiplier;
				if (Common.rand.Next(3) == 0)	{
					int randVal					= Common.rand.Next(10);
					float widthSprite			= Common.otherObjectsTextureCoordinates[type, 2]*((Common.otherObjectsTextureCoordinates[type, 4] + (randVal))/100f);
					float heightSprite			= Common.otherObjectsTextureCoordinates[type, 3]*((Common.otherObjectsTextureCoordinates[type, 4] + (randVal))/100f);
					addSprite(n + UtilInst.randomInt(0, 5), type, -0.9f - Common.rand.Next(100) / 100.0f * 2, widthSprite, heightSprite);
					
					randVal						= Common.rand.Next(10);
					widthSprite					= Common.otherObjectsTextureCoordinates[type, 2]*((Common.otherObjectsTextureCoordinates[type, 4] + (randVal))/100f);
					heightSprite				= Common.otherObjectsTextureCoordinates[type, 3]*((Common.otherObjectsTextureCoordinates[type, 4] + (randVal))/100f);
					addSprite(n + UtilInst.randomInt(0, 5), type, 0.9f + Common.rand.Next(100) / 100.0f * 2, widthSprite, heightSprite);
				}
			}
		}



		/// <summary>
		/// Places the scenery. The home screen gets one forest over its first 250 segments. A run
		/// gets 500-segment scene blocks every 600 segments while they fit on the track, then
		/// billboards, signboards, banners and coins.
		/// </summary>
		public void resetSprites()
		{
			int width;
			int height;
			
			width							= 100;
			height							= 100;
			
			if (Game.isHomeScreenVisible)
			{
				forest
				(Common.TYPE_SCENE_2, Common.TYPE_TREE_4,    0, 250);
				return;
			}
			else
			{
				int sceneType;
				int otherBlocks							= 0;
				int forestBlocks						= 0;
				// The (n + 1) × 600 bound keeps each block, which reads segments up to n × 600 +
				// 499, inside the track.
				for ( int n = 0; n < 25 && (n+1)*600 < segmentCount; n++ )
				{
					sceneType					= Common.rand.Next(2);

					// forestBlocks and otherBlocks count the two kinds of block. A type more than twice as
					// common as the other is switched, to keep the two balanced.
					if (sceneType == 0 && forestBlocks > otherBlocks) {
						if ((forestBlocks*0.5) > otherBlocks) {
							sceneType			= 1;
						} else {
							sceneType			= Common.rand.Next(2);
						}
					} else if (sceneType == 1 && forestBlocks<otherBlocks) {
						if ((otherBlocks*0.5) > forestBlocks) {
							sceneType			= 0;
						} else {
							sceneType			= Common.rand.Next(2);
						}
					}
					
					if(sceneType == 0)
					{
						// Scene #1
						int scene				= Common.rand.Next(4) + Common.TYPE_TREE_1;
						forestBlocks					+= 1;

						// The case labels are compared with rand(4) + TYPE_TREE_1.
						switch(scene)
						{
						case 3:
							forest
							(Common.TYPE_SCENE_2, Common.TYPE_TREE_4,		n*600, 500);
							break;
						case 1:
							forest
							(Common.TYPE_SCENE_3, Common.TYPE_TREE_2,		n*600, 500);
							break;
						case 0:
							forest
							(Common.TYPE_SCENE_4, Common.TYPE_TREE_1,		n*600, 500);
							break;
						case 2:
							forest
							(Common.TYPE_SCENE_5, Common.TYPE_TREE_3,		n*600, 500);
							break;
						}
					}
					else
					{
						// Scene #2
						int scene				= Common.rand.Next(4) + Common.TYPE_TREE_1;
						otherBlocks						+= 1;

						switch(scene)
						{
						case 3:
							chattan
							(Common.TYPE_SCENE_8, (Game.currentMap!=Common.WORLD_DESERT ? Common.TYPE_TREE_1 : Common.TYPE_TREE_4),		n*600, 500);
							break;
						case 1:
							scene2
							(Common.TYPE_SCENE_7, (Common.rand.Next(2)*2 + Common.TYPE_TREE_1),	n*600, 500);
							break;
						case 0:
							scene2
							(Common.TYPE_SCENE_7, (Common.rand.Next(2)*2 + Common.TYPE_TREE_1),	n*600, 500);
							break;
						case 2:
							chattan
							(Common.TYPE_SCENE_8, (Game.currentMap!=Common.WORLD_DESERT ? Common.TYPE_TREE_1 : Common.TYPE_TREE_2),		n*600, 500);
							break;
						}
					}
				}
				
				// Every 100 segments a billboard is placed if the pick is at most
				// TYPE_BILLBOARD_4, followed by up to seven more every 10 segments, each skipped
				// one time in five.
				for (int i = 0; i < segmentCount; i += 100)
				{
					int rand					= Common.rand.Next(6) + Common.TYPE_BILLBOARD_1;
					if(rand<=Common.TYPE_BILLBOARD_4)
					{
						int randVal				= Common.rand.Next(10);
						width					= (int)(Common.otherObjectsTextureCoordinates [rand, 2] * ((Common.otherObjectsTextureCoordinates [rand, 4] + (randVal))/100f));
						height					= (int)(Common.otherObjectsTextureCoordinates [rand, 3] * ((Common.otherObjectsTextureCoordinates [rand, 4] + (randVal))/100f));
						addSprite(i, rand, Common.rand.Next(2) != 0 ? (-0.9f):(0.9f), width, height);
						
						for (int j = 0; j < 7; j++) {
							if (Common.rand.Next(5) == 0) {
								continue;
							}
							rand					= Common.rand.Next(4) + Common.TYPE_BILLBOARD_1;
							randVal					= Common.rand.Next(10);
							width					= (int)(Common.otherObjectsTextureCoordinates [rand, 2] * ((Common.otherObjectsTextureCoordinates [rand, 4] + (randVal))/100f));
							height					= (int)(Common.otherObjectsTextureCoordinates [rand, 3] * ((Common.otherObjectsTextureCoordinates [rand, 4] + (randVal))/100f));
							addSprite(i+j*10, rand, Common.rand.Next(2) != 0 ? (-0.9f):(0.9f), width, height);
						}
					}
				}
				
				// Signboards every 100 segments from segment 5; a pick of TYPE_SIGNBOARD_3 is
				// drawn as TYPE_SIGNBOARD_4.
				for (int i = 5; i < segmentCount; i += 100)
				{
					int rand					= Common.rand.Next(5) + Common.TYPE_SIGNBOARD_1;
					if(rand<=Common.TYPE_SIGNBOARD_3)
					{
						rand					= (Common.TYPE_SIGNBOARD_3==rand) ? Common.TYPE_SIGNBOARD_4 : rand;
						int randVal				= Common.rand.Next(10);
						width 					= (int)(Common.otherObjectsTextureCoordinates [rand, 2] * ((Common.otherObjectsTextureCoordinates [rand, 4] + (randVal))/100f));
						height 					= (int)(Common.otherObjectsTextureCoordinates [rand, 3] * ((Common.otherObjectsTextureCoordinates [rand, 4] + (randVal))/100f));
						addSprite(i, rand, Common.rand.Next(2) != 0 ? (-0.8f):(0.8f), width, height);
					}
				}
				
				// A segment holds at most two banners; a third for the same segment is dropped.
				if (Game.tutorialOn && !Game.isHomeScreenVisible) {
					BannerSprites addBannerSprite			= addBanner(110);
					int bannerSegmentNumber					= (110 % segmentCount);
					addBannerSprite.loop					= 110/segmentCount;
					addBannerSprite.starNumber				= 1;
					addBannerSprite.type					= 0;
					SegmentType segment						= segments[bannerSegmentNumber];
					//add to segment after here
					if (!segment.banner1Exist)
					{
						segment.banner1						= addBannerSprite;
						segment.banner1Exist				= true;
					}
					else if (!segment.banner2Exist)
					{
						segment.banner2						= addBannerSprite;
						segment.banner2Exist				= true;
					}
				}
				
				// Flags are placed only for stars not yet earned, at their segment distance
				// wrapped onto the track, with loop recording which lap they belong to.
				for (int loop = currentStars; loop < Common.MAX_FLAGS_PER_MAP; loop++) {
					BannerSprites addBannerSprite	= addBanner((int)Common.flagsDistances[Game.currentMap, loop]);
					int bannerSegmentNumber			= ((int)(Common.flagsDistances[Game.currentMap, loop]) % segmentCount);
  					addBannerSprite.loop			= (int)(Common.flagsDistances[Game.currentMap, loop]/segmentCount);
					addBannerSprite.starNumber		= loop+1;
					addBannerSprite.type			= 0;
					SegmentType segment				= segments[bannerSegmentNumber];
					//add to segment after here
					if (!segment.banner1Exist)
					{
						segment.banner1				= addBannerSprite;
						segment.banner1Exist		= true;
					}
					else if (!segment.banner2Exist)
					{
						segment.banner2				= addBannerSprite;
						segment.banner2Exist		= true;
					}
				}
				
				// The best score, in miles, is marked at best × SEGMENTSPERMILE segments.
				if (Game.bestScore>0.5) {
					int newHighScore				= (int)(Game.bestScore*Common.SEGMENTSPERMILE);
					BannerSprites addBannerSprite	= addBanner(newHighScore);
					addBannerSprite.loop			= newHighScore/segmentCount;
					newHighScore					= newHighScore % segmentCount;
					addBannerSprite.starNumber		= -1;
					addBannerSprite.type			= 1;
					SegmentType segment				= segments[newHighScore];
					//add to segment after here
					if (!segment.banner1Exist)
					{
						segment.banner1				= addBannerSprite;
						segment.banner1Exist		= true;
					}
					else if (!segment.banner2Exist)
					{
						segment.banner2				= addBannerSprite;
						segment.banner2Exist		= true;
					}
				}
				
				if (currentStars<Common.MAX_FLAGS_PER_MAP) {
					// Every 100 segments up to the last flag, a countdown banner shows the miles
					// to the next unearned flag; starNumber 0 skips it.
					for (int sp			= Game.tutorialOn ? 200 : 100; sp < Common.flagsDistances[Game.currentMap, Common.MAX_FLAGS_PER_MAP-1] - 100; sp += 100) {
					BannerSprites addBannerSprite 	= addBanner(sp);
					int bannerSegmentNumber			= sp%segmentCount;
					addBannerSprite.loop			= sp/segmentCount;
					for (int loop = currentStars; loop < Common.MAX_FLAGS_PER_MAP; loop++) {
				    	if (sp < Common.flagsDistances[Game.currentMap, loop]) {
							addBannerSprite.starNumber		= (Common.flagsDistances[Game.currentMap, loop]-sp)/Common.SEGMENTSPERMILE;
				    		break;
				    	}
					}
					if (addBannerSprite.starNumber==0) {
						continue;
					}
					addBannerSprite.type			= 2;
					SegmentType segment				= segments[bannerSegmentNumber];
					//add to segment after here
					if (!segment.banner1Exist)
					{
						segment.banner1				= addBannerSprite;
						segment.banner1Exist		= true;
					}
					else if (!segment.banner2Exist)
					{
						segment.banner2				= addBannerSprite;
						segment.banner2Exist		= true;
					}
				}
			}

			float coinOffset = 0;
			
			if (Game.tutorialOn && !Game.isHomeScreenVisible) {
				addCoin(101, 7, -0.5f, 40, 40);
				addCoin(101, 7, 0, 40, 40);
				addCoin(101, 7, 0.5f, 40, 40);
				addCoin(102, 7, -0.5f, 40, 40);
				addCoin(102, 7, 0, 40, 40);
				addCoin(102, 7, 0.5f, 40, 40);
			}
			
			// Coins run in groups of 11 segments with a gap between; the lane changes every 10
			// segments to within ±0.75. The period grows from 20 to 45 segments over the first
			// third of the track, so coins get sparser.
			for (int i = (Game.tutorialOn&&!Game.isHomeScreenVisible) ? 105 : 1; i < segmentCount; i++) {
				if (i%10==0) {
					coinOffset				= (Common.rand.Next(150) - 75)/100.0f;
				}
				
				int partFactor			= 75*i/segmentCount;
				
				if (partFactor>25) {
					partFactor			= 25;
				}
				if (i % (20 + partFactor) > 10) {
					continue;
				}

				addCoin(i, 7, coinOffset, 40, 40);
			}
		}
		}
		
		/// <summary>
		/// Creates the traffic and the cop, spreading cars over nine equal bands of the track (9%,
		/// 12%, 12%, 14%, 12%, 12%, 10%, 11% and 8% of them) with up to 4 segments of jitter, and
		/// pushes each car onto the head of its segment's list.
		/// </summary>
		public void resetCars() {
			totalCars				*= 3;// as we are making 3 lanes
			// Scaled by track length: 600 × 5600/6100 gives about 551 cars on a 5600-segment
			// track. The home screen uses 4 cars.
			totalCars				= (totalCars * segmentCount) / 6100f;
			SegmentType findSegType;

			for (int n = 0; n < ((!Game.isHomeScreenVisible) ? totalCars : 4); n++)
			{
				float steer				= Common.rand.Next(100) / 100f * (Common.rand.Next(2) != 0 ? 0.8f : -0.8f);
				int toBetweenIndex		= ((int)(n*7.5 * (4 - n/((!Game.isHomeScreenVisible) ? totalCars : 4) + 25))) % segmentCount;
				int partValue			= (segmentCount/9);
				
				if (n < (totalCars * 0.09f)) {
					toBetweenIndex		= (int)((n*(partValue-25))/(totalCars * 0.09f) + (Common.rand.Next(5) * (Common.rand.Next(2) != 0 ? -1 : 1)) + 25 + (!Game.tutorialOn ? 0 : 100));
				} else if (n < (totalCars * 0.21f)) {
					toBetweenIndex		= (int)(((n - totalCars*0.09f)		*partValue)/(totalCars * 0.12f) + (Common.rand.Next(5) * (Common.rand.Next(2) != 0 ? -1 : 1)) + partValue);
				} else if (n < (totalCars * 0.33f)) {
					toBetweenIndex		= (int)(((n - totalCars*0.21f)		*partValue)/(totalCars * 0.12f) + (Common.rand.Next(5) * (Common.rand.Next(2) != 0 ? -1 : 1)) + partValue*2);
				} else if (n < (totalCars * 0.47f)) {
					toBetweenIndex		= (int)(((n - totalCars*0.33)		*partValue)/(totalCars * 0.14f) + (Common.rand.Next(5) * (Common.rand.Next(2) != 0 ? -1 : 1)) + partValue*3);
				} else if (n < (totalCars * 0.59f)) {
					toBetweenIndex		= (int)(((n - totalCars*0.47f)		*partValue)/(totalCars * 0.12f) + (Common.rand.Next(5) * (Common.rand.Next(2) != 0 ? -1 : 1)) + partValue*4);
				} else if (n < (totalCars * 0.71f)) {
					toBetweenIndex		= (int)(((n - totalCars*0.59f)		*partValue)/(totalCars * 0.12f) + (Common.rand.Next(5) * (Common.rand.Next(2) != 0 ? -1 : 1)) + partValue*5);
				} else if (n < (totalCars * 0.81f)) {
					toBetweenIndex		= (int)(((n - totalCars*0.71f)		*partValue)/(totalCars * 0.1f) + (Common.rand.Next(5) * (Common.rand.Next(2) != 0 ? -1 : 1)) + partValue*6);
				} else if (n < (totalCars * 0.92f)) {
					toBetweenIndex		= (int)(((n - totalCars*0.81f)		*partValue)/(totalCars * 0.11f) + (Common.rand.Next(5) * (Common.rand.Next(2) != 0 ? -1 : 1)) + partValue*7);
				} else if (n < (totalCars)) {
					toBetweenIndex		= (int)(((n - totalCars*0.92f)		*(partValue*0.9))/(totalCars *0.08f) + (Common.rand.Next(5) * (Common.rand.Next(2) != 0 ? -1 : 1)) + partValue*8);
				}
				
				// In a head-start run, cars are kept out of the 5 segments either side of where
				// the head start ends.
				if (!Game.isHomeScreenVisible && !Game.tutorialOn && n!=0 && headStartOn && (toBetweenIndex > (Common.headStartSegmentCar[Game.currentCar]-5)) && (toBetweenIndex < (Common.headStartSegmentCar[Game.currentCar]+5))) {
					continue;
				}
				
				float zToBe				= ((toBetweenIndex * segmentLength));
				int random_selection	= Common.rand.Next(6);
				// Cruising speed is 0.7 × maxSpeed plus or minus 0 to 1600 in steps of 400.
				float speedVal			= maxSpeed*0.7f + ((Common.rand.Next(2) != 0 ? -1 : 1) *Common.rand.Next(5)*400);
				OtherCars car			= new OtherCars();
				car.offset				= steer;
				// Car 0 is always the cop: for car 9 it starts 500 ahead of the player at 1.5 ×
				// maxSpeed, otherwise behind the blocks at 0.96 × maxSpeed (0.9 in the tutorial).
				if (n == 0) {
					if (Game.currentCar==9){
						car.type		= 0;
						zToBe			= playerZ + 500;
						car.offset		= 0.365f;
						car.speedCar	= maxSpeed*1.5f;
						speedActualCop	= maxSpeed*1.2f;
						car.actualSpeed	= speedActualCop;
					} else {
						car.type		= 0;
						zToBe			= playerZ + distanceOfBlocks;
						car.offset 		= 0.7f * (Common.rand.Next(2) != 0 ? 1 : -1);
						car.speedCar	= !Game.tutorialOn ? maxSpeed*0.96f : maxSpeed*0.9f;
						speedActualCop	= maxSpeed*1.05f;
						car.actualSpeed	= speedActualCop;
						if (!Game.isHomeScreenVisible && !Game.tutorialOn && headStartOn) {
							zToBe		= playerZ + distanceOfBlocks;
							car.offset	= 0.7f * (Common.rand.Next(2) != 0 ? 1 : -1);
							car.speedCar= maxSpeed*0.96f;
						}
						if (Game.isHomeScreenVisible) {
							car.offset		= 0f - 0.5f*Common.rand.Next(2);
							car.speedCar	= maxSpeed/2;
							speedActualCop	= car.speedCar;
							car.actualSpeed	= speedActualCop;
						}
					}
				} else {
					// Traffic is type 1 or 2; type 1 runs at half speed in lane ±0.5.
					car.type				= otherCarType[Common.rand.Next(2) + 1];
					car.speedCar			= (car.type!=1) ? speedVal : speedVal/2;
					if (Game.isHomeScreenVisible) {
						car.type			= otherCarType[2];
						car.offset			= 0f - 0.5f*Common.rand.Next(2);
						car.speedCar		= maxSpeed/2;
					}
					if (car.type==1) {
						car.offset			= Common.rand.Next(2) != 0 ? 0.5f : -0.5f;
					}
					// In the tutorial, cars 1 to 3 line up across lanes −0.5, 0 and 0.5 at z 30100
					// and half speed.
					if (Game.tutorialOn && n<4) {
						switch(n){
						case 1:
							car.offset		= -0.5f;
							break;
						case 2:
							car.offset		= 0;
							break;
						case 3:
							car.offset		= 0.5f;
							break;
						}
						car.speedCar		= maxSpeed/2;
						car.type			= 2;
						zToBe				= 30100;
					}
					car.actualSpeed			= car.speedCar;
				}
				car.tiltOn					= 0;
				car.lastCurrentX			= 0f;
				car.timeSinceLastTilt		= 0;
				car.z						= zToBe;
				car.index					= (UInt16)(n);
				car.steer					= 0;
				car.prevCarX				= car.offset;
				car.hitImpact				= 0;
				car.percent					= UtilInst.percentRemaining(car.z, segmentLength);
				car.nextCarExist			= false;
				car.prevCarExist			= false;
				findSegType					= findSegment(car.z);
				car.segmentIndex			= findSegType.index;
				if (findSegType.cars!=null)
				{
					findSegType.cars.prevCarExist = true;
					findSegType.cars.prevOtherCar = car;
					car.nextOtherCar		= findSegType.cars;
					car.nextCarExist		= true;
				}
				findSegType.cars			= car;
				cars.Add(car);
			}
		}
		
		/// <summary>
		/// Selects background 0 and sprite set 1 for the renderers.
		/// </summary>
		public void ready ()
		{
			background					= 0;
			sprites						= 1;
		}
		
		/// <summary>
		/// Derives the projection from fieldOfView and puts the player 250 beyond the point where
		/// the camera's view reaches the road; resolution scales sprites to the 320-high screen.
		/// </summary>
		public void resetCamera ()
		{
			cameraDepth					= (float) (1 / Math.Tan((fieldOfView / 2) * Math.PI / 180));
			playerZ						= cameraHeight * cameraDepth + 250f;
			resolution					= height/480;
		}
		
		/// <summary>
		/// Builds the track only if none exists, then places three blocks across the road about
		/// 1000 before the cop's start, skipped on the home screen and for car 9.
		/// </summary>
		public void reset ()
		{
			resetCamera();
			if (segments.Count==0) {
				resetRoad();
			}
			segmentCount				= segments.Count;
			if (!Game.isHomeScreenVisible  && Game.currentCar != 9) {
				addInitialBlock(0, 3, 0.0f, 120, 70, 0, playerZ+distanceOfBlocks-1000+Common.rand.Next(100));
				addInitialBlock(0, 3, 0.5f, 120, 70, 0, playerZ+distanceOfBlocks-1000+Common.rand.Next(100));
				addInitialBlock(0, 3, -0.5f, 120, 70, 0, playerZ+distanceOfBlocks-1000+Common.rand.Next(100));
			}
			segmentCount				= segments.Count;
		}

		/// <summary>
		/// Zooms the camera during game over: at count 480 the factor is 1.133, the size drops from
		/// 160 to 133 and the view shifts toward the lower left. The projection keeps a 1.5 to 1
		/// aspect.
		/// </summary>
		public void RenderZoomEffect() {
			float zoomFactor			= 1+(gameOverCounter-470)/75f;
			Camera.main.transform.position = new Vector3(240+(180-(zoomFactor*180)), 160+(160-(zoomFactor*160)), 0);
			Camera.main.orthographicSize= 160-(200*(zoomFactor-1));
			if (zoomFactor!=1) {
				Camera.main.projectionMatrix	= Matrix4x4.Ortho(-Camera.main.orthographicSize*1.5f, Camera.main.orthographicSize*1.5f, -Camera.main.orthographicSize, Camera.main.orthographicSize, -10, 10);
			}
		}

		/// <summary>
		/// Full-screen black quad whose alpha is 1 − counter/30, e.g. 30 gives transparent and 10
		/// gives 0.67.
		/// </summary>
		public void renderBlackScreen(int counter) {
			if (RenderInst != null) {
				RenderingEngine.rdrEngine.setMaterialPass(-1);
				
				GL.MultMatrix(RenderHelper.matIdt);
				GL.Begin(GL.TRIANGLE_STRIP);
					RenderingEngine.setColor(0f, 0f, 0f, 1-counter/30f);
					GL.Vertex3(0, 0, 0);
					GL.Vertex3(480, 0, 0);
					GL.Vertex3(0, 320, 0);
					GL.Vertex3(480, 320, 0);
				GL.End();
			}
		}

		/// <summary>
		/// Slides the head-start banner in over 20 frames (3 units a frame from 60 above), holds it
		/// until frame 80, then slides it out. The bar is scaled to 294 units wide until frame 110;
		/// the text gives the head start in miles to two decimals.
		/// </summary>
		public void RenderHeadStartMessage()
		{
			int resetDiff					= 60;
			
			if (headStartMessageCounter<20) {
				resetDiff					= 60 - headStartMessageCounter*3;
			} else if (headStartMessageCounter<80) {
				resetDiff					= 0;
			} else {
				resetDiff					= ((headStartMessageCounter-80)*3);
			}
			if (RenderInst != null) {
				RenderingEngine.rdrEngine.setMaterialPass(-1);
				Matrix4x4 trs					= Matrix4x4.TRS(new Vector3(102f, (290+resetDiff), 0), Quaternion.identity, new Vector3(headStartMessageCounter>=80+30 ? 1 : 294, 1, 1));
				GL.MultMatrix(trs);
				
				GL.Begin(GL.TRIANGLE_STRIP);
				RenderingEngine.setColor(0, 0, 0, 0.2f);
				GL.Vertex3(0, -30, 0);
				GL.Vertex3(1, -30, 0);
				GL.Vertex3(0, 30, 0);
				GL.Vertex3(1, 30, 0);
				GL.End();
			}
			
			RenderingEngine.rdrEngine.textCanvas[10].text							= "Head Start " + (Common.headStartSegmentCar[Game.currentCar]*1f/Common.SEGMENTSPERMILE).ToString("0.00") + " miles";
			RenderingEngine.rdrEngine.textCanvas[10].rectTransform.position			= new Vector3((110+13)*Screen.width/480, (285+resetDiff)*Screen.height/320, 0);
			RenderingEngine.rdrEngine.textCanvas[10].rectTransform.localScale		= new Vector3((RenderingEngine.parentScaleX*0.9f)*Screen.width/480, (RenderingEngine.parentScaleY*0.9f)*Screen.height/320, 1);
			if (!gamePaused && !gameOver) {
				headStartMessageCounter++;
			}
		}

		/// <summary>
		/// Draws a half-transparent white full-screen quad with material pass 20, its texture
		/// repeating vertically.
		/// </summary>
		public void renderFinalLines() {
			RenderingEngine.rdrEngine.setMaterialPass(20);
			
			texCoords[0]				= (0);
			texCoords[1]				= (0);
			texCoords[2]				= (1);
			texCoords[3]				= (0);
			texCoords[4]				= (0);
			texCoords[5]				= (1 * 320);
			texCoords[6]				= (1);
			texCoords[7]				= (1 * 320);
			
			vertices[0].x				= (0);
			vertices[0].y				= (0);
			vertices[1].x				= (480);
			vertices[1].y				= (0);
			vertices[2].x				= (0);
			vertices[2].y				= (320);
			vertices[3].x				= (480);
			vertices[3].y				= (320);
			
			GL.MultMatrix			(RenderHelper.matIdt);
			GL.Begin				(GL.TRIANGLE_STRIP);
				RenderInst.renderColorObject.r	= 1;
				RenderInst.renderColorObject.g	= 1;
				RenderInst.renderColorObject.b	= 1;
				RenderInst.renderColorObject.a	= 0.5f;
				GL.Color(RenderInst.renderColorObject);
					GL.TexCoord2(texCoords[0], texCoords[1]);
					GL.Vertex3(vertices[0].x, vertices[0].y, 0);
					GL.TexCoord2(texCoords[2], texCoords[3]);
					GL.Vertex3(vertices[1].x, vertices[1].y, 0);
					GL.TexCoord2(texCoords[4], texCoords[5]);
					GL.Vertex3(vertices[2].x, vertices[2].y, 0);
					GL.TexCoord2(texCoords[6], texCoords[7]);
					GL.Vertex3(vertices[3].x, vertices[3].y, 0);
			GL.End					();
		}

		/// <summary>
		/// Slides the tutorial banner in while tutorialCounter climbs to 20, holds it until 151,
		/// then raises it 2.5 units a frame. At 181 the tutorial is switched off. The bar is 126
		/// units wide while headStartMessageCounter is below 110.
		/// </summary>
		public void RenderTutorialMessage()
		{
			float resetDiff					= 50;
			
			if (tutorialCounter<20) {
				resetDiff					= 50 - ((tutorialCounter)*2.5f);
			} else if (tutorialCounter<151) {
				resetDiff					= 0;
			} else {
				resetDiff					= ((tutorialCounter-151)*2.5f);
			}
			if (RenderInst != null) {
				RenderingEngine.rdrEngine.setMaterialPass(-1);
				Matrix4x4 trs					= Matrix4x4.TRS(new Vector3(177f, (295+resetDiff), 0), Quaternion.identity, new Vector3(headStartMessageCounter>=80+30 ? 1 : 126, 1, 1));
				GL.MultMatrix(trs);
				
				GL.Begin(GL.TRIANGLE_STRIP);
				RenderingEngine.setColor(0, 0, 0, 0.2f);
				GL.Vertex3(0, -25, 0);
				GL.Vertex3(1, -25, 0);
				GL.Vertex3(0, 25, 0);
				GL.Vertex3(1, 25, 0);
				GL.End();
			}
			
			RenderingEngine.rdrEngine.textCanvas[10].text							= "Tutorial";
			RenderingEngine.rdrEngine.textCanvas[10].rectTransform.position			= new Vector3(198*Screen.width/480, (290+resetDiff)*Screen.height/320f, 0);
			RenderingEngine.rdrEngine.textCanvas[10].rectTransform.localScale		= new Vector3((RenderingEngine.parentScaleX*0.9f)*Screen.width/480, (RenderingEngine.parentScaleY*0.9f)*Screen.height/320, 1);
			if (!gamePaused && !gameOver && tutorialCounter>=151) {
				tutorialCounter++;
				if (tutorialCounter == 181) {
					Game.tutorialOn				= false;
					Game.setTutorialOff();
				}
			}
		}
	}
}
