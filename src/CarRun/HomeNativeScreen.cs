/*
 * Draws the home screen every frame with Unity's immediate-mode GL calls and keeps the home-screen
 * UI panels in step with the selected tab. Render calls the game's own render, then draws the tab
 * area, title, start button and stats in that order. The tab area switches on Game.currentTab to
 * show one panel and hide the rest. For the car and map tabs it also draws the chosen item from a
 * 1024 by 1024 atlas, with a lock or check mark. Each textured quad is assembled in the shared
 * texCoords and vertices buffers. renderAnimCounter is advanced by the title's tyre animation and
 * read later in the same frame by the start-button animation.
 */
using UnityEngine;

namespace CarRun
{
	internal class HomeNativeScreen
	{

		public static int state=0;
		/// <summary>
		/// Frame counter for the title animation cycle, running 1 to 121 and then reset to 0. Only
		/// RenderTyreAnim writes it. RenderShineAnim and RenderStartButton read it, so they see the
		/// value already advanced for the current frame.
		/// </summary>
		public static int renderAnimCounter=0;

		/// <summary>
		/// Indexed as [Game.currentCar, column], with 12 rows for cars 0 to 11. RenderCar divides
		/// each value by 12 to size its bars, so values are on a 0 to 12 scale: 12 fills a bar and
		/// 6 fills half of it.
		/// </summary>
		public static float[,] carProperties1=new float[,]{/*acceleration, maximum speed, handling*/
												{6,  4,  0},
												{7.5f,  5,  1},
												{8.5f,  6,  2},
												{7,  7,  3},
												{8.5f,  8,  4},
												{9,  8.5f,  5},
												{9.5f,  8,  6},
												{8,  8,  9},
												
												{9.5f,  9,  10},	
				                            	
												{6,  5,  0},
				                                {11,  12,  12},
				                                {12,  11,  12}
												};

		/// <summary>
		/// Scratch buffers shared by every textured quad in this class. Each draw method overwrites
		/// all eight texture coordinates and the x and y of all four vertices before emitting them,
		/// so nothing carries over between quads. The z of each vertex is left at 0 and is never
		/// passed to GL.
		/// </summary>
		private static float[] texCoords=new float[8];
		private static Vector3[] vertices=new Vector3[]{new Vector3(0,0,0), new Vector3(0,0,0), new Vector3(0,0,0), new Vector3(0,0,0)};

		public HomeNativeScreen ()
		{ 
		}

		/// <summary>
		/// Caches for RenderStats, so a label's text is rebuilt only when its value changes. The -1
		/// starting values differ from any score key or star count the methods compute, so the
		/// first call always fills the labels.
		/// </summary>
		public static int lastTotalStars=-1;
		public static string lastTotalStarsStr=string.Empty;	
		public static int lastBestScore=-1;
		public static string lastBestScoreStr=string.Empty;	
		public static int lastCurrentScore=-1;
		public static string lastCurrentScoreStr=string.Empty;	

		/// <summary>
		/// Order matters. RenderTitle runs RenderTyreAnim, which increments renderAnimCounter,
		/// before RenderStartButton reads that counter to tilt the hand. Swapping those two calls
		/// would shift the tilt by one frame relative to the tyre cycle.
		/// </summary>
		public static void Render(){
			GameController.gameInstance.Render(); //In-game text, 2D and 3D stuff
			RenderTab();
			RenderTitle();
			RenderStartButton();
			RenderStats();
		}

