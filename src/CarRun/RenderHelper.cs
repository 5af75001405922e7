/*
 * Draws a pseudo-3D road racer frame into a 480 by 320 virtual screen with Unity's immediate GL
 * calls, or, for road, grass and sky when the engine's openglON flag is off, with cached meshes
 * drawn by Graphics.DrawMeshNow. Callers give y growing downward, and most methods convert with
 * 320 - y. segment lays out one road slice, drawImage and the sprite methods map atlas rectangles
 * onto quads, and renderMeter and renderTut draw the HUD and tutorial and place text objects owned
 * by RenderingEngine.rdrEngine. Methods share scratch fields for corners, texture coordinates,
 * rotation and colour, so each fills them and emits its quad before the next draw starts, normally
 * after choosing a material pass and a model matrix.
 */
using System;
using UnityEngine;
using System.Text;

namespace CarRun
{
    /// <summary>
    /// One instance carries the lazily built road and grass meshes, the sky mesh, the cached HUD
    /// strings and the scratch quad arrays from frame to frame, so reusing it keeps those caches.
    /// The static fields, including the scratch rotation vector and the two shared matrices, are
    /// shared by every instance.
    /// </summary>
    public class RenderHelper
    {
        /// <summary>
        /// Frame and position counter for the coin animation in tutorial stage 3. renderTut draws
        /// with it, then post-increments it and resets it to 0 once the pre-increment value has
        /// reached 28, so the values drawn run from 0 to 28. Divided by 2, they pick coin frames 0
        /// to 14.
        /// </summary>
        public static int renderTutCounter = 0;
        /// <summary>
        /// Opaque white, used by segment for the lane-marker quads.
        /// </summary>
        public static Color my_white = new Color(1.0f, 1.0f, 1.0f, 1f);
        public static Vector3 vectorZero = Vector3.zero;
        /// <summary>
        /// Unit scale that drawImage passes to Matrix4x4.TRS for every image except the hill.
        /// </summary>
        public static Vector3 vectorOne = Vector3.one;
        /// <summary>
        /// Scratch Euler angles in degrees: y turns about Y and z about Z. Several draw methods
        /// fill it just before converting it to a rotation. Because it is static, all instances
        /// share it.
        /// </summary>
        public static Vector3 vectorRotate = Vector3.zero;
        /// <summary>
        /// Identity model matrix. Drawing under it means vertices are given directly in the 480 by
        /// 320 virtual screen space.
        /// </summary>
        public static Matrix4x4 matIdt = Matrix4x4.identity;
        /// <summary>
        /// Two reusable transforms, one unrotated and one turned 180 degrees about Y, which mirrors
        /// a quad left to right. Callers write only the translation entries [0,3] and [1,3] before
        /// GL.MultMatrix, so no new matrix is built per sprite. Because they are static, the last
        /// translation written stays in place until the next writer.
        /// </summary>
        public static Matrix4x4 mOtherObjectNoY = Matrix4x4.TRS(Vector3.zero, Quaternion.Euler(0, 0, 0), Vector3.one);
        public static Matrix4x4 mOtherObjectWithY = Matrix4x4.TRS(Vector3.zero, Quaternion.Euler(0, 180, 0), Vector3.one);
        /// <summary>
        /// Chooses the tutorial wording and the phone image in renderTut: true gives the touch and
        /// tilt texts, false the keyboard texts. It is static and is not changed anywhere in this
        /// class.
        /// </summary>
        public static bool mobiletrue = true;

        private int currentTextureNumber;
        /// <summary>
        /// Materials kept on the instance. drawGrass and drawRoad fill grassMat and roadMat on
        /// first use from the engine's texture array.
        /// </summary>
        public Material grassMat;
        public Material roadMat;
        public Material polygonMat;
        public Material fogMat;
        /// <summary>
        /// Built once by the mesh branch of RenderSky. Later calls replace only its vertex colours.
        /// </summary>
        private Mesh skyMesh;
        /// <summary>
        /// Next-star distance in hundredths, truncated, as of the last text update. spritebanner
        /// rebuilds the banner text only when this value changes.
        /// </summary>
        private int nextStarDistance;
        /// <summary>
        /// Per-instance scratch translation and scale, reused by the draw methods before each
        /// Matrix4x4.TRS.
        /// </summary>
        private Vector3 vectorTranslate = Vector3.zero;
        private Vector3 vectorScale = Vector3.zero;

        /// <summary>
        /// One cached mesh per slot index 0 to 59 for grass and for road. drawGrass and drawRoad
        /// return before indexing when baseIndex is 60 or more. A negative index is not checked
        /// there.
        /// </summary>
        public Mesh[] grassMesh = new Mesh[60];
        public Mesh[] roadMesh = new Mesh[60];
        public Mesh[] polygon1Mesh = new Mesh[1];
        public Mesh[] polygon2Mesh = new Mesh[1];
        public Mesh[] fogMesh = new Mesh[1];
        /// <summary>
        /// Scratch quaternion. Methods assign its eulerAngles and pass it to Matrix4x4.TRS straight
        /// away.
        /// </summary>
        private Quaternion rotation = Quaternion.Euler(0, 0, 0);
        /// <summary>
        /// Quad corners in the fixed order bottom-left, bottom-right, top-left, top-right, which is
        /// the zigzag a four-vertex triangle strip needs. Every GL quad in this class that uses
        /// this array emits it in index order 0, 1, 2, 3.
        /// </summary>
        private Vector3[] vertices = new Vector3[] { new Vector3(0,0,0), new Vector3(0,0,0), new Vector3(0,0,0), new Vector3(0,0,0) };
        /// <summary>
        /// Texture coordinates for the same four corners: entries 2k and 2k+1 are the u and v of
        /// vertices[k]. Each method that uses them rewrites all eight before emitting its quad.
        /// </summary>
        private float[] texCoords = new float[8];
        /// <summary>
        /// Scratch colour passed to GL.Color. Methods set the channels they need on each call, so
        /// values left by an earlier call are overwritten before use.
        /// </summary>
        public Color renderColorObject = new Color(0, 0, 0, 1);

        StringBuilder nextstarstrbuilder = new StringBuilder();
        /// <summary>
        /// Last next-star banner text, rebuilt together with nextStarDistance.
        /// </summary>
        private string NextStar = string.Empty;
        /// <summary>
        /// The two signs handed to randomChoice with a count of 2, so random bounces go either up
        /// or down.
        /// </summary>
        private int[] arrRandom = new int[] { -1, 1 };
        /// <summary>
        /// Cached HUD strings and the values they were built from. Each text object is written only
        /// when its value changes. The -1 starting values differ from any non-negative star count
        /// or tenths value, so the first renderMeter call always writes the text.
        /// </summary>
        private string CurrentstarsNumber = "0";
        private int lastCurrentStar = -1;
        private string CurrentsscoreNumber = "0";
        private int lastCurrentScore = -1;
        
        /// <summary>
        /// All state comes from the field initialisers. Meshes and materials are created later, on
        /// first draw.
        /// </summary>
        public RenderHelper()
        {
        }

        /*
        ** A polygon render function
        */
        public void polygon(float x1, float y1, float x2, float y2, float x3, float y3, float x4, float y4, Color grassColor)
        {
            // GL.MultMatrix sets the model matrix rather than multiplying into it, so each quad
            // starts from a known transform. Pass -1 is the one this class also uses for the
            // untextured sky and fog quads, which emit colours but no texture coordinates.
            GL.MultMatrix(matIdt);
            RenderingEngine.rdrEngine.setMaterialPass(-1);
            // The strip is fed corners 1, 2, 4, 3. Corners 1 and 2 form one horizontal edge and 4
            // and 3 the other, so this order gives two triangles that fill the quad without a
            // twist.
            GL.Begin(GL.TRIANGLE_STRIP);
            GL.Color(grassColor);
            // Callers give y with 0 at the top of a 320-high screen, and 320 - y turns that into
            // GL's upward y. Example: y1 = 300 is emitted at height 20.
            GL.Vertex3(x1, 320 - y1, 0);
            GL.Vertex3(x2, 320 - y2, 0);
            GL.Vertex3(x4, 320 - y4, 0);

            GL.Vertex3(x3, 320 - y3, 0);
            GL.End();
        }

        /*
        ** A segment render function
        */
        public void segment(float width, int lanes, float x1, float y1, float w1,
          float x2, float y2, float w2, float fog1, bool laneYes, int segmentIndex, int baseIndex, Color grassColor, Color fogColor)
        {
            float r1 = rumbleWidth(w1 * 0.5f, lanes);
            float r2 = rumbleWidth(w2 * 0.5f, lanes);
            // Marker width uses the full half-width w, not the halved value used for the rumble
            // widths above. Example: w1 = 200 with 3 lanes gives 200 / max(32, 24) = 6.25,
            // truncated to 6.
            float l1 = laneMarkerWidth(w1, lanes);
            float l2 = laneMarkerWidth(w2, lanes);
            // The grass band spans the whole screen width between the two slice edges. It is drawn
            // first, so the road and the markers cover it.
            polygon(0, y1, width, y1, width, y2, 0, y2, grassColor);
            
            // x is the road centre and w its half-width, so the road runs from x - w to x + w.
            // Corners go left and right on the y1 edge, then right and left on the y2 edge, which
            // makes drawRoad's x3 the right end and x4 the left end of the y2 edge.
            drawRoad(baseIndex, segmentIndex, x1 - w1, y1, x1 + w1, y1, x2 + w2, y2, x2 - w2, y2);
            // Lane markers are drawn only for slot indices 0 to 29. Slots 30 to 59 still get
            // grass, road and fog.
            if (baseIndex < 30 && baseIndex >= 0)
            {
                //lanes
                if (laneYes)
                {
                    // Each lane is 2w / lanes wide, and the first divider sits one lane in from
                    // the left road edge. Example: w1 = 120 and lanes = 3 give lw1 = 80, with
                    // dividers at x1 - 40 and x1 + 40.
                    float lw1 = w1 * 2 / lanes;
                    float lw2 = w2 * 2 / lanes;
                    float lx1 = (x1 - w1) + lw1;
                    float lx2 = (x2 - w2) + lw2;

                    // Runs lanes - 1 times, once per divider, stepping the divider positions on
                    // both edges together. One lane, or zero lanes, draws no marker.
                    for (float lane = 1; lane < lanes; lx1 += lw1, lx2 += lw2, lane++)
                    {
                        // Each marker is a thin trapezoid centred on its divider, l1 wide at y1
                        // and l2 wide at y2, in plain white with no texture.
                        polygon(lx1 - l1 / 2, y1, lx1 + l1/2, y1, lx2 + l2/2, y2, lx2 - l2 /2, y2, my_white);
                    }
                }

            }

            // Fog is drawn last, so it tints everything in the slice. With y = y1 and height = y2
            // - y1, fog emits edges at 320 - y2 and 320 - y1, which covers exactly this slice.
            fog(0, y1, width, y2 - y1, fog1, fogColor);
        }

        /*
        ** A function to draw backgrounds : Render Image
        **
        */
        public void background(int background, float width, float height, RECT_DEF layer, float rotation, float offset)
        {
            rotation = rotation != 0 ? rotation : 0;
            offset = offset != 0 ? offset : 0;
            // The layer image is twice as wide as what fills the screen. imagew, half of layer.w,
            // is the visible window, and rotation, a fraction, slides that window along the layer.
            float imagew = layer.w / 2;
            float imageh = layer.h;

            // The window starts floor(layer.w * rotation) texels into the layer and is cut off at
            // the layer's right edge. Example: layer.x = 0, layer.w = 1000 and rotation = 0.7 give
            // sourceX = 700, imagew = 500 and sourceW = min(500, 300) = 300.
            float sourceX = layer.x + (float)Math.Floor(layer.w * rotation);
            float sourceY = layer.y;
            float sourceW = Math.Min(imagew, layer.x + layer.w - sourceX);
            float sourceH = imageh;
            float destX = 0;
            float destY = offset;
            // The screen width is split in the same ratio as the visible texels. Continuing the
            // example with width 480, destW = floor(480 * 300 / 500) = 288.
            float destW = (float)Math.Floor(width * (sourceW / imagew));
            // The band is always 60 percent of height tall, whatever layer.h is. offset moves it
            // up from the bottom of the screen.
            float destH = height * 0.6f;

            // The position is given in GL's upward y, so the band's bottom edge sits at 320 -
            // offset - destH. Angle, skew and rotationY are all zero, and colorFactor 1 gives a
            // white tint at full opacity.
            drawImage(background, sourceX, sourceY, sourceW, sourceH, destX, 320 - destY - destH, destW, destH, 0, 0, 1, 0);
            // When the window runs past the layer's end, the rest is taken from the layer's start
            // and drawn to its right, so the scroll wraps. Continuing the example, 200 texels from
            // layer.x fill the remaining 192 units starting at x 287. The minus one makes this
            // piece overlap the first by one unit.
            if (sourceW < imagew)
            {
             drawImage(background, layer.x, sourceY, imagew - sourceW, sourceH, destW - 1, 320 - destY - destH, width - destW, destH, 0, 0, 1, 0);
            }
        }

        /* A function to draw road on screen
        */
        public void drawRoad(int baseIndex, int segmentIndex, float x1, float y1, float x2, float y2, float x3, float y3, float x4, float y4)
        {
            // openglON picks the path: false draws a cached Mesh through Graphics.DrawMeshNow,
            // true emits the same quad with immediate GL calls.
            if (RenderingEngine.rdrEngine.openglON == false)
            {
                // roadMesh has 60 slots, so higher slot indices draw nothing on the mesh path. The
                // GL path below has no such limit.
                if (baseIndex >= 60)
                {
                    return;
                }

                // Runs only while roadMat is null, so this material setup happens once. Afterwards
                // roadMat holds the engine's texture[2] entry.
                if (roadMat == null)
                {
                    Shader shader = Shader.Find("Unlit/Transparent");
                    roadMat = new Material(shader);
                    roadMat.hideFlags = HideFlags.HideAndDontSave;

                    roadMat.SetInt("_SrcBlend", (int)UnityEngine.Rendering.BlendMode.SrcAlpha);
                    roadMat.SetInt("_DstBlend", (int)UnityEngine.Rendering.BlendMode.OneMinusSrcAlpha);
                    roadMat.SetInt("_Cull", (int)UnityEngine.Rendering.CullMode.Off);
                    roadMat.SetInt("_ZWrite", 0);

                    Texture myTexture = Resources.Load("herotex/road_texture") as Texture;
                    roadMat.SetTexture("_MainTex", myTexture);
                    roadMat = RenderingEngine.rdrEngine.texture[2];
                }
                // Each slot's mesh is created once with its triangles and uvs. On later calls only
                // the vertex positions change, through the assignment further down.
                if (roadMesh[baseIndex] == null)
                {
                    roadMesh[baseIndex] = new Mesh();
                    // Indices 0 to 3 are bottom-left, bottom-right, top-left and top-right, so
                    // 3-1-2 and 2-1-0 split the quad along the diagonal from bottom-right to
                    // top-left.
                    int[] triangles = new int[6]
            {
                 3, 1, 2,
                 2, 1, 0
            };
                    Vector2[] uvs = new Vector2[4]
            {// starting points   
                 new UnityEngine.Vector2(0, 0),//bottomleft
                 new UnityEngine.Vector2(1, 0),//bottomright
                 new UnityEngine.Vector2(0, 1),//topleft
                 new UnityEngine.Vector2(1, 1)//topright
            };
                    // z depends only on the slot: (60 - baseIndex) / 10 gives 6 for slot 0 and 0.1
                    // for slot 59. Each slot therefore has its own depth on the mesh path, while
                    // the GL path uses z = 0.
                    Vector3[] meshVertices = new Vector3[4]
            {
                 new Vector3(x1, 320 - y1, (60 - baseIndex) / 10f),//bottomleft
                 new Vector3(x2, 320 - y2, (60 - baseIndex) / 10f),//bottomright
                 new Vector3(x4, 320 - y4, (60 - baseIndex) / 10f),//topleft
                 new Vector3(x3, 320 - y3, (60 - baseIndex) / 10f)//topright 
            };
                    roadMesh[baseIndex].vertices = meshVertices; // assign the array of vertices to the 'mesh'
                    roadMesh[baseIndex].uv = uvs;
                    roadMesh[baseIndex].triangles = triangles;
                }

                // A new local array shadows the vertices field. Setting Mesh.vertices on every
                // call lets the one cached mesh per slot follow the road as it scrolls.
                Vector3[] vertices = new Vector3[4]
                {
                   new Vector3(x1, 320 - y1, (60 - baseIndex) / 10f),//bottomleft
                    new Vector3(x2, 320 - y2, (60 - baseIndex) / 10f),//bottomright
                    new Vector3(x4, 320 - y4, (60 - baseIndex) / 10f),//topleft
                    new Vector3(x3, 320 - y3, (60 - baseIndex) / 10f)//topright 
                };

                roadMesh[baseIndex].vertices = vertices;

                // The pass is set immediately before DrawMeshNow so that the mesh is drawn with
                // the road's material.
                RenderingEngine.rdrEngine.setMaterialPass(2);
                Graphics.DrawMeshNow(roadMesh[baseIndex], Vector3.zero, Quaternion.identity);
            }
            else
            {
                // Draws the same quad with uvs (0,0), (1,0), (0,1), (1,1) on corners x1, x2, x4,
                // x3, matching the mesh path's uv order, tinted plain white.
                GL.MultMatrix(matIdt);
                RenderingEngine.rdrEngine.setMaterialPass(2);

                GL.Begin(GL.TRIANGLE_STRIP);
                GL.Color(Color.white);
                GL.TexCoord2(0, 0);
                GL.Vertex3(x1, 320 - y1, 0);
                GL.TexCoord2(1, 0);
                GL.Vertex3(x2, 320 - y2, 0);
                GL.TexCoord2(0, 1);
                GL.Vertex3(x4, 320 - y4, 0);

                GL.TexCoord2(1, 1);
                GL.Vertex3(x3, 320 - y3, 0);
                GL.End();
            }
        }

