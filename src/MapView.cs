/*
 * Drives the tomb map screen. It plays a one-time story intro, slides the map in and out from a
 * side tab, turns taps on map regions into room loads, walks a "you are here" marker along a graph
 * of room and junction nodes, and runs a free-spins offer unlocked by an email code. Update
 * advances every sprite each frame and only starts a pending slide once all tracked sprites have
 * finished their queued actions. handleTap and Update both advance the intro state machine, while
 * Draw layers the map, its overlays, the popups and the intro on top of each other. Progress flags
 * in DataAdapter decide which doors, passages and prompts appear.
 */
using UnityEngine;
using System;
public class MapView : PuzzleGameView
{
	/// <summary>
	/// Passed to the click/tap icon tile map as a width argument when it is built in loadResources.
	/// </summary>
	private const float SCREEN_WIDTH = 1024f;
	private const float SCREEN_HEIGHT = 680f;
	
	/// <summary>
	/// Default speed for MoveElements and for the slideIn, slideOut and tabSlideOut requests;
	/// SetOut uses a far larger speed instead.
	/// </summary>
	private const float SLIDE_SPEED = 2.0f;
	/// <summary>
	/// Speed used when the intro header, letter and footer move from below the screen to its
	/// centre.
	/// </summary>
	private const float SCROLL_SPEED = 0.3f;
	
	/// <summary>
	/// show is the map fully on screen, tab is the map parked off screen with only its tab
	/// reachable, and tabOut is parked further out; slideIn, slideOut and tabSlideOut mark a move
	/// in progress and settle into show, tab and tabOut once it finishes.
	/// </summary>
	private enum State{show, slideIn, slideOut, tab, tabSlideOut, tabOut};
	/// <summary>
	/// Intro steps in order: the title logo, the header text, the letter, the footer text, a sand
	/// wipe, the first story popups, and then done, after which the map accepts ordinary taps.
	/// </summary>
	private enum IntroState{title, header, letter, footer, transition, firstPopups, done};
	
	/// <summary>
	/// Each value is also the index of its node in locationNodes, so this order must match the
	/// array slots filled in the constructor.
	/// </summary>
	public enum NodeNames
	{
		circleRoom,
		door3,
		door4,
		mayanRoom,
		raDoor,
		sarcophagusRoomA,
		sarcophagusRoomB,
		sphinxRoom,
		tunzamunnyDoor,
		startArea,
		junctionA,
		junctionB,
		junctionC,
		junctionD,
		bend1,
		bend2,
		bend3
	};
	
	/// <summary>
	/// Node of the path graph used by FindPath, placed at a map position and linked to its
	/// neighbouring nodes.
	/// </summary>
	private class LocationNode
	{
		public PhantomArrayList<LocationNode> connections;
		public PhantomPoint location;
		public NodeNames name;
		/// <summary>
		/// Hop count from the path start, filled in by FindPath; -1 marks a node not reached yet.
		/// </summary>
		public int distance;
		public LocationNode(NodeNames newName, float x, float y)
		{
			connections = new PhantomArrayList<LocationNode>();
			location = new PhantomPoint(x,y);
			this.name = newName;
			this.distance = -1;
		}
	};
	
	private Texture2D mapTex2D;
	protected PhantomTexture mapTexture;
	private PhantomSprite mapSprite;
	private Texture2D assetsTex2D;
	
	/// <summary>
	/// Absolute horizontal offset applied to all map elements: 0 when shown, -1 after slideOut and
	/// -1.125 after tabSlideOut. MoveElements turns the next target into a relative move, and
	/// FindPath adds it to node x positions so the marker stays on the shifted map.
	/// </summary>
	private float currentScrollOffset = 0;
	
	private PhantomSample closeMapSound;
	private PhantomSample openMapSound;
	private PhantomSample buttonPressSound;
	private PhantomSample blowingSandSound;
	
	/// <summary>
	/// Settled or in-progress slide state; Update changes it only after every tracked sprite has
	/// finished its queued actions.
	/// </summary>
	private State state;
	/// <summary>
	/// Set by the slide requests so that Update starts the stored move on the next frame where
	/// nothing is still animating.
	/// </summary>
	private bool movingX = false;
	private State nextState;
	private float nextMoveSpeed;
	
	private PhantomTexture pDoor3Closed_Texture;
	private PhantomTexture pDoor4Closed_Texture;
	private PhantomTexture pDoor5Closed_Texture;
	private PhantomTexture pHallways_Texture;
	private PhantomTexture pHiddenPassage_Texture;
	private PhantomTexture pMayanSlot_Texture;
	private PhantomTexture pMayanSlotDoor_Texture;
	private PhantomTexture pRichesOfRaUnlocked_Texture;
	private PhantomTexture pScrollMapTatter_Texture;
	private PhantomTexture mapTabMOPhantomTexture;
	private PhantomTexture pYouAreHereX_Texture;
	private PhantomTexture pYouAreHereLabel_Texture;
	
	private PhantomSprite pDoor3Closed_Sprite;
	private PhantomSprite pDoor4Closed_Sprite;
	private PhantomSprite pDoor5Closed_Sprite;
	private PhantomSprite pHallways_Sprite;
	private PhantomSprite pHiddenPassage_Sprite;
	private PhantomSprite pMayanSlot_Sprite;
	private PhantomSprite pMayanSlotDoor_Sprite;
	private PhantomSprite pRichesOfRaUnlocked_Sprite;
	private PhantomSprite pScrollMapTatter_Sprite;
	private PhantomSprite pYouAreHereX_Sprite;
	private PhantomSprite pYouAreHereLabel_Sprite;
	
	/// <summary>
	/// Seventeen slots, one for each NodeNames value; FindPath also loops with a fixed bound of 17.
	/// </summary>
	private LocationNode[] locationNodes = new LocationNode[17];
	/// <summary>
	/// Node the marker was last sent to; FindPath uses it as the next path start and then replaces
	/// it with the new target.
	/// </summary>
	private NodeNames lastNode = NodeNames.startArea;
	
	//intro
	private PhantomFont pAssignmentsFont;
	private Texture2D AssignmentsFontTexture;
	
	private PhantomWordWrapText introHeaderText;
	private PhantomWordWrapText introFooterText;
	private Texture2D MortyOpeningLetterTexture;
	private PhantomTexture introLetterTexture;
	private PhantomSprite introLetterSprite;
	private Texture2D IntroScreenTexture2D;
	private PhantomTexture introScreenPhantomTexture;
	private PhantomSprite introScreenSprite;
	private Texture2D IntroLogoTexture2D;
	private PhantomTexture introLogoPhantomTexture;
	private PhantomSprite introLogoSprite;
	
	private Texture2D blackSquareTexture2D;
	private PhantomTexture blackSquarePhantomTexture;
	private PhantomSprite blackSquareSprite;
	
	private Texture2D ClickTapIconsTexture2D;
	private PhantomTileMap clickTapIconsTileMap;
	private AnimatingTileMap clickTapIconsAnimatingTileMap;
	
	/// <summary>
	/// Millisecond timestamp taken when the title appears; Update advances the title after 3000 ms
	/// from it.
	/// </summary>
	private float introTimer;
	
	protected PhantomParticleSystem wipeParticleSystem;
	protected PhantomSprite wipeSprite;
	
	private PhantomTexture tunzamunnyHeadTexture;
	private PhantomSprite tunzamunnyHeadSprite;
	/// <summary>
	/// Updated every frame against the head sprite in Update.
	/// </summary>
	private PhantomSineAlphaModifier tunzamunnyModifier;
	
	private IntroState introState;
	
	// EMAIL BONUS
	private bool showingTwentyFiveFreeSpinsPopup = false;
	/// <summary>
	/// True once the unlock-code field and its graphic should show, either after a valid email is
	/// submitted or when one was submitted before the popup opened.
	/// </summary>
	private bool showingCodeEntry = false;
	/// <summary>
	/// Starts as the stored address and is then rewritten every GUI frame by the email text field
	/// in OnGUI.
	/// </summary>
	protected string playerEmail = DataAdapter.getString(DataAdapter.Flag.emailAddress);
	/// <summary>
	/// Text typed into the unlock-code field; it has to equal calculateCode's result exactly for
	/// the spins to be awarded.
	/// </summary>
	protected string enteredUnlockCode = string.Empty;
	
	private Texture2D TwentyFiveFreeSpinsButtonTexture2D;
	private PhantomTexture TwentyFiveFreeSpinsButtonPhantomTexture;
	private PhantomSprite TwentyFiveFreeSpinsButtonPhantomSprite;
	
	private Texture2D Get25FreeSpinsPopTexture2D;
	private PhantomTexture Get25FreeSpinsPopPhantomTexture;
	private PhantomSprite Get25FreeSpinsPopPhantomSprite;
	
	private Texture2D CodeEntryTexture2D;
	private PhantomTexture CodeEntryPhantomTexture;
	private PhantomSprite CodeEntryPhantomSprite;
	
	private Texture2D InvalidEmailMessageTexture2D;
	private PhantomTexture InvalidEmailMessagePhantomTexture;
	private PhantomSprite InvalidEmailMessagePhantomSprite;
	
