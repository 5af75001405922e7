/*
 * Runs the per-frame behaviour of an endless runner: background tint blending, parallax scrolling,
 * camera follow and projection, moving obstacles, star pickups, gaps and path segment recycling.
 * Most behaviours only act while PlayerMoveX.GameStatus is 1 and read the player through the
 * static PlayerMoveX.instance. PathsManager keeps its segments ordered by x and moves the front
 * one to the end. FruitsManager spawns stars just past that last segment. Stars, gaps and
 * obstacles each measure their own distance to the player every frame to add coins, end the game
 * or destroy themselves. Several static instance fields are set in Awake or Start, so other
 * objects must not read them before that.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

/// <summary>
/// Blends barMtl from bgColors[lastColorChange] toward bgColors[currentColorChange], one step per
/// frame over transtionSteps frames, after each startTransition call.
/// </summary>
public class backgroundColorChange : MonoBehaviour
{
	public static backgroundColorChange instance;
	public int lastColorChange = 0;
	public Color[] bgColors;
	public int currentColorChange;
	public Material barMtl;
	public int counterColorChange;
	public int transtionSteps=100;
	// Use this for initialization

	void Awake(){
		instance=this;
	
	}
	void Start () {
		lastColorChange=0;
		currentColorChange=0;
		// Skips the initial tint when bgColors is empty, so Start does not index out of range.
		if(bgColors.Length>currentColorChange)
		barMtl.color=bgColors[currentColorChange];
	}
	
	// Update is called once per frame
	void Update () {
		if(PlayerMoveX.GameStatus==1){
			if(counterColorChange>0){
			// Alpha stays 1 because only r, g and b are overwritten below.
			Color newColor=new Color(1,1,1,1);
			// The fraction is (transtionSteps - counter) / transtionSteps, for example 100 steps
			// with the counter at 75 gives 0.25 of the way. As the counter runs from
			// transtionSteps down to 1, the fraction goes from 0 to 0.99, and the else branch then
			// sets the exact target color.
			newColor.r=bgColors[lastColorChange].r+(bgColors[currentColorChange].r-bgColors[lastColorChange].r)*(transtionSteps-counterColorChange)/transtionSteps;
				newColor.g=bgColors[lastColorChange].g+(bgColors[currentColorChange].g-bgColors[lastColorChange].g)*(transtionSteps-counterColorChange)/transtionSteps;
				newColor.b=bgColors[lastColorChange].b+(bgColors[currentColorChange].b-bgColors[lastColorChange].b)*(transtionSteps-counterColorChange)/transtionSteps;
				barMtl.color=newColor;
				counterColorChange--;
				if(counterColorChange<1){
				
					// The reached color becomes the start point, so the next transition blends on
					// from here.
					lastColorChange=currentColorChange;
				}
			}else{
			counterColorChange=0;
			    barMtl.color=bgColors[currentColorChange];
			}
		}
	}
	public void startTransition(){
		counterColorChange=transtionSteps;
		// The integer Random.Range excludes its max, so this gives 0 to Length-1. A pick equal to
		// the last color moves one index on with wraparound, for example 2 becomes 3 and 3 becomes
		// 0 with four colors. With a single color it stays 0.
		currentColorChange=UnityEngine.Random.Range(0,bgColors.Length);
		if(currentColorChange==lastColorChange)
			currentColorChange=(currentColorChange+1)%bgColors.Length;
	}

}
public class backgroundParalexEffect : MonoBehaviour
{
    public Renderer rend;
    Material mtrl;
	public GameObject quad1;
	public GameObject quad2;
	// Use this for initialization
	void Start()
    {
        // Keeps the renderer's material so Update can scroll its texture offset.
        if (rend) mtrl = rend.material;
		// Places this object from the camera's top-right viewport point, then clamps local x to no
		// less than -9.
		transform.localPosition=new Vector3( Camera.main.ViewportToWorldPoint(new Vector3(1,1,transform.position.z)).z,transform.localPosition.y,transform.localPosition.z);
		if(transform.localPosition.x<-9){
			transform.localPosition=new Vector3( -9,transform.localPosition.y,transform.localPosition.z);
		}
		// Mirrors quad2 about the camera in z: z2 = 2*camZ - z1, for example a camera at -10 and
		// quad1 at 5 put quad2 at -25.
		if(quad1!=null&&quad2!=null)
		quad2.transform.position=new Vector3(quad2.transform.position.x,quad2.transform.position.y,Camera.main.transform.position.z*2-quad1.transform.position.z);
	}

    // Update is called once per frame
    void Update()
    {
		if(PlayerMoveX.GameStatus==1){
			float mySpeed=PlayerMoveX.instance.speed+PlayerMoveX.instance.dashOnSpeed;
        // The offset follows the player's x plus one fixed step of movement, divided by 30, so the
        // texture moves one tile per 30 world units. For example, x 60 with a combined speed of 10
        // and a 0.02 step gives about 2.007.
        if (mtrl) mtrl.SetTextureOffset("_MainTex",new Vector2(0,(PlayerMoveX.instance.transform.position.x+mySpeed*Time.fixedDeltaTime)/30));
		}
    }

}
/// <summary>
/// Places the camera at target plus offset and falls back to targetGame1 when target is unset, so
/// one of the two must be assigned. The z offset is negated when the followed runner's positiveZ is
/// true.
/// </summary>
public class cameraFollowFendavan : MonoBehaviour {

    public PlayerRun target;
	public PlayerRunGame1 targetGame1;
	public Text timeLeft;
	public Vector3 offset=new Vector3(0,0,0);
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if(target!=null){
		transform.position=target.transform.position;
		transform.position+=new Vector3(offset.x,offset.y,offset.z*(target.positiveZ==true?-1:1));
		}else{
		transform.position=targetGame1.transform.position;
		transform.position+=new Vector3(offset.x,offset.y,offset.z*(targetGame1.positiveZ==true?-1:1));
		}
		if(timeLeft){
		// Shows the current z offset in the optional text field.
		timeLeft.text=offset.z.ToString();
		}
}
}
public class cameraScaleFinal : MonoBehaviour {

   public float orthographicSize = 160f;
   public float aspect = 1.5f;
	// Use this for initialization
	void Start () {
       // Replaces the projection with a fixed orthographic box, for example size 160 with aspect
       // 1.5 spans x -240 to 240 and y -160 to 160, with depth from -10 to 10.
       Camera.main.projectionMatrix = Matrix4x4.Ortho(-orthographicSize * aspect, orthographicSize * aspect, -orthographicSize, orthographicSize, -10, 10);
    }
	
}
public class colliderReverseVelocity : MonoBehaviour
{
	/// <summary>
	/// Only data is held here; Start and Update do nothing.
	/// </summary>
	public bool positiveZ=true;
	
	void Start ()
	{

	}
	
	void Update ()
	{
		
	}
}
public class facebookBannerads : MonoBehaviour
{
	public static facebookBannerads instance;
	/// <summary>
	/// Holds a static height value with a default of 100.
	/// </summary>
	public static double screenheight=100;

	void Awake()
	{
	}


}
public class facebookIntertesads : MonoBehaviour
{
	private bool isLoaded;
	public static facebookIntertesads instance;
	void Awake()
	{

		// The first instance survives scene loads, and every later copy destroys itself.
		if (instance == null)
		{
			DontDestroyOnLoad(transform.gameObject);
			instance = this;
		}
		else
		{
			Destroy(gameObject);
		}
	}

}
/// <summary>
/// Builds a one-triangle mesh with mat at increasing sorting orders and draws a red quad with a
/// vertical alpha fade, using an alpha-blended material, on layer 1 every frame.
/// </summary>
public class velrinorMeshRendering : MonoBehaviour
{
	public static int sortOrderCounter=0;
	public Material mat;
	// Use this for initialization
	void Start ()
	{
		gameObject.AddComponent<MeshFilter>();
		gameObject.AddComponent<MeshRenderer>();
		Mesh mesh=GetComponent<MeshFilter>().mesh;
		MeshRenderer meshRenderer=gameObject.GetComponent<MeshRenderer>();
		mesh.Clear();
		
		mesh.vertices=new Vector3[]{new Vector3(0,0,0),new Vector3(0,1,0),new Vector3(1,1,0)}; //I just need a triangle so I'm not including all the 4 vertices, but that's what the code is supposed to be
		mesh.uv=new Vector2[]{new Vector2(0,0),new Vector2(0,1),new Vector2(1,1)}; //The UV coordinates defining what part of the texture is going to map to the triangle
		mesh.triangles=new int[]{0,1,2}; //And the triangle definition, three numbers for each triangle
		// The static counter gives each new instance the next sorting order (0, 1, 2 and so on),
		// so later ones draw above earlier ones.
		meshRenderer.sortingOrder=sortOrderCounter++;
		meshRenderer.material=mat;
    if (skyMesh == null)
    {
            skyMesh = new Mesh();
            Vector3[] v3 = {
          new Vector3(0,200,0),
          new Vector3(480,200,0),
          new Vector3(0,320,0),
          new Vector3(480,320,0)
        };
            Vector2[] v2 = {
          new Vector2(-1,-1),
          new Vector2(+1,-1),
          new Vector2(-1,+1),
          new Vector2(+1,+1),
        };

            // The two triangles, 3-1-2 and 2-1-0, cover the full 480 by 120 rectangle between y
            // 200 and 320.
            int[] t = {
				3,1,2,
				2,1,0
			};
            skyMesh.vertices = v3;
            skyMesh.uv = v2;
            skyMesh.triangles = t;

            skyMesh.RecalculateNormals();
            Shader shader = Shader.Find("Hidden/Internal-Colored");
            matsky = new Material(shader);
            // Hidden from the hierarchy and not saved, because the material is created at runtime.
            matsky.hideFlags = HideFlags.HideAndDontSave;
            // Set blend mode to alpha blend.
            matsky.SetInt("_SrcBlend", (int)UnityEngine.Rendering.BlendMode.SrcAlpha);
            matsky.SetInt("_DstBlend", (int)UnityEngine.Rendering.BlendMode.OneMinusSrcAlpha);
            // Culling is off, so both triangle windings show whichever way they face.
            matsky.SetInt("_Cull", (int)UnityEngine.Rendering.CullMode.Off);
            matsky.SetInt("_ZWrite", 0);
    }
        // Four colors match the four vertices. Alpha is 0 on the lower edge and 1 on the upper
        // edge, giving a fade toward the top.
        skyMesh.colors = new Color[]
        {
          new Color(1,0,0,0),
          new Color(1,0,0,0),
          new Color(1,0,0,1),
          new Color(1,0,0,1)
        };
	}
    public Material matsky;
    private Mesh skyMesh;
    // Update is called once per frame
      	void Update ()
	{
   	

      // Submitted every frame, since Graphics.DrawMesh draws only for the current frame.
      Graphics.DrawMesh(skyMesh, Vector3.zero, Quaternion.identity, matsky, 1);
    }

}
/// <summary>
/// Shuttles local x between -0.5, 0 and 0.5, pausing for maxWaitTime frames at each of these points
/// and reversing only at the ends.
/// </summary>
public class movingObject : MonoBehaviour
{ 

public static int maxWaitTime=90;
	public float initialX=0;
	public int waitTime=0;
	public bool movePositive=true;
	public float speed=0.1f;
	// Use this for initialization
	void Start () {
		initialX=UnityEngine.Random.Range(0,100)*0.5f*(UnityEngine.Random.Range(0,2)!=0?-1:1);
		// Speed ranges from 0.07 to 1980.07 in steps of 20. Vector3.Lerp clamps t to 1, so when
		// speed*deltaTime is at least 1 the object snaps to its target in one frame. For example,
		// 20.07 at 0.016 s gives t of about 0.32.
		speed=UnityEngine.Random.Range(0,100)*20f+0.07f;
		movePositive=UnityEngine.Random.Range(0,2)==0;
		
	}
	
	// Update is called once per frame
	void Update () {
		// Overwritten every frame with the current x.
		initialX=transform.localPosition.x;
		if(waitTime==0){
		if(movePositive){
			// Already at or past the end: snap toward 0.5 and start the pause.
			if(transform.localPosition.x>=0.5f){
					transform.localPosition=Vector3.Lerp(transform.localPosition,new Vector3(0.5f,transform.localPosition.y,transform.localPosition.z),speed*Time.deltaTime); waitTime=maxWaitTime;
				
			}
			else
			if(transform.localPosition.x>=0f){
				transform.localPosition=Vector3.Lerp(transform.localPosition,new Vector3(0.5f,transform.localPosition.y,transform.localPosition.z),speed*Time.deltaTime);
				if(transform.localPosition.x>=0.5f) waitTime=maxWaitTime;
			}else{
				transform.localPosition=Vector3.Lerp(transform.localPosition,new Vector3(0f,transform.localPosition.y,transform.localPosition.z),speed*Time.deltaTime);						
				if(transform.localPosition.x>=0f) waitTime=maxWaitTime;				
			}
		}else{
		if(transform.localPosition.x<=-0.5f){
					transform.localPosition=Vector3.Lerp(transform.localPosition,new Vector3(-0.5f,transform.localPosition.y,transform.localPosition.z),speed*Time.deltaTime); waitTime=maxWaitTime;
				
			}
			else
			if(transform.localPosition.x<=0f){
				transform.localPosition=Vector3.Lerp(transform.localPosition,new Vector3(-0.5f,transform.localPosition.y,transform.localPosition.z),speed*Time.deltaTime);
				if(transform.localPosition.x<=-0.5f) waitTime=maxWaitTime;
			}else{
				transform.localPosition=Vector3.Lerp(transform.localPosition,new Vector3(0f,transform.localPosition.y,transform.localPosition.z),speed*Time.deltaTime);						
				if(transform.localPosition.x<=0f) waitTime=maxWaitTime;				
			}
		}
		
		}else{
			// When the pause ends, direction flips only at the ends. At 0 it stays the same, so
			// motion goes from 0 on to the same side's end.
			waitTime--;
			if(waitTime==0){
				if(transform.localPosition.x>=0.5f){
					movePositive=false;
				}else
					if(transform.localPosition.x<=-0.5f){
						movePositive=true;
				}
			}
		}
}
}
/// <summary>
/// A star that adds coins when the player is within 2 units in both x and z. It also removes itself
/// once it is unparented and more than 24 units behind the camera.
/// </summary>
public class FruitsBonus : MonoBehaviour
{


	// Use this for initialization
	void Start()
    {

    }

	// Update is called once per frame
	void Update()
	{
		if(transform.parent==null){
			if(Camera.main.transform.position.x-transform.position.x>24){
		DestroyImmediate(gameObject);
				// Return right after the immediate destroy so no further code touches the
				// destroyed object.
				return;
			}
		}
		if(PlayerMoveX.GameStatus==1){
			float valueX=PlayerMoveX.instance.transform.position.x-transform.position.x;
			if(valueX<0)
			valueX*=-1;
			if(valueX<2){
				float valueZ=PlayerMoveX.instance.transform.position.z-transform.position.z;
				if(valueZ<0)
				valueZ*=-1;
				if(valueZ<2){
					if(ScoreVelrinorManager.instance){
						ScoreVelrinorManager.instance.AddCoins();

					}
					DestroyImmediate(gameObject);
					return;
				}
			}
		}
	}
}
/// <summary>
/// Counts frames down to the next star. Each star is spawned past the last path segment in one of
/// the lanes z = -2, 0 or 2, from Range(0,3)*2-2.
/// </summary>
public class FruitsManager: MonoBehaviour
{
	    public static FruitsManager instance;
	public float createCounter=0;
	public int minValue=300;
   public int maxValue=4000;

	public int scoreValue=10;
	// Use this for initialization
	void Start()
    {
		instance=this;
	// The integer Range gives 300 to 3999 frames with the defaults.
	createCounter=UnityEngine.Random.Range(minValue,maxValue);

	}

	// Update is called once per frame
	void Update()
	{
		if(PlayerMoveX.GameStatus==1){
			// The post-decrement compares the old value: a counter of 1 becomes 0 without a spawn,
			// and the next frame spawns.
			if(createCounter--<=0){
			createCounter=UnityEngine.Random.Range(minValue,maxValue);
				if(PathsManager.instance!=null&&PathsManager.instance.paths!=null)
				{
					// Loaded by name from a Resources folder.
					GameObject myPre=Resources.Load("StarPrefab") as GameObject;
					GameObject myInstance=Instantiate(myPre,new Vector3(PathsManager.instance.paths[PathsManager.instance.paths.Length-1].transform.position.x+2.5f, PathsManager.instance.paths[PathsManager.instance.paths.Length-1].transform.position.y+0.75f,UnityEngine.Random.Range(0,3)*2-2),transform.rotation);
					// Parenting to the manager lets reset unparent all stars at once.
					myInstance.transform.SetParent(transform);
				}
			}

		}
	}
	public void reset(){
		// Unparented stars then delete themselves once they are 24 units behind the camera.
		transform.DetachChildren();
	createCounter=UnityEngine.Random.Range(minValue,maxValue);

	}
}
/// <summary>
/// Ends the game when the player has the same parent, is not dashing, this gap lies past
/// dashStopCounter, and the z distance is under 1.
/// </summary>
public class GapsScripts: MonoBehaviour
{
    public bool forwarddirection=true;
	// Use this for initialization
	void Start()
    {

    }

	// Update is called once per frame
	void Update()
	{
		if(transform.parent==null){
			DestroyImmediate(gameObject);
			return;
		}
		if(PlayerMoveX.GameStatus==1){
            if(PlayerMoveX.instance!=null&&PlayerMoveX.instance.transform.parent==transform.parent
			   &&!PlayerMoveX.instance.dashOn
			   
			) 
				if(transform.position.x>PlayerMoveX.instance.dashStopCounter){
					float valueZ=PlayerMoveX.instance.transform.position.z-transform.position.z;
					if(valueZ<0)
					valueZ*=-1;
					if(valueZ<1){
						PlayerMoveX.instance.endGame();
					}
				}
			// Gaps that drift beyond 20 in either z direction are removed.
			if(transform.position.z>20||transform.position.z<-20)
				DestroyImmediate(gameObject);
		}
	}
}
/// <summary>
/// Obstacle that kills the player on contact unless a dash or shield is active; moving ones bounce
/// in z and spin.
/// </summary>
public class ObstacleScript : MonoBehaviour
{
    public int type = 0;
    public bool isMovingObstacle = false;
    public float movingObstacleSpeed = 0;
    public bool forwarddirection = true;
    public float diffZ=1;
    public float diffX=0.8f;
    public GameObject sprite1;
    public GameObject sprite2;
    public GameObject sprite3;
	// Use this for initialization
	void Start()
    {
        // Overrides any value set in the inspector with 30.
        movingObstacleSpeed = 30;
    }
   public void changeSprite()
    {
        // Moving obstacles show sprite2 with a chance of 1/3 and sprite3 with a chance of 2/3 *
        // 1/2 = 1/3, otherwise they keep the default.
        if (isMovingObstacle)
        {
            type = 2;
            bool casesprite = UnityEngine.Random.Range(0, 3) == 0;
            if (casesprite && sprite2 != null)
            {
                if (sprite1) sprite1.SetActive(false);
                sprite2.SetActive(true);

            }
            else
            {
                bool pickSprite3 = UnityEngine.Random.Range(0, 2) == 0;
                if (pickSprite3 && sprite3 != null)
                {
                    if (sprite1) sprite1.SetActive(false);
                    sprite3.SetActive(true);
                }
            }
        }
        else
        if (type == 1)
        {
            // Type 1 needs ScoreVelrinorManager.instance to exist. Sprites change only above score
            // 30.
            if (ScoreVelrinorManager.instance.score > 30)
            {
                bool casesprite = UnityEngine.Random.Range(0, 2) == 0;
                if (casesprite&&sprite2!=null)
                {
                    if (sprite1) sprite1.SetActive(false);
                    sprite2.SetActive(true);
                }
                else
                {
                    // Above 80, sprite2 overall becomes 1/2 + 1/2*1/3 = 2/3 and sprite3 becomes
                    // 1/2*2/3*1/2 = 1/6.
                    if (ScoreVelrinorManager.instance.score > 80)
                    {
                        bool pickSprite2 = UnityEngine.Random.Range(0, 3) == 0;
                        if (pickSprite2&&sprite2!=null)
                        {
                            if (sprite1) sprite1.SetActive(false);
                            sprite2.SetActive(true);
                        }
                        else
                        {
                            bool pickSprite3 = UnityEngine.Random.Range(0, 2) == 0;
                            if (pickSprite3&&sprite3!=null)
                            {
                                if (sprite1) sprite1.SetActive(false);
                                sprite3.SetActive(true);
                            }
                        }
                    }
                }
            }

        }
    }
	/// <summary>
	/// Runs each physics step and destroys the obstacle when unparented, which happens after
	/// PathsManager recycles its segment.
	/// </summary>
	private void FixedUpdate()
	{
		if (transform.parent == null)
		{
			DestroyImmediate(gameObject);
			return;
		}
		if (PlayerMoveX.GameStatus == 1)
		{
			float valueZ = PlayerMoveX.instance.transform.position.z - transform.position.z;
			if (valueZ < 0) valueZ *= -1;
            float valueX = PlayerMoveX.instance.transform.position.x - transform.position.x;
            if (valueX < 0) valueX *= -1;

            // Contact is a box test: |dz| < diffZ and |dx| < diffX, 1 and 0.8 by default.
            if (valueZ < diffZ&&valueX<diffX)
			{
				if (!PlayerMoveX.instance.dashOn)
				{
					// Obstacles at or behind dashStopCounter are removed instead of killing the
					// player.
					if (transform.position.x > PlayerMoveX.instance.dashStopCounter)
					{
						if (PlayerMoveX.instance.shieldOn == 0)
						{
							PlayerMoveX.instance.deathType = type;
							PlayerMoveX.instance.endGame();
						}
						else
						{
							// A shield absorbs the hit: the player is flagged to drop the shield,
							// and the obstacle is removed.
							PlayerMoveX.instance.destroyShield = true;
							DestroyImmediate(gameObject);
							return;
						}

					}
					else
					{
						DestroyImmediate(gameObject);
						return;
					}
				}
				else
				{
					DestroyImmediate(gameObject);
					return;
				}
			}
			if (!isMovingObstacle)
			{
				if (transform.position.z > 20 || transform.position.z < -20)
					DestroyImmediate(gameObject);
			}
			else
			{
				if (transform.parent != null)
				{
					// Reverses at z beyond ±8 so the obstacle bounces across the path.
					if (transform.position.z > 8 && !forwarddirection)
						forwarddirection = true;
					else
						if (transform.position.z < -8 && forwarddirection)
						forwarddirection = false;

					float changeSpeed = 0;
					PathsMoveX pathMovX=transform.parent.transform.gameObject.GetComponent<PathsMoveX>();
					if (forwarddirection)
					{
						changeSpeed = -movingObstacleSpeed;
					}
					else
					{
						changeSpeed = movingObstacleSpeed;
					}
					// Adds the parent PathsMoveX speed, signed by its direction, and requires the
					// parent to have that component. For example, forward with a path speed of 5
					// going forward gives -25 per second, or -0.5 per 0.02 s step.
					changeSpeed +=pathMovX.speed *(pathMovX.forwardDirection?1:-1);
					transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z + changeSpeed * Time.fixedDeltaTime);
					// Spins 600 degrees per second about y, which is 12 degrees per 0.02 s step.
					transform.Rotate(new Vector3(0,600*Time.fixedDeltaTime,0));
				}
			}
		}
	}



}
/// <summary>
/// Keeps the path segments ordered by x and recycles the front segment to the far end once the
/// camera passes it.
/// </summary>
public class PathsManager: MonoBehaviour
{
    public static PathsManager instance;
    public PathsMoveX[] paths = new PathsMoveX[0];
	public int indexCurrent=0;
    public float lastX;
	public Sprite allTimeBest;
	public Sprite sessionBest;
	public Sprite todayBest;
	public Sprite sessionAvg;
	public Sprite dayAvg;
	public Sprite allTimeAvg;
	// Use this for initialization
	void Start()
    {
		instance=this;
		float xAdd=0;
		for(int i=1;i<paths.Length;i++){
			// The offsets add up, so paths[0] stays put and each later segment shifts by a further
			// 0 to 0.99. For example, the offsets could be 0, 0.37 and 0.89.
			xAdd+=UnityEngine.Random.Range(0,100)/100f;
			paths[i].index=i;
			paths[i].transform.position=new Vector3(paths[i].transform.position.x+xAdd,paths[i].transform.position.y,paths[i].transform.position.z);
		}
	}

	void FixedUpdate()
	{
		if(PlayerMoveX.GameStatus==1){
       if(PlayerMoveX.instance.adjustGameOn)
					return;
            if (paths != null)
            {
                float xValue = 14;
				if(PlayerMoveX.movementDirection%2==1){
				// An odd movementDirection allows 24 units instead of 14 before recycling.
				xValue=24;
				}
                if (Camera.main.transform.position.x - paths[0].transform.position.x > xValue)
                {
					// The new x is last x + 10 + 2.5*(speed - actualSpeed)/actualSpeed + 0 to
					// 0.99, so a faster target speed widens the gap. For example, speed 12 with
					// actualSpeed 10 adds 0.5.
					paths[0].transform.position=new Vector3(paths[paths.Length - 1].transform.position.x + 10 + 2.5f*(PlayerMoveX.instance.speed-PlayerMoveX.instance.actualSpeed)/PlayerMoveX.instance.actualSpeed + UnityEngine.Random.Range(0,100)/100f, paths[0].transform.position.y, paths[0].transform.position.z);
                
					PathsMoveX newPoint = paths[0];
                    // Shifting left keeps the array sorted by x, so the last element is always the
                    // farthest; FruitsManager relies on this.
                    for (int i = 1; i < paths.Length; i++)
                    {
                        paths[i - 1] = paths[i];
                    }
                    paths[paths.Length - 1] = newPoint;
                    // Unparents everything on the reused segment. Obstacles, gaps and stars then
                    // handle themselves, and the segment's own renderer is reattached before
                    // reposition.
                    paths[paths.Length - 1].transform.DetachChildren();
                    paths[paths.Length - 1].pthrenderer.transform.SetParent(paths[paths.Length - 1].transform);
                    paths[paths.Length - 1].reposition();
                    
                }
            }
           
             
           

		}
    }
}