        /* A function to render grass on screen
        */
        public void drawGrass(int baseIndex, int segmentIndex, float x1, float y1, float x2, float y2, float x3, float y3, float x4, float y4)
        {
            // The v coordinates come from the segment index mod 10, so ten segments run through
            // the texture once. Example: segment 23 gives 0.3 and 0.4. Segment 9 gives 0.9 and
            // 0.0, so that slice spans v from 0.9 back down to 0.
            float grass1 = (float)(segmentIndex % 10) / 10;
            float grass2 = (float)((segmentIndex + 1) % 10) / 10;
            if (RenderingEngine.rdrEngine.openglON == false)
            {
                // grassMesh has 60 slots. The GL path below has no such limit.
                if (baseIndex >= 60)
                {
                    return;
                }
                // Filled once from the engine's texture[5] entry.
                if (grassMat == null)
                {
                    grassMat = RenderingEngine.rdrEngine.texture[5];
                }
                if (grassMesh[baseIndex] == null)
                {
                    grassMesh[baseIndex] = new Mesh();
                    int[] triangles = new int[6]
                    {
                        3, 1, 2,
                        2, 1, 0
                    };
                    // u runs from 0 to 10, which is ten texture widths across the quad.
                    Vector2[] uvs = new Vector2[4]
                    {// starting points   
                        new UnityEngine.Vector2(0, grass1),//bottomleft
                        new UnityEngine.Vector2(10, grass1),//bottomright
                        new UnityEngine.Vector2(0, grass2),//topleft
                        new UnityEngine.Vector2(10, grass2)//topright
                    };
                    Vector3[] vertices = new Vector3[4]
                    {
                        new Vector3(x1, 320 - y1, 0),//bottomleft
                        new Vector3(x2, 320 - y2, 0),//bottomright
                        new Vector3(x4, 320 - y4, 0),//topleft
                        new Vector3(x3, 320 - y3, 0)//topright 
                    };
                    grassMesh[baseIndex].vertices = vertices; // assign the array of vertices to the 'mesh'
                    grassMesh[baseIndex].uv = uvs;
                    grassMesh[baseIndex].triangles = triangles;
                    // Vertex colours are set only when the mesh is created: white with alpha 0.2
                    // at every corner.
                    grassMesh[baseIndex].colors = new Color[]{
                        new Color(1.0f, 1.0f,1.0f, 0.2f),
                                                                   new Color(1.0f, 1.0f,1.0f, 0.2f),
                                                                   new Color(1.0f, 1.0f,1.0f, 0.2f),
                                                                   new Color(1.0f, 1.0f,1.0f, 0.2f)

            };

                }
                // The uvs are rewritten on every call, as well as the vertices, because a slot can
                // show a different segmentIndex from one frame to the next and the v band depends
                // on it.
                Vector2[] uvsdup = new Vector2[4]
                    {// starting points   
                        new UnityEngine.Vector2(0, grass1),//bottomleft
                        new UnityEngine.Vector2(10, grass1),//bottomright
                        new UnityEngine.Vector2(0, grass2),//topleft
                        new UnityEngine.Vector2(10, grass2)//topright
                    };
                // Same per-slot depth as the road: (60 - baseIndex) / 10.
                Vector3[] verticesdup = new Vector3[4]
                {
                   new Vector3(x1, 320 - y1, (60 - baseIndex) / 10f),//bottomleft
                    new Vector3(x2, 320 - y2, (60 - baseIndex) / 10f),//bottomright
                    new Vector3(x4, 320 - y4, (60 - baseIndex) / 10f),//topleft
                    new Vector3(x3, 320 - y3, (60 - baseIndex) / 10f)//topright 
                };
                grassMesh[baseIndex].vertices = verticesdup; // assign the array of vertices to the 'mesh'
                grassMesh[baseIndex].uv = uvsdup;

                // The pass is chosen before the draw. The GL branch below uses the same pass.
                RenderingEngine.rdrEngine.setMaterialPass(5);
                Graphics.DrawMeshNow(grassMesh[baseIndex], Vector3.zero, Quaternion.identity);
            }
            else
            {
                // The GL path uses the same v band and u range, with white colour and z = 0.
                GL.MultMatrix(matIdt);
                RenderingEngine.rdrEngine.setMaterialPass(5);

                GL.Begin(GL.TRIANGLE_STRIP);
                GL.Color(Color.white);
                GL.TexCoord2(0, grass1);
                GL.Vertex3(x1, 320 - y1, 0);
                GL.TexCoord2(10, grass1);
                GL.Vertex3(x2, 320 - y2, 0);
                GL.TexCoord2(0, grass2);
                GL.Vertex3(x4, 320 - y4, 0);

                GL.TexCoord2(10, grass2);
                GL.Vertex3(x3, 320 - y3, 0);
                GL.End();
            }
        }

        /* A function to render Sky
        */
        public void RenderSky(Color skyColor)
        {
            // The sky is a gradient band from y 200 to y 320, the top 120 units of the virtual
            // screen. It is fully transparent at its lower edge and fully opaque at the top.
            if (!RenderingEngine.rdrEngine.openglON)
            {
                // The quad and its uvs are built once. 480 is the virtual screen width.
                if (skyMesh == null)
                {
                    Mesh skyMeshlocal = new Mesh(); // creates a new mesh
                    Vector3[] vertices = new Vector3[]  { new Vector3(0, 200, 0),new Vector3(480, 200, 0),
                                                      new Vector3(0, 320, 0), new Vector3(480, 320, 0)};
                    Vector2[] uvs = new Vector2[]
                        {// starting points   
                            new UnityEngine.Vector2(-1, -1),//bottomleft
                            new UnityEngine.Vector2(1, -1),//bottomright
                            new UnityEngine.Vector2(-1, 1),//topleft
                            new UnityEngine.Vector2(1, 1)//topright
                        };
                    int[] triangles = new int[6]
                    {
                        3, 1, 2,
                        2, 1, 0
                    };
                    skyMeshlocal.vertices = vertices; // assign the array of vertices to the 'mesh'
                    skyMeshlocal.uv = uvs;
                    skyMeshlocal.triangles = triangles;

                    skyMesh = skyMeshlocal;
                }
                // Colours are rebuilt on every call so that a changed skyColor shows at once. The
                // two lower corners get alpha 0 and the two upper corners alpha 1.
                Color[] colors = new Color[]{
                        new Color(skyColor.r, skyColor.g, skyColor.b, 0),
                        	   new Color(skyColor.r, skyColor.g, skyColor.b, 0),
                        	   new Color(skyColor.r, skyColor.g, skyColor.b, 1),
                        	   new Color(skyColor.r, skyColor.g, skyColor.b, 1)

               };
                skyMesh.colors = colors;
                RenderingEngine.rdrEngine.setMaterialPass(-1);
                Graphics.DrawMeshNow(skyMesh, Vector3.zero, Quaternion.identity);
            }
            else
            {
                // The GL branch sets no model matrix of its own, so it draws under whatever
                // GL.MultMatrix last set. Alpha changes between the lower and upper vertex pairs,
                // giving the same gradient as the mesh branch.
                RenderingEngine.rdrEngine.setMaterialPass(-1);
                GL.Begin(GL.TRIANGLE_STRIP);
                renderColorObject.r = skyColor.r;
                renderColorObject.g = skyColor.g;
                renderColorObject.b = skyColor.b;
                renderColorObject.a = 0;
                GL.Color(renderColorObject);
                GL.Vertex3(0, 200, 0);
                GL.Vertex3(480, 200, 0);

                renderColorObject.a = 1;
                GL.Color(renderColorObject);
                GL.Vertex3(0, 320, 0);
                GL.Vertex3(480, 320, 0);
                GL.End();
            }
        }

        /* A function to Render any Image over the screen
        */
        public void drawImage(int backgroundNO, float sourceX, float sourceY, float sourceW, float sourceH, float destX,
            float destY, float destW, float destH, float rotate, float updown, float colorFactor, float rotationY = 0f)
        {
            // Ids of 20 and above, except 100, are folded into 5. They then take the default
            // branch below, with a 256 by 512 atlas and pass 5.
            if (backgroundNO != 100 && backgroundNO >= 20)
            {
                backgroundNO = 5;
            }

            // Id 100 draws with pass 1. Every other id uses the pass with its own number.
            if (backgroundNO == 100)
            {
                RenderingEngine.rdrEngine.setMaterialPass(1);
            }
            else {
                RenderingEngine.rdrEngine.setMaterialPass(backgroundNO);
            }

            // colorFactor blends from a tint of (72, 88, 159)/255 at alpha 0.5 when it is 0 to
            // plain white at alpha 1 when it is 1. Example: 0.5 gives r = 163.5 / 255, about 0.64,
            // and alpha 0.75. The colour is computed before the clamp below, so values above 1
            // push these channels past 1.
            renderColorObject.a = (0.5f + colorFactor * 0.5f);
            renderColorObject.r = (72 + (colorFactor) * (183)) / 255f;
            renderColorObject.g = (88 + (colorFactor) * (167)) / 255f;
            renderColorObject.b = (159 + (colorFactor) * (96)) / 255f;

            if (colorFactor > 1)
                colorFactor = 1;

            // upd skews the top edge: both top corners move outward and upward by updown / 40.
            // Example: updown = 40 gives upd = 1, so the top edge is 2 units wider than the bottom
            // and 1 unit higher.
            float upd = updown != 0 ? 5 * updown / 200 : 0;

            // The quad is built around the origin, so rotating or mirroring turns it about its
            // centre. The translation below then moves it into place.
            vertices[0].x = -destW / 2;
            vertices[0].y = -destH / 2;
            vertices[1].x = destW / 2;
            vertices[1].y = -destH / 2;
            vertices[2].x = -destW / 2 - (upd);
            vertices[2].y = destH / 2 + upd;
            vertices[3].x = destW / 2 + (upd);
            vertices[3].y = destH / 2 + upd;

            // Defaults for ids that match no branch below: a 256 by 512 atlas, with sourceY used
            // as given.
            float textureWidth = 256f;
            float textureHeight = 512f;
            // By default, the quad's centre goes to the middle of the destination rectangle.
            float vectorTranslateX = destX + destW / 2;
            float vectorTranslateY = destY + destH / 2;

            // The billboard atlas is 1024 square. Source rectangles are given with y measured down
            // from the top, so sourceY is flipped to a bottom-up v origin and the rectangle then
            // spans v from sourceY - sourceH to sourceY. Example: sourceY 100 and sourceH 50 give
            // v from 874/1024 to 924/1024.
            if (backgroundNO == 100) //billboard
            {
                textureWidth = 1024f;
                textureHeight = 1024f;
                sourceX = sourceX;
                sourceY = (textureHeight - sourceY);
                sourceW = sourceW;
                sourceH = sourceH;
            }
            else if (backgroundNO == 1)//hill
            {
                // The hill, and the ids in the next branch, centre the quad on destX itself, so
                // half of the quad lies to the left of destX.
                vectorTranslateX = destX;
                textureWidth = 1024f;
                textureHeight = 1024f;
                sourceX = sourceX;
                sourceY = (textureHeight - sourceY);
                sourceW = sourceW;
                sourceH = sourceH;
            }
            else
            {
                // Same 1024 atlas and y flip as the hill. For these ids, sourceW is later read as
                // the rectangle's right edge rather than its width.
                if (backgroundNO == 4 || backgroundNO == 8 || backgroundNO == 3 || backgroundNO == 9)
                {
                    vectorTranslateX = destX;
                    textureWidth = 1024f;
                    textureHeight = 1024f;
                    sourceX = sourceX;
                    sourceY = (textureHeight - sourceY);
                    sourceW = sourceW;
                    sourceH = sourceH;
                }
                else if (backgroundNO == 0)
                {
                    textureWidth = 512f;
                    textureHeight = 512f;
                    sourceX = sourceX;
                    sourceY = (textureHeight - sourceY);
                    sourceW = sourceW;
                    sourceH = sourceH;
                }
                else if (backgroundNO == 7)
                {
                    // 128 by 64 atlas, and sourceW is multiplied by 100 before use. Example:
                    // sourceW 1 gives a u span of 100/128.
                    textureWidth = 128f;
                    textureHeight = 64f;
                    sourceX = sourceX;
                    sourceY = (textureHeight - sourceY);
                    sourceW = sourceW * 100;
                    sourceH = sourceH;
                }
                else if (backgroundNO == 10)
                {
                    // Id 10 ignores the given source rectangle and samples the whole texture, with
                    // u and v both from 0 to 1.
                    textureWidth = 1f;
                    textureHeight = 1f;
                    sourceX = 0;//starting x
                    sourceY = 1;//starting y
                    sourceW = 1;
                    sourceH = 1;
                }
                else if (backgroundNO == 11)//siren light
                {
                    // The siren advances copLightCounter on every call, even when it then skips
                    // drawing. It draws nothing when the counter mod 4 is 0 or 1, so it shows on
                    // every other pair of calls.
                    GameController.gameInstance.copLightCounter++;
                    if (GameController.gameInstance.copLightCounter % 4 <= 1)
                    {
                        return;
                    }
                    textureWidth = 1f;
                    textureHeight = 1f;
                    // For the siren, sourceX carries a size rather than an atlas position. The
                    // light is a square 10 * sourceX across, centred on the translation.
                    float width = 5f * sourceX;
                    // sourceH carries the visible frame height passed by the caller. With an
                    // unclipped 200, the light sits 28.4/200 of destH, about 14 percent, below the
                    // top of the rectangle.
                    vectorTranslateY = destY + destH - (destH * 28.4f / sourceH);
                    // counter / 7 % 4 gives four phases of seven increments each. Phase 0 puts the
                    // light 88/200 of the way across, phases 1 and 3 at 107/200, and phase 2 at
                    // 121/200. The default case returns before any GL.Begin.
                    switch (GameController.gameInstance.copLightCounter / 7 % 4)
                    {
                        case 0:
                            vectorTranslateX = destX + destW * 88 / 200;
                            break;
                        case 1:
                        case 3:
                            vectorTranslateX = destX + destW * 107 / 200;
                            break;
                        case 2:
                            vectorTranslateX = destX + destW * 121 / 200;
                            break;
                        default:
                            return;
                    }

                    sourceX = 0;
                    sourceY = 1;
                    sourceW = 1;
                    sourceH = 1;
                    vertices[0].x = -width;
                    vertices[0].y = -width;
                    vertices[1].x = width;
                    vertices[1].y = -width;
                    vertices[2].x = -width;
                    vertices[2].y = width;
                    vertices[3].x = width;
                    vertices[3].y = width;
                }
            }
            
            //Define Texture Coordinates for the geometry defined above.
            texCoords[0] = sourceX / textureWidth;
            // v spans from sourceY - sourceH to sourceY, and u from sourceX to sourceX + sourceW.
            // The corner order matches vertices, with the smaller v on the bottom corners.
            texCoords[1] = (sourceY - sourceH) / textureHeight;
            texCoords[2] = (sourceX + sourceW) / textureWidth;
            texCoords[3] = (sourceY - sourceH) / textureHeight;
            texCoords[4] = (sourceX) / textureWidth;
            texCoords[5] = (sourceY) / textureHeight;
            texCoords[6] = (sourceX + sourceW) / textureWidth;
            texCoords[7] = (sourceY) / textureHeight;

            // For ids 3, 4, 8 and 9, the right u is sourceW / textureWidth because callers pass
            // the rectangle's right edge, not its width. Example: left 200 and right 400 sample u
            // from 200/1024 to 400/1024.
            if (backgroundNO == 4 || backgroundNO == 8 || backgroundNO == 3 || backgroundNO == 9)
            {
                texCoords[2] = (sourceW) / textureWidth;
                texCoords[6] = (sourceW) / textureWidth;
            }

            // rotationY turns about Y and rotate about Z, both in degrees. A Y turn of 180 mirrors
            // the quad.
            vectorRotate.x = 0;
            vectorRotate.y = rotationY;
            vectorRotate.z = rotate;

            vectorTranslate.x = vectorTranslateX;
            vectorTranslate.y = vectorTranslateY;
            vectorTranslate.z = 0;

            // Every id except the hill builds a full TRS with this rotation and unit scale.
            if (backgroundNO != 1)//all objects which are not hill
            {
                rotation.eulerAngles = vectorRotate;//apply rotation on calculated angle
                GL.MultMatrix(Matrix4x4.TRS(vectorTranslate, rotation, vectorOne));
            }
            else//hill
            {
                // The hill uses the shared static matrices and ignores rotate. Any nonzero
                // rotationY selects the 180 degree mirror rather than an angle.
                if (rotationY == 0f)
                {
                    mOtherObjectNoY[0, 3] = vectorTranslate.x;
                    mOtherObjectNoY[1, 3] = vectorTranslate.y;
                    GL.MultMatrix(mOtherObjectNoY);
                }
                else {
                    mOtherObjectWithY[0, 3] = vectorTranslate.x;
                    mOtherObjectWithY[1, 3] = vectorTranslate.y;
                    GL.MultMatrix(mOtherObjectWithY);
                }
            }

            GL.Begin(GL.TRIANGLE_STRIP);
            // The siren colour follows the same phase as its position, replacing the colorFactor
            // tint. Phases 0 and 2 get one colour and phases 1 and 3 another, always fully opaque.
            if (backgroundNO == 11)
            {
                switch (GameController.gameInstance.copLightCounter / 7 % 4)
                {
                    case 0:
                        renderColorObject.r = 1;
                        renderColorObject.g = 0.72f;
                        renderColorObject.b = 0.72f;
                        renderColorObject.a = 1;
                        GL.Color(renderColorObject);
                        break;
                    case 1:
                    case 3:
                        renderColorObject.r = 0.5294118f;
                        renderColorObject.g = 0.80784315f;
                        renderColorObject.b = 0.98039216f;
                        renderColorObject.a = 1;
                        GL.Color(renderColorObject);
                        break;
                    case 2:
                        renderColorObject.r = 1;
                        renderColorObject.g = 0.72f;
                        renderColorObject.b = 0.72f;
                        renderColorObject.a = 1;
                        GL.Color(renderColorObject);
                        break;
                    default:
                        GL.Color(renderColorObject);
                        return;
                }
            }
            else
            {
                // Every other id draws with the colorFactor tint computed above.
                GL.Color(renderColorObject);
            }
            // Corners are emitted in order 0, 1, 2, 3, each preceded by its texture coordinate,
            // because GL.TexCoord2 applies to the next vertex.
            GL.TexCoord2(texCoords[0], texCoords[1]);
            GL.Vertex3(vertices[0].x, vertices[0].y, 0);
            GL.TexCoord2(texCoords[2], texCoords[3]);
            GL.Vertex3(vertices[1].x, vertices[1].y, 0);
            GL.TexCoord2(texCoords[4], texCoords[5]);
            GL.Vertex3(vertices[2].x, vertices[2].y, 0);

            GL.TexCoord2(texCoords[6], texCoords[7]);
            GL.Vertex3(vertices[3].x, vertices[3].y, 0);
            GL.End();
        }