	// GUI
	protected GUISkin mysteryTextGUISkin;
	
	/// <summary>
	/// Builds the path graph. Node positions are in the same 0-to-1 screen space used for the
	/// sprites, and each node is stored at the index equal to its NodeNames value.
	/// </summary>
	public MapView (PuzzleSlotGame psg) : base (psg)
	{
		//create nodes. locations are the centers
		locationNodes[0] = new LocationNode(NodeNames.circleRoom,.254f,.308f);
		locationNodes[1] = new LocationNode(NodeNames.door3,.639f,.469f);
		locationNodes[2] = new LocationNode(NodeNames.door4,.5580f,.469f);
		locationNodes[3] = new LocationNode(NodeNames.mayanRoom,0.433f,0.648f);
		locationNodes[4] = new LocationNode(NodeNames.raDoor,0.235f, 0.469f);
		locationNodes[5] = new LocationNode(NodeNames.sarcophagusRoomA,0.488f, 0.187f);
		locationNodes[6] = new LocationNode(NodeNames.sarcophagusRoomB,.356f, .2030f);
		locationNodes[7] = new LocationNode(NodeNames.sphinxRoom,0.254f, 0.559f);
		locationNodes[8] = new LocationNode(NodeNames.tunzamunnyDoor,0.5970f,0.429f);
		locationNodes[9] = new LocationNode(NodeNames.startArea,0.5970f,0.619f);
		locationNodes[10] = new LocationNode(NodeNames.junctionA,0.2559761f,0.4697452f);
		locationNodes[11] = new LocationNode(NodeNames.junctionB,0.3486056f,0.4697452f);
		locationNodes[12] = new LocationNode(NodeNames.junctionC,0.3984064f,0.4697452f);
		locationNodes[13] = new LocationNode(NodeNames.junctionD,0.5986056f,0.4697452f);
		locationNodes[14] = new LocationNode(NodeNames.bend1,0.4013994f,0.3439490f);
		locationNodes[15] = new LocationNode(NodeNames.bend2,0.4571713f,0.3439490f);
		locationNodes[16] = new LocationNode(NodeNames.bend3,0.3505976f,0.6433121f);
		
		//connect
		locationNodes[0].connections.PushBack(locationNodes[6]);
		locationNodes[0].connections.PushBack(locationNodes[10]);
		
		// Each link is added from both ends, and every node can be reached from every other, which
		// is what FindPath's backtracking depends on.
		locationNodes[1].connections.PushBack(locationNodes[13]);
		
		locationNodes[2].connections.PushBack(locationNodes[13]);
		locationNodes[2].connections.PushBack(locationNodes[12]);
		
		locationNodes[3].connections.PushBack(locationNodes[16]);
		
		locationNodes[4].connections.PushBack(locationNodes[10]);
		
		locationNodes[6].connections.PushBack(locationNodes[0]);
		
		locationNodes[5].connections.PushBack(locationNodes[15]);
		
		locationNodes[7].connections.PushBack(locationNodes[10]);
		
		locationNodes[8].connections.PushBack(locationNodes[13]);
		
		locationNodes[9].connections.PushBack(locationNodes[13]);
		
		locationNodes[10].connections.PushBack(locationNodes[4]);
		locationNodes[10].connections.PushBack(locationNodes[0]);
		locationNodes[10].connections.PushBack(locationNodes[11]);
		locationNodes[10].connections.PushBack(locationNodes[7]);
		
		locationNodes[11].connections.PushBack(locationNodes[10]);
		locationNodes[11].connections.PushBack(locationNodes[16]);
		locationNodes[11].connections.PushBack(locationNodes[12]);
		
		locationNodes[12].connections.PushBack(locationNodes[11]);
		locationNodes[12].connections.PushBack(locationNodes[14]);
		locationNodes[12].connections.PushBack(locationNodes[2]);
		
		locationNodes[13].connections.PushBack(locationNodes[2]);
		locationNodes[13].connections.PushBack(locationNodes[8]);
		locationNodes[13].connections.PushBack(locationNodes[1]);
		locationNodes[13].connections.PushBack(locationNodes[9]);
		
		locationNodes[14].connections.PushBack(locationNodes[12]);
		locationNodes[14].connections.PushBack(locationNodes[15]);
		
		locationNodes[15].connections.PushBack(locationNodes[14]);
		locationNodes[15].connections.PushBack(locationNodes[5]);
		
		locationNodes[16].connections.PushBack(locationNodes[3]);
		locationNodes[16].connections.PushBack(locationNodes[11]);
	}
	