		public static void RenderTab(){
			// The accent strip below is drawn with pass -1, a solid colour from the switch and no
			// texture coordinates. Only after it does the method switch to pass 18 for the
			// textured outline.
			RenderingEngine.rdrEngine.setMaterialPass(- 1);		
			
			// Unity's GL.MultMatrix sets the current model matrix rather than adding to it.
			// Passing an identity matrix therefore clears any translation or rotation left by an
			// earlier quad. Every quad in this class sets its own matrix before GL.Begin for the
			// same reason.
			Matrix4x4 mat=Matrix4x4.TRS(Vector3.zero, Quaternion.identity, Vector3.one);
			GL.MultMatrix(mat);
			
			// GL.Begin is opened before the switch, so each case's setColor call lands between
			// Begin and the four strip vertices after the switch. A Game.currentTab outside 1 to 5
			// leaves the switch without any colour call, but the strip is still emitted.
			GL.Begin(GL.TRIANGLE_STRIP);
			
			// Each case shows its own panel and hides the other four. Every SetActive call is
			// guarded by activeSelf, so a panel is toggled, and its buttons laid out, only on the
			// frame it changes state. A panel that stays visible keeps the layout it got when it
			// was activated.
			switch(Game.currentTab){
				case 1:
					RenderingEngine.setColor(255.0f/255.0f, 200.0f/255.0f, 54.0f/255.0f, 1);		
					if(RenderingEngine.rdrEngine.carTab.activeSelf==false){
						RenderingEngine.rdrEngine.carTab.SetActive(true);					 
						// Button positions are given in a 480 by 320 design space and scaled to
						// the real screen. With a 960-pixel-wide screen, 123 design units maps to
						// 246 pixels. Scales multiply the parent scale by the same width/480 and
						// height/320 ratios.
						RenderingEngine.rdrEngine.homeScreenCarTabLeftArrowButton.transform.position=new Vector3(123.0f*Screen.width/480, 217.5f*Screen.height/320.0f, 0);
						RenderingEngine.rdrEngine.homeScreenCarTabLeftArrowButton.transform.localScale=new Vector3(RenderingEngine.parentScaleX*0.4f*Screen.width/480, RenderingEngine.parentScaleY*0.55f*Screen.height/320.0f, 1);
						
						// 325*Screen.width/480 is evaluated in integer arithmetic, so the x
						// position is truncated to whole pixels. For example, a width of 1000
						// gives 325000/480 = 677. The 123.0f on the left arrow keeps that
						// expression in floating point.
						RenderingEngine.rdrEngine.homeScreenCarTabRightArrowButton.transform.position=new Vector3(325*Screen.width/480, 217.5f*Screen.height/320.0f, 0);
						RenderingEngine.rdrEngine.homeScreenCarTabRightArrowButton.transform.localScale=new Vector3(RenderingEngine.parentScaleX*0.4f*Screen.width/480, RenderingEngine.parentScaleY*0.55f*Screen.height/320.0f, 1);
					}	
					// Only cars 10 and 11 can be bought, and each is tracked by its own flag: car1
					// for car 10, car2 for car 11. Cars 0 to 9 never show the buy button;
					// RenderCar gates them by star count instead. The button's layout is set only
					// when it first appears.
					if(((Game.currentCar==10 && Game.car1==false) || (Game.currentCar==11 && Game.car2==false))){ //locked
						if(RenderingEngine.rdrEngine.homeScreenCarTabBuyButton.gameObject.activeSelf==false){
							RenderingEngine.rdrEngine.homeScreenCarTabBuyButton.gameObject.SetActive(true);
							RenderingEngine.rdrEngine.homeScreenCarTabBuyButton.transform.position=new Vector3(230.5f*Screen.width/480, 189*Screen.height/320, 0);
							RenderingEngine.rdrEngine.homeScreenCarTabBuyButton.transform.localScale=new Vector3(RenderingEngine.parentScaleX*0.45f*Screen.width/480, RenderingEngine.parentScaleY*0.2f*Screen.height/320.0f, 1);
						}	
					}
					else{ //not locked
						if(RenderingEngine.rdrEngine.homeScreenCarTabBuyButton.gameObject.activeSelf==true){ //not locked
							RenderingEngine.rdrEngine.homeScreenCarTabBuyButton.gameObject.SetActive(false);
						}
					}			
					
					if(RenderingEngine.rdrEngine.mapTab.activeSelf==true){
						RenderingEngine.rdrEngine.mapTab.SetActive(false);
					}
					if(RenderingEngine.rdrEngine.storeTab.activeSelf==true){
						RenderingEngine.rdrEngine.storeTab.SetActive(false);
					}
					if(RenderingEngine.rdrEngine.settingTab.activeSelf==true){
						RenderingEngine.rdrEngine.settingTab.SetActive(false);
					}
					if(RenderingEngine.rdrEngine.rankTab.activeSelf==true){
						RenderingEngine.rdrEngine.rankTab.SetActive(false);
					}
					break;
				case 2:
					RenderingEngine.setColor(255.0f/255.0f, 102.0f/255.0f, 32/255.0f, 1);	
					if(RenderingEngine.rdrEngine.carTab.activeSelf==true){
						RenderingEngine.rdrEngine.carTab.SetActive(false);
					}					
					if(RenderingEngine.rdrEngine.mapTab.activeSelf==false){
						RenderingEngine.rdrEngine.mapTab.SetActive(true);
						RenderingEngine.rdrEngine.homeScreenMapTabLeftArrowButton.transform.position=new Vector3(123.0f*Screen.width/480, 217.5f*Screen.height/320.0f, 0);
						RenderingEngine.rdrEngine.homeScreenMapTabLeftArrowButton.transform.localScale=new Vector3(RenderingEngine.parentScaleX*0.4f*Screen.width/480, RenderingEngine.parentScaleY*0.55f*Screen.height/320.0f, 1);
						
						RenderingEngine.rdrEngine.homeScreenMapTabRightArrowButton.transform.position=new Vector3(325*Screen.width/480, 217.5f*Screen.height/320.0f, 0);
						RenderingEngine.rdrEngine.homeScreenMapTabRightArrowButton.transform.localScale=new Vector3(RenderingEngine.parentScaleX*0.4f*Screen.width/480, RenderingEngine.parentScaleY*0.55f*Screen.height/320.0f, 1);
					}				
					if(RenderingEngine.rdrEngine.storeTab.activeSelf==true){
						RenderingEngine.rdrEngine.storeTab.SetActive(false);
					}
					if(RenderingEngine.rdrEngine.settingTab.activeSelf==true){
						RenderingEngine.rdrEngine.settingTab.SetActive(false);
					}
					if(RenderingEngine.rdrEngine.rankTab.activeSelf==true){
						RenderingEngine.rdrEngine.rankTab.SetActive(false);
					}
					break;
				case 3:
					RenderingEngine.setColor(161.0f/255.0f, 224.0f/255.0f, 53.0f/255.0f, 1);	
					if(RenderingEngine.rdrEngine.carTab.activeSelf==true){
						RenderingEngine.rdrEngine.carTab.SetActive(false);
					}					
					if(RenderingEngine.rdrEngine.mapTab.activeSelf==true){
						RenderingEngine.rdrEngine.mapTab.SetActive(false);
					}
					if(RenderingEngine.rdrEngine.storeTab.activeSelf==false){
						RenderingEngine.rdrEngine.storeTab.SetActive(true);
						// The three star packs are stacked in a left column at x 158, 57 design
						// units apart (232.5, 175.5, 118.5). Remove-ads and restore sit in a right
						// column at x 298, matching the lower two rows.
						RenderingEngine.rdrEngine.homeScreenStoreBuyStar3Button.transform.position=new Vector3(158*Screen.width/480, 232.5f*Screen.height/320.0f, 0);
						RenderingEngine.rdrEngine.homeScreenStoreBuyStar3Button.transform.localScale=new Vector3(RenderingEngine.parentScaleX*0.9f*Screen.width/480, RenderingEngine.parentScaleY*0.35f*Screen.height/320.0f, 1);
						
						RenderingEngine.rdrEngine.homeScreenStoreBuyStar8Button.transform.position=new Vector3(158*Screen.width/480, 175.5f*Screen.height/320.0f, 0);
						RenderingEngine.rdrEngine.homeScreenStoreBuyStar8Button.transform.localScale=new Vector3(RenderingEngine.parentScaleX*0.9f*Screen.width/480, RenderingEngine.parentScaleY*0.35f*Screen.height/320.0f, 1);
						
						RenderingEngine.rdrEngine.homeScreenStoreBuyStar15Button.transform.position=new Vector3(158*Screen.width/480, 118.5f*Screen.height/320.0f, 0);
						RenderingEngine.rdrEngine.homeScreenStoreBuyStar15Button.transform.localScale=new Vector3(RenderingEngine.parentScaleX*0.9f*Screen.width/480, RenderingEngine.parentScaleY*0.35f*Screen.height/320.0f, 1);
						
						// When Game.adsRemoved is 0 the remove-ads button keeps its current active
						// state and is only positioned. Any other value deactivates it each time
						// the store panel is opened.
						if(Game.adsRemoved==0){
							RenderingEngine.rdrEngine.homeScreenStoreRemoveAdsButton.transform.position=new Vector3(298*Screen.width/480, 175.5f*Screen.height/320.0f, 0);
							RenderingEngine.rdrEngine.homeScreenStoreRemoveAdsButton.transform.localScale=new Vector3(RenderingEngine.parentScaleX*0.9f*Screen.width/480, RenderingEngine.parentScaleY*0.35f*Screen.height/320.0f, 1);
						}
						else{ //ad is already removed..hide the button
							RenderingEngine.rdrEngine.homeScreenStoreRemoveAdsButton.gameObject.SetActive(false);
						}		
						
						RenderingEngine.rdrEngine.homeScreenStoreRestoreButton.transform.position=new Vector3(298*Screen.width/480, 118.5f*Screen.height/320.0f, 0);
						RenderingEngine.rdrEngine.homeScreenStoreRestoreButton.transform.localScale=new Vector3(RenderingEngine.parentScaleX*0.9f*Screen.width/480, RenderingEngine.parentScaleY*0.35f*Screen.height/320.0f, 1);
					}
					if(RenderingEngine.rdrEngine.settingTab.activeSelf==true){
						RenderingEngine.rdrEngine.settingTab.SetActive(false);
					}
					if(RenderingEngine.rdrEngine.rankTab.activeSelf==true){
						RenderingEngine.rdrEngine.rankTab.SetActive(false);
					}
					break;
				case 4:
					RenderingEngine.setColor(0.0f, 178.0f/255.0f, 210.0f/255.0f, 1);		
					if(RenderingEngine.rdrEngine.carTab.activeSelf==true){
						RenderingEngine.rdrEngine.carTab.SetActive(false);
					}					
					if(RenderingEngine.rdrEngine.mapTab.activeSelf==true){
						RenderingEngine.rdrEngine.mapTab.SetActive(false);
					}					
					if(RenderingEngine.rdrEngine.storeTab.activeSelf==true){
						RenderingEngine.rdrEngine.storeTab.SetActive(false);
					}						
					if(RenderingEngine.rdrEngine.settingTab.activeSelf==true){
						RenderingEngine.rdrEngine.settingTab.SetActive(false);
					}					
					if(RenderingEngine.rdrEngine.rankTab.activeSelf==false){
					    // The rank panel is laid out before SetActive(true), so it appears in
					    // place on the first frame. Its scale divides by 480*480 and 320*320: on a
					    // 960-wide screen the x scale is parentScaleX*280*960/230400, about 1.17
					    // times parentScaleX.
					    RenderingEngine.rdrEngine.rankTab.transform.position=new Vector3(224*Screen.width/480, 175*Screen.height/320, 0);
           				RenderingEngine.rdrEngine.rankTab.transform.localScale=new Vector3(RenderingEngine.parentScaleX*280.0f*Screen.width/(480*480), RenderingEngine.parentScaleY*158.0f*Screen.height/(320*320), 1);
						RenderingEngine.rdrEngine.rankTab.SetActive(true);
					}
					break;
				case 5:
					RenderingEngine.setColor(237.0f/255.0f, 21.0f/255.0f, 165.0f/255.0f, 1);	
					if(RenderingEngine.rdrEngine.carTab.activeSelf==true){
						RenderingEngine.rdrEngine.carTab.SetActive(false);
					}					
					if(RenderingEngine.rdrEngine.mapTab.activeSelf==true){
						RenderingEngine.rdrEngine.mapTab.SetActive(false);
					}					
					if(RenderingEngine.rdrEngine.storeTab.activeSelf==true){
						RenderingEngine.rdrEngine.storeTab.SetActive(false);
					}						
					if(RenderingEngine.rdrEngine.settingTab.activeSelf==false){
						RenderingEngine.rdrEngine.settingTab.SetActive(true);

						// A musicMuted value of 1 selects the object named
						// homeScreenSettingSoundButtonOn; any other value selects the Off object.
						// Both share the same position and scale at design y 228, and the other
						// one is always deactivated, so exactly one sound toggle is visible. The
						// tutorial toggle below follows the same pattern at y 173.
						if(Game.musicMuted==1){
							RenderingEngine.rdrEngine.homeScreenSettingSoundButtonOn.gameObject.SetActive(true);
							RenderingEngine.rdrEngine.homeScreenSettingSoundButtonOn.transform.position=new Vector3(224*Screen.width/480, 228.0f*Screen.height/320.0f, 0);
							RenderingEngine.rdrEngine.homeScreenSettingSoundButtonOn.transform.localScale=new Vector3(RenderingEngine.parentScaleX*0.7f*Screen.width/480, RenderingEngine.parentScaleY*0.34f*Screen.height/320.0f, 1);
							RenderingEngine.rdrEngine.homeScreenSettingSoundButtonOff.gameObject.SetActive(false);
						}
						else{
							RenderingEngine.rdrEngine.homeScreenSettingSoundButtonOff.gameObject.SetActive(true);
							RenderingEngine.rdrEngine.homeScreenSettingSoundButtonOff.transform.position=new Vector3(224*Screen.width/480, 228.0f*Screen.height/320.0f, 0);
							RenderingEngine.rdrEngine.homeScreenSettingSoundButtonOff.transform.localScale=new Vector3(RenderingEngine.parentScaleX*0.7f*Screen.width/480, RenderingEngine.parentScaleY*0.34f*Screen.height/320.0f, 1);
							RenderingEngine.rdrEngine.homeScreenSettingSoundButtonOn.gameObject.SetActive(false);
						}
						
						if(Game.tutorialOn==true){
							RenderingEngine.rdrEngine.homeScreenSettingTutorialButtonOn.gameObject.SetActive(true);
							RenderingEngine.rdrEngine.homeScreenSettingTutorialButtonOn.transform.position=new Vector3(224*Screen.width/480, 173.0f*Screen.height/320.0f, 0);
							RenderingEngine.rdrEngine.homeScreenSettingTutorialButtonOn.transform.localScale=new Vector3(RenderingEngine.parentScaleX*0.7f*Screen.width/480, RenderingEngine.parentScaleY*0.34f*Screen.height/320.0f, 1);
							RenderingEngine.rdrEngine.homeScreenSettingTutorialButtonOFF.gameObject.SetActive(false);
						}else{
							RenderingEngine.rdrEngine.homeScreenSettingTutorialButtonOFF.gameObject.SetActive(true);
							RenderingEngine.rdrEngine.homeScreenSettingTutorialButtonOFF.transform.position=new Vector3(224*Screen.width/480, 173.0f*Screen.height/320.0f, 0);
							RenderingEngine.rdrEngine.homeScreenSettingTutorialButtonOFF.transform.localScale=new Vector3(RenderingEngine.parentScaleX*0.7f*Screen.width/480, RenderingEngine.parentScaleY*0.34f*Screen.height/320.0f, 1);
							RenderingEngine.rdrEngine.homeScreenSettingTutorialButtonOn.gameObject.SetActive(false);
						}

						// Rate-now, more-games and the like button share a row at design y 117, at
						// x 129, 225.5 and 329. They are laid out only when the settings panel is
						// activated.
						RenderingEngine.rdrEngine.homeScreenSettingRateNowButton.transform.position=new Vector3(225.5f*Screen.width/480, 117.0f*Screen.height/320.0f, 0);
						RenderingEngine.rdrEngine.homeScreenSettingRateNowButton.transform.localScale=new Vector3(RenderingEngine.parentScaleX*0.65f*Screen.width/480, RenderingEngine.parentScaleY*0.3f*Screen.height/320.0f, 1);
						
						RenderingEngine.rdrEngine.homeScreenSettingMoreGamesButton.transform.position=new Vector3(329*Screen.width/480, 117.0f*Screen.height/320.0f, 0);
						RenderingEngine.rdrEngine.homeScreenSettingMoreGamesButton.transform.localScale=new Vector3(RenderingEngine.parentScaleX*0.6f*Screen.width/480, RenderingEngine.parentScaleY*0.3f*Screen.height/320.0f, 1);
						
						RenderingEngine.rdrEngine.homeScreenSettingFacebookLikeButton.transform.position=new Vector3(129*Screen.width/480, 117.0f*Screen.height/320.0f, 0);
						RenderingEngine.rdrEngine.homeScreenSettingFacebookLikeButton.transform.localScale=new Vector3(RenderingEngine.parentScaleX*0.6f*Screen.width/480, RenderingEngine.parentScaleY*0.3f*Screen.height/320.0f, 1);
					}					
					if(RenderingEngine.rdrEngine.rankTab.activeSelf==true){
						RenderingEngine.rdrEngine.rankTab.SetActive(false);
					}
					break;				
			}
			
			// A 280 by 5 accent strip spanning x 84 to 364 at y 254 to 259. It sits on the top
			// edge of the outline quad drawn next (y 96 to 254), in the colour picked for the
			// current tab.
			GL.Vertex3(84, 254, 0);
			GL.Vertex3(364, 254, 0);
			GL.Vertex3(84, 259, 0);
			GL.Vertex3(364, 259, 0);
			
			GL.End();
			
			// Pass 18 textures both the outline and the header strip. Their u runs 0 to 1 across,
			// while v runs 0 to 80 over the outline's 158-unit height and 0 to 7 over the header's
			// 15-unit height.
			RenderingEngine.rdrEngine.setMaterialPass(18);
			
			//car tab outline
			texCoords[0]=0/1.0f; texCoords[1]=0/1.0f;
			texCoords[2]=1/1.0f; texCoords[3]=0/1.0f;
			texCoords[4]=0/1.0f; texCoords[5]=80/1.0f;
			texCoords[6]=1/1.0f; texCoords[7]=80/1.0f;	
			
			// Corners are given as bottom-left, bottom-right, top-left, top-right. A triangle
			// strip turns these into two triangles covering the rectangle. Every quad in this
			// class uses this order, with texture coordinates paired to the same corners.
			vertices[0].x=84; vertices[0].y=96; 
			vertices[1].x=364; vertices[1].y=96; 
			vertices[2].x=84; vertices[2].y=254; 
			vertices[3].x=364; vertices[3].y=254; 
			mat=Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(1,1,1));
			GL.MultMatrix(mat);
			