        /* A function to Render any Image over the screen with coin Texture.
        */
        public void drawImageCoin(int background, float sourceX, float sourceY, float sourceW, float sourceH, float destX, float destY, float destW, float destH, int rotation1, int consumed)
        {
            // Coins use pass 6 and a 512 by 64 strip of frames. The quad is centred on the origin,
            // so mirroring turns it in place.
            RenderingEngine.rdrEngine.setMaterialPass(6);

            vertices[0].x = -destW / 2;
            vertices[0].y = -destH / 2;
            vertices[1].x = destW / 2;
            vertices[1].y = -destH / 2;
            vertices[2].x = -destW / 2;
            vertices[2].y = destH / 2;
            vertices[3].x = destW / 2;
            vertices[3].y = destH / 2;

            float textureWidth = 512f;
            float textureHeight = 64f;
            sourceX = sourceX;
            // The given sourceY counts from the top and is flipped to a bottom-up v, as in
            // drawImage.
            sourceY = (textureHeight - sourceY);
            sourceW = sourceW;
            sourceH = sourceH;

            texCoords[0] = sourceX / textureWidth;
            texCoords[1] = (sourceY - sourceH) / textureHeight;
            // sourceW is the frame's right edge in texels, not its width; spriteCoinObjects passes
            // its offsetColEnd here.
            texCoords[2] = sourceW / textureWidth;
            texCoords[3] = (sourceY - sourceH) / textureHeight;
            texCoords[4] = sourceX / textureWidth;
            texCoords[5] = sourceY / textureHeight;
            texCoords[6] = sourceW / textureWidth;
            texCoords[7] = sourceY / textureHeight;

            // A consumed coin is scaled by (1 - consumed / 10) * 2 and faded to alpha consumed /
            // 100. Example: consumed 2 gives scale 1.6 and alpha 0.02, consumed 5 gives scale 1
            // and alpha 0.05, and consumed 10 gives scale 0.
            float increasedPower = consumed != 0 ? (1 - (consumed / 10f)) * 2  : 1;

            vectorRotate.x = 0;
            vectorRotate.y = rotation1;
            vectorRotate.z = 0;

            vectorTranslate.x = destX;
            vectorTranslate.y = destY;
            vectorTranslate.z = 0;


            vectorScale.x = increasedPower;
            vectorScale.y = increasedPower;
            vectorScale.z = 1;

            // An unconsumed coin uses the shared static matrices with unit scale, so any nonzero
            // rotation1 means a 180 degree mirror. A consumed coin gets a full TRS: rotation1
            // degrees about Y and the scale computed above.
            if (consumed == 0)
            {
                if (rotation1 == 0)
                {
                    mOtherObjectNoY[0, 3] = vectorTranslate.x;
                    mOtherObjectNoY[1, 3] = vectorTranslate.y;
                    GL.MultMatrix(mOtherObjectNoY);
                }
                else
                {
                    mOtherObjectWithY[0, 3] = vectorTranslate.x;
                    mOtherObjectWithY[1, 3] = vectorTranslate.y;
                    GL.MultMatrix(mOtherObjectWithY);
                }
            }
            else {
                rotation.eulerAngles = vectorRotate;//apply rotation on calculated angle
                GL.MultMatrix(Matrix4x4.TRS(vectorTranslate, rotation, vectorScale));
            }

            GL.Begin(GL.TRIANGLE_STRIP);
            renderColorObject.r = 1;
            renderColorObject.g = 1;
            renderColorObject.b = 1;
            // Unconsumed coins are drawn fully opaque.
            renderColorObject.a = consumed != 0 ? 0.01f * consumed : 1;
            GL.Color(renderColorObject);
            GL.TexCoord2(texCoords[0], texCoords[1]);
            GL.Vertex3(vertices[0].x, vertices[0].y, 0);
            GL.TexCoord2(texCoords[2], texCoords[3]);
            GL.Vertex3(vertices[1].x, vertices[1].y, 0);
            GL.TexCoord2(texCoords[4], texCoords[5]);
            GL.Vertex3(vertices[2].x, vertices[2].y, 0);

            GL.TexCoord2(texCoords[6], texCoords[7]);
            GL.Vertex3(vertices[3].x, vertices[3].y, 0);
            GL.End();
        }

        /// <summary>
        /// Draws one animated effect quad from a 256 by 64 frame strip on pass 16. Size, position
        /// and frame come from effect.type and effect.counter. Only types 0 to 3 have a branch. For
        /// sparks, the quad grows as counter falls.
        /// </summary>
        public void spriteEffect(float width, float height, float resolution, float scale, float destX, float destY, float roadWidth, SegmentType segment, Effects effect)
        {
            // scale * width / 2 * SPRITES_SCALE * roadWidth is the factor, shared by every sprite
            // method here, that turns an object's size in its own units into screen units at its
            // projected distance. These first values are replaced in each case below.
            float spriteW = effect.width * 20 * scale * width / 2 * (GameController.SPRITES_SCALE * roadWidth);
            float spriteH = effect.height * 20 * scale * width / 2 * (GameController.SPRITES_SCALE * roadWidth);
            float offsetCol = 0;
            float offsetW = 64;
            float offsetRow = 0;
            float offsetH = 64;
            float textureWidth = 0;
            float textureHeight = 0;
            float renderX = destX;
            float renderY = destY;

            float factorX = 1;
            float factorY = 1;
            RenderingEngine.rdrEngine.setMaterialPass(16);

            switch (effect.type)
            {
                case 0://Smoke
                    spriteW = 120 * scale * width / 2 * (GameController.SPRITES_SCALE * roadWidth);
                    spriteH = 120 * scale * width / 2 * (GameController.SPRITES_SCALE * roadWidth);
                    // Smoke ignores the given destX and follows the player: playerX is scaled by
                    // half the screen width and offset to the centre, so playerX 0 lands at width
                    // / 2.
                    destX = GameController.gameInstance.playerX * width / 2 + width / 2;
                    // destY is flipped to GL's upward y, then raised by 40 percent of the sprite
                    // height.
                    destY = 320 - destY + spriteH * 0.4f;
                    textureWidth = 256;
                    textureHeight = 64;
                    offsetH = 64;
                    offsetW = 50;
                    // The frame column is (3 - counter / 2) * 50 texels. Counter 6 gives column 0
                    // and counter 0 gives column 150.
                    offsetCol = (3 - effect.counter / 2) * offsetW;
                    offsetRow = 0;
                    renderX = destX;
                    renderY = destY;
                    break;
                case 1://Blue Spark
                    spriteW = effect.width * scale * width / 2 * (GameController.SPRITES_SCALE * roadWidth);
                    spriteH = effect.height * scale * width / 2 * (GameController.SPRITES_SCALE * roadWidth);
                    destY = 320 - destY;
                    textureWidth = 256;
                    textureHeight = 64;
                    offsetH = 64;
                    offsetW = 50;
                    // Spark frames step rightward along the strip as counter falls. Counter 12
                    // gives column 0, counter 4 gives 200, and anything lower is held at 200.
                    offsetCol = (6 - effect.counter / 2) * offsetW;
                    if (offsetCol > 200)
                    {
                        offsetCol = 200;
                    }
                    offsetRow = 0;
                    // The quad grows as counter falls: 1 + (12 - counter) / 3 is 1 at counter 12
                    // and 5 at counter 0.
                    factorX = 1 + (12 - effect.counter) / 3f;
                    factorY = 1 + (12 - effect.counter) / 3f;
                    renderX = destX;
                    renderY = destY;
                    break;
                case 2://Red Spark
                    // The red spark matches the blue one in size, frame and growth. Only its
                    // vertex colour below differs.
                    spriteW = effect.width * scale * width / 2 * (GameController.SPRITES_SCALE * roadWidth);
                    spriteH = effect.height * scale * width / 2 * (GameController.SPRITES_SCALE * roadWidth);
                    destY = 320 - destY;
                    textureWidth = 256;
                    textureHeight = 64;
                    offsetH = 64;
                    offsetW = 50;
                    offsetCol = (6 - effect.counter / 2) * offsetW;
                    if (offsetCol > 200)
                    {
                        offsetCol = 200;
                    }
                    offsetRow = 0;
                    factorX = 1 + (12 - effect.counter) / 3f;
                    factorY = 1 + (12 - effect.counter) / 3f;
                    renderX = destX;
                    renderY = destY;
                    break;
                case 3://White Spark
                    // The white spark follows the same rules as the blue one.
                    spriteW = effect.width * scale * width / 2 * (GameController.SPRITES_SCALE * roadWidth);
                    spriteH = effect.height * scale * width / 2 * (GameController.SPRITES_SCALE * roadWidth);
                    destY = 320 - destY;
                    textureWidth = 256;
                    textureHeight = 64;
                    offsetH = 64;
                    offsetW = 50;
                    offsetCol = (6 - effect.counter / 2) * offsetW;
                    if (offsetCol > 200)
                    {
                        offsetCol = 200;
                    }
                    offsetRow = 0;
                    factorX = 1 + (12 - effect.counter) / 3f;
                    factorY = 1 + (12 - effect.counter) / 3f;
                    renderX = destX;
                    renderY = destY;
                    break;
            }

            // Half-extents after the growth factor. The quad is centred on the origin and moved to
            // (renderX, renderY).
            float sw = factorX * spriteW / 2;
            float sh = factorY * spriteH / 2;
            vertices[0].x = -sw;
            vertices[0].y = -sh;
            vertices[1].x = sw;
            vertices[1].y = -sh;
            vertices[2].x = -sw;
            vertices[2].y = sh;
            vertices[3].x = sw;
            vertices[3].y = sh;

            texCoords[0] = offsetCol / textureWidth;
            texCoords[1] = offsetRow / textureHeight;
            texCoords[2] = (offsetCol + offsetW) / textureWidth;
            texCoords[3] = offsetRow / textureHeight;

            texCoords[4] = offsetCol / textureWidth;
            texCoords[5] = (offsetRow + offsetH) / textureHeight;
            texCoords[6] = (offsetCol + offsetW) / textureWidth;
            texCoords[7] = (offsetRow + offsetH) / textureHeight;

            // Only the translation of the shared unrotated matrix is set, so effects are never
            // turned or mirrored.
            mOtherObjectNoY[0, 3] = renderX;
            mOtherObjectNoY[1, 3] = renderY;
            GL.MultMatrix(mOtherObjectNoY);
            GL.Begin(GL.TRIANGLE_STRIP);
            // Type 2 is drawn with a black vertex colour and the other types with white.
            GL.Color(effect.type == 2 ? Color.black : Color.white);
            GL.TexCoord2(texCoords[0], texCoords[1]);
            GL.Vertex3(vertices[0].x, vertices[0].y, 0);
            GL.TexCoord2(texCoords[2], texCoords[3]);
            GL.Vertex3(vertices[1].x, vertices[1].y, 0);
            GL.TexCoord2(texCoords[4], texCoords[5]);
            GL.Vertex3(vertices[2].x, vertices[2].y, 0);

            GL.TexCoord2(texCoords[6], texCoords[7]);
            GL.Vertex3(vertices[3].x, vertices[3].y, 0);
            GL.End();
        }

        /// <summary>
        /// Draws one fixed atlas rectangle on pass 1, sized by the block's width and height, turned
        /// by its angle about Z, and shifted vertically by its y.
        /// </summary>
        public void spriteInitialBlock(float width, float height, float resolution, float scale, float destX, float destY, float roadWidth, SegmentType segment, InitialBlocks initialBlock)
        {
            float spriteW = initialBlock.width * 20 * scale * width / 2 * (GameController.SPRITES_SCALE * roadWidth);
            float spriteH = initialBlock.height * 20 * scale * width / 2 * (GameController.SPRITES_SCALE * roadWidth);
            float angle = initialBlock.angle;

            float increasedPower = 1;

            spriteW = initialBlock.width * scale * width / 2 * (GameController.SPRITES_SCALE * roadWidth);
            spriteH = initialBlock.height * scale * width / 2 * (GameController.SPRITES_SCALE * roadWidth);
            // destY is flipped to upward y before initialBlock.y is added, so a positive y moves
            // the block up.
            destY = 320 - destY;
            RenderingEngine.rdrEngine.setMaterialPass(1);
            destY += initialBlock.y;

            float sw = spriteW / 2;
            float sh = spriteH / 2;
            vertices[0].x = -sw;
            vertices[0].y = -sh;
            vertices[1].x = sw;
            vertices[1].y = -sh;
            vertices[2].x = -sw;
            vertices[2].y = sh;
            vertices[3].x = sw;
            vertices[3].y = sh;

            // A fixed sub-rectangle of the pass 1 texture, given directly as u and v fractions.
            texCoords[0] = 0.5498047f;
            texCoords[1] = 0.47753906f;
            texCoords[2] = 0.7753906f;
            texCoords[3] = 0.47753906f;

            texCoords[4] = 0.5498047f;
            texCoords[5] = 0.6435547f;
            texCoords[6] = 0.7753906f;
            texCoords[7] = 0.6435547f;

            vectorRotate.x = 0;
            vectorRotate.y = 0;
            vectorRotate.z = angle;

            vectorTranslate.x = destX;
            vectorTranslate.y = destY;
            vectorTranslate.z = 0;

            vectorScale.x = increasedPower;
            vectorScale.y = increasedPower;
            vectorScale.z = 1;

            // Unit scale and a rotation only about Z, by initialBlock.angle degrees, centred at
            // (destX, destY).
            rotation.eulerAngles = vectorRotate;//apply rotation on calculated angle
            GL.MultMatrix(Matrix4x4.TRS(vectorTranslate, rotation, vectorScale));

            GL.Begin(GL.TRIANGLE_STRIP);
            GL.Color(Color.white);
            GL.TexCoord2(texCoords[0], texCoords[1]);
            GL.Vertex3(vertices[0].x, vertices[0].y, 0);
            GL.TexCoord2(texCoords[2], texCoords[3]);
            GL.Vertex3(vertices[1].x, vertices[1].y, 0);
            GL.TexCoord2(texCoords[4], texCoords[5]);
            GL.Vertex3(vertices[2].x, vertices[2].y, 0);

            GL.TexCoord2(texCoords[6], texCoords[7]);
            GL.Vertex3(vertices[3].x, vertices[3].y, 0);
            GL.End();
        }

        /// <summary>
        /// Draws a roadside object through drawImage, using its entry in
        /// Common.otherObjectsTextureCoordinates. The part that dips below clipY is trimmed from
        /// the bottom.
        /// </summary>
        public void spriteOtherObjects(float width, float height, float resolution, float roadWidth, int sprites, int objectType, float scale,
            float destX, float destY, float offsetX, float offsetY, float clipY, float objectWidth, float objectHeight, float factor)
        {

            // The sprite's size on screen: the object's own width and height times the shared
            // projection factor.
            float spriteW = objectWidth * scale * width / 2 * (GameController.SPRITES_SCALE * roadWidth);
            float spriteH = objectHeight * scale * width / 2 * (GameController.SPRITES_SCALE * roadWidth);

            // offsetX and offsetY are fractions of the sprite size, so -0.5 shifts the sprite left
            // by half its width. The extra 2 percent of height on destY moves the sprite lower on
            // screen.
            destX += ((spriteW * (offsetX != 0 ? offsetX : 0)));
            destY += ((spriteH * (offsetY != 0 ? offsetY : 0))) + 0.02f * spriteH;

            // Big rocks move a further 8 percent of their height lower.
            if (objectType == Common.TYPE_BIGROCK_1)
            {
                destY += 0.08f * spriteH;
            }
            // clipY 0 means no clipping. Otherwise clipH is how far the sprite's bottom, destY +
            // spriteH, reaches past clipY. Example: destY 100, spriteH 50 and clipY 130 give clipH
            // 20, so 30 units stay visible.
            float clipH = clipY == 0 ? 0 : Math.Max(0, destY + spriteH - clipY);
            // A sprite hidden entirely below clipY is skipped.
            if (clipH < spriteH)
            {
                // The source height loses the same share as the screen height, scaled by factor,
                // so the image is trimmed rather than squashed. The bottom edge in upward y, 320 -
                // destY - spriteH + clipH, equals 320 - clipY whenever clipping applies.
                drawImage(sprites, Common.otherObjectsTextureCoordinates[objectType, 0], Common.otherObjectsTextureCoordinates[objectType, 1],
                    Common.otherObjectsTextureCoordinates[objectType, 2], Common.otherObjectsTextureCoordinates[objectType, 3] - Common.otherObjectsTextureCoordinates[objectType, 3] * (clipH / spriteH) * factor,
                    destX + spriteW / 2, 320 - destY - spriteH + clipH, 
                    spriteW * factor, 
                    ((spriteH - clipH) * factor), 0, 0, factor);
            }
        }