	//======================
	// LOAD RESOURCES
	//======================
	public override void loadResources()
	{
		// Loads every texture, sprite, sound and font for the map, the intro and the email popups,
		// then picks the intro starting state from saved flags; it must run before Update or Draw
		// touch any of these fields.
		mapTex2D = (Texture2D) Resources.Load("Views/Map/Map");
		mapTexture = new PhantomTexture(mapTex2D, 1.0f, 1.0f, new PhantomRect(0,0,1.0f,1.0f));
		mapSprite = new PhantomSprite(mapTexture);
		mapSprite.SetPosition(0, 0);
		mapSprite.SetScale(1);
		
		assetsTex2D = (Texture2D) Resources.Load("Views/Map/Assets");
		
		// Each map overlay is a sub-rectangle of the shared Assets atlas, given in 0-to-1 texture
		// coordinates.
		pDoor3Closed_Texture = new PhantomTexture(assetsTex2D, 0.01171875f, 0.06764706f, new PhantomRect(0.9433594f, 0.0068359375f, 0.0234375f, 0.044921875f));
		pDoor4Closed_Texture = new PhantomTexture(assetsTex2D, 0.0068359375f, 0.06764706f, new PhantomRect(0.9707031f, 0.048828125f, 0.013671875f, 0.044921875f));
		// Shares its atlas rectangle with the door 3 texture and is shown at its own position near
		// the Ra door.
		pDoor5Closed_Texture = new PhantomTexture(assetsTex2D, 0.01171875f, 0.06764706f, new PhantomRect(0.9433594f, 0.0068359375f, 0.0234375f, 0.044921875f));
		pHallways_Texture = new PhantomTexture(assetsTex2D, 0.3486328f, 0.6485294f, new PhantomRect(0.00390625f, 0.001953125f, 0.6972656f, 0.43066406f));
		pHiddenPassage_Texture = new PhantomTexture(assetsTex2D, 0.034179688f, 0.05882353f, new PhantomRect(0.5839844f, 0.48046875f, 0.068359375f, 0.0390625f));
		pMayanSlot_Texture = new PhantomTexture(assetsTex2D, 0.1171875f, 0.16176471f, new PhantomRect(0.34570312f, 0.4345703f, 0.234375f, 0.107421875f));
		pMayanSlotDoor_Texture = new PhantomTexture(assetsTex2D, 0.0146484375f, 0.004411765f, new PhantomRect(0.9433594f, 0.001953125f, 0.029296875f, 0.0029296875f));
		pRichesOfRaUnlocked_Texture = new PhantomTexture(assetsTex2D, 0.16894531f, 0.21323529f, new PhantomRect(0.00390625f, 0.4345703f, 0.33789062f, 0.14160156f));
		pScrollMapTatter_Texture = new PhantomTexture(assetsTex2D, 0.1171875f, 0.9970588f, new PhantomRect(0.7050781f, 0.001953125f, 0.234375f, 0.6621094f));
		pYouAreHereX_Texture = new PhantomTexture(assetsTex2D, 0.048828125f, 0.066176474f, new PhantomRect(0.5839844f, 0.4345703f, 0.09765625f, 0.043945312f));
		pYouAreHereLabel_Texture = new PhantomTexture(assetsTex2D, 0.1015625f, 0.07647059f, new PhantomRect(0.359375f, 0.55859375f, 0.203125f, 0.05078125f));
		mapTabMOPhantomTexture = new PhantomTexture(assetsTex2D, 0.076171875f, 0.1764706f, new PhantomRect(0.7011719f, 0.67578125f, 0.15234375f, 0.1171875f));
		
		pRichesOfRaUnlocked_Sprite = new PhantomSprite(pRichesOfRaUnlocked_Texture);
		pRichesOfRaUnlocked_Sprite.SetMidPosition(0.14404297f, 0.46985295f);
		
		pDoor3Closed_Sprite = new PhantomSprite(pDoor3Closed_Texture);
		pDoor3Closed_Sprite.SetMidPosition(0.6640625f, 0.46911764f);
		pDoor4Closed_Sprite = new PhantomSprite(pDoor4Closed_Texture);
		pDoor4Closed_Sprite.SetMidPosition(0.5366211f, 0.46911764f);
		pDoor5Closed_Sprite = new PhantomSprite(pDoor5Closed_Texture);
		pDoor5Closed_Sprite.SetMidPosition(0.22509766f, 0.46911764f);
		pHallways_Sprite = new PhantomSprite(pHallways_Texture);
		pHallways_Sprite.SetMidPosition(0.35498047f, 0.43161765f);
		pHiddenPassage_Sprite = new PhantomSprite(pHiddenPassage_Texture);
		pHiddenPassage_Sprite.SetMidPosition(0.33544922f, 0.21470588f);
		pMayanSlot_Sprite = new PhantomSprite(pMayanSlot_Texture);
		pMayanSlot_Sprite.SetMidPosition(0.4790039f, 0.8360294f);
		pMayanSlotDoor_Sprite = new PhantomSprite(pMayanSlotDoor_Texture);
		pMayanSlotDoor_Sprite.SetMidPosition(0.4790039f, 0.8360294f);
		pScrollMapTatter_Sprite = new PhantomSprite(pScrollMapTatter_Texture);
		// Positioned by its corner at x = 1, so it starts at the right edge of the map and moves
		// with it during slides.
		pScrollMapTatter_Sprite.SetPosition(1, 0.0f);
		pYouAreHereX_Sprite = new PhantomSprite(pYouAreHereX_Texture);
		pYouAreHereX_Sprite.SetMidPosition(0.597f, 0.619f);		
		pYouAreHereLabel_Sprite = new PhantomSprite(pYouAreHereLabel_Texture);
		pYouAreHereLabel_Sprite.SetMidPosition(0.6653594f, 0.619f);
		
		// The label only shows before the player has left the start area and before door 3 is
		// opened; FindPath hides it as well.
		if(DataAdapter.getInt(DataAdapter.Flag.lastArea) != 0 || DataAdapter.getBool(DataAdapter.Flag.door3Opened))
		{
			pYouAreHereLabel_Sprite.SetVisible(false);
		}
		
		// All four samples are built the same way and loaded from Resources by path.
		closeMapSound = new PhantomSample(true);
		closeMapSound.LoadSound("Sounds/CloseMap");
		openMapSound = new PhantomSample(true);
		openMapSound.LoadSound("Sounds/OpenMap");
		buttonPressSound = new PhantomSample(true);
		buttonPressSound.LoadSound("Sounds/ButtonPress");
		blowingSandSound = new PhantomSample(true);
		blowingSandSound.LoadSound("Sounds/BlowingSand");
		
		//==================
		// INTRO
		//==================
		int[] arial16WidthData = new int[]{ 
			9,9,9,9,9,9,9,9,
			9,0,0,9,9,0,9,9,
			9,9,9,9,9,9,9,9,
			9,9,9,9,9,9,9,9,
			9,6,9,17,13,24,21,5,
			8,8,13,17,7,7,6,14,
			15,7,13,14,14,13,13,13,
			13,13,6,7,17,17,17,11,
			25,20,13,16,16,13,12,19,
			18,7,10,17,13,22,20,21,
			12,22,15,11,16,19,19,23,
			17,16,14,7,14,7,14,13,
			9,12,14,11,14,11,8,12,
			14,7,7,13,7,20,14,14,
			14,14,10,9,9,14,12,17,
			12,14,10,9,14,9,15,9,
			16,9,6,14,11,25,14,14,
			9,31,11,7,24,9,14,9,
			9,6,6,11,11,9,13,25,
			9,25,9,7,21,9,10,16,
			9,6,11,14,17,16,14,10,
			9,19,8,12,17,7,19,9,
			10,17,10,10,9,14,14,6,
			9,10,9,12,22,22,22,11,
			20,20,20,20,20,20,23,16,
			13,13,13,13,7,7,7,7,
			16,20,21,21,21,21,21,17,
			21,19,19,19,19,16,13,14,
			12,12,12,12,12,12,18,11,
			11,11,11,11,7,7,7,7,
			14,14,14,14,14,14,14,17,
			14,14,14,14,14,14,14,14,
			};
			//account for 153, 32, 95
			for(int i = 0; i < 256; ++i)
			{
				// Walking the 256 entries: entry 153 is set to 32 and then incremented to 33,
				// entries 32 and 95 stay as listed, and every other entry gains 1. The table holds
				// 32 rows of 8, which matches the loop bound.
				if(i == 153)
				{
					arial16WidthData[i] = 32;
				}
				if(i != 32 && i != 95)
					arial16WidthData[i]+=1;
			}
		
		AssignmentsFontTexture = (Texture2D)Resources.Load("Textures/AssignmentsFont");
		// Builds the font from the AssignmentsFont texture; the adjusted width table is passed
		// next with its 256 entries.
		pAssignmentsFont = new PhantomFont(AssignmentsFontTexture, 32, 32, 16, 512, 512);
		pAssignmentsFont.AddStandardAsciiCharacters(arial16WidthData, 256);
		
		// Wraps inside a rectangle covering the middle 80 percent of the screen; the footer below
		// uses the same rectangle.
		introHeaderText = new PhantomWordWrapText(pAssignmentsFont, new PhantomRect(0.1f, 0.1f, 0.8f, 0.8f));
		introHeaderText.SetText("Uncle Morty has always been a strange duck. Other than that, " +
		                               "he's your favorite uncle. You only ever saw him at Christmas, and when he showed up he had a " +
		                               "basketful of wild tales and strange objects from his digs across the world. Uncle Morty was an " +
		                               "archaeologist, specializing in pyramids. Despite the fact that he was a total crackpot, Morty found "+
		                               "some strange and sometimes rare items of antiquity. Strangest of all was a flat medallion shaped like a cat. "+
		                               "Uncle Morty gave it to you only after you agreed to save it for him should he ever ask for it to be returned to him " +
		                               ". As odd as this request was, you made the promise and kept it for all these years.\n\n" +
		                               "It's a good thing you saved it after all. The day before your birthday, a strange letter arrived in the mail. It was dirty, "+
		                               "crumpled, and smelled of garbage. Opening it revealed a mystifying letter from dear old Uncle Morty and a wad of hundred dollar bills.");
		introHeaderText.SetColor(new PhantomColor( 1.0f, 1.0f, 1.0f, 1.0f ));
		
		introFooterText = new PhantomWordWrapText(pAssignmentsFont, new PhantomRect(0.1f, 0.1f, 0.8f, 0.8f));
		introFooterText.SetText("After a quick internet search, you discover that those coordinates lead to a " +
		"location right outside of Cairo, Egypt, near the Pyramids and the Sphinx. " +
		"As crazy as this sounds, maybe it's best if you follow Uncle Morty's directions. " +
		"Time to book a flight and see what the weather in Egypt is like this time of year.");
		introFooterText.SetColor(new PhantomColor(1f, 1f, 1f, 1f));
		
		MortyOpeningLetterTexture = (Texture2D)Resources.Load("Textures/MortyOpeningLetter");
		introLetterTexture = new PhantomTexture(MortyOpeningLetterTexture, 1.0f, 1.5058824f);
		introLetterSprite = new PhantomSprite(introLetterTexture);
		introLetterSprite.SetMidPosition( 0.5f, 0.5f);
		
		IntroScreenTexture2D = (Texture2D)Resources.Load("Textures/IntroScreen");
		introScreenPhantomTexture = new PhantomTexture(IntroScreenTexture2D);
		introScreenSprite = new PhantomSprite(introScreenPhantomTexture);
		introScreenSprite.SetMidPosition( 0.5f, 0.5f);
		
		IntroLogoTexture2D = (Texture2D) Resources.Load("Textures/IntroLogo");
		introLogoPhantomTexture = new PhantomTexture(IntroLogoTexture2D, 1.0f, 0.7529412f);
		introLogoSprite = new PhantomSprite(introLogoPhantomTexture);
		introLogoSprite.SetMidPosition( 0.5f, 0.5f);
		
		wipeParticleSystem = new PhantomParticleSystem();
		wipeParticleSystem.LoadFromEFXFile("Particles/NeoSandTransition", "Particles/");
		wipeSprite = new PhantomSprite(wipeParticleSystem);
		wipeSprite.SetMidPosition( 0.0f, 0.5f);
		
		blackSquareTexture2D = (Texture2D) Resources.Load("Textures/blackSquare");
		blackSquarePhantomTexture = new PhantomTexture(blackSquareTexture2D);
		blackSquareSprite = new PhantomSprite(blackSquarePhantomTexture);
		blackSquareSprite.SetMidPosition( 0.5f, 0.5f);
		blackSquareSprite.SetFadeLevel(0.0f);
		
		ClickTapIconsTexture2D = (Texture2D)Resources.Load ("FinalStory/ClickTapIcons");
		// Sheet of click/tap frames; the animating wrapper cycles frames 6 to 11 at 15 frames per
		// second and starts right away.
		clickTapIconsTileMap = new PhantomTileMap(ClickTapIconsTexture2D, 0.125f, 0.18823529f, 128.0f, 128.0f, 6, 2, 1, SCREEN_WIDTH, 256);
		clickTapIconsAnimatingTileMap = new AnimatingTileMap( clickTapIconsTileMap, 6, 11, 15.0f );
		clickTapIconsAnimatingTileMap.StartAnimating();
		
		tunzamunnyHeadTexture = new PhantomTexture(assetsTex2D, 0.107421875f, 0.20588236f, PhantomUtil.CreateRectFromCenterCoord(0.111328125f,0.65625f,0.21484375f,0.13671875f));
		tunzamunnyHeadSprite = new PhantomSprite(tunzamunnyHeadTexture);
		tunzamunnyHeadSprite.SetMidPosition(0.5957031f, 0.29705882f);
		// Drives the head's alpha along a sine wave; the head is set fully faded once its room has
		// been visited or its region tapped.
		tunzamunnyModifier = new PhantomSineAlphaModifier(1000.0f, 1.0f, 0.0f);

		if(DataAdapter.getBool(DataAdapter.Flag.tunzamunnyRoomVisited))
		{
			tunzamunnyHeadSprite.SetFadeLevel(0.0f);
		}
		
		// When the flag is set, every intro element is faded out and the state goes straight to
		// done, so Update and handleTap skip the intro.
		if(DataAdapter.getBool(DataAdapter.Flag.notFreshLoad))
		{
			introHeaderText.SetFadeLevel(0.0f);
			introFooterText.SetFadeLevel(0.0f);
			introLetterSprite.SetFadeLevel(0.0f);
			introLogoSprite.SetFadeLevel(0.0f);
			introScreenSprite.SetFadeLevel(0.0f);
			introState = IntroState.done;
		}
		else
		{
			// First run: header, letter and footer start below the screen (y above 1) and are
			// later moved up to the centre by taps.
			introHeaderText.SetMidPosition( 0.5f, 1.35f);
			introLetterSprite.SetMidPosition( 0.5f, 1.75f);
			introFooterText.SetMidPosition( 0.5f, 1.15f);
			
			introScreenSprite.SetMidPosition( 0.5f, 0.5f);
			
			introState = IntroState.title;
			
			introTimer = PhantomUtil.PhantomGetTimeMS();
		}
		
		//======================
		// EMAIL BONUS
		//======================
		TwentyFiveFreeSpinsButtonTexture2D = (Texture2D) Resources.Load("Emails/25FreeSpinsButton");
		TwentyFiveFreeSpinsButtonPhantomTexture = new PhantomTexture(TwentyFiveFreeSpinsButtonTexture2D, 0.125f, 0.18823529f);
		TwentyFiveFreeSpinsButtonPhantomSprite = new PhantomSprite(TwentyFiveFreeSpinsButtonPhantomTexture);
		TwentyFiveFreeSpinsButtonPhantomSprite.SetMidPosition(0.9375f, 0.90588236f);
		// The offer button shows only for players without unlimited spins who have not already
		// been awarded the free spins.
		TwentyFiveFreeSpinsButtonPhantomSprite.SetVisible(DataAdapter.getUnlimitedSpins() == false && DataAdapter.getBool(DataAdapter.Flag.freeSpinsAwarded) == false);
		
		Get25FreeSpinsPopTexture2D = (Texture2D) Resources.Load("Emails/Get25FreeSpinsPop");
		Get25FreeSpinsPopPhantomTexture = new PhantomTexture(Get25FreeSpinsPopTexture2D, 0.578125f, 0.88235295f);
		Get25FreeSpinsPopPhantomSprite = new PhantomSprite(Get25FreeSpinsPopPhantomTexture);
		Get25FreeSpinsPopPhantomSprite.SetMidPosition(0.5f, 0.5f);
		Get25FreeSpinsPopPhantomSprite.SetVisible(false);
		
		CodeEntryTexture2D = (Texture2D) Resources.Load("Emails/CodeEntry");
		CodeEntryPhantomTexture = new PhantomTexture(CodeEntryTexture2D, 0.578125f, 0.3779412f);
		CodeEntryPhantomSprite = new PhantomSprite(CodeEntryPhantomTexture);
		CodeEntryPhantomSprite.SetMidPosition(0.5f, 0.75220585f);
		CodeEntryPhantomSprite.SetVisible(false);
		
		InvalidEmailMessageTexture2D = (Texture2D) Resources.Load("Emails/InvalidEmailMessage");
		InvalidEmailMessagePhantomTexture = new PhantomTexture(InvalidEmailMessageTexture2D, 0.25f, 0.09411765f);
		InvalidEmailMessagePhantomSprite = new PhantomSprite(InvalidEmailMessagePhantomTexture);
		InvalidEmailMessagePhantomSprite.SetMidPosition(0.5f, 0.75f);
		InvalidEmailMessagePhantomSprite.SetVisible(false);
		
		mysteryTextGUISkin = (GUISkin) Resources.Load("MenuAssets/mysteryTextGUISkin");
	}
	