			GL.Begin(GL.TRIANGLE_STRIP);	
			
			GL.Color(Color.white);	
			GL.TexCoord2(texCoords[0], texCoords[1]);
			GL.Vertex3(vertices[0].x, vertices[0].y, 0.0f);
			GL.TexCoord2(texCoords[2], texCoords[3]);
			GL.Vertex3(vertices[1].x, vertices[1].y, 0.0f);
			GL.TexCoord2(texCoords[4], texCoords[5]);
			GL.Vertex3(vertices[2].x, vertices[2].y, 0.0f);
			GL.TexCoord2(texCoords[6], texCoords[7]);
			GL.Vertex3(vertices[3].x, vertices[3].y, 0.0f);
			GL.End();

			//tabs body area
			texCoords[0]=0/1.0f; texCoords[1]=0/1.0f;
			texCoords[2]=1/1.0f; texCoords[3]=0/1.0f;
			texCoords[4]=0/1.0f; texCoords[5]=7/1.0f;
			texCoords[6]=1/1.0f; texCoords[7]=7/1.0f;	
			
			// The header strip covers the full 480-unit width at y 305 to 320, the band where
			// RenderStats places its labels and star icon.
			vertices[0].x=0; vertices[0].y=305; 
			vertices[1].x=480; vertices[1].y=305; 
			vertices[2].x=0; vertices[2].y=320; 
			vertices[3].x=480; vertices[3].y=320; 
			mat=Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(1,1,1));
			GL.MultMatrix(mat);
			