        /// <summary>
        /// Draws a billboard (id 100) from the coordinate table. Then it either draws a star on the
        /// billboard or positions one of the text objects over it.
        /// </summary>
        public void spritebanner(float width, float height, float resolution, float roadWidth, int sprites, int objectType, float scale,
            float destX, float destY, float offsetX, float offsetY, float clipY, float objectWidth, float objectHeight, float factor, int type, float starNumber)
        {
            float spriteW = objectWidth * scale * width / 2 * (GameController.SPRITES_SCALE * roadWidth);
            float spriteH = objectHeight * scale * width / 2 * (GameController.SPRITES_SCALE * roadWidth);

            destX += ((spriteW * (offsetX != 0 ? offsetX : 0)));
            destY += ((spriteH * (offsetY != 0 ? offsetY : 0)));
            float clipH = clipY == 0 ? 0 : Math.Max(0, destY + spriteH - clipY);
            //Main banner
            if (clipH < spriteH)
            {
                // Unlike spriteOtherObjects, the width here is not scaled by factor, and the x
                // passed is destX itself.
                drawImage(100, Common.otherObjectsTextureCoordinates[objectType, 0], Common.otherObjectsTextureCoordinates[objectType, 1],
                    Common.otherObjectsTextureCoordinates[objectType, 2], Common.otherObjectsTextureCoordinates[objectType, 3] - Common.otherObjectsTextureCoordinates[objectType, 3] * (clipH / spriteH) * factor,
                    destX ,
                    320 - destY - spriteH + clipH,
                    spriteW,
                    ((spriteH - clipH) * factor), 0, 0, factor,0f);
                // type 0 puts the row-17 star image on the banner, 43 percent of the way across.
                // Its size is the table's width and height scaled by column 4 read as a
                // percentage. Example: a column 4 value of 50 halves the star.
                if (type == 0)//Star
                {
                    destX += 0.43f * spriteW;
                    destY =destY + spriteH - 0.88f * spriteH * factor;
                    spriteW = (Common.otherObjectsTextureCoordinates[17, 2] * (Common.otherObjectsTextureCoordinates[17, 4] / 100)) * scale * width / 2 * (GameController.SPRITES_SCALE * roadWidth);
                    spriteH = (Common.otherObjectsTextureCoordinates[17, 3] * (Common.otherObjectsTextureCoordinates[17, 4] / 100)) * scale * width / 2 * (GameController.SPRITES_SCALE * roadWidth);
                    drawImage(100, Common.otherObjectsTextureCoordinates[17, 0], Common.otherObjectsTextureCoordinates[17, 1], 
                        Common.otherObjectsTextureCoordinates[17, 2], 
                        Common.otherObjectsTextureCoordinates[17, 3], 
                        destX, 320 - destY - spriteH * factor, spriteW, (spriteH * factor), 0, 0, factor,0f);
                }
                else if (!GameController.gameOver)
                {
                    // Text is positioned only while the game is running. The text objects use
                    // screen pixels with y up, so virtual x and upward y are scaled by
                    // Screen.width / 480 and Screen.height / 320.
                    float scalingforh = scale * width / 2 * (GameController.SPRITES_SCALE * roadWidth);
                    destY = destY + spriteH - 0.7f * spriteH * factor;
                    if (type == 1)
                    {//new best token
                        destX += 0.3f * spriteW;
                        // The New Best text is assigned on every call. It is placed 30 percent of
                        // the way across the banner and scaled with it.
                        RenderingEngine.rdrEngine.textCanvas[3].text = "New Best!!!";
                        RenderingEngine.rdrEngine.textCanvas[3].transform.position = new Vector3(destX*Screen.width/480, (320 - destY) * Screen.height / 320, 0);
                        RenderingEngine.rdrEngine.textCanvas[3].transform.localScale = new Vector3(RenderingEngine.parentScaleX *2* scalingforh * Screen.width / 480, RenderingEngine.parentScaleY *2* scalingforh * factor * Screen.height / 320, 1);
                    }
                    else
                    {
                        destX += 0.2f * spriteW;
                        // The next-star text is rebuilt only when the distance changes at the
                        // hundredths level. Example: 1.5 is stored as 150 and shown as Next Star
                        // 1.5 miles. Later calls at 1.5 only move and scale the text.
                        if (nextStarDistance != (int)(starNumber * 100))
                        {
                            NextStar = "Next Star " + starNumber.ToString("0.0") + " miles";
                            nextStarDistance = (int)(starNumber * 100);
                            RenderingEngine.rdrEngine.textCanvas[2].text = NextStar;
                        }
                        // The next-star text is placed 20 percent of the way across the banner,
                        // and moved and scaled on every call.
                        RenderingEngine.rdrEngine.textCanvas[2].transform.position = new Vector3(destX * Screen.width / 480, (320 - destY) * Screen.height / 320, 0);
                        RenderingEngine.rdrEngine.textCanvas[2].transform.localScale = new Vector3(RenderingEngine.parentScaleX *2* scalingforh * Screen.width / 480, RenderingEngine.parentScaleY *2* scalingforh * factor * Screen.height / 320, 1);
                    }
                }

            }
        }

        /// <summary>
        /// Draws a fuel coin. It picks one of 15 rotation frames from rotation, adds a random
        /// bounce to coins not yet consumed, and passes everything to drawImageCoin.
        /// </summary>
        public void spriteCoinObjects(float width, float height, float resolution, float roadWidth, int sprites, int rotation, float scale,
            float destX, float destY, float offsetX, float offsetY, float clipY, float objectWidth, float objectHeight, float factor, int consumed)
        {
            // rand.Next(50) gives 0 to 49, so the bounce reaches at most 2.94 * resolution units,
            // up or down at random. Only unconsumed coins apply it.
            float bounce = (6 * (Common.rand.Next(50) / 100f) * resolution * GameController.UtilInst.randomChoice(arrRandom, 2));
            if (consumed == 0)
            {
                destY += bounce;
            }

            float spriteW = objectWidth * scale * width / 2 * (GameController.SPRITES_SCALE * roadWidth);
            float spriteH = objectHeight * scale * width / 2 * (GameController.SPRITES_SCALE * roadWidth);

            destX += ((spriteW * (offsetX != 0 ? offsetX : 0)));
            destY += ((spriteH * (offsetY != 0 ? offsetY : 0)));

            float clipH = clipY == 0 ? 0 : Math.Max(0, destY + spriteH - clipY);
            if (clipH < spriteH)
            {

                float offsetCol = 0;
                float offsetColEnd = 0;
                bool flip = false;
                // A consumed coin is always shown with frame 0 and no mirror. drawImageCoin then
                // scales and fades it instead.
                if (consumed > 0)
                {
                    rotation = 0;
                }
                // rotation / 3 selects one of 15 frames, so each frame holds for three rotation
                // steps. Frames 0 to 7 walk forward along the 512-texel strip, and 8 to 14 reuse
                // frames 6 down to 0 mirrored. offsetCol is the frame's left edge and offsetColEnd
                // its right edge.
                switch (rotation / 3)
                {
                    // A rotation below -2, or of 45 or more, matches no case and leaves both edges
                    // at 0, so the coin samples a zero-width strip.
                    case 0:
                        offsetCol = 0;
                        offsetColEnd = 64;
                        break;
                    case 1:
                        offsetCol = 64;
                        offsetColEnd = 128;
                        break;
                    case 2:
                        offsetCol = 128;
                        offsetColEnd = 192;
                        break;
                    case 3:
                        offsetCol = 192;
                        offsetColEnd = 256;
                        break;
                    case 4:
                        offsetCol = 256;
                        offsetColEnd = 320;
                        break;
                    case 5:
                        offsetCol = 320;
                        offsetColEnd = 386;
                        break;
                    case 6:
                        offsetCol = 386;
                        offsetColEnd = 452;
                        break;
                    case 7:
                        offsetCol = 452;
                        offsetColEnd = 512;
                        break;
                    case 8:
                        offsetCol = 386;
                        offsetColEnd = 452;
                        flip = true;
                        break;
                    case 9:
                        offsetCol = 320;
                        offsetColEnd = 386;
                        flip = true;
                        break;
                    case 10:
                        offsetCol = 256;
                        offsetColEnd = 320;
                        flip = true;
                        break;
                    case 11:
                        offsetCol = 192;
                        offsetColEnd = 256;
                        flip = true;
                        break;
                    case 12:
                        offsetCol = 128;
                        offsetColEnd = 192;
                        flip = true;
                        break;
                    case 13:
                        offsetCol = 64;
                        offsetColEnd = 128;
                        flip = true;
                        break;
                    case 14:
                        offsetCol = 0;
                        offsetColEnd = 64;
                        flip = true;
                        break;
                }
                // The source height is the 64-texel frame minus the clipped share, times factor.
                float clipYobjectHeight = 64 - 64 * (clipH / spriteH) * factor;
                // drawImageCoin centres the quad on both of these values, so the coin's centre
                // sits on the sprite's horizontal middle and on its visible bottom edge.
                float destHorizontal = destX + spriteW / 2;
                float destVertical = 320 - destY - spriteH + clipH;
                drawImageCoin(6, offsetCol, 0, 
                    offsetColEnd, clipYobjectHeight, destHorizontal, destVertical, spriteW * factor, 
                    ((spriteH - clipH) * factor), !flip ? 0 : 180, consumed);
            }
        }

        /// <summary>
        /// Draws another car from a 5 by 5 grid of 200-texel poses. The pose is chosen from where
        /// the car sits across the screen, adjusted for curve, steering and hit impact, and
        /// smoothed per car. objectType 0 may also get a siren light or a text label.
        /// </summary>
        public void spriteOtherCars(float width, float height, float resolution, float roadWidth, int sprites, int objectType, float scale,
            float destX, float destY, float offsetX, float offsetY, float clipY, float objectWidth, float objectHeight, float factor, float curve, float carOffsetX, SegmentType playerSegment, float steer, float updown, float hitImpactValue, OtherCars car)
        {

            // The sprite's size on screen, from the object's own size times the shared projection
            // factor.
            float spriteW = objectWidth * scale * width / 2 * (GameController.SPRITES_SCALE * roadWidth);
            float spriteH = objectHeight * scale * width / 2 * (GameController.SPRITES_SCALE * roadWidth);
            destX += ((spriteW * (offsetX != 0 ? offsetX : 0)));
            // Each car is moved down by 20 percent of its height from its offset position.
            destY += ((spriteH * (offsetY != 0 ? offsetY : 0))) + 0.2f * spriteH;

            float clipH = clipY == 0 ? 0 : Math.Max(0, destY + spriteH - clipY);

            if (clipH < spriteH)
            {
                // spriteXc maps the sprite's centre to -1 at the left screen edge, 0 at the centre
                // and 1 at the right edge. Example: width 480, destX 200 and spriteW 80 put the
                // centre at 240, so spriteXc = 0.
                float spriteXc = ((destX * 2) + spriteW - width) / width;
                // Reference distance ahead of the player, used below. It is 375 for most types and
                // 450 for type 1. For type 1 with updown not negative, it becomes 700 when updown
                // is 0 and 1200 when updown is positive.
                float offsetOtherCars = objectType != 1 ? 375 : 450;
                if (objectType == 1 && updown >= 0)
                {
                    offsetOtherCars = updown != 0 ? 1200 : 700;
                }
                // The curve term is divided by the projection at the reference distance, so a car
                // drawn larger than that reference is pushed further. Type 0 divides by 10 instead
                // of 15 and so shifts more.
                if (objectType != 0)
                {
                    spriteXc -= curve * scale / (15 * GameController.gameInstance.cameraDepth / (GameController.gameInstance.playerZ + offsetOtherCars));
                }
                else {
                    spriteXc -= curve * scale / (10 * GameController.gameInstance.cameraDepth / (GameController.gameInstance.playerZ + offsetOtherCars));
                }

                // When the car is closer than the reference distance, that is, its scale exceeds
                // that distance's projection, spriteXc is rebuilt as if the car stood at the
                // reference distance. The road centre is interpolated across the player's segment
                // at position plus the reference distance, then the car's lateral offset is
                // projected there.
                if (scale > (GameController.gameInstance.cameraDepth / (GameController.gameInstance.playerZ + offsetOtherCars)))
                {
                    // spriteW2 is the car's width at the reference distance.
                    float spriteW2 = objectWidth * GameController.gameInstance.cameraDepth / (GameController.gameInstance.playerZ + offsetOtherCars) * width / 2 * (GameController.SPRITES_SCALE * roadWidth);
                    float destX1 = destX - (spriteW - spriteW2) * ((offsetX != 0) ? offsetX : 0);

                    destX1 = GameController.UtilInst.interpolate(playerSegment.p1.screen.x, playerSegment.p2.screen.x,
                        GameController.UtilInst.percentRemaining(GameController.gameInstance.position + (GameController.gameInstance.playerZ + offsetOtherCars),
                        GameController.gameInstance.segmentLength))
                        + GameController.gameInstance.cameraDepth / (GameController.gameInstance.playerZ + offsetOtherCars) * carOffsetX * roadWidth * width / 2
                          + spriteW2 * ((offsetX != 0) ? offsetX : 0);
                    // Same centre-to-spriteXc mapping as above, applied to the rebuilt position.
                    spriteXc = ((destX1 * 2) + spriteW2 - width) / width;
                    if (objectType != 0)
                    {
                        spriteXc -= curve / 15;
                    }
                    else {
                        spriteXc -= curve / 10;
                    }
                }

                // Steering shifts the view the other way: four times steer for most types and
                // twelve times steer for type 0, plus four times the hit impact.
                spriteXc -= (steer * (objectType != 0 ? 4 : 12)+hitImpactValue*4);
                // The position becomes a viewing angle at 44 degrees per unit, capped at plus or
                // minus 21.
                float spriteXDeg = (spriteXc * 44);
                if (spriteXDeg > 21)
                {
                    spriteXDeg = 21;
                }
                if (spriteXDeg < -21)
                {
                    spriteXDeg = -21;
                }
                // Exponential smoothing stored on the car: each call moves lastCurrentX 10 percent
                // of the way toward the new angle. Example: from 0 toward 21 it goes to 2.1, then
                // 3.99, then about 5.69.
                car.lastCurrentX = 0.1f * spriteXDeg + car.lastCurrentX*0.9f;
                spriteXDeg = car.lastCurrentX;
                // Only the size of the angle picks the pose. The mirror further down uses the sign
                // of spriteXc, which is the unsmoothed value.
                if (spriteXDeg < 0)
                {
                    spriteXDeg *= -1;
                }

                // pos1 picks the atlas row and pos2 the column. Under 2.5 degrees: row 0, column
                // floor(deg / 0.5). From 2.5 to under 7: row 1, column 0 below 3, otherwise
                // floor(deg - 2). From 7 up: row floor((deg - 7) / 5) + 2, column the whole units
                // left over. Example: 13 degrees gives row 3, column 1, and 21 gives row 4, column
                // 4.
                int pos1 = 0;
                int pos2 = 0;

                //Base value determination
                if (spriteXDeg < 2.5)
                {
                    pos1 = 0;
                    pos2 = (int)(spriteXDeg / 0.5f);
                }
                else if (spriteXDeg < 7.0f)
                {
                    pos1 = 1;
                    if (spriteXDeg < 3)
                    {
                        pos2 = 0;
                    }
                    else {
                        pos2 = (int)(spriteXDeg - 3f + 1);
                    }
                }
                else {
                    //Type - Horizontal Position
                    spriteXDeg -= 7.0f;
                    pos1 = (int)(spriteXDeg / 5 + 2);
                    pos2 = (int)(spriteXDeg - (pos1 - 2) * 5);
                }
                // Both indices are capped at 4 so that the 200-texel cells stay inside the 1024
                // atlas.
                if (pos1 > 4)
                {
                    pos1 = 4;
                }
                if (pos2 > 4)
                {
                    pos2 = 4;
                }
                // offsetCol is the frame's left texel column and offsetColEnd its right edge. For
                // atlas ids 3, 4, 8 and 9, drawImage reads sourceW as an absolute right edge
                // rather than a width. Example: pos2 = 2 samples u from 400/1024 to 600/1024.
                float offsetCol = pos2 * 200;
                float offsetColEnd = pos2 * 200 + 200;
                // The car leans against steering at 50 degrees per unit about Z. The lean is
                // dropped after game over when the car is within 0.05 of the player's lateral
                // position.
                float tilt = -steer * 50;
                if (GameController.gameOver && car.offset < GameController.gameInstance.playerX + 0.05 && car.offset > GameController.gameInstance.playerX - 0.05)
                {
                    tilt = 0;
                }
                // The texture id is 4 for objectType 1, 9 for objectType 0, and 8 otherwise.
                // sourceY is the row's top in texels. sourceH is the visible part of the 200-texel
                // frame, shrunk by the share of the sprite hidden below clipY. A negative spriteXc
                // adds a 180° turn about Y, which mirrors the frame so one set of poses serves
                // both sides of the screen. tilt turns the sprite about Z, and updown skews
                // every type except objectType 0.
                drawImage(objectType != 1 ? (objectType != 0 ? 8 : 9) : 4, 
                    offsetCol,
                    pos1 * 200, offsetColEnd,
                    200 - 200 * clipH / spriteH, destX + spriteW / 2, 320 - destY - spriteH + clipH,
                    spriteW * factor,
                    ((spriteH - clipH) * factor), tilt, objectType != 0 ? updown * 0.1f : 0, factor, !(spriteXc < 0) ? 0 : 180);

                // objectType 0 gets a siren overlay unless the player drives car 9. sourceX
                // carries the light size (factor times the projection factor), and updown is
                // passed as skew. With car 9, the label text object is placed at the sprite's top
                // edge instead.
                if (objectType == 0 && Game.currentCar != 9)
                {
                    //siren lights
                    drawImage(11, (factor * scale * width / 2 *(GameController.SPRITES_SCALE * roadWidth)), pos1 * 200, offsetColEnd, (200 - 200 * clipH / spriteH), destX, 320 - destY - spriteH + clipH, spriteW * factor,
                    ((spriteH - clipH) * factor), 0, updown, factor,0f);
                }
                else if (objectType == 0)
                {
                    RenderingEngine.rdrEngine.textCanvas[4].text = "CONVICT";
                    RenderingEngine.rdrEngine.textCanvas[4].transform.position = new Vector3((destX + spriteW * 0.2f * factor) * Screen.width / 480, (320 - destY - spriteH + clipH + spriteH * factor) * Screen.height / 320, 0);
                    RenderingEngine.rdrEngine.textCanvas[4].transform.localScale = new Vector3(RenderingEngine.parentScaleX *(0.9f * factor * scale * width / 2 * (GameController.SPRITES_SCALE * roadWidth)) * Screen.width / 480, RenderingEngine.parentScaleY *(0.9f * factor * scale * width / 2 * (GameController.SPRITES_SCALE * roadWidth)) * Screen.height / 320, 1);
                }
            }
        }

        /// <summary>
        /// Draws the player's car on pass 3 from a 1024 atlas, where sourceW is the right edge, as
        /// for ids 3, 4, 8 and 9 in drawImage. destX and destY are the lower-left corner. The quad
        /// is translated to the rectangle's centre and turned by rotate about Z and rotatey about
        /// Y.
        /// </summary>
        public void drawImagePlayer(int background, float sourceX, float sourceY, float sourceW, float sourceH, float destX,
            float destY, float destW, float destH, float updown, float rotate, float rotatey)
        {
            RenderingEngine.rdrEngine.setMaterialPass(3);

            // Same top-edge skew as drawImage: updown / 40 outward and upward.
            float upd = updown != 0 ? 5 * updown / 200 : 0;

            vertices[0].x = -destW / 2;
            vertices[0].y = -destH / 2;
            vertices[1].x = destW / 2;
            vertices[1].y = -destH / 2;
            vertices[2].x = -destW / 2 - (upd);
            vertices[2].y = destH / 2 + upd;
            vertices[3].x = destW / 2 + (upd);
            vertices[3].y = destH / 2 + upd;
           
            float textureWidth = 1024f;
            float textureHeight = 1024f;
            sourceX = sourceX;
            // The top-down source y is flipped to a bottom-up v.
            sourceY = (textureHeight - sourceY);
            sourceW = sourceW;
            sourceH = sourceH;
            texCoords[0] = (sourceX) / textureWidth;
            texCoords[1] = (sourceY - sourceH) / textureHeight;
            texCoords[2] = (sourceW) / textureWidth;
            texCoords[3] = (sourceY - sourceH) / textureHeight;
            texCoords[4] = (sourceX) / textureWidth;
            texCoords[5] = (sourceY) / textureHeight;
            texCoords[6] = (sourceW) / textureWidth;
            texCoords[7] = (sourceY) / textureHeight;

            rotation.eulerAngles = new Vector3(0, rotatey, rotate);//apply rotation on calculated angle
            GL.MultMatrix(Matrix4x4.TRS(new Vector3(destX + destW / 2, destY + destH / 2, 0), rotation, new Vector3(1, 1, 1)));

            GL.Begin(GL.TRIANGLE_STRIP);
            GL.Color(Color.white);
            GL.TexCoord2(texCoords[0], texCoords[1]);
            GL.Vertex3(vertices[0].x, vertices[0].y, 0);
            GL.TexCoord2(texCoords[2], texCoords[3]);
            GL.Vertex3(vertices[1].x, vertices[1].y, 0);
            GL.TexCoord2(texCoords[4], texCoords[5]);
            GL.Vertex3(vertices[2].x, vertices[2].y, 0);

            GL.TexCoord2(texCoords[6], texCoords[7]);
            GL.Vertex3(vertices[3].x, vertices[3].y, 0);
            GL.End();
        }