	/// <summary>
	/// Queues the two opening story popups; only the first one takes the delay, and Update waits
	/// until PopupText has none left before queuing the next part.
	/// </summary>
	void QueueIntroPopups(float delay)
	{
		PopupText.showPopup("The coordinates led you to an abandoned archaeological dig at the base of a pyramid. " +
		                    "At the bottom of the dig was a small sinkhole.", delay);
		PopupText.showPopup("Right inside the sinkhole, carved out of the rock, was a shape that matched" +
		                           " the golden cat exactly. When you placed the cat into the hole and pressed on it something frightening happened.");
	}
	
	/// <summary>
	/// Starts a dust effect, then queues two more story popups and an arrow pointing at the Sphinx
	/// room, each with a 1000 ms value.
	/// </summary>
	void QueueIntroPopups2(float delay)
	{
		mainGame.QueueDustParticle(PhantomUtil.PhantomGetTimeMS(), 1000.0f);
		PopupText.showPopup("The sand at your feet began vibrating slightly, and stone steps slowly began to fill up the sinkhole. " +
		                    "When you took the steps you discovered a relatively undisturbed tomb.", 1000.0f);
		PopupText.showPopup("As soon as you were inside, you saw at the end of the hall, of all things, a slot machine!" +
		                           "  Why would there be a slot machine here?  Stranger and stranger.  It didn't take you long to decide to check things out.", 1000.0f);
		PopupText.showArrowRightPopup("Click the Sphinx", 1000.0f, 0.34f, 0.29f);
	}
	