			GL.Begin(GL.TRIANGLE_STRIP);	
			
			GL.Color(Color.white);	
			GL.TexCoord2(texCoords[0], texCoords[1]);
			GL.Vertex3(vertices[0].x, vertices[0].y, 0.0f);
			GL.TexCoord2(texCoords[2], texCoords[3]);
			GL.Vertex3(vertices[1].x, vertices[1].y, 0.0f);
			GL.TexCoord2(texCoords[4], texCoords[5]);
			GL.Vertex3(vertices[2].x, vertices[2].y, 0.0f);
			GL.TexCoord2(texCoords[6], texCoords[7]);
			GL.Vertex3(vertices[3].x, vertices[3].y, 0.0f);
			GL.End();
			
			// Only the car and map tabs draw content with GL here. The store, rank and settings
			// tabs show only the UI panels toggled in the first switch.
			switch(Game.currentTab){
				case 1:
					RenderCar();	
					break;	
				case 2:
					RenderMap();	
					break;	
			}
		}		

		/// <summary>
		/// Draws the selected car's sprite from a column of 85-pixel bands in the atlas. Below it,
		/// three rows of label, track and overlay show acceleration, maximum speed and handling
		/// from carProperties1. A lock or check mark follows, with a star-count message for locked
		/// cars 0 to 9.
		/// </summary>
		public static void RenderCar(){
			RenderingEngine.rdrEngine.setMaterialPass(4);
		
			float templateWidth=1024;
			float templateHeight=1024;
			
			texCoords[0]=(769)/templateWidth; 
			// Atlas y is measured down from the top, while v runs up from the bottom, hence 1024
			// minus the pixel row. Car 2 occupies rows 170 to 255, so v runs from 769/1024 ≈ 0.751
			// at the bottom to 854/1024 ≈ 0.834 at the top.
			texCoords[1]=(templateHeight-(85*(Game.currentCar+1)))/templateHeight;
			texCoords[2]=(1022)/templateWidth; 
			texCoords[3]=(templateHeight-(85*(Game.currentCar+1)))/templateHeight;
			texCoords[4]=(769)/templateWidth; 
			texCoords[5]=(templateHeight-(85*(Game.currentCar)))/templateHeight;
			texCoords[6]=(1022)/templateWidth; 
			texCoords[7]=(templateHeight-(85*(Game.currentCar)))/templateHeight;

			// A 150 by 50 quad centred on the origin. The TRS matrix then moves its centre to
			// (230, 225).
			vertices[0].x=-75; vertices[0].y=-25; 
			vertices[1].x=75; vertices[1].y=-25; 
			vertices[2].x=-75; vertices[2].y=25; 
			vertices[3].x=75; vertices[3].y=25; 
			Matrix4x4 mat=Matrix4x4.TRS(new Vector3(230, 225, 0), Quaternion.identity, new Vector3(1,1,1));
			GL.MultMatrix(mat);
			
			GL.Begin(GL.TRIANGLE_STRIP);	
			
			GL.Color(Color.white);	
			GL.TexCoord2(texCoords[0], texCoords[1]);
			GL.Vertex3(vertices[0].x, vertices[0].y, 0.0f);
			GL.TexCoord2(texCoords[2], texCoords[3]);
			GL.Vertex3(vertices[1].x, vertices[1].y, 0.0f);
			GL.TexCoord2(texCoords[4], texCoords[5]);
			GL.Vertex3(vertices[2].x, vertices[2].y, 0.0f);
			GL.TexCoord2(texCoords[6], texCoords[7]);
			GL.Vertex3(vertices[3].x, vertices[3].y, 0.0f);
			GL.End();

			//Acceleration row
			RenderCarPropertyElement(0, 0*29, 150, 20, 106, (176-0*(0+28)), 80, 12); //Acceleration text
			
			// Rows step down 28 units from a top of 176 (176, 148, 120). In each row the label
			// comes from atlas row index*29 and is drawn at x 106. The track is 127 wide at x 194,
			// and a second strip spans from the value's point to the track's right end. The
			// 0*(0+28) terms evaluate to 0 for this first row.
			RenderCarPropertyElement(2, 90, 128, 10, 194, (176-0*(0+28)-2), 127, 10);			
			// The overlay starts at 196 + 123*value/12 and is 123 - 123*value/12 wide, so it
			// covers only the part past the value. Acceleration 6 starts it at 257.5 with width
			// 61.5. A value of 12 gives width 0, leaving the track uncovered.
			RenderCarPropertyElement(2, 100, 128, 8, 196+123*(carProperties1[Game.currentCar, 0]/12), (176-0*(0+28)-4), 123-123*(carProperties1[Game.currentCar, 0]/12), 6);
		
			//MaxSpeed row
			RenderCarPropertyElement(0, 1*29, 150, 20, 106, (176-1*(0+28)), 80, 12); //MaxSpeed text
			
			RenderCarPropertyElement(2, 90, 128, 10, 194, (176-1*(0+28)-2), 127, 10);			
			RenderCarPropertyElement(2, 100, 128, 8, 196+123*(carProperties1[Game.currentCar, 1]/12), (176-1*(0+28)-4), 123-123*(carProperties1[Game.currentCar, 1]/12), 6);
			
			//Handling 
			RenderCarPropertyElement(0, 2*29, 150, 20, 106, (176-2*(0+28)), 80, 12); //Handling text
			
			RenderCarPropertyElement(2, 90, 128, 10, 194, (176-2*(0+28)-2), 127, 10);			
			RenderCarPropertyElement(2, 100, 128, 8, 196+123*(carProperties1[Game.currentCar, 2]/12), (176-2*(0+28)-4), 123-123*(carProperties1[Game.currentCar, 2]/12), 6);
			
			
			// Cars 0 to 9 unlock by star total: below carStarsRequired the lock image and a star
			// message are drawn, otherwise the check mark. Cars 10 and 11 use their bought flags
			// instead and never get the star message.
			if(Game.currentCar<=9){
				if(Game.total_flag()<Game.carStarsRequired[Game.currentCar]){ //star required not fullfilled
					RenderLockMsg(0);
					RenderLockOrCheckImg(0);
				}else{
					RenderLockOrCheckImg(1);
				}
			}
			if(Game.currentCar==10){
				if(Game.car1==true){
					RenderLockOrCheckImg(1);
				}
				else{
					RenderLockOrCheckImg(0);
				}
			}			
			if(Game.currentCar==11){
				if(Game.car2==true){
					RenderLockOrCheckImg(1);
				}
				else{
					RenderLockOrCheckImg(0);
				}
			}	
		}		

		/// <summary>
		/// Draws the selected map's preview, a 342 by 196 atlas region stacked in 200-pixel steps
		/// from pixel row 280. The preview is a 178 by 100 quad centred at (227, 195), followed by
		/// a lock mark and star message or a check mark based on mapStarsRequired.
		/// </summary>
		public static void RenderMap(){
			RenderingEngine.rdrEngine.setMaterialPass(4);
		
			float templateWidth=1024;
			float templateHeight=1024;
			
			texCoords[0]=(0)/templateWidth; 
			// Bottom edge of the preview band. For map 1 the band spans pixel rows 480 to 676, so
			// v runs from 348/1024 ≈ 0.340 here to 544/1024 ≈ 0.531 at the top.
			texCoords[1]=(templateHeight-280-((Game.currentMap)*200)-196)/templateHeight;
			texCoords[2]=(342)/templateWidth; 
			texCoords[3]=(templateHeight-280-((Game.currentMap)*200)-196)/templateHeight;
			texCoords[4]=(0)/templateWidth; 
			texCoords[5]=(templateHeight-280-((Game.currentMap)*200))/templateHeight;
			texCoords[6]=(342)/templateWidth; 
			texCoords[7]=(templateHeight-280-((Game.currentMap)*200))/templateHeight;

			vertices[0].x=-89; vertices[0].y=-50; 
			vertices[1].x=89; vertices[1].y=-50; 
			vertices[2].x=-89; vertices[2].y=50; 
			vertices[3].x=89; vertices[3].y=50; 
			Matrix4x4 mat=Matrix4x4.TRS(new Vector3(227, 195, 0), Quaternion.identity, new Vector3(1,1,1));
			GL.MultMatrix(mat);
			
			GL.Begin(GL.TRIANGLE_STRIP);	
			
			GL.Color(Color.white);	
			GL.TexCoord2(texCoords[0], texCoords[1]);
			GL.Vertex3(vertices[0].x, vertices[0].y, 0.0f);
			GL.TexCoord2(texCoords[2], texCoords[3]);
			GL.Vertex3(vertices[1].x, vertices[1].y, 0.0f);
			GL.TexCoord2(texCoords[4], texCoords[5]);
			GL.Vertex3(vertices[2].x, vertices[2].y, 0.0f);
			GL.TexCoord2(texCoords[6], texCoords[7]);
			GL.Vertex3(vertices[3].x, vertices[3].y, 0.0f);
			GL.End();
			
			if(Game.total_flag()<Game.mapStarsRequired[Game.currentMap]){ //star required not fullfilled
				RenderLockMsg(1);
				RenderLockOrCheckImg(0);
			}else{
				RenderLockOrCheckImg(1);
			}
		}
		
		/// <summary>
		/// Maps any atlas rectangle onto any axis-aligned screen rectangle. The first four
		/// arguments are atlas pixels, with texTop measured from the atlas top. The last four are
		/// screen units, where posTop is the top edge and the quad extends posH downward. The label
		/// call (0, 29, 150, 20, 106, 148, 80, 12) takes atlas rows 29 to 49 and fills y 136 to
		/// 148.
		/// </summary>
		public static void RenderCarPropertyElement(float texLeft, float texTop, float texW, float texH, float posLeft, float posTop, float posW, float posH){
			RenderingEngine.rdrEngine.setMaterialPass(4);
		
			float templateWidth=1024;
			float templateHeight=1024;				

			texCoords[0]=(texLeft)/templateWidth; 
			texCoords[1]=(templateHeight-(texTop+texH))/templateHeight;
			texCoords[2]=(texLeft+texW)/templateWidth; 
			texCoords[3]=(templateHeight-(texTop+texH))/templateHeight;
			texCoords[4]=(texLeft)/templateWidth; 
			texCoords[5]=(templateHeight-(texTop))/templateHeight;
			texCoords[6]=(texLeft+texW)/templateWidth; 
			texCoords[7]=(templateHeight-(texTop))/templateHeight;

			vertices[0].x=posLeft; vertices[0].y=posTop-posH; 
			vertices[1].x=posLeft+posW; vertices[1].y=posTop-posH; 
			vertices[2].x=posLeft; vertices[2].y=posTop; 
			vertices[3].x=posLeft+posW; vertices[3].y=posTop; 
			// The identity matrix clears the transform left by the previous quad, because the
			// positions passed in are already absolute.
			Matrix4x4 mat=Matrix4x4.TRS(new Vector3(0, 0, 0), Quaternion.identity, new Vector3(1,1,1));
			GL.MultMatrix(mat);
			
			GL.Begin(GL.TRIANGLE_STRIP);	
			
			GL.Color(Color.white);	
			GL.TexCoord2(texCoords[0], texCoords[1]);
			GL.Vertex3(vertices[0].x, vertices[0].y, 0.0f);
			GL.TexCoord2(texCoords[2], texCoords[3]);
			GL.Vertex3(vertices[1].x, vertices[1].y, 0.0f);
			GL.TexCoord2(texCoords[4], texCoords[5]);
			GL.Vertex3(vertices[2].x, vertices[2].y, 0.0f);
			GL.TexCoord2(texCoords[6], texCoords[7]);
			GL.Vertex3(vertices[3].x, vertices[3].y, 0.0f);
			GL.End();
		}

		/// <summary>
		/// Type 0 takes atlas rows 0 to 78 and type 1 takes rows 89 to 167, both in columns 156 to
		/// 234. The callers pass 0 for locked and 1 for unlocked. Either is drawn as a 40 by 40
		/// quad centred at (340, 116).
		/// </summary>
		public static void RenderLockOrCheckImg(int type){
			RenderingEngine.rdrEngine.setMaterialPass(4);
		
			float templateWidth=1024;
			float templateHeight=1024;				

			texCoords[0]=(156)/templateWidth; 
			texCoords[1]=((templateHeight-78-(type*(89)))/templateHeight);
			texCoords[2]=(234)/templateWidth; 
			texCoords[3]=((templateHeight-78-(type*(89)))/templateHeight);
			texCoords[4]=(156)/templateWidth; 
			texCoords[5]=((templateHeight-(type*(89)))/templateHeight);
			texCoords[6]=(234)/templateWidth; 
			texCoords[7]=((templateHeight-(type*(89)))/templateHeight);

			vertices[0].x=-20*1; vertices[0].y=-20*1; 
			vertices[1].x=20*1; vertices[1].y=-20*1; 
			vertices[2].x=-20*1; vertices[2].y=20*1; 
			vertices[3].x=20*1; vertices[3].y=20*1; 
			Matrix4x4 mat=Matrix4x4.TRS(new Vector3(340, 116, 0), Quaternion.identity, new Vector3(1,1,1));
			GL.MultMatrix(mat);
			
			GL.Begin(GL.TRIANGLE_STRIP);	
			
			GL.Color(Color.white);	
			GL.TexCoord2(texCoords[0], texCoords[1]);
			GL.Vertex3(vertices[0].x, vertices[0].y, 0.0f);
			GL.TexCoord2(texCoords[2], texCoords[3]);
			GL.Vertex3(vertices[1].x, vertices[1].y, 0.0f);
			GL.TexCoord2(texCoords[4], texCoords[5]);
			GL.Vertex3(vertices[2].x, vertices[2].y, 0.0f);
			GL.TexCoord2(texCoords[6], texCoords[7]);
			GL.Vertex3(vertices[3].x, vertices[3].y, 0.0f);
			GL.End();
		}					

		public static void RenderLockMsg(int type){	
			
			// The shift applies only on the car tab. A requirement from 10 to 19 moves the star
			// icon 1 unit right, and 20 or more moves it 2. The map tab's icon position does not
			// depend on the requirement.
			float adjust=0;
			
			if(Game.currentTab==1){
				if(Game.carStarsRequired[Game.currentCar]>19)
					adjust=2;
				else if(Game.carStarsRequired[Game.currentCar]>9)
					adjust=1;
			}
			
			RenderingEngine.rdrEngine.setMaterialPass(4);
		
			float templateWidth=1024;
			float templateHeight=1024;	
			
			// Same star icon region as in RenderStats (atlas 102 to 144 across, 118 to 169 down),
			// drawn here as a 20 by 20 quad.
			texCoords[0]=(102)/templateWidth; 
			texCoords[1]=((templateHeight-169)/templateHeight);
			texCoords[2]=(144)/templateWidth; 
			texCoords[3]=((templateHeight-169)/templateHeight);
			texCoords[4]=(102)/templateWidth; 
			texCoords[5]=((templateHeight-118)/templateHeight);
			texCoords[6]=(144)/templateWidth; 
			texCoords[7]=((templateHeight-118)/templateHeight);

			vertices[0].x=-10*1; vertices[0].y=-10*1; 
			vertices[1].x=10*1; vertices[1].y=-10*1; 
			vertices[2].x=-10*1; vertices[2].y=10*1; 
			vertices[3].x=10*1; vertices[3].y=10*1; 
			// Type 0 (car) puts the icon at (203 + adjust, 192), and type 1 (map) puts it at (204,
			// 130). In both cases it is near the start of text canvas 11, which begins at x 180 on
			// the matching row.
			Matrix4x4 mat=Matrix4x4.TRS((type==0)?new Vector3(203+adjust, 192, 0):new Vector3(204, 130, 0), Quaternion.identity, new Vector3(1,1,1));
			GL.MultMatrix(mat);
			
			GL.Begin(GL.TRIANGLE_STRIP);	
			
			GL.Color(Color.white);	
			GL.TexCoord2(texCoords[0], texCoords[1]);
			GL.Vertex3(vertices[0].x, vertices[0].y, 0.0f);
			GL.TexCoord2(texCoords[2], texCoords[3]);
			GL.Vertex3(vertices[1].x, vertices[1].y, 0.0f);
			GL.TexCoord2(texCoords[4], texCoords[5]);
			GL.Vertex3(vertices[2].x, vertices[2].y, 0.0f);
			GL.TexCoord2(texCoords[6], texCoords[7]);
			GL.Vertex3(vertices[3].x, vertices[3].y, 0.0f);
			GL.End();
			
			// The text is rebuilt and the label repositioned on every call, with no change check.
			// The run of spaces leaves a gap in the line between the number and "to unlock". Text
			// positions use the 480 by 320 design space scaled to the screen, like the buttons.
			RenderingEngine.rdrEngine.textCanvas[11].text=((type==0)?Game.carStarsRequired[Game.currentCar]:Game.mapStarsRequired[Game.currentMap])+"      to unlock";
			if(type!=0)
				RenderingEngine.rdrEngine.textCanvas[11].transform.position=new Vector3(180*Screen.width/480, 125*Screen.height/320, 0);
			else
				RenderingEngine.rdrEngine.textCanvas[11].transform.position=new Vector3(180*Screen.width/480, 187*Screen.height/320, 0);
			RenderingEngine.rdrEngine.textCanvas[11].transform.localScale=new Vector3(RenderingEngine.parentScaleX*0.5f*Screen.width/480, RenderingEngine.parentScaleY*0.5f*Screen.height/320.0f, 1);
		}
		
		public static void RenderBackground(){
		}
		
		/// <summary>
		/// Draws the star icon at the right end of the header strip and updates three text labels.
		/// Current and best miles go to canvases 12 and 13, and the total star count to canvas 14.
		/// Positions and scales are reapplied every frame, while text changes only when the value
		/// does.
		/// </summary>
		public static void RenderStats(){		
			RenderingEngine.rdrEngine.setMaterialPass(4);
		
			float templateWidth=1024;
			float templateHeight=1024;		

			texCoords[0]=(102)/templateWidth; 
			texCoords[1]=((templateHeight-169)/templateHeight);
			texCoords[2]=(144)/templateWidth; 
			texCoords[3]=((templateHeight-169)/templateHeight);
			texCoords[4]=(102)/templateWidth; 
			texCoords[5]=((templateHeight-118)/templateHeight);
			texCoords[6]=(144)/templateWidth; 
			texCoords[7]=((templateHeight-118)/templateHeight);

			vertices[0].x=-7*1; vertices[0].y=-7*1; 
			vertices[1].x=7*1; vertices[1].y=-7*1; 
			vertices[2].x=-7*1; vertices[2].y=7*1; 
			vertices[3].x=7*1; vertices[3].y=7*1; 
			Matrix4x4 mat=Matrix4x4.TRS(new Vector3(440, 312, 0), Quaternion.identity, new Vector3(1,1,1));
			GL.MultMatrix(mat);
			
			GL.Begin(GL.TRIANGLE_STRIP);	
			
			GL.Color(Color.white);	
			GL.TexCoord2(texCoords[0], texCoords[1]);
			GL.Vertex3(vertices[0].x, vertices[0].y, 0.0f);
			GL.TexCoord2(texCoords[2], texCoords[3]);
			GL.Vertex3(vertices[1].x, vertices[1].y, 0.0f);
			GL.TexCoord2(texCoords[4], texCoords[5]);
			GL.Vertex3(vertices[2].x, vertices[2].y, 0.0f);
			GL.TexCoord2(texCoords[6], texCoords[7]);
			GL.Vertex3(vertices[3].x, vertices[3].y, 0.0f);
			GL.End();
			
			// The cache key is the score times 100, cut to an int, so the string is rebuilt only
			// when the hundredths change. A score of 12.3456 gives key 1234 and the text "Miles:
			// 12.35". Small changes such as 12.3456 to 12.3470 keep key 1234 and skip the rebuild.
			if(lastCurrentScore!=(int)((Game.currentScore)*100.0f)){
				lastCurrentScoreStr=("Miles: "+(Game.currentScore).ToString("0.00"));
				lastCurrentScore=(int)((Game.currentScore)*100.0f);
				
				RenderingEngine.rdrEngine.textCanvas[12].text=lastCurrentScoreStr;
			}
			RenderingEngine.rdrEngine.textCanvas[12].transform.position=new Vector3(5*Screen.width/480, 307*Screen.height/320, 0);
			RenderingEngine.rdrEngine.textCanvas[12].transform.localScale=new Vector3(RenderingEngine.parentScaleX*0.5f*Screen.width/480, RenderingEngine.parentScaleY*0.5f*Screen.height/320.0f, 1);
			
			if(lastBestScore!=(int)((Game.bestScore)*100.0f)){
				lastBestScoreStr=("Best: "+(Game.bestScore).ToString("0.00"));
				lastBestScore=(int)((Game.bestScore)*100.0f);
				
				RenderingEngine.rdrEngine.textCanvas[13].text=lastBestScoreStr;
			}
			RenderingEngine.rdrEngine.textCanvas[13].transform.position=new Vector3(200*Screen.width/480, 307*Screen.height/320, 0);
			RenderingEngine.rdrEngine.textCanvas[13].transform.localScale=new Vector3(RenderingEngine.parentScaleX*0.5f*Screen.width/480, RenderingEngine.parentScaleY*0.5f*Screen.height/320.0f, 1);
			
			// The total star count is compared directly and needs no scaling, because
			// ToString("0") shows it as a whole number.
			if(lastTotalStars!=Common.TOTAL_STARS()){
				lastTotalStarsStr=(Common.TOTAL_STARS()).ToString("0");
				lastTotalStars=Common.TOTAL_STARS();
				
				RenderingEngine.rdrEngine.textCanvas[14].text=lastTotalStarsStr;
			}
			RenderingEngine.rdrEngine.textCanvas[14].transform.position=new Vector3(450*Screen.width/480, 307*Screen.height/320, 0);
			RenderingEngine.rdrEngine.textCanvas[14].transform.localScale=new Vector3(RenderingEngine.parentScaleX*0.5f*Screen.width/480, RenderingEngine.parentScaleY*0.5f*Screen.height/320.0f, 1);
		}		
		
		/// <summary>
		/// Draws a fixed button image over x 368 to 459 and y 49 to 138. On top of it goes an 82 by
		/// 30 hand sprite rotated about (412, 92). The hand's tilt comes from renderAnimCounter,
		/// which is already incremented for this frame by RenderTitle.
		/// </summary>
		public static void RenderStartButton(){   			
			RenderingEngine.rdrEngine.setMaterialPass(4);
		
			float templateWidth=1024;
			float templateHeight=1024;				

			//static button
			texCoords[0]=(415)/templateWidth; 
			texCoords[1]=((templateHeight-106)/templateHeight);
			texCoords[2]=(511)/templateWidth; 
			texCoords[3]=((templateHeight-106)/templateHeight);
			texCoords[4]=(415)/templateWidth; 
			texCoords[5]=((templateHeight-2)/templateHeight);
			texCoords[6]=(511)/templateWidth; 
			texCoords[7]=((templateHeight-2)/templateHeight);

			vertices[0].x=368; vertices[0].y=49; 
			vertices[1].x=459; vertices[1].y=49; 
			vertices[2].x=368; vertices[2].y=138; 
			vertices[3].x=459; vertices[3].y=138; 
			Matrix4x4 mat=Matrix4x4.TRS(new Vector3(0, 0, 0), Quaternion.identity, new Vector3(1,1,1));
			GL.MultMatrix(mat);
			
			GL.Begin(GL.TRIANGLE_STRIP);	
			
			GL.Color(Color.white);	
			GL.TexCoord2(texCoords[0], texCoords[1]);
			GL.Vertex3(vertices[0].x, vertices[0].y, 0.0f);
			GL.TexCoord2(texCoords[2], texCoords[3]);
			GL.Vertex3(vertices[1].x, vertices[1].y, 0.0f);
			GL.TexCoord2(texCoords[4], texCoords[5]);
			GL.Vertex3(vertices[2].x, vertices[2].y, 0.0f);
			GL.TexCoord2(texCoords[6], texCoords[7]);
			GL.Vertex3(vertices[3].x, vertices[3].y, 0.0f);
			GL.End();
			
			//start button hand held rotating tire
			float tempRot=15;
			// At a tilt of 15 the hand rests outside the animation windows below. Counter values 1
			// to 19 and 40 to 121 leave it there.
			float step=(2f);			

			// The four windows cover counters 20 to 39; outside them the tilt stays at 15 degrees.
			// With step 2 the tilt swings 17 to 25, 23 to 15, 13 to 5 and 7 to 15, each window
			// continuing where the last one ended.
			if(renderAnimCounter>=20 && renderAnimCounter<25){
				tempRot=15+step*(renderAnimCounter-19);
			}
			if(renderAnimCounter>=25 && renderAnimCounter<30){
				tempRot=25-step*(renderAnimCounter-24);
			}
			if(renderAnimCounter>=30 && renderAnimCounter<35){
				tempRot=15-step*(renderAnimCounter-29);
			}
			if(renderAnimCounter>=35 && renderAnimCounter<40){
				tempRot=5+step*(renderAnimCounter-34);
			}
			
			// Pass 4 is set again before the hand, although it is already active from the button
			// above.
			RenderingEngine.rdrEngine.setMaterialPass(4);
			//holding hand for tire
			texCoords[0]=(279)/templateWidth; 
			texCoords[1]=((templateHeight-44)/templateHeight);
			texCoords[2]=(402)/templateWidth; 
			texCoords[3]=((templateHeight-44)/templateHeight);
			texCoords[4]=(279)/templateWidth; 
			texCoords[5]=((templateHeight-1)/templateHeight);
			texCoords[6]=(402)/templateWidth; 
			texCoords[7]=((templateHeight-1)/templateHeight);
			
			vertices[0].x=-41*1; vertices[0].y=-15*1; 
			vertices[1].x=41*1; vertices[1].y=-15*1; 
			vertices[2].x=-41*1; vertices[2].y=15*1; 
			vertices[3].x=41*1; vertices[3].y=15*1; 
			// The hand quad is centred on the origin, so the rotation turns it about its own
			// centre before the translation moves it to (412, 92).
			mat=Matrix4x4.TRS(new Vector3(412, 92, 0), Quaternion.Euler(0, 0, tempRot), new Vector3(1,1,1));
			GL.MultMatrix(mat);
			
			GL.Begin(GL.TRIANGLE_STRIP);	
			
			GL.Color(Color.white);	
			GL.TexCoord2(texCoords[0], texCoords[1]);
			GL.Vertex3(vertices[0].x, vertices[0].y, 0.0f);
			GL.TexCoord2(texCoords[2], texCoords[3]);
			GL.Vertex3(vertices[1].x, vertices[1].y, 0.0f);
			GL.TexCoord2(texCoords[4], texCoords[5]);
			GL.Vertex3(vertices[2].x, vertices[2].y, 0.0f);
			GL.TexCoord2(texCoords[6], texCoords[7]);
			GL.Vertex3(vertices[3].x, vertices[3].y, 0.0f);
			GL.End();

		}		

		/// <summary>
		/// Draws the title image from atlas columns 271 to 506 into x 50 to 193, y 238 to 298. It
		/// then runs the tyre animation, which advances the shared frame counter once per Render
		/// call.
		/// </summary>
		public static void RenderTitle(){
			RenderingEngine.rdrEngine.setMaterialPass(4);
		
			float templateWidth=1024;
			float templateHeight=1024;				
			
			texCoords[0]=(271)/templateWidth; 
			texCoords[1]=((templateHeight-206)/templateHeight);
			texCoords[2]=(506)/templateWidth; 
			texCoords[3]=((templateHeight-206)/templateHeight);
			texCoords[4]=(271)/templateWidth; 
			texCoords[5]=((templateHeight-107)/templateHeight);
			texCoords[6]=(506)/templateWidth; 
			texCoords[7]=((templateHeight-107)/templateHeight);

			vertices[0].x=50; vertices[0].y=238; 
			vertices[1].x=193; vertices[1].y=238; 
			vertices[2].x=50; vertices[2].y=298; 
			vertices[3].x=193; vertices[3].y=298; 
			Matrix4x4 mat=Matrix4x4.TRS(new Vector3(0, 0, 0), Quaternion.identity, new Vector3(1,1,1));
			GL.MultMatrix(mat);
			
			GL.Begin(GL.TRIANGLE_STRIP);	
			
			GL.Color(Color.white);	
			GL.TexCoord2(texCoords[0], texCoords[1]);
			GL.Vertex3(vertices[0].x, vertices[0].y, 0.0f);
			GL.TexCoord2(texCoords[2], texCoords[3]);
			GL.Vertex3(vertices[1].x, vertices[1].y, 0.0f);
			GL.TexCoord2(texCoords[4], texCoords[5]);
			GL.Vertex3(vertices[2].x, vertices[2].y, 0.0f);
			GL.TexCoord2(texCoords[6], texCoords[7]);
			GL.Vertex3(vertices[3].x, vertices[3].y, 0.0f);
			GL.End();
			
			RenderTyreAnim();
		}

		/// <summary>
		/// Advances renderAnimCounter and draws two 12 by 12 tyres on the title at (108, 280) and
		/// (134, 284), both turned by the same angle. The angle grows at different rates in three
		/// phases. The shine animation is added in the middle phase. After the counter passes 120
		/// it is reset, so a full cycle is 121 frames.
		/// </summary>
		public static void RenderTyreAnim(){
			int w=6;
			
			renderAnimCounter++;
			float tempRot;
			if(renderAnimCounter<=60){ //60 frames loading
				// renderAnimCounter/10 is integer division, so the spin rate rises in steps.
				// Frames 1 to 9 give 1 degree. Frame 15 gives 15*1*8+1 = 121. Frame 60 gives
				// 60*6*8+1 = 2881.
				tempRot=(renderAnimCounter*(renderAnimCounter/10)*8)+1;
			}
			else if(renderAnimCounter>60 && renderAnimCounter<=80){ //20 frames speedup
				// Frames 61 to 80 spin at 15 degrees per counter step, for example 70 gives 1050.
				// These are the only frames that call RenderShineAnim.
				tempRot=(renderAnimCounter*15);
				RenderShineAnim();				
			}
			else{ //slow down
				// (renderAnimCounter-100)/10 truncates toward zero. Frame 81 gives -1, so the
				// factor is 6 and the angle 81*6*20 = 9720. Frame 100 gives 10000. Frame 121 gives
				// a factor of 3 and an angle of 7260, before the counter is reset.
				tempRot=(renderAnimCounter*(5-((renderAnimCounter-100)/10))*20);
				// The reset follows the angle calculation, so frame 121 still draws with its own
				// angle. The next call increments the counter from 0 to 1 and restarts the first
				// phase.
				if(renderAnimCounter>120){ //restart the cycle
					renderAnimCounter=0;				
				}				
			}
			
			RenderingEngine.rdrEngine.setMaterialPass(4);
		
			float templateWidth=1024;
			float templateHeight=1024;				

			texCoords[0]=(0)/templateWidth; 
			texCoords[1]=(templateHeight-149)/templateHeight;
			texCoords[2]=(30)/templateWidth; 
			texCoords[3]=(templateHeight-149)/templateHeight;
			texCoords[4]=(0)/templateWidth; 
			texCoords[5]=(templateHeight-119)/templateHeight;
			texCoords[6]=(30)/templateWidth; 
			texCoords[7]=(templateHeight-119)/templateHeight;

			vertices[0].x=-w; vertices[0].y=-w; 
			vertices[1].x=w; vertices[1].y=-w; 
			vertices[2].x=-w; vertices[2].y=w; 
			vertices[3].x=w; vertices[3].y=w; 
			Matrix4x4 mat=Matrix4x4.TRS(new Vector3(108, 280, 0), Quaternion.Euler(0, 0, tempRot), new Vector3(1,1,1));
			GL.MultMatrix(mat);
			
			GL.Begin(GL.TRIANGLE_STRIP);	
			
			GL.Color(Color.white);	
			GL.TexCoord2(texCoords[0], texCoords[1]);
			GL.Vertex3(vertices[0].x, vertices[0].y, 0.0f);
			GL.TexCoord2(texCoords[2], texCoords[3]);
			GL.Vertex3(vertices[1].x, vertices[1].y, 0.0f);
			GL.TexCoord2(texCoords[4], texCoords[5]);
			GL.Vertex3(vertices[2].x, vertices[2].y, 0.0f);
			GL.TexCoord2(texCoords[6], texCoords[7]);
			GL.Vertex3(vertices[3].x, vertices[3].y, 0.0f);
			GL.End();
			
			// The second tyre reuses the texture coordinates and vertices from the first. Only its
			// matrix differs, set 26 units right and 4 up with the same rotation.
			mat=Matrix4x4.TRS(new Vector3(108+26, 280+4, 0), Quaternion.Euler(0, 0, tempRot), new Vector3(1,1,1));
			GL.MultMatrix(mat);
			
			GL.Begin(GL.TRIANGLE_STRIP);	
			
			GL.TexCoord2(texCoords[0], texCoords[1]);
			GL.Vertex3(vertices[0].x, vertices[0].y, 0.0f);
			GL.TexCoord2(texCoords[2], texCoords[3]);
			GL.Vertex3(vertices[1].x, vertices[1].y, 0.0f);
			GL.TexCoord2(texCoords[4], texCoords[5]);
			GL.Vertex3(vertices[2].x, vertices[2].y, 0.0f);
			GL.TexCoord2(texCoords[6], texCoords[7]);
			GL.Vertex3(vertices[3].x, vertices[3].y, 0.0f);
			GL.End();
		}		
		
		/// <summary>
		/// Moves a 14 by 14 sparkle along the title during frames 61 to 80, spinning and shrinking
		/// as it goes. The path climbs linearly to y 298 at x 120 and then runs level to about x
		/// 190.
		/// </summary>
		public static void RenderShineAnim(){
			int w=7;
			// Half the frames since 60, so frames 61 to 80 give 0.5 to 10. That moves posX from
			// 61.75 to 190 in 6.75-unit steps.
			float tempRotA=(renderAnimCounter-60)/2.0f;
			
			float posX=55+(13.5f*tempRotA);
			float posY;
			// Below x 120 the height climbs from 270 (at x 55) to 298 (at x 120). For frame 64,
			// posX is 82 and posY = 270 + 28*(1 - 38/65) ≈ 281.6. From x 120 on it stays at 298.
			if(posX<120)
				posY=270+(28*(1.0f-((120-posX)/65.0f)));
			else
				posY=298;
				
			// The scale falls from 1.48 at frame 61 to 1.1 at frame 80. The rotation in the matrix
			// below turns 18 degrees per frame, reaching 360 at frame 80.
			float tempScale=1.5f-((renderAnimCounter-60)/50.0f);
			
			RenderingEngine.rdrEngine.setMaterialPass(4);
		
			float templateWidth=1024;
			float templateHeight=1024;				

			texCoords[0]=(34)/templateWidth; 
			texCoords[1]=(templateHeight-149)/templateHeight;
			texCoords[2]=(66)/templateWidth; 
			texCoords[3]=(templateHeight-149)/templateHeight;
			texCoords[4]=(34)/templateWidth; 
			texCoords[5]=(templateHeight-117)/templateHeight;
			texCoords[6]=(66)/templateWidth; 
			texCoords[7]=(templateHeight-117)/templateHeight;

			vertices[0].x=-w; vertices[0].y=-w; 
			vertices[1].x=w; vertices[1].y=-w; 
			vertices[2].x=-w; vertices[2].y=w; 
			vertices[3].x=w; vertices[3].y=w; 
			Matrix4x4 mat=Matrix4x4.TRS(new Vector3(posX, posY, 0), Quaternion.Euler(0, 0, (renderAnimCounter-60)*18), new Vector3(tempScale, tempScale, 1));
			GL.MultMatrix(mat);
			
			GL.Begin(GL.TRIANGLE_STRIP);	
			
			GL.Color(Color.white);	
			GL.TexCoord2(texCoords[0], texCoords[1]);
			GL.Vertex3(vertices[0].x, vertices[0].y, 0.0f);
			GL.TexCoord2(texCoords[2], texCoords[3]);
			GL.Vertex3(vertices[1].x, vertices[1].y, 0.0f);
			GL.TexCoord2(texCoords[4], texCoords[5]);
			GL.Vertex3(vertices[2].x, vertices[2].y, 0.0f);
			GL.TexCoord2(texCoords[6], texCoords[7]);
			GL.Vertex3(vertices[3].x, vertices[3].y, 0.0f);
			GL.End();
		}			
		
		/// <summary>
		/// Stretches a 256 by 40 atlas strip across x -20 to 500 and y 50 to 95. It reaches 20
		/// units past each side of the 480-unit-wide layout.
		/// </summary>
		public static void RenderChecker(){ 
			RenderingEngine.rdrEngine.setMaterialPass(4);
		
			float templateWidth=1024;
			float templateHeight=1024;		
			
			texCoords[0]=(0)/templateWidth; 
			texCoords[1]=(templateHeight-254)/templateHeight;
			texCoords[2]=(256)/templateWidth; 
			texCoords[3]=(templateHeight-254)/templateHeight;
			texCoords[4]=(0)/templateWidth; 
			texCoords[5]=(templateHeight-214)/templateHeight;
			texCoords[6]=(256)/templateWidth; 
			texCoords[7]=(templateHeight-214)/templateHeight;

			vertices[0].x=-20; vertices[0].y=50; 
			vertices[1].x=500; vertices[1].y=50; 
			vertices[2].x=-20; vertices[2].y=95; 
			vertices[3].x=500; vertices[3].y=95; 
			Matrix4x4 mat=Matrix4x4.TRS(new Vector3(0, 0, 0), Quaternion.identity, new Vector3(1,1,1));
			GL.MultMatrix(mat);
			
			GL.Begin(GL.TRIANGLE_STRIP);	
			
			GL.Color(Color.white);	
			GL.TexCoord2(texCoords[0], texCoords[1]);
			GL.Vertex3(vertices[0].x, vertices[0].y, 0.0f);
			GL.TexCoord2(texCoords[2], texCoords[3]);
			GL.Vertex3(vertices[1].x, vertices[1].y, 0.0f);
			GL.TexCoord2(texCoords[4], texCoords[5]);
			GL.Vertex3(vertices[2].x, vertices[2].y, 0.0f);
			GL.TexCoord2(texCoords[6], texCoords[7]);
			GL.Vertex3(vertices[3].x, vertices[3].y, 0.0f);
			GL.End();
		}	
	}
}