        public void spritePlayer(float width, float height, float resolution, float roadWidth, int sprites, float scale, float destX, float destY, float offsetX, float offsetY, float clipY, float updown, float steer, float curve)
        {

            // A base frame of 117 by 112 units, scaled per car by carProperties columns 4 and 5.
            float spriteW = 117 * Common.carProperties[Game.currentCar, 4] * scale * width / 2 * (GameController.SPRITES_SCALE * roadWidth);
            float spriteH = 112 * Common.carProperties[Game.currentCar, 5] * scale * width / 2 * (GameController.SPRITES_SCALE * roadWidth);

            destX += ((spriteW * (offsetX != 0 ? offsetX : 0)));
            // Moved down by 20 percent of its height, like the other cars.
            destY += ((spriteH * (offsetY != 0 ? offsetY : 0))) + 0.2f * spriteH;

            float clipH = clipY == 0 ? 0 : Math.Max(0, destY + spriteH - clipY);
            if (clipH < spriteH)
            {
                float spriteXc = ((destX * 2) + spriteW - width) / width;
                // A negative updown widens the spread, because the factor 1 - updown / 560 is then
                // above 1. Example: updown -56 multiplies spriteXc by 1.1.
                if (updown < 0)
                {
                    spriteXc *= (1 - (updown / 560));
                }
                // power is speed over top speed, clamped to 0..1. The curve therefore has no
                // effect when the car is stopped and its full effect at or above top speed.
                float power = GameController.gameInstance.speed / GameController.gameInstance.maxSpeed;
                if (power > 1)
                {
                    power = 1;
                }
                if (power < 0)
                {
                    power = 0;
                }
                // The curve shifts the view by curve * power divided by the car's carProperties
                // column 7, and steering shifts it by steer / 1.8.
                spriteXc -= (curve* power) / Common.carProperties[Game.currentCar, 7];
                spriteXc -= (steer / 1.8f);
                // The hit impact shifts the view by three times hitImpact / 80. hitImpact is then
                // stepped one unit toward 0 on every call, so this draw also drives the impact's
                // decay.
                float impact = GameController.gameInstance.hitImpact / 80f;
                spriteXc -= impact * 3;
                if (GameController.gameInstance.hitImpact < 0)
                {
                    GameController.gameInstance.hitImpact++;
                }
                if (GameController.gameInstance.hitImpact > 0)
                {
                    GameController.gameInstance.hitImpact--;
                }
                // Same 44 degrees per unit as the other cars, but without smoothing. The sign is
                // dropped to choose the pose and restored further down.
                float spriteXDeg = (spriteXc * 44);
                if (spriteXDeg < 0)
                {
                    spriteXDeg *= -1;
                }
                // The pose row and column follow the same bands as in spriteOtherCars.
                int pos1 = 0;
                int pos2 = 0;
                //Base value determination
                if (spriteXDeg < 2.5)
                {
                    pos1 = 0;
                    pos2 = (int)(spriteXDeg/ 0.5f);
                }
                else if (spriteXDeg < 7)
                {
                    pos1 = 1;
                    if (spriteXDeg <3)
                    {
                        pos2 = 0;
                    }
                    else {
                        pos2 = (int)(spriteXDeg-3f + 1);
                    }
                }
                else {
                    //Type - Horizontal Position
                    spriteXDeg -= 7;
                    pos1 = (int)(spriteXDeg/5 + 2);
                    pos2 = (int)(spriteXDeg - (pos1 - 2)*5);
                }
                if(pos1 > 4)
                {
                    pos1 = 4;
                }
                if(pos2 > 4)
                {
                    pos2 = 4;
                }
                float offsetCol = pos2 * 200;
                float offsetColEnd = pos2 * 200 + 200;
                // From here on, spriteXDeg feeds the horn and smoke angles. In the band from 7 up,
                // 7 was already subtracted above, so there the angle passed on is the raw angle
                // minus 7, capped at 21.
                if (spriteXDeg > 21)
                {
                    spriteXDeg = 21;
                }
                else if (spriteXDeg < -21)
                {
                    spriteXDeg = -21;
                }
                // Restores the sign, so positions left of centre give negative angles.
                if (spriteXc < 0 && spriteXDeg > 0)
                {
                    spriteXDeg *= -1;
                }

                // While hornCounter is above 15, the horn sign is drawn with step 20 -
                // hornCounter, and hornCounter drops by one on each call. Example: starting at 20,
                // it shows steps 0 to 4 over five calls, at half the car's height.
                if (GameController.gameInstance.hornCounter > 15)
                {
                    drawHornSignal((float)(destX + spriteW / 2 + spriteH * 0.9f * Math.Tan(-spriteXDeg * Math.PI / 180)), 320 - destY - spriteH * 0.5f, 20 - GameController.gameInstance.hornCounter, spriteXDeg);
                    GameController.gameInstance.hornCounter--;
                }
                float tilt = -steer*5;
                // The car tilts against steering at 5 degrees per unit, and a negative spriteXc
                // mirrors it about Y.
                drawImagePlayer(sprites, offsetCol, pos1 * 200, offsetColEnd, 200 - 200 * clipH / spriteH, destX, 320 - destY - spriteH + clipH, spriteW, spriteH - clipH, updown, tilt, !(spriteXc < 0) ? 0 :180);
                // Car 9 gets the siren overlay drawn over the player's car, with colorFactor 1.
                if(Game.currentCar == 9)
                {
                    drawImage(11, (scale * width / 2 * (GameController.SPRITES_SCALE * roadWidth)), pos1 * 200, offsetColEnd, (200 - 200 * clipH / spriteH), destX, 320 - destY - spriteH + clipH, spriteW,
                    ((spriteH - clipH)), 0, updown, 1, 0);
                }
                
                //Draw Smoke from Engine
                if (GameController.gameInstance.addAccelerationEffectCounter > 0)
                {
                    // While addAccelerationEffectCounter is positive, smoke is drawn near the
                    // car's bottom edge. For car 1 it sits 10 percent of the car's height above
                    // that edge, and for other cars 8 percent below it. It is shifted sideways by
                    // the horn's tangent with the opposite sign, and the counter drops by one per
                    // call.
                    if (Game.currentCar == 1)
                    {
                        drawCarSmoke((float)(destX + spriteW / 2 + spriteH * 0.9f * Math.Tan(spriteXDeg * Math.PI / 180)), 320 - destY - spriteH * 0.9f, GameController.gameInstance.addAccelerationEffectCounter, spriteXDeg);
                    }
                    else {
                        drawCarSmoke((float)(destX + spriteW / 2 + spriteH * 0.9f * Math.Tan(spriteXDeg * Math.PI / 180)), 320 - destY - spriteH * 1.08f, GameController.gameInstance.addAccelerationEffectCounter, spriteXDeg);
                    }
                    GameController.gameInstance.addAccelerationEffectCounter--;
                }
            }
        }

        public void drawCarSmoke(float destX, float destY, int counter, float rotation1)
        {
            // Counter values of 3 and below draw nothing. The smoke frames cover only counters
            // from 4 up.
            if (counter <= 3)
            {
                return;
            }


            // Pass 12 is set before building the quad; the frame is picked from counter below.
            RenderingEngine.rdrEngine.setMaterialPass(12);

            // A 60-wide quad hanging from its top edge at the local origin, so the rotation swings
            // it about that top point. The +30 applied below puts the quad's middle at destY.
            vertices[0].x = -30;
            vertices[0].y = -60;
            vertices[1].x = 30;
            vertices[1].y = -60;
            vertices[2].x = -30;
            vertices[2].y = 0;
            vertices[3].x = 30;
            vertices[3].y = 0;

            // The frame index falls every two counts: counters 10 and 11 give 0, 8 and 9 give 1, 6
            // and 7 give 2, and 4 and 5 give 3. Each frame is 50 texels of a 256-wide strip, so
            // frame 3 spans u from 150/256 to 200/256.
            int offset = 3 - (counter - 4) / 2;
            float sourceX = (offset) * 50f / 256;
            float sourceY = 0f;
            float sourceW = (offset + 1) * 50f / 256;
            float sourceH = 1f;
            texCoords[0] = (sourceX);
            texCoords[1] = (sourceY);
            texCoords[2] = (sourceW);
            texCoords[3] = (sourceY);
            texCoords[4] = (sourceX);
            texCoords[5] = (sourceH);
            texCoords[6] = (sourceW);
            texCoords[7] = (sourceH);

            vectorRotate.x = 0;
            vectorRotate.y = 0;
            // Turned about Z by rotation1 degrees, which is the car's view angle passed from
            // spritePlayer.
            vectorRotate.z = rotation1;

            vectorTranslate.x = destX;
            vectorTranslate.y = destY + 30;
            vectorTranslate.z = 0;


            vectorScale.x = 1;
            vectorScale.y = 1;
            vectorScale.z = 1;

            rotation.eulerAngles = vectorRotate;//apply rotation on calculated angle
            GL.MultMatrix(Matrix4x4.TRS(vectorTranslate, rotation, vectorScale));

            GL.Begin(GL.TRIANGLE_STRIP);
            GL.Color(Color.white);
            GL.TexCoord2(texCoords[0], texCoords[1]);
            GL.Vertex3(vertices[0].x, vertices[0].y, 0);
            GL.TexCoord2(texCoords[2], texCoords[3]);
            GL.Vertex3(vertices[1].x, vertices[1].y, 0);
            GL.TexCoord2(texCoords[4], texCoords[5]);
            GL.Vertex3(vertices[2].x, vertices[2].y, 0);

            GL.TexCoord2(texCoords[6], texCoords[7]);
            GL.Vertex3(vertices[3].x, vertices[3].y, 0);
            GL.End();
        }

        public void drawHornSignal(float destX, float destY, int counter, float rotation)
        {
            // The horn image samples its whole texture: dividing by 64 gives u and v from 0 to 1.
            float sourceW = 64;
            float sourceH = 64;
            RenderingEngine.rdrEngine.setMaterialPass(7);

            // An 80 by 40 quad centred on the origin, drawn without rotation.
            vertices[0].x = -30;
            vertices[0].y = -20;
            vertices[1].x = 30;
            vertices[1].y = -20;
            vertices[2].x = -30;
            vertices[2].y = 20;
            vertices[3].x = 30;
            vertices[3].y = 20;

            float sourceX = 0;
            float sourceY = 0;
            texCoords[0] = (sourceX) / sourceW;
            texCoords[1] = (sourceY) / sourceH;
            texCoords[2] = (sourceX + sourceW) / sourceW;
            texCoords[3] = (sourceY) / sourceH;

            texCoords[4] = (sourceX) / sourceW;
            texCoords[5] = (sourceY + sourceH) / sourceH;
            texCoords[6] = (sourceX + sourceW) / sourceW;
            texCoords[7] = (sourceY + sourceH) / sourceH;

            // Each step moves the sign from destX toward x 240 by a ninth of the gap, and up by 12
            // units. Example: step 0 sits at destX, 12 above destY, and step 4 sits 4/9 of the way
            // to 240, 60 above destY.
            vectorTranslate.x = destX + (240 - destX) * counter / 9;
            vectorTranslate.y = destY + 12 * (counter + 1);
            vectorTranslate.z = 0;


            vectorScale.x = 1;
            vectorScale.y = 1;
            vectorScale.z = 1;

            GL.MultMatrix(Matrix4x4.TRS(vectorTranslate, Quaternion.identity, vectorScale));
            // draw the vertice and set the texture coordinates
            GL.Begin(GL.TRIANGLE_STRIP);
            GL.Color(Color.white);
            GL.TexCoord2(texCoords[0], texCoords[1]);
            GL.Vertex3(vertices[0].x, vertices[0].y, 0);
            GL.TexCoord2(texCoords[2], texCoords[3]);
            GL.Vertex3(vertices[1].x, vertices[1].y, 0);
            GL.TexCoord2(texCoords[4], texCoords[5]);
            GL.Vertex3(vertices[2].x, vertices[2].y, 0);
            GL.TexCoord2(texCoords[6], texCoords[7]);
            GL.Vertex3(vertices[3].x, vertices[3].y, 0);
            GL.End();
        }

        /// <summary>
        /// Adds a random vertical jitter to the player's car and draws it with spritePlayer,
        /// without clipping.
        /// </summary>
        public void player(float width, float height, float resolution, float roadWidth, int sprites, float speedPercent, float scale, float destX, float destY, float steer, float updown, float curve)
        {
            // The jitter is strong (6) when playerX is at or beyond plus or minus 0.56, and faint
            // (0.1) inside that range.
            float bounceFactor = (!(GameController.gameInstance.playerX < 0.56f) || !(GameController.gameInstance.playerX > -0.56f)) ? 6f : 0.1f;
            // rand.Next(100) gives 0 to 99, so the jitter reaches 0.99 times the factor,
            // speedPercent and resolution, up or down at random. With fewer than 5 coins left, it
            // is recomputed with factor 2 wherever the car is.
            float bounce = (bounceFactor * (Common.rand.Next(100) / 100f) * speedPercent * resolution) * GameController.UtilInst.randomChoice(arrRandom, 2);
            if (GameController.gameInstance.coinsLeft < 5)
            {
                bounce = (2f * (Common.rand.Next(100) / 100f) * speedPercent * resolution) * GameController.UtilInst.randomChoice(arrRandom, 2);
            }
            // offsetX -0.5 makes destX the car's centre. offsetY -1, combined with spritePlayer's
            // 20 percent shift, puts the car's bottom 0.2 of its height below destY. clipY 0 turns
            // clipping off.
            spritePlayer(width, height, resolution, roadWidth, sprites, scale, destX, destY + bounce, -0.5f, -1, 0, updown, steer, curve);
        }

        public void fog(float x, float y, float width, float height, float fog, Color fogColor)
        {
            // fog is the fraction of the slice left clear. A value of 1 or more draws nothing, and
            // otherwise the overlay alpha is 1 - fog. Example: fog 0.25 gives alpha 0.75.
            if(fog < 1)
            {
                // Untextured pass. No model matrix is set here, so the quad uses whatever
                // transform the last GL.MultMatrix call set, which within segment is the identity.
                RenderingEngine.rdrEngine.setMaterialPass(-1);
                GL.Begin(GL.TRIANGLE_STRIP);
                renderColorObject.r = fogColor.r;
                renderColorObject.g = fogColor.g;
                renderColorObject.b = fogColor.b;
                renderColorObject.a = 1 - fog;
                GL.Color(renderColorObject);
                // The edges are at 320 - y - height and 320 - y, so a positive height extends the
                // band downward in the caller's top-down y.
                GL.Vertex3(x, 320 - y - height, 0);
                GL.Vertex3(x + width, 320 - y - height, 0);
                GL.Vertex3(x, 320 - y, 0);
                GL.Vertex3(x + width, 320 - y, 0);
                GL.End();
            }
        }