	//======================
	// UPDATE
	//======================
	public override void Update()
	{
		// stop ends up true only if every tracked sprite has finished its queued actions; the head
		// sprite, the popup sprites and the tap icons are updated but never counted, so their
		// animations cannot hold back a slide.
		bool stop = true;
		mapSprite.Update();
		if(!mapSprite.ActionsComplete())
		{
			stop = false;
		}
		
		pDoor3Closed_Sprite.Update();
		if(!pDoor3Closed_Sprite.ActionsComplete())
		{
			stop = false;
		}
		
		pDoor4Closed_Sprite.Update();
		if(!pDoor4Closed_Sprite.ActionsComplete())
		{
			stop = false;
		}
		
		pDoor5Closed_Sprite.Update();
		if(!pDoor5Closed_Sprite.ActionsComplete())
		{
			stop = false;
		}
		
		pHallways_Sprite.Update();
		if(!pHallways_Sprite.ActionsComplete())
		{
			stop = false;
		}
		
		pHiddenPassage_Sprite.Update();
		if(!pHiddenPassage_Sprite.ActionsComplete())
		{
			stop = false;
		}
		
		pMayanSlotDoor_Sprite.Update();
		if(!pMayanSlotDoor_Sprite.ActionsComplete())
		{
			stop = false;
		}
		
		pMayanSlot_Sprite.Update();
		if(!pMayanSlot_Sprite.ActionsComplete())
		{
			stop = false;
		}
		
		pYouAreHereX_Sprite.Update();
		if(!pYouAreHereX_Sprite.ActionsComplete())
		{
			stop = false;
		}
		
		pYouAreHereLabel_Sprite.Update();
		if(!pYouAreHereLabel_Sprite.ActionsComplete())
		{
			stop = false;
		}

		pScrollMapTatter_Sprite.Update();
		if(!pScrollMapTatter_Sprite.ActionsComplete())
		{
			stop = false;
		}
		
		pRichesOfRaUnlocked_Sprite.Update();
		if(!pRichesOfRaUnlocked_Sprite.ActionsComplete())
		{
			stop = false;
		}
		
		introHeaderText.Update();
		if(!introHeaderText.ActionsComplete())
		{
			stop = false;
		}
		
		introFooterText.Update();
		if(!introFooterText.ActionsComplete())
		{
			stop = false;
		}
		
		introLetterSprite.Update();
		if(!introLetterSprite.ActionsComplete())
		{
			stop = false;
		}
		
		introScreenSprite.Update();
		if(!introScreenSprite.ActionsComplete())
		{
			stop = false;
		}
		
		introLogoSprite.Update();
		if(!introLogoSprite.ActionsComplete())
		{
			stop = false;
		}
		
		wipeSprite.Update();
		if(!wipeSprite.ActionsComplete())
		{
			stop = false;
		}
		
		blackSquareSprite.Update();
		if(!blackSquareSprite.ActionsComplete())
		{
			stop = false;
		}
		
		tunzamunnyHeadSprite.Update();
		tunzamunnyModifier.Update(tunzamunnyHeadSprite);
		
		// EMAIL BONUS
		TwentyFiveFreeSpinsButtonPhantomSprite.Update();
		if(!TwentyFiveFreeSpinsButtonPhantomSprite.ActionsComplete())
		{
			stop = false;
		}
		
		Get25FreeSpinsPopPhantomSprite.Update();
		CodeEntryPhantomSprite.Update();
		InvalidEmailMessagePhantomSprite.Update();
		
		clickTapIconsAnimatingTileMap.Update();
		
		// Only title, transition and firstPopups advance on their own here; header, letter and
		// footer wait for taps in handleTap.
		switch(introState)
		{
		case IntroState.title:
			// Auto-advances the title after 3 seconds; the same branch runs in handleTap when the
			// player taps first.
			if(PhantomUtil.PhantomGetTimeMS() - introTimer >= 3000.0f)
			{
				introLogoSprite.QueueFade( PhantomUtil.PhantomGetTimeMS(), 0.0f, 500.0f );
				
				// Players who already saw the story scroll skip the header, letter and footer and
				// go straight to the sand wipe.
				if(DataAdapter.getBool(DataAdapter.Flag.introScrollShown))
				{
					//change state
					introState = IntroState.transition;
					// The wipe starts 500 ms later, once the logo fade has finished, and crosses
					// the screen from x = 0 to x = 1 in 3000 ms.
					wipeSprite.QueueStartAnimation(PhantomUtil.PhantomGetTimeMS() + 500.0f);
					wipeSprite.QueueMove(PhantomUtil.PhantomGetTimeMS() + 500.0f, new PhantomPoint(0.0f, 0.5f), new PhantomPoint(1.0f, 0.5f), 3000.0f);
					wipeSprite.QueuePlaySound(PhantomUtil.PhantomGetTimeMS() + 500.0f, blowingSandSound);
					
					// Animates the intro screen's clip rectangle from x = 0 to x = 1 over the same
					// 3000 ms, so the screen is uncovered behind the wipe.
					introScreenSprite.QueueAnimatedClip( PhantomUtil.PhantomGetTimeMS() + 500.0f, new PhantomRect(0f, 0.0f, 0.0f, 0.0f), new PhantomRect(1.0f, 0.0f, 0.0f, 0.0f), 3000.0f );
				}
				else
				{
					// Setting the flag first means any later launch takes the short wipe-only
					// branch above.
					DataAdapter.setBool(DataAdapter.Flag.introScrollShown, true);
					introState = IntroState.header;
					introHeaderText.QueueMoveAtSpeed( PhantomUtil.PhantomGetTimeMS() + 500.0f, introHeaderText.GetMidPosition(), new PhantomPoint( 0.5f, 0.5f ), SCROLL_SPEED);
					
					// Dims the map behind the story text to 80 percent black.
					blackSquareSprite.QueueFade(PhantomUtil.PhantomGetTimeMS(), 0.8f, 500.0f);
				}
			}
			
			break;
		case IntroState.header:
			break;
		case IntroState.letter:
			break;
		case IntroState.footer:
			break;
		case IntroState.transition:
			// Waits for the wipe to finish its move before choosing what follows.
			if(wipeSprite.ActionsComplete())
			{
				//start intro popups
				if(!DataAdapter.getBool(DataAdapter.Flag.introPopupShown))
				{
					// First completion: shows the opening popups and records the time as the start
					// of the daily-bonus period.
					introState = IntroState.firstPopups;
					//show intro popups after second part. we only need two parts since we dont let them go back
					QueueIntroPopups(0.0f);
					
					DataAdapter.setBool(DataAdapter.Flag.introScrollShown, true);
					
					//daily bonus: 10 spins a day
					PlayerPrefs.SetString("lastFreeSpins", DateTime.Now.Ticks.ToString());
				}
				else
				{
					// Later launches finish the intro here and check the daily bonus.
					introState = IntroState.done;
					//daily bonus: 10 spins a day
					if(System.Convert.ToBoolean(DataAdapter.getBool(DataAdapter.Flag.introPopupShown)))
					{
						// Compares tick counts: with 864000000000 ticks in a day, a stored time 25
						// hours ago passes and one 23 hours ago does not. A missing key defaults
						// to the current time, so the difference is about zero and no spins are
						// awarded.
						if(DateTime.Now.Ticks - Convert.ToInt64(PlayerPrefs.GetString("lastFreeSpins", DateTime.Now.Ticks.ToString())) >= TimeSpan.TicksPerDay)
						{
							
							// Awards the 10 spins and restarts the 24-hour period from now.
							DataAdapter.adjustSpinsRemaining(10);
							PlayerPrefs.SetString("lastFreeSpins", DateTime.Now.Ticks.ToString());
							
							PopupText.showPopup("You have been awarded 10 spins for your daily bonus. Come back tomorrow for 10 more!");
						}
					}
				}
			}
			break;
		case IntroState.firstPopups:
			//check to see if first popups are done
			if(!PopupText.HasPopup())
			{
				// Reached once PopupText has no popups left, then queues the second part and
				// records that the intro popups were shown.
				introState = IntroState.done;
				
				QueueIntroPopups2(0.0f);
				
				DataAdapter.setBool(DataAdapter.Flag.introPopupShown, true);
			}
			break;
		case IntroState.done:
			break;
		}
		
		//check for release
		if(stop)
		{
			// A slide was requested; start its move now, when nothing else is animating.
			if(movingX)
			{
				movingX = false;
				// Targets are absolute offsets: 0 shows the map, -1 moves it off screen, and
				// -1.125 moves it a further eighth of the screen out.
				if(nextState == State.slideIn)
				{
					MoveElements(0.0f, 0.0f, nextMoveSpeed);
				}
				else if(nextState == State.slideOut)
				{
					MoveElements(-1.0f, 0.0f, nextMoveSpeed);
				}
				else if(nextState == State.tabSlideOut)
				{
					MoveElements(-1.125f, 0.0f, nextMoveSpeed);
				}
				// The state becomes the in-progress value; it settles on a later frame once this
				// move completes.
				state = nextState;
			}
			else
			{
				// No pending request and all movement finished, so an in-progress state settles to
				// its resting state.
				if(state == State.slideIn)
				{
					state = State.show;
					// The map is fully shown at this point and mainGame.UnloadView is called.
					mainGame.UnloadView();
				}
				else if(state == State.slideOut)
				{
					state = State.tab;
				}
				else if(state == State.tabSlideOut)
				{
					state = State.tabOut;	
				}
			}
		}

		// One-shot prompts: each flag is cleared right after its popup is shown, so the prompt
		// appears once per time the flag is set.
		if(state == State.show)
		{
			if(DataAdapter.getBool(DataAdapter.Flag.promptDoorClick))
			{
				PopupText.showArrowRightPopup("Click the door", 100.0f, 0.325f, 0.475f);
				DataAdapter.setBool(DataAdapter.Flag.promptDoorClick, false);
			}
			if(DataAdapter.getBool(DataAdapter.Flag.promptCircleRoomClick))
			{
				PopupText.showArrowLeftMidPopup("Visit this room", 300.0f, 0.5f, 0.26f);
				DataAdapter.setBool(DataAdapter.Flag.promptCircleRoomClick, false);
			}
		}
	}
	
	//======================
	// DRAW
	//======================
	public override void Draw()
	{
		// Painter's order: the map first, then door and passage overlays, then markers, popups,
		// the intro layers, and the wipe last over everything.
		mapSprite.Draw();
		
		//Closed doors
		if(DataAdapter.getBool(DataAdapter.Flag.tutorialDoorOpen))
		{
			// Once the tutorial door is open, the hallways show along with whichever passages,
			// slots and the Ra door art the progress flags allow; before that only the closed door
			// 4 is drawn.
			pHallways_Sprite.Draw();
			if(DataAdapter.getBool(DataAdapter.Flag.circleRoomSecretDoorOpen))
			{
				pHiddenPassage_Sprite.Draw();
			}
			pMayanSlotDoor_Sprite.Draw();
			if(DataAdapter.getBool(DataAdapter.Flag.mayanClimberUnlocked))
			{
				pMayanSlot_Sprite.Draw();
			}
			if(DataAdapter.getBool(DataAdapter.Flag.RaDoorOpen))
			{
				pRichesOfRaUnlocked_Sprite.Draw();
			}
			else
			{
				pDoor5Closed_Sprite.Draw();
			}
		}
		else
		{
			pDoor4Closed_Sprite.Draw();
		}
		
		// Drawn in every case; door 3's tap handling checks the door3Opened flag separately.
		pDoor3Closed_Sprite.Draw();
		
		//fountain
		tunzamunnyHeadSprite.Draw();
		
		// EMAIL BONUS
		TwentyFiveFreeSpinsButtonPhantomSprite.Draw();
		
		//map bits
		pYouAreHereX_Sprite.Draw();
		pYouAreHereLabel_Sprite.Draw();
		pScrollMapTatter_Sprite.Draw();

		// Hover highlight for the map tab, using the same rectangle that handleTap tests to slide
		// the map back in.
		if(state == State.tab && introState == IntroState.done)
		{
			Vector2 pos = PhantomUtil.GetCurrentMouseCoord();
			if(pos.x > 0.0f && pos.y > 0.7105f && pos.x < 0.07982f && pos.y < 0.907f)
			{
				mapTabMOPhantomTexture.DrawMid(0.03600375f, 0.8237353f, null);
			}
		}
		
		// EMAIL BONUS
		Get25FreeSpinsPopPhantomSprite.Draw();
		CodeEntryPhantomSprite.Draw();
		InvalidEmailMessagePhantomSprite.Draw();
		
		// INTRO
		introScreenSprite.Draw();
		// Intro layers come after the map and popups so they cover them while the intro runs;
		// faded elements stay drawn but are not visible.
		blackSquareSprite.Draw();
		introLetterSprite.Draw();
		introHeaderText.Draw();
		introFooterText.Draw();
		introLogoSprite.Draw();
		// The tap prompt icon shows only during header, letter and footer, and only once the
		// letter and both texts have stopped moving.
		switch(introState)
		{
		case IntroState.header:
		case IntroState.letter:
		case IntroState.footer:
			if(introLetterSprite.ActionsComplete() && introHeaderText.ActionsComplete() && introFooterText.ActionsComplete())
			{
				clickTapIconsAnimatingTileMap.DrawMid(0.9375f, 0.90588236f, null);
			}
			break;
		}
		
		// Drawn last so the sand wipe covers everything while it crosses the screen.
		wipeSprite.Draw();
	}
	