        /// <summary>
        /// Draws the HUD on every call: odometer panel, speed needle, fuel gauge with its fill,
        /// star and gear panels, and the accelerator and horn buttons. It then updates the distance
        /// and star text objects. It also advances fuelEmptyCounter while fewer than 10 coins
        /// remain, so calling it changes game state as well as drawing.
        /// </summary>
        public void renderMeter()
        {
    //***************Odometer render starts*********************** 
            RenderingEngine.rdrEngine.setMaterialPass(13);

            // Panel in the top-left corner, quad x -10 to 40 and y 280 to 330, partly off-screen,
            // drawn from fixed pass-13 texture coordinates.
            float meterLeft = 0.00390625f;
            float meterRight = 0.3046875f;
            texCoords[0] = meterLeft;
            texCoords[1] = 0.390625f;
            texCoords[2] = meterRight;
            texCoords[3] = 0.390625f;
            texCoords[4] = meterLeft;
            texCoords[5] = 0.9921875f;
            texCoords[6] = meterRight;
            texCoords[7] = 0.9921875f;

            vertices[0].x = -10;
            vertices[0].y = 280;
            vertices[1].x = 40;
            vertices[1].y = 280;
            vertices[2].x = -10;
            vertices[2].y = 330;
            vertices[3].x = 40;
            vertices[3].y = 330;

            GL.MultMatrix(matIdt);
            GL.Begin(GL.TRIANGLE_STRIP);
            GL.Color(Color.white);
            GL.TexCoord2(texCoords[0], texCoords[1]);
            GL.Vertex3(vertices[0].x, vertices[0].y, 0);
            GL.TexCoord2(texCoords[2], texCoords[3]);
            GL.Vertex3(vertices[1].x, vertices[1].y, 0);
            GL.TexCoord2(texCoords[4], texCoords[5]);
            GL.Vertex3(vertices[2].x, vertices[2].y, 0);
            GL.TexCoord2(texCoords[6], texCoords[7]);
            GL.Vertex3(vertices[3].x, vertices[3].y, 0);
            GL.End();

    //***************Odometer Render ends*********************** 

    //***************speedometer render starts*********************** 

            float needleLeft = 0.3359375f;
            // The needle quad runs from -6 to 24 along its length, so it pivots 6 units from its
            // base.
            float needleRight = 0.390625f;
            texCoords[0] = needleLeft;
            texCoords[1] = 0.6171875f;
            texCoords[2] = needleRight;
            texCoords[3] = 0.6171875f;
            texCoords[4] = needleLeft;
            texCoords[5] = 0.8828125f;
            texCoords[6] = needleRight;
            texCoords[7] = 0.8828125f;

            vertices[0].x = -4;
            vertices[0].y = -6;
            vertices[1].x = 4;
            vertices[1].y = -6;
            vertices[2].x = -4;
            vertices[2].y = 24;
            vertices[3].x = 4;
            vertices[3].y = 24;

            // Needle angle in degrees about Z: -90 at standstill and -180 at 1.4 times maxSpeed.
            // At maxSpeed it is about -154.3.
            float rotateZ = -(GameController.gameInstance.speed * 90f) / (GameController.gameInstance.maxSpeed * 1.4f) - 90f;

            vectorRotate.x = 0;
            vectorRotate.y = 0;
            vectorRotate.z = rotateZ;

            // The pivot is at (0, 320), the top-left corner of the virtual screen.
            vectorTranslate.x = 0;
            vectorTranslate.y = 320;
            vectorTranslate.z = 0;


            vectorScale.x = 1;
            vectorScale.y = 1;
            vectorScale.z = 1;

            rotation.eulerAngles = vectorRotate;//apply rotation on calculated angle
            GL.MultMatrix(Matrix4x4.TRS(vectorTranslate, rotation, vectorScale));

            GL.Begin(GL.TRIANGLE_STRIP);
            GL.Color(Color.white);
            GL.TexCoord2(texCoords[0], texCoords[1]);
            GL.Vertex3(vertices[0].x, vertices[0].y, 0);
            GL.TexCoord2(texCoords[2], texCoords[3]);
            GL.Vertex3(vertices[1].x, vertices[1].y, 0);
            GL.TexCoord2(texCoords[4], texCoords[5]);
            GL.Vertex3(vertices[2].x, vertices[2].y, 0);
            GL.TexCoord2(texCoords[6], texCoords[7]);
            GL.Vertex3(vertices[3].x, vertices[3].y, 0);
            GL.End();

            // Counts calls while fewer than 10 coins remain. The counter lives on the game
            // instance.
            if (GameController.gameInstance.coinsLeft < 10)
            {
                GameController.gameInstance.fuelEmptyCounter++;
            }
    //***************speedometer render ends*********************** 

    //***************Fuel render starts*********************** 
            float fuelLeft = 0.703125f;
            // Empty fuel gauge frame at x 3 to 76 and y 106 to 201, tinted red while fewer than 10
            // coins remain.
            float fuelRight = 0.9765625f;
            texCoords[0] = fuelLeft;
            texCoords[1] = 0.3203125f;
            texCoords[2] = fuelRight;
            texCoords[3] = 0.3203125f;
            texCoords[4] = fuelLeft;
            texCoords[5] = 1f;
            texCoords[6] = fuelRight;
            texCoords[7] = 1f;

            vertices[0].x = 3;
            vertices[0].y = 106;
            vertices[1].x = 76;
            vertices[1].y = 106;
            vertices[2].x = 3;
            vertices[2].y = 201;
            vertices[3].x = 76;
            vertices[3].y = 201;

            //TOTAL FUEL RENDER
            GL.MultMatrix(matIdt);

            GL.Begin(GL.TRIANGLE_STRIP);
            if (GameController.gameInstance.coinsLeft < 10)
            {
                GL.Color(Color.red);
            }
            else {
                GL.Color(Color.white);
            }
            GL.TexCoord2(texCoords[0], texCoords[1]);
            GL.Vertex3(vertices[0].x, vertices[0].y, 0);
            GL.TexCoord2(texCoords[2], texCoords[3]);
            GL.Vertex3(vertices[1].x, vertices[1].y, 0);
            GL.TexCoord2(texCoords[4], texCoords[5]);
            GL.Vertex3(vertices[2].x, vertices[2].y, 0);
            GL.TexCoord2(texCoords[6], texCoords[7]);
            GL.Vertex3(vertices[3].x, vertices[3].y, 0);
            GL.End();

            //CURRENT FUEL LEFT RENDER
            float factor = GameController.gameInstance.coinsLeft / Common.carProperties[Game.currentCar, 3];
            // The fill's height and its texture's top edge both scale with factor, the coins left
            // as a share of the car's capacity in carProperties column 3. The texture is therefore
            // cropped rather than squashed. Example: factor 0.5 gives height 47.5 and a top v of
            // 84.5 / 128.
            float fuelLeftLeft = 0.4140625f;
            float fuelLeftRight = 0.6875f;
            texCoords[0] = fuelLeftLeft;
            texCoords[1] = 0.3203125f;
            texCoords[2] = fuelLeftRight;
            texCoords[3] = 0.3203125f;
            texCoords[4] = fuelLeftLeft;
            texCoords[5] = (41 + 87 * factor) / 128f;
            texCoords[6] = fuelLeftRight;
            texCoords[7] = (41 + 87 * factor) / 128f;

            vertices[0].x = 3;
            vertices[0].y = 106;
            vertices[1].x = 76;
            vertices[1].y = 106;
            vertices[2].x = 3;
            vertices[2].y = 106+95*factor;
            vertices[3].x = 76;
            vertices[3].y = 106 + 95 * factor;

            GL.MultMatrix(matIdt);

            GL.Begin(GL.TRIANGLE_STRIP);
            renderColorObject.r = 1;
            renderColorObject.g = 1;
            renderColorObject.b = 1;
            // The fill is drawn at alpha 0.6 over the frame.
            renderColorObject.a = 0.6f;
            GL.Color(renderColorObject);
            GL.TexCoord2(texCoords[0], texCoords[1]);
            GL.Vertex3(vertices[0].x, vertices[0].y, 0);
            GL.TexCoord2(texCoords[2], texCoords[3]);
            GL.Vertex3(vertices[1].x, vertices[1].y, 0);
            GL.TexCoord2(texCoords[4], texCoords[5]);
            GL.Vertex3(vertices[2].x, vertices[2].y, 0);
            GL.TexCoord2(texCoords[6], texCoords[7]);
            GL.Vertex3(vertices[3].x, vertices[3].y, 0);
            GL.End();

    //***************Fuel render ends*********************** 

    //***************Star render begins*********************** 

            float starLeft = 0.00390625f;
            // Star panel at x 2 to 57 and y 260 to 275.
            float starRight = 0.4140625f;
            texCoords[0] = starLeft;
            texCoords[1] = 0.00390625f;
            texCoords[2] = starRight;
            texCoords[3] = 0.00390625f;
            texCoords[4] = starLeft;
            texCoords[5] = 0.2265625f;
            texCoords[6] = starRight;
            texCoords[7] = 0.2265625f;

            vertices[0].x = 2;
            vertices[0].y = 260;
            vertices[1].x = 57;
            vertices[1].y = 260;
            vertices[2].x = 2;
            vertices[2].y = 275;
            vertices[3].x = 57;
            vertices[3].y = 275;

            GL.MultMatrix(matIdt);

            GL.Begin(GL.TRIANGLE_STRIP);
            GL.Color(Color.white);
            GL.TexCoord2(texCoords[0], texCoords[1]);
            GL.Vertex3(vertices[0].x, vertices[0].y, 0);
            GL.TexCoord2(texCoords[2], texCoords[3]);
            GL.Vertex3(vertices[1].x, vertices[1].y, 0);
            GL.TexCoord2(texCoords[4], texCoords[5]);
            GL.Vertex3(vertices[2].x, vertices[2].y, 0);
            GL.TexCoord2(texCoords[6], texCoords[7]);
            GL.Vertex3(vertices[3].x, vertices[3].y, 0);
            GL.End();
            //***************Gear render starts*********************** 
            float gearLeft = 0.4296875f;
            // Gear panel at x 2 to 42 and y 222 to 258.
            float gearRight = 0.59765625f;
            texCoords[0] = gearLeft;
            texCoords[1] = 0.0078125f;
            texCoords[2] = gearRight;
            texCoords[3] = 0.0078125f;
            texCoords[4] = gearLeft;
            texCoords[5] = 0.328125f;
            texCoords[6] = gearRight;
            texCoords[7] = 0.328125f;

            vertices[0].x = 2;
            vertices[0].y = 222;
            vertices[1].x = 42;
            vertices[1].y = 222;
            vertices[2].x = 2;
            vertices[2].y = 258;
            vertices[3].x = 42;
            vertices[3].y = 258;

            GL.MultMatrix(matIdt);

            GL.Begin(GL.TRIANGLE_STRIP);
            GL.Color(Color.white);
            GL.TexCoord2(texCoords[0], texCoords[1]);
            GL.Vertex3(vertices[0].x, vertices[0].y, 0);
            GL.TexCoord2(texCoords[2], texCoords[3]);
            GL.Vertex3(vertices[1].x, vertices[1].y, 0);
            GL.TexCoord2(texCoords[4], texCoords[5]);
            GL.Vertex3(vertices[2].x, vertices[2].y, 0);
            GL.TexCoord2(texCoords[6], texCoords[7]);
            GL.Vertex3(vertices[3].x, vertices[3].y, 0);
            GL.End();
            //***************Gear render ends*********************** 

    //***************Accelerator render starts*********************** 

            RenderingEngine.rdrEngine.setMaterialPass(15);

            // The accelerator button samples its whole texture. It is 60 units square, centred at
            // (437.5, 90), and shrinks to 90 percent while keyFaster is set.
            float buttonLeft = 0f;
            float buttonRight = 1f;
            texCoords[0] = buttonLeft;
            texCoords[1] = 0f;
            texCoords[2] = buttonRight;
            texCoords[3] = 0f;
            texCoords[4] = buttonLeft;
            texCoords[5] = 1f;
            texCoords[6] = buttonRight;
            texCoords[7] = 1f;

            vertices[0].x = -30;
            vertices[0].y = -30;
            vertices[1].x = 30;
            vertices[1].y = -30;
            vertices[2].x = -30;
            vertices[2].y = 30;
            vertices[3].x = 30;
            vertices[3].y = 30;

            float increasedPowerAccelerator = !GameController.gameInstance.keyFaster ? 1f : 0.9f;
            vectorTranslate.x = 437.5f;
            vectorTranslate.y = 90;
            vectorTranslate.z = 0;

            vectorScale.x = increasedPowerAccelerator;
            vectorScale.y = increasedPowerAccelerator;
            vectorScale.z = 1;


           GL.MultMatrix(Matrix4x4.TRS(vectorTranslate, Quaternion.identity, vectorScale));

            GL.Begin(GL.TRIANGLE_STRIP);
            GL.Color(Color.white);
            GL.TexCoord2(texCoords[0], texCoords[1]);
            GL.Vertex3(vertices[0].x, vertices[0].y, 0);
            GL.TexCoord2(texCoords[2], texCoords[3]);
            GL.Vertex3(vertices[1].x, vertices[1].y, 0);
            GL.TexCoord2(texCoords[4], texCoords[5]);
            GL.Vertex3(vertices[2].x, vertices[2].y, 0);
            GL.TexCoord2(texCoords[6], texCoords[7]);
            GL.Vertex3(vertices[3].x, vertices[3].y, 0);
            GL.End();
    //***************Accelerator render ends*********************** 
    //***************Horn render starts*********************** 

            RenderingEngine.rdrEngine.setMaterialPass(14);

            // The horn button uses the same shape as the accelerator, centred at (437.5, 180), and
            // shrinks to 90 percent while keyHorn is set.
            float hornLeft = 0f;
            float hornRight = 1f;
            texCoords[0] = hornLeft;
            texCoords[1] = 0f;
            texCoords[2] = hornRight;
            texCoords[3] = 0f;
            texCoords[4] = hornLeft;
            texCoords[5] = 1f;
            texCoords[6] = hornRight;
            texCoords[7] = 1f;

            vertices[0].x = -30;
            vertices[0].y = -30;
            vertices[1].x = 30;
            vertices[1].y = -30;
            vertices[2].x = -30;
            vertices[2].y = 30;
            vertices[3].x = 30;
            vertices[3].y = 30;

            float increasedPowerHorn = !GameController.gameInstance.keyHorn ? 1f : 0.9f;
            vectorTranslate.x = 437.5f;
            vectorTranslate.y = 180;
            vectorTranslate.z = 0;

            vectorScale.x = increasedPowerHorn;
            vectorScale.y = increasedPowerHorn;
            vectorScale.z = 1;


            GL.MultMatrix(Matrix4x4.TRS(vectorTranslate, Quaternion.identity, vectorScale));

            GL.Begin(GL.TRIANGLE_STRIP);
            GL.Color(Color.white);
            GL.TexCoord2(texCoords[0], texCoords[1]);
            GL.Vertex3(vertices[0].x, vertices[0].y, 0);
            GL.TexCoord2(texCoords[2], texCoords[3]);
            GL.Vertex3(vertices[1].x, vertices[1].y, 0);
            GL.TexCoord2(texCoords[4], texCoords[5]);
            GL.Vertex3(vertices[2].x, vertices[2].y, 0);
            GL.TexCoord2(texCoords[6], texCoords[7]);
            GL.Vertex3(vertices[3].x, vertices[3].y, 0);
            GL.End();

    //***************Horn render ends*********************** 
            //RenderText
            if (lastCurrentScore != ((int)(GameController.gameInstance.currentMiles * 10)))
            {
                // The distance text is rebuilt only when its tenths change. Example: 12.34 and
                // 12.38 both give 123, so the string is built once. Position and scale are still
                // set on every call.
                CurrentsscoreNumber = GameController.gameInstance.currentMiles.ToString("0.0");
                lastCurrentScore = (int)(GameController.gameInstance.currentMiles * 10);
                RenderingEngine.rdrEngine.textCanvas[0].text = CurrentsscoreNumber;
            }
            RenderingEngine.rdrEngine.textCanvas[0].transform.position = new Vector3(65*Screen.width/480, 260*Screen.height/320, 0);
            RenderingEngine.rdrEngine.textCanvas[0].transform.localScale = new Vector3(RenderingEngine.parentScaleX * 0.75f * Screen.width / 480, RenderingEngine.parentScaleY * 0.75f * Screen.height / 320, 1);

            //Star count
            if (lastCurrentStar != GameController.gameInstance.currentStars)
            {
                // Likewise, the star text is rebuilt only when the count changes.
                CurrentstarsNumber = GameController.gameInstance.currentStars.ToString();
                lastCurrentStar = GameController.gameInstance.currentStars;
                RenderingEngine.rdrEngine.textCanvas[1].text = CurrentstarsNumber;
            }
            RenderingEngine.rdrEngine.textCanvas[1].transform.position = new Vector3(65*Screen.width/480, 232*Screen.height/320, 0);
            RenderingEngine.rdrEngine.textCanvas[1].transform.localScale = new Vector3(RenderingEngine.parentScaleX * 0.75f * Screen.width / 480, RenderingEngine.parentScaleY * 0.75f * Screen.height / 320, 1);

        }