	//======================
	// INPUT
	//======================
	public override bool handleInput()
	{
		//EMAIL BONUS
		if(showingTwentyFiveFreeSpinsPopup)
		{
			// mouse clicked
			if(Input.GetMouseButtonDown(0))
			{
				// Hit areas for the popup's close, submit-email and submit-code buttons, in the
				// same 0-to-1 coordinates as GetCurrentMouseCoord.
				PhantomRect popCloseButtonRect = new PhantomRect(0.7352085f, 0.06206897f, 0.047526717f, 0.068965524f);
				PhantomRect popSubmitEmailButtonRect = new PhantomRect(0.3676043f, 0.5741379f, 0.27740064f, 0.0982759f);
				PhantomRect popSubmitUnlockCodeButtonRect = new PhantomRect(0.3123181f, 0.8017241f, 0.3870029f, 0.08965522f);
				
				// close pop up button
				if(popCloseButtonRect.Contains(PhantomUtil.GetCurrentMouseCoord()))
				{
					// Closing hides every popup part and restores the offer button; the typed
					// email and code are kept.
					showingTwentyFiveFreeSpinsPopup = false;
					TwentyFiveFreeSpinsButtonPhantomSprite.SetVisible(true);
					CodeEntryPhantomSprite.SetVisible(false);
					Get25FreeSpinsPopPhantomSprite.SetVisible(false);
					InvalidEmailMessagePhantomSprite.SetVisible(false);
				}
				// submit email button
				else if(popSubmitEmailButtonRect.Contains(PhantomUtil.GetCurrentMouseCoord()))
				{
					// A valid address shows the code field, hides any error and stores the address
					// and the submitted flag.
					if(EmailIsValid())
					{
						InvalidEmailMessagePhantomSprite.SetVisible(false);
						CodeEntryPhantomSprite.SetVisible(true);
						showingCodeEntry = true;
						
						DataAdapter.setString(DataAdapter.Flag.emailAddress, playerEmail);
						DataAdapter.setBool(DataAdapter.Flag.emailSubmitted, true);
						
						// get code from server
						WWW getCode = new WWW("http://www.slot-codes.example/slotmysterym1/getcode.php?email=" + WWW.EscapeURL(playerEmail));
					}
					else
					{
						// An invalid address shows the error message and hides the code field.
						InvalidEmailMessagePhantomSprite.SetVisible(true);
						CodeEntryPhantomSprite.SetVisible(false);
						showingCodeEntry = false;
					}
				}
				// submit unlock code button
				else if(showingCodeEntry && popSubmitUnlockCodeButtonRect.Contains(PhantomUtil.GetCurrentMouseCoord()))
				{
					// The expected code comes from the stored address, which is only saved on a
					// valid submit, not from the text field.
					string newCode = calculateCode(DataAdapter.getString(DataAdapter.Flag.emailAddress));
					
					// Exact match required; a wrong code leaves the popup open with no message.
					if(newCode.Equals(enteredUnlockCode))
					{
						showingTwentyFiveFreeSpinsPopup = false;
						
						CodeEntryPhantomSprite.SetVisible(false);
						Get25FreeSpinsPopPhantomSprite.SetVisible(false);
						
						DataAdapter.adjustSpinsRemaining(25);
						DataAdapter.setBool(DataAdapter.Flag.freeSpinsAwarded, true);
						PopupText.showPopup("25 free spins awarded!");
					}
				}
			}
			
			// While the popup is open all input is consumed here and never reaches
			// base.handleInput.
			return true;
		}
		//EMAIL BONUS
		
		return base.handleInput();
	}

	//======================
	// TAP WHEE
	//======================
	public override bool handleTap(float x, float y)
	{
		//INTRO
		switch(introState)
		{
		// Tapping the title skips the 3-second wait and takes the same branch as the auto-advance
		// in Update.
		case IntroState.title:
			introLogoSprite.QueueFade( PhantomUtil.PhantomGetTimeMS(), 0.0f, 500.0f );
			if(DataAdapter.getBool(DataAdapter.Flag.introScrollShown))
			{
				//change state
				introState = IntroState.transition;
				wipeSprite.QueueStartAnimation(PhantomUtil.PhantomGetTimeMS() + 500.0f);
				wipeSprite.QueueMove(PhantomUtil.PhantomGetTimeMS() + 500.0f, new PhantomPoint(0.0f, 0.5f), new PhantomPoint(1.0f, 0.5f), 3000.0f);
				wipeSprite.QueuePlaySound(PhantomUtil.PhantomGetTimeMS() + 500.0f, blowingSandSound);
				
				introScreenSprite.QueueAnimatedClip( PhantomUtil.PhantomGetTimeMS() + 500.0f, new PhantomRect(0f, 0.0f, 0.0f, 0.0f), new PhantomRect(1.0f, 0.0f, 0.0f, 0.0f), 3000.0f );
			}
			else
			{
				DataAdapter.setBool(DataAdapter.Flag.introScrollShown, true);
				introState = IntroState.header;
				introHeaderText.QueueMoveAtSpeed( PhantomUtil.PhantomGetTimeMS() + 500.0f, introHeaderText.GetMidPosition(), new PhantomPoint( 0.5f, 0.5f), SCROLL_SPEED);
				
				blackSquareSprite.QueueFade(PhantomUtil.PhantomGetTimeMS(), 0.8f, 500.0f);
			}
			return true;
		// Each tap fades the current text and moves the next piece to the centre: header to
		// letter, then letter to footer.
		case IntroState.header:
			introState = IntroState.letter;
			introHeaderText.QueueFade( PhantomUtil.PhantomGetTimeMS(), 0.0f, 500.0f);
			introLetterSprite.QueueMoveAtSpeed( PhantomUtil.PhantomGetTimeMS(), new PhantomPoint(0.5f, 0.5f), SCROLL_SPEED );
			return true;
		case IntroState.letter:
			introState = IntroState.footer;
			introLetterSprite.QueueFade( PhantomUtil.PhantomGetTimeMS(), 0.0f, 500.0f );
			introFooterText.QueueMoveAtSpeed( PhantomUtil.PhantomGetTimeMS(), introFooterText.GetMidPosition(), new PhantomPoint( 0.5f, 0.5f), SCROLL_SPEED );
			return true;
		// Last story tap: fades the footer and the dimming, then runs the same wipe as the
		// repeat-launch path.
		case IntroState.footer:
			//transition begins. popups occur after
			introState = IntroState.transition;
			introFooterText.QueueFade( PhantomUtil.PhantomGetTimeMS(), 0.0f, 500.0f );
			blackSquareSprite.QueueFade(PhantomUtil.PhantomGetTimeMS(), 0.0f, 500.0f);
			
			wipeSprite.QueueStartAnimation(PhantomUtil.PhantomGetTimeMS() + 500.0f);
			wipeSprite.QueueMove(PhantomUtil.PhantomGetTimeMS() + 500.0f, new PhantomPoint(0.0f, 0.5f), new PhantomPoint(1.0f, 0.5f), 3000.0f);
			wipeSprite.QueuePlaySound(PhantomUtil.PhantomGetTimeMS() + 500.0f, blowingSandSound);
			
			introScreenSprite.QueueAnimatedClip( PhantomUtil.PhantomGetTimeMS() + 500.0f, new PhantomRect(0, 0, 0, 0), new PhantomRect(1, 0, 0, 0), 3000.0f );
			return true;
		case IntroState.transition:
			//pace yourself!
			return true;
		case IntroState.done:
			break;
		}
		
		//double click protect
		if(state == State.slideIn || state == State.slideOut || state == State.tabSlideOut)
		{
			return true;
		}
		
		// While parked at the tab, only the tab rectangle reacts; any other tap returns false.
		if(state == State.tab)
		{
			if(x > 0.0f && y > 0.7105f && x < 0.07982f && y < 0.907f)
			{
				openMapSound.Play();
				slideIn();
				return true;
			}
			else
			{
				return false;
			}
		}
		else
		if(state == State.tabOut)
		{
			// When parked further out, the map takes no taps at all.
			return false;
		}
		
		//still in motion
		if(pYouAreHereX_Sprite.ActionsQueueEmpty() == false)
		{
			// Ignores taps while the marker is still walking a path queued by FindPath.
			return true;
		}
		
		// EMAIL BONUS
		// show pop up menu
		if(DataAdapter.getUnlimitedSpins() == false && DataAdapter.getBool(DataAdapter.Flag.freeSpinsAwarded) == false && showingTwentyFiveFreeSpinsPopup == false && x >= 0.875f && y >= 0.8117647f)
		{
			// Opens the offer popup from the bottom-right corner. There is no return, but no room
			// rectangle below reaches that corner, so the tap ends at the modal return true.
			showingTwentyFiveFreeSpinsPopup = true;
			showingCodeEntry = DataAdapter.getBool(DataAdapter.Flag.emailSubmitted);
			if(showingCodeEntry) CodeEntryPhantomSprite.SetVisible(true);
			TwentyFiveFreeSpinsButtonPhantomSprite.SetVisible(false);
			Get25FreeSpinsPopPhantomSprite.SetVisible(true);
		}
		//  EMAIL BONUS
		
		//FORMAT: if(x > leftX && y > topY && x < rightX && y < BottomY)
		if(x > 0.545f && y > 0.200f && x < 0.650f && y < 0.380f)
		{
			// The Tunzamunny region is tested first; tapping it fades the head and loads that
			// door's view.
			tunzamunnyHeadSprite.SetFadeLevel(0.0f);
			buttonPressSound.Play();
			mapSprite.QueuePlaySound(PhantomUtil.PhantomGetTimeMS() + 1000.0f, closeMapSound);
			mainGame.loadView("TunzDoor");
			return true;
		}
		else
		//door 3
		if(x > 0.643f && y > 0.437f && x < 0.696f && y < 0.542f || x > 0.677f && y > 0.341f && x < 0.893f && y < 0.630f)
		{
			// When door 3 is already open this branch does nothing, and because of the else chain
			// the tap skips every later room and ends at the final return true.
			if(!DataAdapter.getBool(DataAdapter.Flag.door3Opened))
			{	
				buttonPressSound.Play();
				mapSprite.QueuePlaySound(PhantomUtil.PhantomGetTimeMS() + 1000.0f, closeMapSound);
				mainGame.loadView("Door3");
				return true;
			}
		}
		else
		//door 4
		if(x > 0.5122995f && y > 0.3844732f && x < 0.5561497f && y < 0.5286506f && !DataAdapter.getBool(DataAdapter.Flag.tutorialDoorOpen))
		{
			// Both door 4 checks apply only before the tutorial door opens.
			buttonPressSound.Play();
			mapSprite.QueuePlaySound(PhantomUtil.PhantomGetTimeMS() + 1000.0f, closeMapSound);
			mainGame.loadView("Door4");
			return true;
		}
		else
		if(x > 0.054f && y > 0.085f && x < 0.532f && y < 0.919f && !DataAdapter.getBool(DataAdapter.Flag.tutorialDoorOpen))
		{
			// This rectangle covers most of the left part of the map and is tested before the
			// rooms below, so until the tutorial door opens taps on those rooms all load Door4.
			buttonPressSound.Play();
			mapSprite.QueuePlaySound(PhantomUtil.PhantomGetTimeMS() + 1000.0f, closeMapSound);
			mainGame.loadView("Door4");
			return true;
		}
		else
		if(x > 0.087f && y > 0.405f && x < 0.235f && y < 0.542f)
		{
			// Loads the Ra door view for taps in its region once the tutorial door is open.
			buttonPressSound.Play();
			mapSprite.QueuePlaySound(PhantomUtil.PhantomGetTimeMS() + 1000.0f, closeMapSound);
			mainGame.loadView("RaDoor");
			return true;
		}
		else
		if(x > 0.3226f && y > 0.107f && x < 0.4179f && y < 0.254f)
		{
			// This rectangle overlaps the next one for x between 0.35 and 0.4179, and being tested
			// first it wins there. It opens room B once the circle room's secret door is open and
			// room A otherwise.
			buttonPressSound.Play();
			mapSprite.QueuePlaySound(PhantomUtil.PhantomGetTimeMS() + 1000.0f, closeMapSound);
			if(DataAdapter.getBool(DataAdapter.Flag.circleRoomSecretDoorOpen))
			{
				mainGame.loadView("SarcophagusRoomB");
			}
			else
			{
				mainGame.loadView("SarcophagusRoomA");
			}
			return true;
		}
		else
		if(x > 0.35f && y > 0.107f && x < 0.518f && y < 0.249f)
		{
			// Covers the part of the sarcophagus area to the right of the previous rectangle and
			// always loads room A.
			buttonPressSound.Play();
			mapSprite.QueuePlaySound(PhantomUtil.PhantomGetTimeMS() + 1000.0f, closeMapSound);	
			mainGame.loadView("SarcophagusRoomA");
			return true;
		}
		else
		if(x > 0.197f && y > 0.549f && x < 0.314f && y < 0.747f)
		{
			// The Sphinx, Mayan and circle room regions each play the press sound and load their
			// own view.
			buttonPressSound.Play();
			mapSprite.QueuePlaySound(PhantomUtil.PhantomGetTimeMS() + 1000.0f, closeMapSound);
			mainGame.loadView("SphinxRoom");
			return true;
		}
		else
		if(x > 0.391f && y > 0.584f && x < 0.520f && y < 0.900f)
		{
			buttonPressSound.Play();
			mapSprite.QueuePlaySound(PhantomUtil.PhantomGetTimeMS() + 1000.0f, closeMapSound);
			mainGame.loadView("MayanRoom");
			return true;
		}
		else
		if(x > 0.1729f && y > 0.135f && x < 0.3303f && y < 0.3747f)
		{
			buttonPressSound.Play();
			mapSprite.QueuePlaySound(PhantomUtil.PhantomGetTimeMS() + 1000.0f, closeMapSound);
			mainGame.loadView("CircleRoom");
			return true;
		}
		
		//map is modal
		return true;
	}
	
	/// <summary>
	/// Convenience overload that moves at SLIDE_SPEED.
	/// </summary>
	public void MoveElements(float offset, float delay)
	{
		MoveElements(offset, delay, SLIDE_SPEED);
	}
	
	/// <summary>
	/// offset is an absolute target and is turned into a move relative to currentScrollOffset.
	/// Example: with the map shown at 0, a target of -1 moves everything by -1; going on to -1.125
	/// then moves it only -0.125.
	/// </summary>
	public void MoveElements(float offset, float delay, float speed)
	{
		float tmp = offset;
		offset -= currentScrollOffset;
		currentScrollOffset = tmp;
		
		// Each map element gets the same horizontal move from its own current position after the
		// delay; intro and popup sprites other than the offer button are not moved.
		mapSprite.QueueMoveAtSpeed(PhantomUtil.PhantomGetTimeMS() + delay, new PhantomPoint(mapSprite.GetMidPosition().x + offset, mapSprite.GetMidPosition().y), speed);
		pDoor3Closed_Sprite.QueueMoveAtSpeed(PhantomUtil.PhantomGetTimeMS() + delay, new PhantomPoint(pDoor3Closed_Sprite.GetMidPosition().x + offset, pDoor3Closed_Sprite.GetMidPosition().y), speed);
		pDoor4Closed_Sprite.QueueMoveAtSpeed(PhantomUtil.PhantomGetTimeMS() + delay, new PhantomPoint(pDoor4Closed_Sprite.GetMidPosition().x + offset, pDoor4Closed_Sprite.GetMidPosition().y), speed);
		pDoor5Closed_Sprite.QueueMoveAtSpeed(PhantomUtil.PhantomGetTimeMS() + delay, new PhantomPoint(pDoor5Closed_Sprite.GetMidPosition().x + offset, pDoor5Closed_Sprite.GetMidPosition().y), speed);
		pHallways_Sprite.QueueMoveAtSpeed(PhantomUtil.PhantomGetTimeMS() + delay, new PhantomPoint(pHallways_Sprite.GetMidPosition().x + offset, pHallways_Sprite.GetMidPosition().y), speed);
		pHiddenPassage_Sprite.QueueMoveAtSpeed(PhantomUtil.PhantomGetTimeMS() + delay, new PhantomPoint(pHiddenPassage_Sprite.GetMidPosition().x + offset, pHiddenPassage_Sprite.GetMidPosition().y), speed);
		pMayanSlotDoor_Sprite.QueueMoveAtSpeed(PhantomUtil.PhantomGetTimeMS() + delay, new PhantomPoint(pMayanSlotDoor_Sprite.GetMidPosition().x + offset, pMayanSlotDoor_Sprite.GetMidPosition().y), speed);
		pMayanSlot_Sprite.QueueMoveAtSpeed(PhantomUtil.PhantomGetTimeMS() + delay, new PhantomPoint(pMayanSlot_Sprite.GetMidPosition().x + offset, pMayanSlot_Sprite.GetMidPosition().y), speed);
		pYouAreHereX_Sprite.QueueMoveAtSpeed(PhantomUtil.PhantomGetTimeMS() + delay, new PhantomPoint(pYouAreHereX_Sprite.GetMidPosition().x + offset, pYouAreHereX_Sprite.GetMidPosition().y), speed);
		pYouAreHereLabel_Sprite.QueueMoveAtSpeed(PhantomUtil.PhantomGetTimeMS() + delay, new PhantomPoint(pYouAreHereLabel_Sprite.GetMidPosition().x + offset, pYouAreHereLabel_Sprite.GetMidPosition().y), speed);
		pScrollMapTatter_Sprite.QueueMoveAtSpeed(PhantomUtil.PhantomGetTimeMS() + delay, new PhantomPoint(pScrollMapTatter_Sprite.GetMidPosition().x + offset, pScrollMapTatter_Sprite.GetMidPosition().y), speed);
		pRichesOfRaUnlocked_Sprite.QueueMoveAtSpeed(PhantomUtil.PhantomGetTimeMS() + delay, new PhantomPoint(pRichesOfRaUnlocked_Sprite.GetMidPosition().x + offset, pRichesOfRaUnlocked_Sprite.GetMidPosition().y), speed);
		tunzamunnyHeadSprite.QueueMoveAtSpeed(PhantomUtil.PhantomGetTimeMS() + delay, new PhantomPoint(tunzamunnyHeadSprite.GetMidPosition().x + offset, tunzamunnyHeadSprite.GetMidPosition().y), speed);
		TwentyFiveFreeSpinsButtonPhantomSprite.QueueMoveAtSpeed(PhantomUtil.PhantomGetTimeMS() + delay, new PhantomPoint(TwentyFiveFreeSpinsButtonPhantomSprite.GetMidPosition().x + offset, TwentyFiveFreeSpinsButtonPhantomSprite.GetMidPosition().y), speed);
	}