        /// <summary>
        /// Draws the overlay for tutorial stages 0 to 4: an image quad on pass 17, a box of four
        /// thin white bars around a highlighted area, and instruction text on canvases 5 to 8. Any
        /// other stage draws nothing. Stage 3 also animates a coin, advancing renderTutCounter on
        /// each call.
        /// </summary>
        public void renderTut(int stage)
        {
            switch (stage)
            {
                case 0:
                    RenderingEngine.rdrEngine.setMaterialPass(17);

                    // Stage 0 uses the quarter of the pass-17 texture where u and v run from 0 to
                    // 0.25, on a quad from (180, 120) to (300, 220).
                    texCoords[0] = 0f;
                    texCoords[1] = 0f;
                    texCoords[2] = 0.25f;
                    texCoords[3] = 0f;
                    texCoords[4] = 0f;
                    texCoords[5] = 0.25f;
                    texCoords[6] = 0.25f;
                    texCoords[7] = 0.25f;

                    vertices[0].x = 180;
                    vertices[0].y = 120;
                    vertices[1].x = 300;
                    vertices[1].y = 120;
                    vertices[2].x = 180;
                    vertices[2].y = 220;
                    vertices[3].x = 300;
                    vertices[3].y = 220;
                   
                    GL.MultMatrix(matIdt);
                    GL.Begin(GL.TRIANGLE_STRIP);
                    GL.Color(Color.white);
                    GL.TexCoord2(texCoords[0], texCoords[1]);
                    GL.Vertex3(vertices[0].x, vertices[0].y, 0);
                    GL.TexCoord2(texCoords[2], texCoords[3]);
                    GL.Vertex3(vertices[1].x, vertices[1].y, 0);
                    GL.TexCoord2(texCoords[4], texCoords[5]);
                    GL.Vertex3(vertices[2].x, vertices[2].y, 0);
                    GL.TexCoord2(texCoords[6], texCoords[7]);
                    GL.Vertex3(vertices[3].x, vertices[3].y, 0);
                    GL.End();
                    //***************tutorial 0 indication render ends*********************** 
                    RenderingEngine.rdrEngine.setMaterialPass(-1);
                    //draw white boxes as borders

                    //1) x - 180~300 y : 120~220
                    GL.MultMatrix(Matrix4x4.TRS(new Vector3(240, 220, 0), Quaternion.identity, new Vector3(60, 1, 1)));
                    // Each bar is a unit quad from -1 to 1, scaled about its centre. Scale (60, 1)
                    // at (240, 220) gives a bar 2 units thick from x 180 to 300 along the top of
                    // the box.
                    GL.Begin(GL.TRIANGLE_STRIP);
                    GL.Color(Color.white);
                    GL.Vertex3(-1, -1, 0);
                    GL.Vertex3(1, -1, 0);
                    GL.Vertex3(-1, 1, 0);
                    GL.Vertex3(1, 1, 0);
                    GL.End();

                    //2) x - 180~300 
                    GL.MultMatrix(Matrix4x4.TRS(new Vector3(240, 120, 0), Quaternion.identity, new Vector3(60, 1, 1)));
                    GL.Begin(GL.TRIANGLE_STRIP);
                    GL.Vertex3(-1, -1, 0);
                    GL.Vertex3(1, -1, 0);
                    GL.Vertex3(-1, 1, 0);
                    GL.Vertex3(1, 1, 0);
                    GL.End();


                    //3) y - 120~220 x = 300
                    GL.MultMatrix(Matrix4x4.TRS(new Vector3(300, 170, 0), Quaternion.identity, new Vector3(1, 50, 1)));
                    // Scale (1, 50) at y 170 gives a vertical bar from y 120 to 220.
                    GL.Begin(GL.TRIANGLE_STRIP);
                    GL.Vertex3(-1, -1, 0);
                    GL.Vertex3(1, -1, 0);
                    GL.Vertex3(-1, 1, 0);
                    GL.Vertex3(1, 1, 0);
                    GL.End();

                    //4) y - 120~220 x = 180
                    GL.MultMatrix(Matrix4x4.TRS(new Vector3(180, 170, 0), Quaternion.identity, new Vector3(1, 50, 1)));
                    GL.Begin(GL.TRIANGLE_STRIP);
                    GL.Vertex3(-1, -1, 0);
                    GL.Vertex3(1, -1, 0);
                    GL.Vertex3(-1, 1, 0);
                    GL.Vertex3(1, 1, 0);
                    GL.End();

                    //Now text with right Image
                    if (mobiletrue)
                    {
                        // Phone image from the HUD texture: a 40 by 20 quad whose right edge lies
                        // on the rotation point.
                        RenderingEngine.rdrEngine.setMaterialPass(13);
                        float phoneLeft = 0.6171875f;
                        float phoneRight = 0.890625f;
                        texCoords[0] = phoneLeft;
                        texCoords[1] = 0f;
                        texCoords[2] = phoneRight;
                        texCoords[3] = 0f;
                        texCoords[4] = phoneLeft;
                        texCoords[5] = 0.3125f;
                        texCoords[6] = phoneRight;
                        texCoords[7] = 0.3125f;

                        vertices[0].x = -40;
                        vertices[0].y = -10;
                        vertices[1].x = 0;
                        vertices[1].y = -10;
                        vertices[2].x = -40;
                        vertices[2].y = 10;
                        vertices[3].x = 0;
                        vertices[3].y = 10;

                        float angleDeg = -90;

                        // tutorialCounter / 3 % 4 rocks the image around (240, 160) through angles
                        // -105, -90, -75 and -90, three counts each.
                        int rotationCounter =  GameController.gameInstance.tutorialCounter/ 3 % 4;
                        switch (rotationCounter)
                        {
                            case 0:
                                angleDeg += -15;
                                break;
                            case 1:
                            case 3:
                                angleDeg += 0;
                                break;
                            case 2:
                                angleDeg += 15;
                                break;
                        }

                        rotation.eulerAngles = new Vector3(0, 0, angleDeg);//apply rotation on calculated angle
                        GL.MultMatrix(Matrix4x4.TRS(new Vector3(240, 160, 0), rotation, new Vector3(1, 1, 1)));

                        GL.Begin(GL.TRIANGLE_STRIP);
                        GL.Color(Color.white);
                        GL.TexCoord2(texCoords[0], texCoords[1]);
                        GL.Vertex3(vertices[0].x, vertices[0].y, 0);
                        GL.TexCoord2(texCoords[2], texCoords[3]);
                        GL.Vertex3(vertices[1].x, vertices[1].y, 0);
                        GL.TexCoord2(texCoords[4], texCoords[5]);
                        GL.Vertex3(vertices[2].x, vertices[2].y, 0);

                        GL.TexCoord2(texCoords[6], texCoords[7]);
                        GL.Vertex3(vertices[3].x, vertices[3].y, 0);
                        GL.End();

                        // Mobile shows only the tilt text. The keyboard branch also shows the
                        // arrow-key text and Or.
                        RenderingEngine.rdrEngine.textCanvas[5].text = "Tilt to steer";
                        RenderingEngine.rdrEngine.textCanvas[5].transform.position = new Vector3(188*Screen.width/480, 135*Screen.height/320, 0);
                        RenderingEngine.rdrEngine.textCanvas[5].transform.localScale = new Vector3(RenderingEngine.parentScaleX * 0.7f * Screen.width / 480, RenderingEngine.parentScaleY * 0.7f * Screen.height / 320, 1);
                    }
                    else {
                        RenderingEngine.rdrEngine.textCanvas[6].text = "Use arrow keys";
                        RenderingEngine.rdrEngine.textCanvas[6].transform.position = new Vector3(188 * Screen.width / 480, 185 * Screen.height / 320, 0);
                        RenderingEngine.rdrEngine.textCanvas[6].transform.localScale = new Vector3(RenderingEngine.parentScaleX * 0.6f * Screen.width / 480, RenderingEngine.parentScaleY * 0.6f * Screen.height / 320, 1);

                        RenderingEngine.rdrEngine.textCanvas[7].text = "Or";
                        RenderingEngine.rdrEngine.textCanvas[7].transform.position = new Vector3(230 * Screen.width / 480, 160 * Screen.height / 320, 0);
                        RenderingEngine.rdrEngine.textCanvas[7].transform.localScale = new Vector3(RenderingEngine.parentScaleX * 0.7f * Screen.width / 480, RenderingEngine.parentScaleY * 0.7f * Screen.height / 320, 1);
                        RenderingEngine.rdrEngine.textCanvas[5].text = "Tilt to steer";
                        RenderingEngine.rdrEngine.textCanvas[5].transform.position = new Vector3(193 * Screen.width / 480, 135 * Screen.height / 320, 0);
                        RenderingEngine.rdrEngine.textCanvas[5].transform.localScale = new Vector3(RenderingEngine.parentScaleX *0.7f* Screen.width / 480, RenderingEngine.parentScaleY * 0.7f * Screen.height / 320, 1);
                    }


                    break;
                case 1:
                    //***************tutorial 1 indication render starts*********************** 
                    RenderingEngine.rdrEngine.setMaterialPass(17);

                    // Stages 1 to 4 stretch the whole pass-17 texture over a quad larger than the
                    // virtual screen. Here it runs from x 0 to 998 and y -140 to 320.
                    texCoords[0] = 0f;
                    texCoords[1] = 0f;
                    texCoords[2] = 1f;
                    texCoords[3] = 0f;
                    texCoords[4] = 0f;
                    texCoords[5] = 1f;
                    texCoords[6] = 1f;
                    texCoords[7] = 1f;

                    vertices[0].x = 0f;
                    vertices[0].y = -140f;
                    vertices[1].x = 998f;
                    vertices[1].y = -140f;
                    vertices[2].x = 0;
                    vertices[2].y = 320;
                    vertices[3].x = 998;
                    vertices[3].y = 320;

                    GL.MultMatrix(matIdt);
                    GL.Begin(GL.TRIANGLE_STRIP);
                    GL.Color(Color.white);
                    GL.TexCoord2(texCoords[0], texCoords[1]);
                    GL.Vertex3(vertices[0].x, vertices[0].y, 0);
                    GL.TexCoord2(texCoords[2], texCoords[3]);
                    GL.Vertex3(vertices[1].x, vertices[1].y, 0);
                    GL.TexCoord2(texCoords[4], texCoords[5]);
                    GL.Vertex3(vertices[2].x, vertices[2].y, 0);
                    GL.TexCoord2(texCoords[6], texCoords[7]);
                    GL.Vertex3(vertices[3].x, vertices[3].y, 0);
                    GL.End();
                    //***************tutorial 1 indication render ends*********************** 
                    RenderingEngine.rdrEngine.setMaterialPass(-1);
                    //draw white boxes as borders

                    GL.MultMatrix(Matrix4x4.TRS(new Vector3(499, 40, 0), Quaternion.identity, new Vector3(109, 1, 1)));
                    // Box bars: horizontal bars at y 40 and 140 spanning x 390 to 608, and
                    // vertical bars at x 390 and 479 spanning y 39 to 140.
                    GL.Begin(GL.TRIANGLE_STRIP);
                    GL.Color(Color.white);
                    GL.Vertex3(-1, -1, 0);
                    GL.Vertex3(1, -1, 0);
                    GL.Vertex3(-1, 1, 0);
                    GL.Vertex3(1, 1, 0);
                    GL.End();

                    GL.MultMatrix(Matrix4x4.TRS(new Vector3(499, 140, 0), Quaternion.identity, new Vector3(109, 1, 1)));
                    GL.Begin(GL.TRIANGLE_STRIP);
                    GL.Vertex3(-1, -1, 0);
                    GL.Vertex3(1, -1, 0);
                    GL.Vertex3(-1, 1, 0);
                    GL.Vertex3(1, 1, 0);
                    GL.End();


                    GL.MultMatrix(Matrix4x4.TRS(new Vector3(390, 89.5f, 0), Quaternion.identity, new Vector3(1, 50.5f, 1)));
                    GL.Begin(GL.TRIANGLE_STRIP);
                    GL.Vertex3(-1, -1, 0);
                    GL.Vertex3(1, -1, 0);
                    GL.Vertex3(-1, 1, 0);
                    GL.Vertex3(1, 1, 0);
                    GL.End();

                    GL.MultMatrix(Matrix4x4.TRS(new Vector3(479, 89.5f, 0), Quaternion.identity, new Vector3(1, 50.5f, 1)));
                    GL.Begin(GL.TRIANGLE_STRIP);
                    GL.Vertex3(-1, -1, 0);
                    GL.Vertex3(1, -1, 0);
                    GL.Vertex3(-1, 1, 0);
                    GL.Vertex3(1, 1, 0);
                    GL.End();

                    RenderingEngine.rdrEngine.textCanvas[5].text = "Press Gas pedal";
                    RenderingEngine.rdrEngine.textCanvas[5].transform.position = new Vector3(220*Screen.width/480, 100*Screen.height/320, 0);
                    RenderingEngine.rdrEngine.textCanvas[5].transform.localScale = new Vector3(RenderingEngine.parentScaleX *0.7f* Screen.width / 480, RenderingEngine.parentScaleY * 0.7f * Screen.height / 320, 1);
                    // The keyboard text adds the Up Arrow line and moves the second line down to y
                    // 50. On mobile the second line sits at y 75.
                    if (!mobiletrue)
                    {
                        RenderingEngine.rdrEngine.textCanvas[7].text = "or use Up Arrow";
                        RenderingEngine.rdrEngine.textCanvas[7].transform.position = new Vector3(220 * Screen.width / 480, 75 * Screen.height / 320, 0);
                        RenderingEngine.rdrEngine.textCanvas[7].transform.localScale = new Vector3(RenderingEngine.parentScaleX * 0.7f * Screen.width / 480, RenderingEngine.parentScaleY * 0.7f * Screen.height / 320, 1);
                        RenderingEngine.rdrEngine.textCanvas[6].text = "to accelerate.";
                        RenderingEngine.rdrEngine.textCanvas[6].transform.position = new Vector3(235 * Screen.width / 480, 50 * Screen.height / 320, 0);
                        RenderingEngine.rdrEngine.textCanvas[6].transform.localScale = new Vector3(RenderingEngine.parentScaleX * 0.7f * Screen.width / 480, RenderingEngine.parentScaleY * 0.7f * Screen.height / 320, 1);

                    }
                    else {
                        RenderingEngine.rdrEngine.textCanvas[6].text = "to accelerate.";
                        RenderingEngine.rdrEngine.textCanvas[6].transform.position = new Vector3(235 * Screen.width / 480, 75 * Screen.height / 320, 0);
                        RenderingEngine.rdrEngine.textCanvas[6].transform.localScale = new Vector3(RenderingEngine.parentScaleX * 0.7f * Screen.width / 480, RenderingEngine.parentScaleY * 0.7f * Screen.height / 320, 1);
                    }

                    break;
                case 2:
                    //***************tutorial 2 indication render starts*********************** 
                    RenderingEngine.rdrEngine.setMaterialPass(17);

                    // The stage 2 quad spans x 0 to 998 and y -50 to 410.
                    texCoords[0] = 0f;
                    texCoords[1] = 0f;
                    texCoords[2] = 1f;
                    texCoords[3] = 0f;
                    texCoords[4] = 0f;
                    texCoords[5] = 1f;
                    texCoords[6] = 1f;
                    texCoords[7] = 1f;

                    vertices[0].x = 0f;
                    vertices[0].y = -50f;
                    vertices[1].x = 998f;
                    vertices[1].y = -50f;
                    vertices[2].x = 0;
                    vertices[2].y = 410;
                    vertices[3].x = 998;
                    vertices[3].y = 410;

                    GL.MultMatrix(Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(1, 1, 1)));
                    GL.Begin(GL.TRIANGLE_STRIP);
                    GL.Color(Color.white);
                    GL.TexCoord2(texCoords[0], texCoords[1]);
                    GL.Vertex3(vertices[0].x, vertices[0].y, 0);
                    GL.TexCoord2(texCoords[2], texCoords[3]);
                    GL.Vertex3(vertices[1].x, vertices[1].y, 0);
                    GL.TexCoord2(texCoords[4], texCoords[5]);
                    GL.Vertex3(vertices[2].x, vertices[2].y, 0);
                    GL.TexCoord2(texCoords[6], texCoords[7]);
                    GL.Vertex3(vertices[3].x, vertices[3].y, 0);
                    GL.End();
                    RenderingEngine.rdrEngine.setMaterialPass(-1);
                    //draw white boxes as borders

                    GL.MultMatrix(Matrix4x4.TRS(new Vector3(499, 130, 0), Quaternion.identity, new Vector3(109, 1, 1)));
                    // The same box as in stage 1, moved 90 units up: bars at y 130 and 230, sides
                    // at x 390 and 479.
                    GL.Begin(GL.TRIANGLE_STRIP);
                    GL.Color(Color.white);
                    GL.Vertex3(-1, -1, 0);
                    GL.Vertex3(1, -1, 0);
                    GL.Vertex3(-1, 1, 0);
                    GL.Vertex3(1, 1, 0);
                    GL.End();

                    GL.MultMatrix(Matrix4x4.TRS(new Vector3(499, 230, 0), Quaternion.identity, new Vector3(109, 1, 1)));
                    GL.Begin(GL.TRIANGLE_STRIP);
                    GL.Vertex3(-1, -1, 0);
                    GL.Vertex3(1, -1, 0);
                    GL.Vertex3(-1, 1, 0);
                    GL.Vertex3(1, 1, 0);
                    GL.End();


                    GL.MultMatrix(Matrix4x4.TRS(new Vector3(390, 179.5f, 0), Quaternion.identity, new Vector3(1, 50.5f, 1)));
                    GL.Begin(GL.TRIANGLE_STRIP);
                    GL.Vertex3(-1, -1, 0);
                    GL.Vertex3(1, -1, 0);
                    GL.Vertex3(-1, 1, 0);
                    GL.Vertex3(1, 1, 0);
                    GL.End();

                    GL.MultMatrix(Matrix4x4.TRS(new Vector3(479, 179.5f, 0), Quaternion.identity, new Vector3(1, 50.5f, 1)));
                    GL.Begin(GL.TRIANGLE_STRIP);
                    GL.Vertex3(-1, -1, 0);
                    GL.Vertex3(1, -1, 0);
                    GL.Vertex3(-1, 1, 0);
                    GL.Vertex3(1, 1, 0);
                    GL.End();

                    RenderingEngine.rdrEngine.textCanvas[5].text = "Press Horn";
                    RenderingEngine.rdrEngine.textCanvas[5].transform.position = new Vector3(245*Screen.width/480, 185*Screen.height/320, 0);
                    RenderingEngine.rdrEngine.textCanvas[5].transform.localScale = new Vector3(RenderingEngine.parentScaleX * 0.7f * Screen.width / 480, RenderingEngine.parentScaleY * 0.7f * Screen.height / 320, 1);

                    if (!mobiletrue)
                    {
                        RenderingEngine.rdrEngine.textCanvas[7].text = "or use Down Arrow / Space";
                        RenderingEngine.rdrEngine.textCanvas[7].transform.position = new Vector3(182 * Screen.width / 480, 160 * Screen.height / 320, 0);
                        RenderingEngine.rdrEngine.textCanvas[7].transform.localScale = new Vector3(RenderingEngine.parentScaleX * 0.7f * Screen.width / 480, RenderingEngine.parentScaleY * 0.7f * Screen.height / 320, 1);
                        RenderingEngine.rdrEngine.textCanvas[6].text = "to clear Small Cars.";
                        RenderingEngine.rdrEngine.textCanvas[6].transform.position = new Vector3(210 * Screen.width / 480, 135 * Screen.height / 320, 0);
                        RenderingEngine.rdrEngine.textCanvas[6].transform.localScale = new Vector3(RenderingEngine.parentScaleX * 0.7f * Screen.width / 480, RenderingEngine.parentScaleY * 0.7f * Screen.height / 320, 1);

                    } else {
                        RenderingEngine.rdrEngine.textCanvas[6].text = "to clear Small Cars.";
                        RenderingEngine.rdrEngine.textCanvas[6].transform.position = new Vector3(210 * Screen.width / 480, 160 * Screen.height / 320, 0);
                        RenderingEngine.rdrEngine.textCanvas[6].transform.localScale = new Vector3(RenderingEngine.parentScaleX * 0.7f * Screen.width / 480, RenderingEngine.parentScaleY * 0.7f * Screen.height / 320, 1);
                    }

                    break;
                    
                    case 3:
                    //***************tutorial 3 indication render starts*********************** 
                    RenderingEngine.rdrEngine.setMaterialPass(17);

                    // The stage 3 quad spans x -508 to 480 and y -110 to 430.
                    texCoords[0] = 0f;
                    texCoords[1] = 0f;
                    texCoords[2] = 1f;
                    texCoords[3] = 0f;
                    texCoords[4] = 0f;
                    texCoords[5] = 1f;
                    texCoords[6] = 1f;
                    texCoords[7] = 1f;

                    vertices[0].x = -508;
                    vertices[0].y = -110;
                    vertices[1].x = 480;
                    vertices[1].y = -110;
                    vertices[2].x = -508;
                    vertices[2].y = 430;
                    vertices[3].x = 480;
                    vertices[3].y = 430;

                    GL.MultMatrix(Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(1, 1, 1)));
                    GL.Begin(GL.TRIANGLE_STRIP);
                    GL.Color(Color.white);
                    GL.TexCoord2(texCoords[0], texCoords[1]);
                    GL.Vertex3(vertices[0].x, vertices[0].y, 0);
                    GL.TexCoord2(texCoords[2], texCoords[3]);
                    GL.Vertex3(vertices[1].x, vertices[1].y, 0);
                    GL.TexCoord2(texCoords[4], texCoords[5]);
                    GL.Vertex3(vertices[2].x, vertices[2].y, 0);
                    GL.TexCoord2(texCoords[6], texCoords[7]);
                    GL.Vertex3(vertices[3].x, vertices[3].y, 0);
                    GL.End();
                    RenderingEngine.rdrEngine.setMaterialPass(-1);
                    //draw white boxes as borders

                    GL.MultMatrix(Matrix4x4.TRS(new Vector3(47.5f, 100, 0), Quaternion.identity, new Vector3(46.5f, 1, 1)));
                    // Box around x 1 to 94 and y 100 to 219: bars scaled 46.5 about x 47.5, sides
                    // scaled 59.5 about y 159.5.
                    GL.Begin(GL.TRIANGLE_STRIP);
                    GL.Color(Color.white);
                    GL.Vertex3(-1, -1, 0);
                    GL.Vertex3(1, -1, 0);
                    GL.Vertex3(-1, 1, 0);
                    GL.Vertex3(1, 1, 0);
                    GL.End();

                    GL.MultMatrix(Matrix4x4.TRS(new Vector3(47.5f, 219, 0), Quaternion.identity, new Vector3(46.5f, 1, 1)));
                    GL.Begin(GL.TRIANGLE_STRIP);
                    GL.Vertex3(-1, -1, 0);
                    GL.Vertex3(1, -1, 0);
                    GL.Vertex3(-1, 1, 0);
                    GL.Vertex3(1, 1, 0);
                    GL.End();


                    GL.MultMatrix(Matrix4x4.TRS(new Vector3(1, 159.5f, 0), Quaternion.identity, new Vector3(1, 59.5f, 1)));
                    GL.Begin(GL.TRIANGLE_STRIP);
                    GL.Vertex3(-1, -1, 0);
                    GL.Vertex3(1, -1, 0);
                    GL.Vertex3(-1, 1, 0);
                    GL.Vertex3(1, 1, 0);
                    GL.End();

                    GL.MultMatrix(Matrix4x4.TRS(new Vector3(94, 159.5f, 0), Quaternion.identity, new Vector3(1, 59.5f, 1)));
                    GL.Begin(GL.TRIANGLE_STRIP);
                    GL.Vertex3(-1, -1, 0);
                    GL.Vertex3(1, -1, 0);
                    GL.Vertex3(-1, 1, 0);
                    GL.Vertex3(1, 1, 0);
                    GL.End();

                    RenderingEngine.rdrEngine.textCanvas[5].text = "Collect Fuel Coins";
                    RenderingEngine.rdrEngine.textCanvas[5].transform.position = new Vector3(120*Screen.width/480, 170*Screen.height/320, 0);
                    RenderingEngine.rdrEngine.textCanvas[5].transform.localScale = new Vector3(RenderingEngine.parentScaleX * 0.7f * Screen.width / 480, RenderingEngine.parentScaleY * 0.7f * Screen.height / 320, 1);

                    RenderingEngine.rdrEngine.textCanvas[6].text = "to keep your car moving.";
                    RenderingEngine.rdrEngine.textCanvas[6].transform.position = new Vector3(100 * Screen.width / 480, 145 * Screen.height / 320, 0);
                    RenderingEngine.rdrEngine.textCanvas[6].transform.localScale = new Vector3(RenderingEngine.parentScaleX * 0.7f * Screen.width / 480, RenderingEngine.parentScaleY * 0.7f * Screen.height / 320, 1);
                    //Rotate Coin 
                    bool flip = false;
                    // Frame selection works as in spriteCoinObjects, but steps every two counter
                    // values instead of three.
                    float offsetCol = 0;
                    float offsetColEnd = 0;
                    switch (renderTutCounter / 2)
                    {
                        case 0:
                            offsetCol = 0;
                            offsetColEnd = 64;
                            break;
                        case 1:
                            offsetCol = 64;
                            offsetColEnd = 128;
                            break;
                        case 2:
                            offsetCol = 128;
                            offsetColEnd = 192;
                            break;
                        case 3:
                            offsetCol = 192;
                            offsetColEnd = 256;
                            break;
                        case 4:
                            offsetCol = 256;
                            offsetColEnd = 320;
                            break;
                        case 5:
                            offsetCol = 320;
                            offsetColEnd = 386;
                            break;
                        case 6:
                            offsetCol = 386;
                            offsetColEnd = 452;
                            break;
                        case 7:
                            offsetCol = 452;
                            offsetColEnd = 512;
                            break;
                        case 8:
                            offsetCol = 386;
                            offsetColEnd = 452;
                            flip = true;
                            break;
                        case 9:
                            offsetCol = 320;
                            offsetColEnd = 386;
                            flip = true;
                            break;
                        case 10:
                            offsetCol = 256;
                            offsetColEnd = 320;
                            flip = true;
                            break;
                        case 11:
                            offsetCol = 192;
                            offsetColEnd = 256;
                            flip = true;
                            break;
                        case 12:
                            offsetCol = 128;
                            offsetColEnd = 192;
                            flip = true;
                            break;
                        case 13:
                            offsetCol = 64;
                            offsetColEnd = 128;
                            flip = true;
                            break;
                        case 14:
                            offsetCol = 0;
                            offsetColEnd = 64;
                            flip = true;
                            break;
                    }
                    //Coin Render Begins
                    RenderingEngine.rdrEngine.setMaterialPass(6);

                    // A 40-unit coin quad on the coin pass.
                    vertices[0].x = -20;
                    vertices[0].y = -20;
                    vertices[1].x = 20;
                    vertices[1].y = -20;
                    vertices[2].x = -20;
                    vertices[2].y = 20;
                    vertices[3].x = 20;
                    vertices[3].y = 20;

                    // offsetColEnd is the frame's right edge in texels within the 512 x 64 strip.
                    texCoords[0] = (offsetCol) / 512f;
                    texCoords[1] = (0) / 64f;
                    texCoords[2] = (offsetColEnd) / 512f;
                    texCoords[3] = (0) / 64f;

                    texCoords[4] = (offsetCol) / 512f;
                    texCoords[5] = (64f) / 64f;
                    texCoords[6] = (offsetColEnd) / 512f;
                    texCoords[7] = (64f) / 64f;

                    rotation.eulerAngles = new Vector3(0, 180, 0);//apply rotation on calculated angle
                    // Over counter values 0 to 28, the coin slides from (240, 70) at scale 1.2 to
                    // (40, 137) at scale 0.2, the spot where renderConsumedCoin draws its coin. It
                    // is always turned 180 degrees about Y.
                    Matrix4x4 coinMatrix = Matrix4x4.TRS(new Vector3(240 - 200f * renderTutCounter / 28f, 70 + 67f * renderTutCounter / 28f, 0), rotation, new Vector3(1.2f - renderTutCounter / 28f, 1.2f - renderTutCounter / 28f, 1));
                    GL.MultMatrix(coinMatrix);

                    GL.Begin(GL.TRIANGLE_STRIP);
                    GL.Color(Color.white);
                    GL.TexCoord2(texCoords[0], texCoords[1]);
                    GL.Vertex3(vertices[0].x, vertices[0].y, 0);
                    GL.TexCoord2(texCoords[2], texCoords[3]);
                    GL.Vertex3(vertices[1].x, vertices[1].y, 0);
                    GL.TexCoord2(texCoords[4], texCoords[5]);
                    GL.Vertex3(vertices[2].x, vertices[2].y, 0);

                    GL.TexCoord2(texCoords[6], texCoords[7]);
                    GL.Vertex3(vertices[3].x, vertices[3].y, 0);
                    GL.End();

                    // Post-increment, so this call drew with the value before the increment. After
                    // drawing with 28, the counter restarts at 0.
                    if (renderTutCounter++ >= 28)
                    {
                        renderTutCounter = 0;
                    }
                    //Coin Render Ends
                    if (mobiletrue)
                    {
                        RenderingEngine.rdrEngine.textCanvas[7].text = "Touch to continue.";
                        RenderingEngine.rdrEngine.textCanvas[7].transform.position = new Vector3(150*Screen.width/480, 20 * Screen.height / 320, 0);
                        RenderingEngine.rdrEngine.textCanvas[7].transform.localScale = new Vector3(RenderingEngine.parentScaleX * 0.7f * Screen.width / 480, RenderingEngine.parentScaleY * 0.7f * Screen.height / 320, 1);

                    }
                    else {
                        RenderingEngine.rdrEngine.textCanvas[7].text = "Touch or press up/down arrow to continue.";
                        RenderingEngine.rdrEngine.textCanvas[7].transform.position = new Vector3(130 * Screen.width / 480, 20  * Screen.height / 320, 0);
                        RenderingEngine.rdrEngine.textCanvas[7].transform.localScale = new Vector3(RenderingEngine.parentScaleX * 0.5f * Screen.width / 480, RenderingEngine.parentScaleY * 0.5f * Screen.height / 320, 1);
                    }
                    break;
                case 4:
                    //***************tutorial 4 indication render starts*********************** 
                    RenderingEngine.rdrEngine.setMaterialPass(17);

                    // The stage 4 quad spans x -30 to 500 and y -30 to 460.
                    texCoords[0] = 0f;
                    texCoords[1] = 0f;
                    texCoords[2] = 1f;
                    texCoords[3] = 0f;
                    texCoords[4] = 0f;
                    texCoords[5] = 1f;
                    texCoords[6] = 1f;
                    texCoords[7] = 1f;

                    vertices[0].x = -30;
                    vertices[0].y = -30;
                    vertices[1].x = 500;
                    vertices[1].y = -30;
                    vertices[2].x = -30;
                    vertices[2].y = 460;
                    vertices[3].x = 500;
                    vertices[3].y = 460;

                    GL.MultMatrix(Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(1, 1, 1)));
                    GL.Begin(GL.TRIANGLE_STRIP);
                    GL.Color(Color.white);
                    GL.TexCoord2(texCoords[0], texCoords[1]);
                    GL.Vertex3(vertices[0].x, vertices[0].y, 0);
                    GL.TexCoord2(texCoords[2], texCoords[3]);
                    GL.Vertex3(vertices[1].x, vertices[1].y, 0);
                    GL.TexCoord2(texCoords[4], texCoords[5]);
                    GL.Vertex3(vertices[2].x, vertices[2].y, 0);
                    GL.TexCoord2(texCoords[6], texCoords[7]);
                    GL.Vertex3(vertices[3].x, vertices[3].y, 0);
                    GL.End();

                    RenderingEngine.rdrEngine.setMaterialPass(-1);
                    //draw white boxes as borders

                    GL.MultMatrix(Matrix4x4.TRS(new Vector3(235, 161, 0), Quaternion.identity, new Vector3(58, 1, 1)));
                    // Box around x 177 to 293 and y 161 to 268.
                    GL.Begin(GL.TRIANGLE_STRIP);
                    GL.Color(Color.white);
                    GL.Vertex3(-1, -1, 0);
                    GL.Vertex3(1, -1, 0);
                    GL.Vertex3(-1, 1, 0);
                    GL.Vertex3(1, 1, 0);
                    GL.End();

                    GL.MultMatrix(Matrix4x4.TRS(new Vector3(235, 268, 0), Quaternion.identity, new Vector3(58, 1, 1)));
                    GL.Begin(GL.TRIANGLE_STRIP);
                    GL.Vertex3(-1, -1, 0);
                    GL.Vertex3(1, -1, 0);
                    GL.Vertex3(-1, 1, 0);
                    GL.Vertex3(1, 1, 0);
                    GL.End();


                    GL.MultMatrix(Matrix4x4.TRS(new Vector3(177, 214.5f, 0), Quaternion.identity, new Vector3(1, 53.5f, 1)));
                    GL.Begin(GL.TRIANGLE_STRIP);
                    GL.Vertex3(-1, -1, 0);
                    GL.Vertex3(1, -1, 0);
                    GL.Vertex3(-1, 1, 0);
                    GL.Vertex3(1, 1, 0);
                    GL.End();

                    GL.MultMatrix(Matrix4x4.TRS(new Vector3(293, 214.5f, 0), Quaternion.identity, new Vector3(1, 53.5f, 1)));
                    GL.Begin(GL.TRIANGLE_STRIP);
                    GL.Vertex3(-1, -1, 0);
                    GL.Vertex3(1, -1, 0);
                    GL.Vertex3(-1, 1, 0);
                    GL.Vertex3(1, 1, 0);
                    GL.End();

                    RenderingEngine.rdrEngine.textCanvas[5].text = "Win stars";
                    RenderingEngine.rdrEngine.textCanvas[5].transform.position = new Vector3(195*Screen.width/480, 140*Screen.height/320, 0);
                    RenderingEngine.rdrEngine.textCanvas[5].transform.localScale = new Vector3(RenderingEngine.parentScaleX * 0.7f * Screen.width / 480, RenderingEngine.parentScaleY * 0.7f * Screen.height / 320, 1);

                    RenderingEngine.rdrEngine.textCanvas[6].text = "to unlock new cars and maps.";
                    RenderingEngine.rdrEngine.textCanvas[6].transform.position = new Vector3(110*Screen.width/480, 115 * Screen.height / 320, 0);
                    RenderingEngine.rdrEngine.textCanvas[6].transform.localScale = new Vector3(RenderingEngine.parentScaleX * 0.7f * Screen.width / 480, RenderingEngine.parentScaleY * 0.7f * Screen.height / 320, 1);
                    
                    RenderingEngine.rdrEngine.textCanvas[7].text = "P.S. Don't get Busted.";
                    RenderingEngine.rdrEngine.textCanvas[7].transform.position = new Vector3(140 * Screen.width / 480, 45 * Screen.height / 320, 0);
                    RenderingEngine.rdrEngine.textCanvas[7].transform.localScale = new Vector3(RenderingEngine.parentScaleX * 0.7f * Screen.width / 480, RenderingEngine.parentScaleY * 0.7f * Screen.height / 320, 1);
                    // In this stage the continue line goes on canvas 8.
                    if (mobiletrue)
                    {
                        RenderingEngine.rdrEngine.textCanvas[8].text = "Touch to continue.";
                        RenderingEngine.rdrEngine.textCanvas[8].transform.position = new Vector3(155 * Screen.width / 480, 20 * Screen.height / 320, 0);
                        RenderingEngine.rdrEngine.textCanvas[8].transform.localScale = new Vector3(RenderingEngine.parentScaleX * 0.7f * Screen.width / 480, RenderingEngine.parentScaleY * 0.7f * Screen.height / 320, 1);

                    }
                    else {
                        RenderingEngine.rdrEngine.textCanvas[8].text = "Touch or press up/down arrow to continue.";
                        RenderingEngine.rdrEngine.textCanvas[8].transform.position = new Vector3(100 * Screen.width / 480, 20 * Screen.height / 320, 0);
                        RenderingEngine.rdrEngine.textCanvas[8].transform.localScale = new Vector3(RenderingEngine.parentScaleX * 0.5f * Screen.width / 480, RenderingEngine.parentScaleY * 0.5f * Screen.height / 320, 1);
                    }
                    break;
            }
        }

        /// <summary>
        /// Width truncated to an int: the projected width divided by max(6, 2 * lanes). Example:
        /// 100 with 2 lanes gives 100 / 6, truncated to 16.
        /// </summary>
        private int rumbleWidth(float projectedRoadWidth, int lanes)
        {
            return (int)(projectedRoadWidth / Math.Max(6, 2 * lanes));
        }
        
        /// <summary>
        /// Same rule with max(32, 8 * lanes). Example: 200 with 5 lanes gives 200 / 40 = 5.
        /// </summary>
        private int laneMarkerWidth(float projectedRoadWidth, int lanes)
        {
            return (int)(projectedRoadWidth / Math.Max(32, 8 * lanes));
        }

        /// <summary>
        /// Draws the spinning coin icon at (40, 137), 30 units square at alpha 0.8, taking its
        /// frame from the global coinRotatedCounter.
        /// </summary>
        public void renderConsumedCoin()
        {
            bool flip = false;
            float offsetCol = 0;
            float offsetColEnd = 0;
            // Two counter values per frame, wrapping every 30. For a non-negative counter, the
            // result is always one of the 15 cases.
            switch (GameController.coinRotatedCounter / 2 % 15)
            {
                case 0:
                    offsetCol = 0;
                    offsetColEnd = 64;
                    break;
                case 1:
                    offsetCol = 64;
                    offsetColEnd = 128;
                    break;
                case 2:
                    offsetCol = 128;
                    offsetColEnd = 192;
                    break;
                case 3:
                    offsetCol = 192;
                    offsetColEnd = 256;
                    break;
                case 4:
                    offsetCol = 256;
                    offsetColEnd = 320;
                    break;
                case 5:
                    offsetCol = 320;
                    offsetColEnd = 386;
                    break;
                case 6:
                    offsetCol = 386;
                    offsetColEnd = 452;
                    break;
                case 7:
                    offsetCol = 452;
                    offsetColEnd = 512;
                    break;
                case 8:
                    offsetCol = 386;
                    offsetColEnd = 452;
                    flip = true;
                    break;
                case 9:
                    offsetCol = 320;
                    offsetColEnd = 386;
                    flip = true;
                    break;
                case 10:
                    offsetCol = 256;
                    offsetColEnd = 320;
                    flip = true;
                    break;
                case 11:
                    offsetCol = 192;
                    offsetColEnd = 256;
                    flip = true;
                    break;
                case 12:
                    offsetCol = 128;
                    offsetColEnd = 192;
                    flip = true;
                    break;
                case 13:
                    offsetCol = 64;
                    offsetColEnd = 128;
                    flip = true;
                    break;
                case 14:
                    offsetCol = 0;
                    offsetColEnd = 64;
                    flip = true;
                    break;
            }

            RenderingEngine.rdrEngine.setMaterialPass(6);

            vertices[0].x = -15;
            vertices[0].y = -15;
            vertices[1].x = 15;
            vertices[1].y = -15;
            vertices[2].x = -15;
            vertices[2].y = 15;
            vertices[3].x = 15;
            vertices[3].y = 15;
            // Mirrored frames also swap their u range to the strip's other end. Example: case 8,
            // 386 to 452, becomes 60 to 126. This combines with the 180 degree turn about Y below.
            if (flip)
            {
                float tempOffsetCol = offsetCol;
                offsetCol = 512 - offsetColEnd;
                offsetColEnd = 512 - tempOffsetCol;
            }
            texCoords[0] = (offsetCol) / 512f;
            texCoords[1] = (0) / 64f;
            texCoords[2] = (offsetColEnd) / 512f;
            texCoords[3] = (0) / 64f;

            texCoords[4] = (offsetCol) / 512f;
            texCoords[5] = (64f) / 64f;
            texCoords[6] = (offsetColEnd) / 512f;
            texCoords[7] = (64f) / 64f;

            vectorRotate.x = 0;
            // A turn of 180 degrees about Y mirrors the quad for the second half of the spin.
            vectorRotate.y = !flip ? 0 : 180;
            vectorRotate.z = 0;

            vectorTranslate.x = 40;
            vectorTranslate.y = 137;
            vectorTranslate.z = 0;


            vectorScale.x = 1;
            vectorScale.y = 1;
            vectorScale.z = 1;

            rotation.eulerAngles = vectorRotate;//apply rotation on calculated angle
            GL.MultMatrix(Matrix4x4.TRS(vectorTranslate, rotation, vectorScale));
            GL.Begin(GL.TRIANGLE_STRIP);
            renderColorObject.r = 1;
            renderColorObject.g = 1;
            renderColorObject.b = 1;
            renderColorObject.a = 0.8f;
            GL.Color(renderColorObject);
            GL.TexCoord2(texCoords[0], texCoords[1]);
            GL.Vertex3(vertices[0].x, vertices[0].y, 0);
            GL.TexCoord2(texCoords[2], texCoords[3]);
            GL.Vertex3(vertices[1].x, vertices[1].y, 0);
            GL.TexCoord2(texCoords[4], texCoords[5]);
            GL.Vertex3(vertices[2].x, vertices[2].y, 0);

            GL.TexCoord2(texCoords[6], texCoords[7]);
            GL.Vertex3(vertices[3].x, vertices[3].y, 0);
            GL.End();

        }
    }
}