	/// <summary>
	/// Each slide request only records the target and speed; Update performs the move once nothing
	/// is animating, so a second request before then replaces the first.
	/// </summary>
	public void slideIn()
	{
		nextState = State.slideIn;
		nextMoveSpeed = SLIDE_SPEED;
		movingX = true;
	}
	
	public void slideOut()
	{
		nextState = State.slideOut;
		nextMoveSpeed = SLIDE_SPEED;
		movingX = true;
	}
	
	public void tabSlideOut()
	{
		nextState = State.tabSlideOut;
		nextMoveSpeed = SLIDE_SPEED;
		movingX = true;
	}
	
	/// <summary>
	/// Same as slideOut but with a speed of 1000000, so the map jumps off screen almost at once.
	/// </summary>
	public void SetOut()
	{
		nextState = State.slideOut;
		nextMoveSpeed = 1000000.0f;
		movingX = true;
	}

	/// <summary>
	/// Walks the marker from the last target to end along the shortest hop path; immediate instead
	/// places it on end at once. Either way end becomes the start for the next call.
	/// </summary>
	public void FindPath(NodeNames end, bool immediate)
	{
		NodeNames start = lastNode;
		lastNode = end;
		
		pYouAreHereLabel_Sprite.SetVisible(false);
		
		// Jumps the marker straight to end, adding the current scroll offset to stay on the
		// shifted map.
		if(immediate)
		{
			pYouAreHereX_Sprite.SetMidPosition(locationNodes[(int)end].location.x+currentScrollOffset,locationNodes[(int)end].location.y);
			return;
		}
		
		// Clears all hop counts before computing new ones from start.
		for(int i = 0; i < 17; ++i)
		{
			locationNodes[i].distance = -1;
		}

		//original node
		locationNodes[(int)start].distance = 0;
		// Despite its name, done means a distance changed during the last pass; passes repeat
		// until one changes nothing.
		bool done = true;
		while(done)
		{
			done = false;
			for(int i = 0; i < 17; ++i)
			{
				for(int j = 0; j < locationNodes[i].connections.Size(); ++j)
				{
					//connection distance calls
					if(locationNodes[i].distance >= 0) //connecting node
						if(locationNodes[(int)locationNodes[i].connections[j].name].distance == -1 ||
							locationNodes[(int)locationNodes[i].connections[j].name].distance > locationNodes[i].distance+1) //min between
					{
						// Any reached node offers its neighbours its own count plus one whenever
						// that is shorter than theirs or they are unreached.
						locationNodes[(int)locationNodes[i].connections[j].name].distance = locationNodes[i].distance+1;
						done = true;
					}	
				}
			}
		}
		
		// Builds the path backwards from end, adding each step to the front so the list runs from
		// start to end.
		PhantomArrayList<NodeNames> path = new PhantomArrayList<NodeNames>();
		NodeNames current = end;
		path.PushFront(current);
		int mindist;
		NodeNames minNode;
		// Each step moves to the neighbour with the smallest hop count. Example from startArea to
		// sphinxRoom: the counts are 9:0, 13:1, 2:2, 12:3, 11:4, 10:5, 7:6, giving the path
		// startArea, junctionD, door4, junctionC, junctionB, junctionA, sphinxRoom.
		while(current != start) //right now we assume all paths lead to end
		{
			mindist = locationNodes[(int)current].distance;
			minNode = locationNodes[(int)current].name;
			for(int i = 0; i < locationNodes[(int)current].connections.Size(); ++i)
			{
				// Ties keep the first neighbour found in connection order, since only a strictly
				// smaller count replaces it.
				if(locationNodes[(int)locationNodes[(int)current].connections[i].name].distance < mindist)
				{
					minNode = locationNodes[(int)current].connections[i].name;
					mindist = locationNodes[(int)locationNodes[(int)current].connections[i].name].distance;
				}
			}
			
			path.PushFront(minNode);
			current = minNode;
		}
		
		// Adds up what each queued segment returns and uses the total as the next segment's start
		// offset, so the segments play one after another.
		float combineTime = 0.0f;
		for(int i = 1; i < path.Size(); ++i)
		{
			// Each segment goes from one node to the next at speed 0.2, with both points shifted
			// by the current scroll offset.
			combineTime += pYouAreHereX_Sprite.QueueMoveAtSpeed( PhantomUtil.PhantomGetTimeMS()+combineTime, new PhantomPoint(locationNodes[(int)path[i-1]].location.x+currentScrollOffset,locationNodes[(int)path[i-1]].location.y), new PhantomPoint(locationNodes[(int)path[i]].location.x+currentScrollOffset,locationNodes[(int)path[i]].location.y), 0.2f );
		}
	}
	
	// EMAIL BONUS
	public void OnGUI()
	{
		// Draws the email field and, after a valid submit, the code field, placed as fractions of
		// the real screen size to line up with the popup art.
		if(showingTwentyFiveFreeSpinsPopup)
		{
			GUI.SetNextControlName("unlockCode");
			GUI.skin = mysteryTextGUISkin;
			// Turns on word wrap for the skin's first custom style when the skin has any custom
			// styles.
			if(GUI.skin.customStyles.Length > 0)
			{
				GUI.skin.customStyles[0].wordWrap = true;
			}
			playerEmail = GUI.TextField(new Rect(Screen.width * 0.38f, Screen.height * 0.48f, Screen.width * 0.356f, Screen.height * 0.047f), playerEmail);
			if(showingCodeEntry) enteredUnlockCode = GUI.TextField(new Rect(Screen.width * 0.38f, Screen.height * 0.715f, Screen.width * 0.356f, Screen.height * 0.047f), enteredUnlockCode);
		}
	}
	
	private bool EmailIsValid()
	{
		// validate
		if(playerEmail.Length < 5)
		{
			return false;
		}
		int atSignIndex = -1;
		// A second '@', or an '@' in the first position, rejects the address immediately.
		for(int i = 0; i < playerEmail.Length; i++)
		{
			if(playerEmail[i] == '@')
			{
				// only one at sign allowed, and not the first character
				if(atSignIndex >= 0 || i == 0)
				{
					return false;
				}
				else
				{
					atSignIndex = i;
				}
			}
		}
		if(atSignIndex == -1)
		{
			return false;
		}
		bool dotAfterAtSign = false;
		// Only the first dot after the '@' is checked; it must not come right after the '@' or be
		// the last character.
		for(int i = atSignIndex + 1; i < playerEmail.Length; i++)
		{
			if(playerEmail[i] == '.')
			{
				// dot last or first character
				if(i == playerEmail.Length - 1 || i == atSignIndex + 1)
				{
					return false;
				}
				else
				{
					dotAfterAtSign = true;
				}
				// no need to keep checking, we found our dot
				break;
			}
		}
		if(dotAfterAtSign == false)
		{
			// no dot after at sign
			return false;
		}
		else
		{
			return true;
		}
	}
	
	/// <summary>
	/// Derives the six-digit unlock code from the address, ignoring letter case.
	/// </summary>
	private string calculateCode(string email)
	{
		string salt = "YOUR_CODE_SALT";
		// Hashes the salt followed by the upper-cased address, so addresses that differ only in
		// case give the same code.
		string fix = Util.Md5Sum(salt + email.ToUpper());
		// Keeps only the last six characters, then lower-cases them.
		fix = fix.Substring(fix.Length - 6);
		fix = fix.ToLower();
		string result = string.Empty;
		foreach(char c in fix)
		{
			if(char.IsDigit(c))
			{
				result += c;
			}
			else
			{
				// Digits are kept and any other character becomes its byte value mod 10, for
				// example 'a' (97) gives 7 and 'f' (102) gives 2, so the result is always six
				// digits.
				result += (byte)c % 10;
			}
		}
		return result;
	}
}
