/*
 * Runs a puzzle adventure screen: Start loads textures, sounds and the saved inventory, builds a
 * view object per room or mini-game and reopens the area saved under lastArea. Each frame
 * UpdateGame draws the current view, the right-hand inventory panel, the map and a dust effect,
 * performs any pending scene change and keeps a music track playing. HandleInput lets the map
 * claim the mouse first, then sorts presses into taps, item drags and panel scrolls, passing the
 * rest to the current view. inventoryOffset and scrollT are shared by the scroll, draw, tap and
 * drag code: the first is the list index in the large centre slot, the second how far the slots
 * have slid toward the previous item.
 */
using System;
using System.Collections;
using UnityEngine;

public class PuzzleSlotGame : PhantomGame
{
	/// <summary>
	/// Tracks the inventory panel's slide. loadView sets slidingIn or slidingOut when it queues a
	/// move, and UpdateInventory settles it to visible or notVisible once every panel sprite has
	/// finished its queued actions. Taps, item drags and scroll drags are accepted only in visible.
	/// </summary>
	private enum InventoryState
	{
		visible,
		slidingOut,
		notVisible,
		slidingIn
	}

	/// <summary>
	/// autoScrollUp and autoScrollDown are set by the arrow taps in handleTap and run scrollT
	/// through a fixed animation in scrollInventory. none means no arrow animation is running, and
	/// it is the only mode in which the arrows and item taps respond. Drag scrolling is tracked
	/// separately by dragScrolling.
	/// </summary>
	private enum ScrollMode
	{
		none,
		autoScrollUp,
		autoScrollDown
	}

	/// <summary>
	/// The integer value of each entry is what loadView stores under DataAdapter.Flag.lastArea and
	/// what Start uses to index MapLocationNames, so the order here must match that array. start
	/// (0) means no area was recorded, and Start then loads no view.
	/// </summary>
	private enum MapLocations
	{
		start,
		circleRoom,
		door3,
		door4,
		mayanRoom,
		raDoor,
		sarcophagusRoomA,
		sarcophagusRoomB,
		sphinxRoom,
		tunzamunnyDoor
	}

	/// <summary>
	/// Normalised x of the small item icons in the panel; the centre icon sits at 0.86 instead.
	/// </summary>
	private const float invItemXOffset = 0.883f;

	/// <summary>
	/// Resting normalised x of the panel background and arrows. startDrag and startScroll multiply
	/// it by Screen.width to test whether the press began over the panel.
	/// </summary>
	private const float INVENTORY_X = 0.8496094f;

	private const float INVENTORY_ITEM_SIZE = 0.125f;

	/// <summary>
	/// Added to or taken from scrollT once per UpdateGame during an arrow scroll, so that animation
	/// takes about ten frames regardless of frame time.
	/// </summary>
	private const float AUTO_SCROLL_SPEED = 0.1f;

	/// <summary>
	/// In pixels; divided by SCREEN_WIDTH and SCREEN_HEIGHT to place each label's shadow one
	/// reference pixel right and down.
	/// </summary>
	private const float TEXT_SHADOW_OFFSET = 1f;

	/// <summary>
	/// Reference resolution used to turn pixel distances into normalised coordinates, independent
	/// of the actual Screen size.
	/// </summary>
	private const float SCREEN_WIDTH = 1024f;

	private const float SCREEN_HEIGHT = 680f;

	/// <summary>
	/// Size of musicSounds; Start loads the files Music1 to Music3 and UpdateGame picks among them.
	/// </summary>
	protected const int NUMBER_OF_MUSIC_TRACKS = 3;

	/// <summary>
	/// Set while loadView runs; UpdateGame skips updating and drawing the current view while it is
	/// true.
	/// </summary>
	private bool loadingLevel;

	/// <summary>
	/// The room or mini-game being shown. It is null until loadView first runs, which Start does
	/// only when a last area was saved.
	/// </summary>
	private PuzzleGameView currentView;

	/// <summary>
	/// Loads its resources in Start, is updated and drawn every frame, and gets first claim on
	/// input in HandleInput.
	/// </summary>
	private MapView mapView;

	/// <summary>
	/// Each view below is created once in Start and reused; loadView loads a view's resources when
	/// it becomes current and releases them when another view replaces it.
	/// </summary>
	private PuzzleGameView door3View;

	private PuzzleGameView door4View;

	private PuzzleGameView raDoorView;

	private PuzzleGameView tunzDoorView;

	private PuzzleGameView sarcophagusRoomAView;

	private PuzzleGameView sarcophagusRoomBView;

	private PuzzleGameView sphinxRoomView;

	private PuzzleGameView mayanRoomView;

	private PuzzleGameView rockPaperScissorsView;

	private PuzzleGameView circleRoomView;

	private PuzzleGameView ticTacToeView;

	protected Texture2D buttonAtlasTex2D;

	protected Texture2D itemsTex2D;

	protected Texture2D inventoryAssetsTex2D;

	/// <summary>
	/// The background and the four arrow sprites below are always moved together by loadView, and
	/// UpdateInventory waits for all five before a slide counts as finished.
	/// </summary>
	private PhantomSprite inventoryBgSprite;

	private PhantomSprite invUpArrowSprite;

	private PhantomSprite invDownArrowSprite;

	/// <summary>
	/// The MO sprites are separate highlight images that drawInventory shows only while the mouse
	/// is over an arrow.
	/// </summary>
	private PhantomSprite invUpArrowMOSprite;

	private PhantomSprite invDownArrowMOSprite;

	private Texture2D LoadingTex2D;

	private PhantomTexture loadingTexture;

	/// <summary>
	/// Centred on screen in Start and drawn only in the frame a scene load is requested.
	/// </summary>
	private PhantomSprite loadingSprite;

	private InventoryState inventoryState;

	/// <summary>
	/// List index of the item in the large centre slot; the slots above and below show offset-2 to
	/// offset+2. UpdateInventory clamps it to Count-1, or to 0 for an empty list.
	/// </summary>
	private int inventoryOffset;

	/// <summary>
	/// How far right the panel has been pushed from its resting x: 0.2 after a move to a view
	/// without a map tab, 0 otherwise. loadView subtracts it to bring the panel back.
	/// </summary>
	private float inventoryStateOffset;

	/// <summary>
	/// Item picked up by startDrag; drawInventory draws its icon under the mouse until endDrag
	/// hands it to the view.
	/// </summary>
	private InventoryItem draggedItem;

	/// <summary>
	/// Mouse position in Unity pixels, origin bottom-left, at press time. During a drag scroll,
	/// scrollInventory moves its y to the latest position each frame so only new movement is
	/// counted.
	/// </summary>
	private Vector3 mouseDownAt;

	/// <summary>
	/// Set once the press has moved more than 2% of the screen width; from then on the release ends
	/// a drag instead of counting as a tap.
	/// </summary>
	private bool dragStarted;

	/// <summary>
	/// True when the current view accepted the drag, so the release goes to its EndDrag.
	/// </summary>
	private bool draggingFromView;

	/// <summary>
	/// True during a vertical drag that startScroll accepted; scrollInventory then follows the
	/// mouse, and endScroll snaps to a slot on release.
	/// </summary>
	private bool dragScrolling;

	private ScrollMode scrollMode;

	/// <summary>
	/// Fraction from 0 to 1 of the slide that moves every slot one place down and brings item
	/// inventoryOffset-1 toward the centre; drawInventory interpolates positions and scales from
	/// it.
	/// </summary>
	private float scrollT;

	/// <summary>
	/// Read by CreateDustParticleSystem, so it must be assigned before Start builds the dust
	/// system.
	/// </summary>
	public GameObject dustParticlePrefab;

	/// <summary>
	/// Built in Start and wrapped by dustParticleSprite, which UpdateGame updates and draws every
	/// frame; QueueDustParticle schedules its animation and sounds.
	/// </summary>
	protected PhantomParticleSystem dustParticleSystem;

	protected PhantomSprite dustParticleSprite;

	/// <summary>
	/// The three stone sounds are queued together by QueueDustParticle as start, loop and stop.
	/// </summary>
	protected PhantomSample stoneActivateSound;

	protected PhantomSample stoneLoopSound;

	protected PhantomSample stoneStopSound;

	protected PhantomSample buttonPressSound;

	protected PhantomSample travelFootstepsSound;

	/// <summary>
	/// Ambience loops; PlayTorchAmb and PlayHallAmb keep at most one of the pair playing.
	/// </summary>
	protected PhantomSample torchAmbSound;

	protected PhantomSample hallAmbSound;

	/// <summary>
	/// Prefabs for the two emitters of CreateWipeParticleSystem: the blur plume and the small
	/// specks.
	/// </summary>
	public GameObject sandBlurParticlePrefab;

	public GameObject sandParticlePrefab;

	/// <summary>
	/// Scene name requested through SetNextLevel; empty means none is pending. UpdateGame loads it
	/// and clears it.
	/// </summary>
	private string nextLevel = string.Empty;

	/// <summary>
	/// Indexed by the MapLocations value saved as lastArea, giving the name loadView matches. Entry
	/// 0 is empty because start has no view.
	/// </summary>
	private string[] MapLocationNames = new string[10]
	{
		string.Empty,
		"CircleRoom",
		"Door3",
		"Door4",
		"MayanRoom",
		"RaDoor",
		"SarcophagusRoomA",
		"SarcophagusRoomB",
		"SphinxRoom",
		"TunzDoor"
	};

	/// <summary>
	/// Filled in Start; UpdateGame checks all of them each frame to decide whether to start a
	/// track.
	/// </summary>
	protected PhantomSample[] musicSounds = new PhantomSample[NUMBER_OF_MUSIC_TRACKS];

	/// <summary>
	/// Builds and returns a new two-emitter sand effect: a large slow plume and smaller specks,
	/// both centred at (0.5, 0.5) and both created with bEmitterActive false. Each block writes to
	/// emitters[Size() - 1], the emitter appended by the CreateEmitter call just before it, so a
	/// block's settings must follow its own CreateEmitter call.
	/// </summary>
	public PhantomParticleSystem CreateWipeParticleSystem()
	{
		PhantomParticleSystem phantomParticleSystem = new PhantomParticleSystem();
		phantomParticleSystem.CreateEmitter();
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].particlePrefab = sandBlurParticlePrefab;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].emitterName = "SandPlume";
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].particleWidthPixels = 200f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].particleHeightPixels = 200f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].emitterStartTime = 0f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].emitterStartTimeOffset = 0f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].emissionDuration = 3000f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].emissionRate = 5f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].emitterLocation = default(PhantomPoint);
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].emitterLocation.x = 0.5f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].emitterLocation.y = 0.5f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].bEmitterActive = false;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].emitterQuota = 200f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].lastEmissionTime = 0f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].emitterType = 2;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].emitterCircleRadius = 0.1f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].emitterRectWidth = 0.001f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].emitterRectHeight = 1f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].emitterTolerance = 0f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].bAdditive = false;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].bReverse = false;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].particleLifetimeMin = 200f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].particleLifetimeMax = 600f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].xVelMin = -0.3f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].xVelMax = 0.3f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].xAccelMin = 0f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].xAccelMax = 0f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].yVelMin = -0.6f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].yVelMax = -0.9f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].yAccelMin = -0f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].yAccelMax = 0f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].startScaleMin = 1.5f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].startScaleMax = 1.5f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].endScaleMin = 0.15f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].endScaleMax = 0.205f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].startRotationMin = -90f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].startRotationMax = 90f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].rotateRateMin = 60f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].rotateRateMax = 120f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].bMatchRotationToDirection = false;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].startFadeMin = 0.345f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].startFadeMax = 0.45f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].endFadeMin = 0f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].endFadeMax = 0f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].startColorMin = new PhantomColor(1f, 1f, 1f, 1f);
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].startColorMax = new PhantomColor(1f, 1f, 1f, 1f);
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].endColorMin = new PhantomColor(1f, 1f, 1f, 1f);
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].endColorMax = new PhantomColor(1f, 1f, 1f, 1f);
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].bAllParticlesUseSameColor = false;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].bWavy = false;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].amplitude = 0f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].period = 0f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].bUseAngleSpread = true;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].bOutwardEmitting = false;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].velMin = 1f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].velMax = 0.68f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].angleDegrees = 90f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].spreadDegrees = 0f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].localAccelMin = 0f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].localAccelMax = 0f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].emitterRotateRate = 0f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].bUseGravity = false;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].bBlackHole = false;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].bRelativeGravity = false;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].gravityXPos = 0.5f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].gravityYPos = 0.5f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].gravityRadius = 0.05f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].gravityStrength = 1f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].gravityPower = 0.1f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].bUsesTilemap = false;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].tilemapFrameSize = new PhantomRect(0f, 0f, 1f, 1f);
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].bUseClipRect = false;
		// This second CreateEmitter call appends a new emitter, so from here Size() - 1 addresses
		// the specks emitter and the plume settings above stay untouched.
		phantomParticleSystem.CreateEmitter();
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].particlePrefab = sandParticlePrefab;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].emitterName = "SandSpecks";
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].particleWidthPixels = 10f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].particleHeightPixels = 10f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].emitterStartTime = 0f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].emitterStartTimeOffset = 0f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].emissionDuration = 3000f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].emissionRate = 5f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].emitterLocation = default(PhantomPoint);
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].emitterLocation.x = 0.5f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].emitterLocation.y = 0.5f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].bEmitterActive = false;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].emitterQuota = 200f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].lastEmissionTime = 0f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].emitterType = 2;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].emitterCircleRadius = 0.1f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].emitterRectWidth = 0.0001f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].emitterRectHeight = 1f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].emitterTolerance = 0f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].bAdditive = false;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].bReverse = false;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].particleLifetimeMin = 2000f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].particleLifetimeMax = 1500f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].xVelMin = -0.3f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].xVelMax = 0.3f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].xAccelMin = 0f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].xAccelMax = 0f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].yVelMin = -0.6f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].yVelMax = -0.9f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].yAccelMin = 0f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].yAccelMax = 0f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].startScaleMin = 0.3f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].startScaleMax = 0.5f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].endScaleMin = 0.75f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].endScaleMax = 0.565f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].startRotationMin = -90f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].startRotationMax = 90f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].rotateRateMin = 60f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].rotateRateMax = 120f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].bMatchRotationToDirection = false;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].startFadeMin = 1f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].startFadeMax = 1f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].endFadeMin = 0f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].endFadeMax = 0f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].startColorMin = new PhantomColor(1f, 1f, 1f, 1f);
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].startColorMax = new PhantomColor(1f, 1f, 1f, 1f);
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].endColorMin = new PhantomColor(1f, 1f, 1f, 1f);
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].endColorMax = new PhantomColor(1f, 1f, 1f, 1f);
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].bAllParticlesUseSameColor = false;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].bWavy = false;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].amplitude = 0f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].period = 0f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].bUseAngleSpread = true;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].bOutwardEmitting = false;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].velMin = 1f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].velMax = 0.42f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].angleDegrees = 90f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].spreadDegrees = 0f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].localAccelMin = 0f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].localAccelMax = 0f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].emitterRotateRate = 0f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].bUseGravity = false;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].bBlackHole = false;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].bRelativeGravity = false;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].gravityXPos = 0.5f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].gravityYPos = 0.5f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].gravityRadius = 0.05f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].gravityStrength = 1f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].gravityPower = 0.1f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].bUsesTilemap = false;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].tilemapFrameSize = new PhantomRect(0f, 0f, 1f, 1f);
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].bUseClipRect = false;
		return phantomParticleSystem;
	}

	/// <summary>
	/// Builds a single dust emitter that is active from creation, spawns over a thin strip 0.49
	/// wide and 0.012 high at y 0.158, and uses gravity toward the point (0.496, 0.826). Start
	/// wraps it in dustParticleSprite, whose queued animation QueueDustParticle starts.
	/// </summary>
	public PhantomParticleSystem CreateDustParticleSystem()
	{
		PhantomParticleSystem phantomParticleSystem = new PhantomParticleSystem();
		phantomParticleSystem.CreateEmitter();
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].particlePrefab = dustParticlePrefab;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].emitterName = "Unnamed Emitter";
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].particleWidthPixels = 19f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].particleHeightPixels = 19f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].emitterStartTime = 23662618f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].emitterStartTimeOffset = 0f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].emissionDuration = 2000f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].emissionRate = 5f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].emitterLocation = default(PhantomPoint);
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].emitterLocation.x = 0.499f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].emitterLocation.y = 0.158f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].bEmitterActive = true;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].emitterQuota = 330f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].lastEmissionTime = 23664592f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].emitterType = 2;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].emitterCircleRadius = 0.1f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].emitterRectWidth = 0.49f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].emitterRectHeight = 0.012f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].emitterTolerance = 0f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].bAdditive = false;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].bReverse = false;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].particleLifetimeMin = 1050f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].particleLifetimeMax = 1050f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].xVelMin = -0.3f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].xVelMax = 0.3f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].xAccelMin = 0f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].xAccelMax = 0f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].yVelMin = -0.6f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].yVelMax = -0.9f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].yAccelMin = 1.2f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].yAccelMax = 1.5f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].startScaleMin = 0.225f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].startScaleMax = 0.45f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].endScaleMin = 0.355f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].endScaleMax = 0.57f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].startRotationMin = -90f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].startRotationMax = 90f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].rotateRateMin = 60f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].rotateRateMax = 120f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].bMatchRotationToDirection = false;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].startFadeMin = 1f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].startFadeMax = 1f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].endFadeMin = 0f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].endFadeMax = 0f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].startColorMin = new PhantomColor(1f, 1f, 1f, 1f);
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].startColorMax = new PhantomColor(1f, 1f, 1f, 1f);
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].endColorMin = new PhantomColor(1f, 1f, 1f, 1f);
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].endColorMax = new PhantomColor(1f, 1f, 1f, 1f);
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].bAllParticlesUseSameColor = false;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].bWavy = false;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].amplitude = 0f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].period = 0f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].bUseAngleSpread = true;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].bOutwardEmitting = true;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].velMin = 0f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].velMax = 0f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].angleDegrees = 225.16565f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].spreadDegrees = 0f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].localAccelMin = 0f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].localAccelMax = 0f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].emitterRotateRate = 0f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].bUseGravity = true;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].bBlackHole = false;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].bRelativeGravity = false;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].gravityXPos = 0.496f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].gravityYPos = 0.826f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].gravityRadius = 0.05f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].gravityStrength = 1f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].gravityPower = 0.1f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].bUsesTilemap = false;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].tilemapFrameSize = new PhantomRect(0f, 0f, 1f, 1f);
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].bUseClipRect = false;
		return phantomParticleSystem;
	}

	/// <summary>
	/// Schedules one stone-moving effect. At startTime, an absolute time on the
	/// PhantomUtil.PhantomGetTimeMS clock, the dust animation starts with the activate sound and
	/// the looping move sound. soundLoopDuration milliseconds later the loop fades out over 200 and
	/// the stop sound plays. For example, QueueDustParticle(now + 500, 1500) starts half a second
	/// from now and stops at two seconds. The intensity of -1 makes DoScreenShake use its fixed
	/// offset of 5.
	/// </summary>
	public void QueueDustParticle(float startTime, float soundLoopDuration)
	{
		dustParticleSprite.QueueStartAnimation(startTime);
		dustParticleSprite.QueuePlaySound(startTime, stoneActivateSound);
		dustParticleSprite.QueuePlaySound(startTime, stoneLoopSound, true);
		// The fade and the stop sound share the same time, so the loop ends as the stop sound
		// begins.
		dustParticleSprite.QueueFadeOutSound(startTime + soundLoopDuration, 200f, stoneLoopSound, false);
		dustParticleSprite.QueuePlaySound(startTime + soundLoopDuration, stoneStopSound);
		StartCoroutine(DoScreenShake(startTime, soundLoopDuration, -1f));
	}

	/// <summary>
	/// Coroutine that waits until startTime, given in PhantomGetTimeMS milliseconds, then starts
	/// the ScreenShake on the object named "Main Camera". A start time already in the past starts
	/// the shake at once. duration is passed to Shake unchanged.
	/// </summary>
	public IEnumerator DoScreenShake(float startTime, float duration, float intensity)
	{
		float waitTime = startTime - PhantomUtil.PhantomGetTimeMS();
		if (waitTime > 0f)
		{
			// The difference is in milliseconds, while WaitForSeconds takes seconds.
			yield return new WaitForSeconds(waitTime / 1000f);
		}
		// A positive intensity is a fraction of the mean screen dimension: 0.01 on a 1024 by 680
		// screen gives (10.24 + 6.8) / 2 = 8.52, which the cast truncates to 8.
		int shakeOffset = (int)((intensity * Screen.width + intensity * Screen.height) / 2f);
		// Any negative intensity, such as the -1 QueueDustParticle passes, replaces the computed
		// value with a fixed 5.
		if (intensity < 0f)
		{
			shakeOffset = 5;
		}
		// The lookup by name runs on every call and needs that object to carry a ScreenShake
		// component, since GetComponent returns null otherwise.
		GameObject.Find("Main Camera").GetComponent<ScreenShake>().fury = shakeOffset;
		StartCoroutine(GameObject.Find("Main Camera").GetComponent<ScreenShake>().Shake(duration));
	}

	/// <summary>
	/// Unity start-up. Loads the shared textures, builds the inventory panel sprites from
	/// sub-rectangles of InventoryMenuAssets, creates the dust effect and sounds, loads the saved
	/// inventory, constructs every view and reopens the saved area. The inventory must be loaded
	/// before the coins check and before inventoryOffset is chosen, since both read it.
	/// </summary>
	private void Start()
	{
		buttonAtlasTex2D = (Texture2D)Resources.Load("Textures/buttons_atlas");
		inventoryAssetsTex2D = (Texture2D)Resources.Load("Textures/InventoryMenuAssets");
		itemsTex2D = (Texture2D)Resources.Load("Textures/items");
		LoadingTex2D = (Texture2D)Resources.Load("Textures/Loading");
		inventoryBgSprite = new PhantomSprite(new PhantomTexture(inventoryAssetsTex2D, 0.15234375f, 1f, new PhantomRect(0.0078125f, 0.001953125f, 0.609375f, 0.6640625f)));
		inventoryBgSprite.SetPosition(INVENTORY_X, 0f);
		// The arrow sprites use the top and bottom of the same strip as the background and sit at
		// its top and bottom.
		invUpArrowSprite = new PhantomSprite(new PhantomTexture(inventoryAssetsTex2D, 0.15234375f, 0.12f, new PhantomRect(0.0078125f, 0.001953125f, 0.609375f, 0.0796875f)));
		invUpArrowSprite.SetPosition(INVENTORY_X, 0f);
		invDownArrowSprite = new PhantomSprite(new PhantomTexture(inventoryAssetsTex2D, 0.15234375f, 0.12f, new PhantomRect(0.0078125f, 0.58632815f, 0.609375f, 0.0796875f)));
		invDownArrowSprite.SetPosition(INVENTORY_X, 0.88f);
		invUpArrowMOSprite = new PhantomSprite(new PhantomTexture(inventoryAssetsTex2D, 0.12011719f, 0.12058824f, new PhantomRect(0.0078125f, 0.66796875f, 0.48046875f, 0.080078125f)));
		invUpArrowMOSprite.SetPosition(0.87890625f, 0.005882353f);
		invDownArrowMOSprite = new PhantomSprite(new PhantomTexture(inventoryAssetsTex2D, 0.12011719f, 0.12058824f, new PhantomRect(0.0078125f, 0.75f, 0.48046875f, 0.080078125f)));
		invDownArrowMOSprite.SetPosition(0.87890625f, 0.8785294f);
		loadingTexture = new PhantomTexture(LoadingTex2D, 0.5f, 0.09411765f);
		loadingSprite = new PhantomSprite(loadingTexture);
		loadingSprite.SetMidPosition(0.5f, 0.5f);
		dustParticleSystem = CreateDustParticleSystem();
		dustParticleSprite = new PhantomSprite(dustParticleSystem);
		dustParticleSprite.SetMidPosition(0.5f, 0.5f);
		stoneActivateSound = new PhantomSample(true);
		stoneActivateSound.LoadSound("Sounds/StoneActivate");
		stoneLoopSound = new PhantomSample(true);
		stoneLoopSound.LoadSound("Sounds/StoneMoveLoop");
		stoneStopSound = new PhantomSample(true);
		stoneStopSound.LoadSound("Sounds/StoneMoveStop");
		buttonPressSound = new PhantomSample(true);
		buttonPressSound.LoadSound("Sounds/ButtonPress");
		travelFootstepsSound = new PhantomSample(true);
		travelFootstepsSound.LoadSound("Sounds/TravelFootsteps");
		// Track i loads the file Music(i+1), so Music1 to Music3. The extra argument, 1 here and 2
		// for the ambience loops, is passed to LoadSound as given.
		for (int i = 0; i < NUMBER_OF_MUSIC_TRACKS; i++)
		{
			musicSounds[i] = new PhantomSample(true);
			musicSounds[i].LoadSound("Sounds/Music" + (i + 1), 1);
		}
		torchAmbSound = new PhantomSample(true);
		torchAmbSound.LoadSound("Sounds/TorchAmb", 2);
		hallAmbSound = new PhantomSample(true);
		hallAmbSound.LoadSound("Sounds/HallAmb", 2);
		Inventory.loadFromDisk();
		// The coins grant is guarded by a saved flag: the 5000 coins are added and the flag set in
		// the same branch, so it happens once per save.
		if (!DataAdapter.getBool(DataAdapter.Flag.initialCoinsGiven))
		{
			Inventory.AddItem(Inventory.ItemID.coins, 5000);
			DataAdapter.setBool(DataAdapter.Flag.initialCoinsGiven);
		}
		// With two or more items the centre slot starts on the third item, leaving two above it.
		// With exactly two items UpdateInventory clamps the index to 1 on the first frame.
		inventoryOffset = 0;
		if (Inventory.inventory.Count >= 2)
		{
			inventoryOffset = 2;
		}
		// Every view is constructed here, but only the map loads resources now; the room views
		// load theirs in loadView when they become current.
		mapView = new MapView(this);
		door3View = new Door3View(this);
		door4View = new Door4View(this);
		raDoorView = new RaDoorView(this);
		tunzDoorView = new TunzDoorView(this);
		sarcophagusRoomAView = new SarcophagusRoomAView(this);
		sarcophagusRoomBView = new SarcophagusRoomBView(this);
		sphinxRoomView = new SphinxRoomView(this);
		mayanRoomView = new MayanRoomView(this);
		rockPaperScissorsView = new RockPaperScissorsView(this);
		circleRoomView = new CircleRoomView(this);
		ticTacToeView = new TicTacToeView(this);
		mapView.loadResources();
		currentView = null;
		// lastArea 0 is MapLocations.start, which has no view, so currentView stays null and
		// UpdateGame draws only the inventory and map. initialLoad true places the map and panel
		// without the travel animation and footsteps.
		if (DataAdapter.getInt(DataAdapter.Flag.lastArea) != 0)
		{
			loadView(MapLocationNames[DataAdapter.getInt(DataAdapter.Flag.lastArea)], initialLoad: true);
		}
		Inventory.Show();
	}

	/// <summary>
	/// Hides the inventory display when this object is destroyed, the counterpart of Inventory.Show
	/// at the end of Start.
	/// </summary>
	public virtual void OnDestroy()
	{
		Inventory.Hide();
	}

	/// <summary>
	/// Per-frame loop: the current view is drawn first, then the inventory, then the map. The
	/// inventory is drawn before scrollInventory advances scrollT, so the positions drawn lag the
	/// scroll state by one step.
	/// </summary>
	public override void UpdateGame()
	{
		PhantomSample.UpdateAllSounds();
		if (!loadingLevel && currentView != null)
		{
			currentView.Update();
			currentView.Draw();
		}
		UpdateInventory();
		drawInventory();
		scrollInventory();
		mapView.Update();
		mapView.Draw();
		// The loading sprite is drawn in the same frame that LoadLevel is requested, and nextLevel
		// is cleared so the load is asked for only once.
		if (nextLevel != string.Empty)
		{
			loadingSprite.Update();
			loadingSprite.Draw();
			Application.LoadLevel(nextLevel);
			nextLevel = string.Empty;
		}
		dustParticleSprite.Update();
		dustParticleSprite.Draw();
		// Music restarts only when none of the tracks is playing and the game is not paused.
		// Random.Range with integers excludes the upper bound, so it picks track 0, 1 or 2.
		bool musicPlaying = false;
		for (int i = 0; i < NUMBER_OF_MUSIC_TRACKS; i++)
		{
			if (musicSounds[i].IsPlaying())
			{
				musicPlaying = true;
				break;
			}
		}
		if (!musicPlaying && !isPaused)
		{
			musicSounds[UnityEngine.Random.Range(0, NUMBER_OF_MUSIC_TRACKS)].Play();
		}
	}

	/// <summary>
	/// Releases the current view's resources and clears it, then asks Unity to free assets nothing
	/// references; with no current view only the asset unload runs. Afterwards UpdateGame and
	/// HandleInput skip the view until loadView sets a new one.
	/// </summary>
	public void UnloadView()
	{
		if (currentView != null)
		{
			currentView.releaseResources();
			currentView = null;
		}
		Resources.UnloadUnusedAssets();
	}

	/// <summary>
	/// Advances scrollT once per frame. Arrow scrolls run a fixed animation: up goes from 0 past 1,
	/// then moves inventoryOffset back one and resets to 0; down starts at 1 with the offset
	/// already advanced by handleTap and runs back to 0. Drag scrolling follows the mouse instead.
	/// </summary>
	private void scrollInventory()
	{
		if (scrollMode == ScrollMode.autoScrollUp)
		{
			scrollT += AUTO_SCROLL_SPEED;
			if (scrollT > 1f)
			{
				scrollMode = ScrollMode.none;
				// At scrollT 1, item offset-1 is drawn in the centre position, so decrementing the
				// offset while resetting scrollT to 0 draws the same picture with the new offset.
				inventoryOffset--;
				scrollT = 0f;
			}
		}
		else if (scrollMode == ScrollMode.autoScrollDown)
		{
			scrollT -= AUTO_SCROLL_SPEED;
			if (scrollT < 0f)
			{
				scrollMode = ScrollMode.none;
				scrollT = 0f;
			}
		}
		else if (dragScrolling)
		{
			// Mouse movement since the last frame, in units of one slot: a slot is 0.12 of the
			// 680-pixel reference height, about 81.6 pixels. Dragging down 100 pixels adds 100 /
			// 680 / 0.12 = 1.225, which the loop below turns into one step back in the offset with
			// scrollT 0.225. Unity's mouse y grows upward, so dragging down makes the difference
			// positive.
			scrollT += (mouseDownAt.y - Input.mousePosition.y) / SCREEN_HEIGHT / 0.12f;
			mouseDownAt.y = Input.mousePosition.y;
			// Whole slots are moved into inventoryOffset so scrollT stays between 0 and 1.
			while (scrollT > 1f)
			{
				inventoryOffset--;
				scrollT -= 1f;
			}
			while (scrollT < 0f)
			{
				inventoryOffset++;
				scrollT += 1f;
			}
			// At the first item the list cannot move further up; a negative offset or an empty
			// list resets to the start, and an offset past the end snaps to the last item.
			if (inventoryOffset == 0 && scrollT > 0f)
			{
				scrollT = 0f;
			}
			else if (inventoryOffset < 0)
			{
				inventoryOffset = 0;
				scrollT = 0f;
			}
			else if (Inventory.inventory.Count == 0)
			{
				inventoryOffset = 0;
				scrollT = 0f;
			}
			else if (inventoryOffset >= Inventory.inventory.Count)
			{
				inventoryOffset = Inventory.inventory.Count - 1;
				scrollT = 0f;
			}
		}
	}

	/// <summary>
	/// Clamps inventoryOffset in case the inventory shrank, steps the panel sprites' queued moves,
	/// and completes a slide only once all five sprites report their actions complete, so the
	/// slowest sprite decides when it ends.
	/// </summary>
	private void UpdateInventory()
	{
		if (Inventory.inventory.Count == 0)
		{
			inventoryOffset = 0;
		}
		else if (inventoryOffset >= Inventory.inventory.Count)
		{
			inventoryOffset = Inventory.inventory.Count - 1;
		}
		inventoryBgSprite.Update();
		invUpArrowSprite.Update();
		invDownArrowSprite.Update();
		invUpArrowMOSprite.Update();
		invDownArrowMOSprite.Update();
		if (inventoryBgSprite.ActionsComplete() && invUpArrowSprite.ActionsComplete() && invDownArrowSprite.ActionsComplete() && invUpArrowMOSprite.ActionsComplete() && invDownArrowMOSprite.ActionsComplete())
		{
			if (inventoryState == InventoryState.slidingIn)
			{
				inventoryState = InventoryState.visible;
			}
			else if (inventoryState == InventoryState.slidingOut)
			{
				inventoryState = InventoryState.notVisible;
			}
		}
	}

	/// <summary>
	/// Draws the panel and up to six item slots, then the arrows, the hover highlights and any
	/// dragged item. Slots are offsets -2 to +2 around inventoryOffset, plus -3 while an arrow
	/// scroll down runs; indices outside the list are skipped. As scrollT goes from 0 to 1 the
	/// small slots slide down by 0.12, the slot above the centre grows from half to full size while
	/// moving from y 0.2 to 0.4, and the centre item shrinks while moving from 0.4 to 0.6.
	/// </summary>
	private void drawInventory()
	{
		inventoryBgSprite.Draw();
		// slideX is how far the panel has been slid sideways from its resting x. It is added to
		// every item so the icons move with the panel as it slides in and out.
		float slideX = inventoryBgSprite.GetPosition().x - INVENTORY_X;
		// Each slot block draws the icon, then a shadow copy of the label, then the label itself,
		// placed 70 reference pixels times the icon scale below the icon's middle.
		int index;
		// During an arrow scroll down the offset has already advanced, so this slot shows the item
		// that was at offset -2. At scrollT 1 it sits at y 0.075, that slot's usual place, and it
		// moves up out of view as scrollT falls.
		if (scrollMode == ScrollMode.autoScrollDown)
		{
			index = -3 + inventoryOffset;
			if (index >= 0 && index < Inventory.inventory.Count)
			{
				Inventory.inventory[index].icon.SetScale(0.5f);
				Inventory.inventory[index].icon.SetPosition(invItemXOffset + slideX, -0.045f + scrollT * 0.12f);
				Inventory.inventory[index].icon.Draw();
				Inventory.inventory[index].textShadow.SetScale(Inventory.inventory[index].icon.GetScale());
				Inventory.inventory[index].textShadow.SetMidPosition(Inventory.inventory[index].icon.GetMidPosition().x + slideX + TEXT_SHADOW_OFFSET / SCREEN_WIDTH, Inventory.inventory[index].icon.GetMidPosition().y + 70f * Inventory.inventory[index].icon.GetScale() / SCREEN_HEIGHT + TEXT_SHADOW_OFFSET / SCREEN_HEIGHT);
				Inventory.inventory[index].textShadow.Update();
				Inventory.inventory[index].textShadow.Draw();
				Inventory.inventory[index].text.SetScale(Inventory.inventory[index].icon.GetScale());
				Inventory.inventory[index].text.SetMidPosition(Inventory.inventory[index].icon.GetMidPosition().x + slideX, Inventory.inventory[index].icon.GetMidPosition().y + 70f * Inventory.inventory[index].icon.GetScale() / SCREEN_HEIGHT);
				Inventory.inventory[index].text.Update();
				Inventory.inventory[index].text.Draw();
			}
		}
		index = -2 + inventoryOffset;
		if (index >= 0 && index < Inventory.inventory.Count)
		{
			Inventory.inventory[index].icon.SetScale(0.5f);
			Inventory.inventory[index].icon.SetPosition(invItemXOffset + slideX, 0.075f + scrollT * 0.12f);
			Inventory.inventory[index].icon.Draw();
			Inventory.inventory[index].textShadow.SetScale(Inventory.inventory[index].icon.GetScale());
			Inventory.inventory[index].textShadow.SetMidPosition(Inventory.inventory[index].icon.GetMidPosition().x + slideX + TEXT_SHADOW_OFFSET / SCREEN_WIDTH, Inventory.inventory[index].icon.GetMidPosition().y + 70f * Inventory.inventory[index].icon.GetScale() / SCREEN_HEIGHT + TEXT_SHADOW_OFFSET / SCREEN_HEIGHT);
			Inventory.inventory[index].textShadow.Update();
			Inventory.inventory[index].textShadow.Draw();
			Inventory.inventory[index].text.SetScale(Inventory.inventory[index].icon.GetScale());
			Inventory.inventory[index].text.SetMidPosition(Inventory.inventory[index].icon.GetMidPosition().x + slideX, Inventory.inventory[index].icon.GetMidPosition().y + 70f * Inventory.inventory[index].icon.GetScale() / SCREEN_HEIGHT);
			Inventory.inventory[index].text.Update();
			Inventory.inventory[index].text.Draw();
		}
		index = -1 + inventoryOffset;
		if (index >= 0 && index < Inventory.inventory.Count)
		{
			// SmoothStep eases the growth and the horizontal move, so at scrollT 0.5 the scale is
			// 0.75 and the icon is halfway between the small column and the centre x.
			Inventory.inventory[index].icon.SetScale(Mathf.SmoothStep(0.5f, 1f, scrollT));
			Inventory.inventory[index].icon.SetPosition(Mathf.SmoothStep(invItemXOffset + slideX, 0.86f, scrollT), 0.2f + scrollT * 0.2f);
			Inventory.inventory[index].icon.Draw();
			Inventory.inventory[index].textShadow.SetScale(Inventory.inventory[index].icon.GetScale());
			Inventory.inventory[index].textShadow.SetMidPosition(Inventory.inventory[index].icon.GetMidPosition().x + slideX + TEXT_SHADOW_OFFSET / SCREEN_WIDTH, Inventory.inventory[index].icon.GetMidPosition().y + 70f * Inventory.inventory[index].icon.GetScale() / SCREEN_HEIGHT + TEXT_SHADOW_OFFSET / SCREEN_HEIGHT);
			Inventory.inventory[index].textShadow.Update();
			Inventory.inventory[index].textShadow.Draw();
			Inventory.inventory[index].text.SetScale(Inventory.inventory[index].icon.GetScale());
			Inventory.inventory[index].text.SetMidPosition(Inventory.inventory[index].icon.GetMidPosition().x + slideX, Inventory.inventory[index].icon.GetMidPosition().y + 70f * Inventory.inventory[index].icon.GetScale() / SCREEN_HEIGHT);
			Inventory.inventory[index].text.Update();
			Inventory.inventory[index].text.Draw();
		}
		index = 0 + inventoryOffset;
		if (index >= 0 && index < Inventory.inventory.Count)
		{
			// The centre item mirrors the slot above it: full size at scrollT 0 and half size at
			// scrollT 1.
			Inventory.inventory[index].icon.SetScale(Mathf.SmoothStep(1f, 0.5f, scrollT));
			Inventory.inventory[index].icon.SetPosition(Mathf.SmoothStep(0.86f, invItemXOffset, scrollT) + slideX, 0.4f + scrollT * 0.2f);
			Inventory.inventory[index].icon.Draw();
			Inventory.inventory[index].textShadow.SetScale(Inventory.inventory[index].icon.GetScale());
			Inventory.inventory[index].textShadow.SetMidPosition(Inventory.inventory[index].icon.GetMidPosition().x + slideX + TEXT_SHADOW_OFFSET / SCREEN_WIDTH, Inventory.inventory[index].icon.GetMidPosition().y + 70f * Inventory.inventory[index].icon.GetScale() / SCREEN_HEIGHT + TEXT_SHADOW_OFFSET / SCREEN_HEIGHT);
			Inventory.inventory[index].textShadow.Update();
			Inventory.inventory[index].textShadow.Draw();
			Inventory.inventory[index].text.SetScale(Inventory.inventory[index].icon.GetScale());
			Inventory.inventory[index].text.SetMidPosition(Inventory.inventory[index].icon.GetMidPosition().x + slideX, Inventory.inventory[index].icon.GetMidPosition().y + 70f * Inventory.inventory[index].icon.GetScale() / SCREEN_HEIGHT);
			Inventory.inventory[index].text.Update();
			Inventory.inventory[index].text.Draw();
		}
		index = 1 + inventoryOffset;
		if (index >= 0 && index < Inventory.inventory.Count)
		{
			Inventory.inventory[index].icon.SetScale(0.5f);
			Inventory.inventory[index].icon.SetPosition(invItemXOffset + slideX, 0.61f + scrollT * 0.12f);
			Inventory.inventory[index].icon.Draw();
			Inventory.inventory[index].textShadow.SetScale(Inventory.inventory[index].icon.GetScale());
			Inventory.inventory[index].textShadow.SetMidPosition(Inventory.inventory[index].icon.GetMidPosition().x + slideX + TEXT_SHADOW_OFFSET / SCREEN_WIDTH, Inventory.inventory[index].icon.GetMidPosition().y + 70f * Inventory.inventory[index].icon.GetScale() / SCREEN_HEIGHT + TEXT_SHADOW_OFFSET / SCREEN_HEIGHT);
			Inventory.inventory[index].textShadow.Update();
			Inventory.inventory[index].textShadow.Draw();
			Inventory.inventory[index].text.SetScale(Inventory.inventory[index].icon.GetScale());
			Inventory.inventory[index].text.SetMidPosition(Inventory.inventory[index].icon.GetMidPosition().x + slideX, Inventory.inventory[index].icon.GetMidPosition().y + 70f * Inventory.inventory[index].icon.GetScale() / SCREEN_HEIGHT);
			Inventory.inventory[index].text.Update();
			Inventory.inventory[index].text.Draw();
		}
		index = 2 + inventoryOffset;
		if (index >= 0 && index < Inventory.inventory.Count)
		{
			Inventory.inventory[index].icon.SetScale(0.5f);
			Inventory.inventory[index].icon.SetPosition(invItemXOffset + slideX, 0.735f + scrollT * 0.12f);
			Inventory.inventory[index].icon.Draw();
			Inventory.inventory[index].textShadow.SetScale(Inventory.inventory[index].icon.GetScale());
			Inventory.inventory[index].textShadow.SetMidPosition(Inventory.inventory[index].icon.GetMidPosition().x + slideX + TEXT_SHADOW_OFFSET / SCREEN_WIDTH, Inventory.inventory[index].icon.GetMidPosition().y + 70f * Inventory.inventory[index].icon.GetScale() / SCREEN_HEIGHT + TEXT_SHADOW_OFFSET / SCREEN_HEIGHT);
			Inventory.inventory[index].textShadow.Update();
			Inventory.inventory[index].textShadow.Draw();
			Inventory.inventory[index].text.SetScale(Inventory.inventory[index].icon.GetScale());
			Inventory.inventory[index].text.SetMidPosition(Inventory.inventory[index].icon.GetMidPosition().x + slideX, Inventory.inventory[index].icon.GetMidPosition().y + 70f * Inventory.inventory[index].icon.GetScale() / SCREEN_HEIGHT);
			Inventory.inventory[index].text.Update();
			Inventory.inventory[index].text.Draw();
		}
		invUpArrowSprite.Draw();
		invDownArrowSprite.Draw();
		// These hover rectangles match the arrow tap areas in handleTap, so a highlighted arrow is
		// the one a tap would press.
		if (PhantomUtil.GetCurrentMouseCoord().x > 0.876f && PhantomUtil.GetCurrentMouseCoord().y < 0.12f)
		{
			invUpArrowMOSprite.SetVisible(visible: true);
		}
		else
		{
			invUpArrowMOSprite.SetVisible(visible: false);
		}
		invUpArrowMOSprite.Draw();
		if (PhantomUtil.GetCurrentMouseCoord().x > 0.876f && PhantomUtil.GetCurrentMouseCoord().y > 0.878f)
		{
			invDownArrowMOSprite.SetVisible(visible: true);
		}
		else
		{
			invDownArrowMOSprite.SetVisible(visible: false);
		}
		invDownArrowMOSprite.Draw();
		// Unity's mouse position is in pixels from the bottom-left; dividing by the screen size
		// and flipping y gives the top-left normalised coordinates the sprites use.
		if (draggedItem != null)
		{
			draggedItem.icon.SetMidPosition(Input.mousePosition.x / Screen.width, 1f - Input.mousePosition.y / Screen.height);
			draggedItem.icon.Draw();
		}
	}

	/// <summary>
	/// Starts the torch loop only if it is not already playing, so moving between two torch rooms
	/// continues the sound without restarting it, and stops the hall loop.
	/// </summary>
	private void PlayTorchAmb()
	{
		if (!torchAmbSound.IsPlaying())
		{
			torchAmbSound.Loop();
		}
		if (hallAmbSound.IsPlaying())
		{
			hallAmbSound.Stop();
		}
	}

	/// <summary>
	/// Mirror of PlayTorchAmb: stops the torch loop and starts the hall loop if it is not already
	/// playing.
	/// </summary>
	private void PlayHallAmb()
	{
		if (torchAmbSound.IsPlaying())
		{
			torchAmbSound.Stop();
		}
		if (!hallAmbSound.IsPlaying())
		{
			hallAmbSound.Loop();
		}
	}

	/// <summary>
	/// An ordinary room change, with the travel animation and footsteps.
	/// </summary>
	public void loadView(string viewName)
	{
		loadView(viewName, initialLoad: false);
	}

	/// <summary>
	/// Switches to the named view: releases the old view's resources, picks the new view by exact
	/// name, routes the map to the matching node, saves the area as lastArea, loads the new
	/// resources and slides the map tab and panel. viewName must match one of these names;
	/// otherwise currentView keeps its old value and that view's resources are loaded again.
	/// RockPaperScissors and TicTacToe neither route the map nor change lastArea, so the saved area
	/// stays the room they were opened from.
	/// </summary>
	public void loadView(string viewName, bool initialLoad)
	{
		Debug.Log("loading " + viewName);
		// UpdateGame checks this flag and skips the current view until it is cleared at the end of
		// this method.
		loadingLevel = true;
		if (currentView != null)
		{
			currentView.releaseResources();
		}
		if (viewName.Equals("Door4"))
		{
			PlayHallAmb();
			currentView = door4View;
			mapView.FindPath(MapView.NodeNames.door4, initialLoad);
			DataAdapter.setInt(DataAdapter.Flag.lastArea, (int)MapLocations.door4);
		}
		else if (viewName.Equals("Door3"))
		{
			PlayHallAmb();
			currentView = door3View;
			mapView.FindPath(MapView.NodeNames.door3, initialLoad);
			DataAdapter.setInt(DataAdapter.Flag.lastArea, (int)MapLocations.door3);
		}
		else if (viewName.Equals("RaDoor"))
		{
			PlayTorchAmb();
			currentView = raDoorView;
			mapView.FindPath(MapView.NodeNames.raDoor, initialLoad);
			DataAdapter.setInt(DataAdapter.Flag.lastArea, (int)MapLocations.raDoor);
		}
		else if (viewName.Equals("TunzDoor"))
		{
			PlayTorchAmb();
			currentView = tunzDoorView;
			mapView.FindPath(MapView.NodeNames.tunzamunnyDoor, initialLoad);
			DataAdapter.setInt(DataAdapter.Flag.lastArea, (int)MapLocations.tunzamunnyDoor);
		}
		else if (viewName.Equals("SarcophagusRoomA"))
		{
			PlayHallAmb();
			currentView = sarcophagusRoomAView;
			mapView.FindPath(MapView.NodeNames.sarcophagusRoomA, initialLoad);
			DataAdapter.setInt(DataAdapter.Flag.lastArea, (int)MapLocations.sarcophagusRoomA);
		}
		else if (viewName.Equals("SarcophagusRoomB"))
		{
			PlayHallAmb();
			currentView = sarcophagusRoomBView;
			mapView.FindPath(MapView.NodeNames.sarcophagusRoomB, initialLoad);
			DataAdapter.setInt(DataAdapter.Flag.lastArea, (int)MapLocations.sarcophagusRoomB);
		}
		else if (viewName.Equals("SphinxRoom"))
		{
			PlayTorchAmb();
			currentView = sphinxRoomView;
			mapView.FindPath(MapView.NodeNames.sphinxRoom, initialLoad);
			DataAdapter.setInt(DataAdapter.Flag.lastArea, (int)MapLocations.sphinxRoom);
		}
		else if (viewName.Equals("MayanRoom"))
		{
			PlayHallAmb();
			currentView = mayanRoomView;
			mapView.FindPath(MapView.NodeNames.mayanRoom, initialLoad);
			DataAdapter.setInt(DataAdapter.Flag.lastArea, (int)MapLocations.mayanRoom);
		}
		else if (viewName.Equals("RockPaperScissors"))
		{
			PlayHallAmb();
			currentView = rockPaperScissorsView;
		}
		else if (viewName.Equals("CircleRoom"))
		{
			PlayTorchAmb();
			currentView = circleRoomView;
			mapView.FindPath(MapView.NodeNames.circleRoom, initialLoad);
			DataAdapter.setInt(DataAdapter.Flag.lastArea, (int)MapLocations.circleRoom);
		}
		else if (viewName.Equals("TicTacToe"))
		{
			PlayTorchAmb();
			currentView = ticTacToeView;
		}
		// Called after currentView is reassigned, so it loads the new view's assets, and before
		// ShowMapTab is asked.
		currentView.loadResources();
		if (!initialLoad)
		{
			// A view with a map tab moves the panel back left by inventoryStateOffset and resets
			// it to 0. A view without one pushes the panel 0.2 to the right, taking the
			// background's x from 0.8496 to about 1.05, beyond the right edge at 1. All five panel
			// sprites get the same move at speed 2 so they stay aligned.
			if (currentView.ShowMapTab())
			{
				mapView.slideOut();
				inventoryBgSprite.QueueMoveAtSpeed(PhantomUtil.PhantomGetTimeMS(), new PhantomPoint(inventoryBgSprite.GetMidPosition().x - inventoryStateOffset, inventoryBgSprite.GetMidPosition().y), 2f);
				invUpArrowSprite.QueueMoveAtSpeed(PhantomUtil.PhantomGetTimeMS(), new PhantomPoint(invUpArrowSprite.GetMidPosition().x - inventoryStateOffset, invUpArrowSprite.GetMidPosition().y), 2f);
				invDownArrowSprite.QueueMoveAtSpeed(PhantomUtil.PhantomGetTimeMS(), new PhantomPoint(invDownArrowSprite.GetMidPosition().x - inventoryStateOffset, invDownArrowSprite.GetMidPosition().y), 2f);
				invUpArrowMOSprite.QueueMoveAtSpeed(PhantomUtil.PhantomGetTimeMS(), new PhantomPoint(invUpArrowMOSprite.GetMidPosition().x - inventoryStateOffset, invUpArrowMOSprite.GetMidPosition().y), 2f);
				invDownArrowMOSprite.QueueMoveAtSpeed(PhantomUtil.PhantomGetTimeMS(), new PhantomPoint(invDownArrowMOSprite.GetMidPosition().x - inventoryStateOffset, invDownArrowMOSprite.GetMidPosition().y), 2f);
				// UpdateInventory turns this into visible once all five moves finish; until then
				// taps and drags on the panel are ignored.
				inventoryState = InventoryState.slidingIn;
				inventoryStateOffset = 0f;
			}
			else
			{
				mapView.tabSlideOut();
				inventoryStateOffset = 0.2f;
				inventoryBgSprite.QueueMoveAtSpeed(PhantomUtil.PhantomGetTimeMS(), new PhantomPoint(inventoryBgSprite.GetMidPosition().x + inventoryStateOffset, inventoryBgSprite.GetMidPosition().y), 2f);
				invUpArrowSprite.QueueMoveAtSpeed(PhantomUtil.PhantomGetTimeMS(), new PhantomPoint(invUpArrowSprite.GetMidPosition().x + inventoryStateOffset, invUpArrowSprite.GetMidPosition().y), 2f);
				invDownArrowSprite.QueueMoveAtSpeed(PhantomUtil.PhantomGetTimeMS(), new PhantomPoint(invDownArrowSprite.GetMidPosition().x + inventoryStateOffset, invDownArrowSprite.GetMidPosition().y), 2f);
				invUpArrowMOSprite.QueueMoveAtSpeed(PhantomUtil.PhantomGetTimeMS(), new PhantomPoint(invUpArrowMOSprite.GetMidPosition().x + inventoryStateOffset, invUpArrowMOSprite.GetMidPosition().y), 2f);
				invDownArrowMOSprite.QueueMoveAtSpeed(PhantomUtil.PhantomGetTimeMS(), new PhantomPoint(invDownArrowMOSprite.GetMidPosition().x + inventoryStateOffset, invDownArrowMOSprite.GetMidPosition().y), 2f);
				inventoryState = InventoryState.slidingOut;
			}
			travelFootstepsSound.Play();
		}
		else if (DataAdapter.getBool(DataAdapter.Flag.notFreshLoad) && !DataAdapter.getBool(DataAdapter.Flag.mapVisibleOnReturn))
		{
			mapView.SetOut();
			inventoryBgSprite.SetMidPosition(inventoryBgSprite.GetMidPosition().x - inventoryStateOffset, inventoryBgSprite.GetMidPosition().y);
			invUpArrowSprite.SetMidPosition(invUpArrowSprite.GetMidPosition().x - inventoryStateOffset, invUpArrowSprite.GetMidPosition().y);
			invDownArrowSprite.SetMidPosition(invDownArrowSprite.GetMidPosition().x - inventoryStateOffset, invDownArrowSprite.GetMidPosition().y);
			invUpArrowMOSprite.SetMidPosition(invUpArrowMOSprite.GetMidPosition().x - inventoryStateOffset, invUpArrowMOSprite.GetMidPosition().y);
			invDownArrowMOSprite.SetMidPosition(invDownArrowMOSprite.GetMidPosition().x - inventoryStateOffset, invDownArrowMOSprite.GetMidPosition().y);
			inventoryState = InventoryState.slidingIn;
			inventoryStateOffset = 0f;
			DataAdapter.setBool(DataAdapter.Flag.notFreshLoad, false);
		}
		// Cleared after every load, so the flag affects only the load that follows its being set.
		DataAdapter.setBool(DataAdapter.Flag.mapVisibleOnReturn, false);
		loadingLevel = false;
	}

	/// <summary>
	/// Routes mouse input each frame, with the map first. A press only records its position. While
	/// the button is held, movement beyond 2% of the screen width, about 20 pixels at 1024 wide,
	/// starts a drag. A mostly horizontal drag tries to pick up an inventory item and a steep one
	/// tries to scroll the panel, either falling back to a drag in the current view. A release ends
	/// whichever drag started, or counts as a tap if the mouse stayed within the threshold.
	/// Anything not claimed reaches currentView.handleInput.
	/// </summary>
	public override void HandleInput()
	{
		if (mapView.handleInput())
		{
			return;
		}
		if (Input.GetMouseButtonDown(0))
		{
			mouseDownAt = Input.mousePosition;
			dragStarted = false;
			// Returning here keeps the view from seeing the press frame; it still receives later
			// frames until a drag starts.
			return;
		}
		if (Input.GetMouseButton(0))
		{
			Vector3 mousePosition = Input.mousePosition;
			if (!dragStarted)
			{
				float moved = (mousePosition - mouseDownAt).magnitude / Screen.width;
				if (moved > 0.02f)
				{
					dragStarted = true;
					// |dx| >= 0.5|dy| accepts any direction within about 63 degrees of horizontal,
					// so only steep vertical drags scroll. For example, 30 pixels right and 50
					// down gives 30 >= 25, so the drag tries to pick up an item.
					if (Math.Abs(mousePosition.x - mouseDownAt.x) >= Math.Abs(mousePosition.y - mouseDownAt.y) * 0.5f)
					{
						if (!startDrag() && currentView != null)
						{
							draggingFromView = currentView.StartDrag(PhantomUtil.GetCurrentMouseCoord().x, PhantomUtil.GetCurrentMouseCoord().y);
						}
					}
					else if (!startScroll() && currentView != null)
					{
						draggingFromView = currentView.StartDrag(PhantomUtil.GetCurrentMouseCoord().x, PhantomUtil.GetCurrentMouseCoord().y);
					}
					// Once a drag starts, the rest of this frame's input is not passed to the
					// view.
					return;
				}
			}
		}
		if (Input.GetMouseButtonUp(0))
		{
			// A release after a drag goes to whatever owns it: the view first, then a panel
			// scroll, otherwise endDrag, which does nothing when no item was picked up. Both flags
			// are cleared so the next press starts fresh.
			if (dragStarted)
			{
				dragStarted = false;
				if (draggingFromView && currentView != null)
				{
					currentView.EndDrag(PhantomUtil.GetCurrentMouseCoord().x, PhantomUtil.GetCurrentMouseCoord().y);
				}
				else if (dragScrolling)
				{
					endScroll();
				}
				else
				{
					endDrag();
				}
				draggingFromView = false;
				dragScrolling = false;
				return;
			}
			Vector3 mousePosition = Input.mousePosition;
			float moved = (mousePosition - mouseDownAt).magnitude / Screen.width;
			// Within the threshold the release is a tap. A tap the inventory does not claim, and a
			// longer release that never became a drag, fall through to the view.
			if (moved <= 0.02f)
			{
				float tapX = Input.mousePosition.x / Screen.width;
				float tapY = 1f - Input.mousePosition.y / Screen.height;
				if (handleTap(tapX, tapY))
				{
					return;
				}
			}
		}
		if (currentView != null)
		{
			currentView.handleInput();
		}
	}

	/// <summary>
	/// Handles a tap at normalised (x, y) with y measured from the top, and only while the panel is
	/// visible. The up and down arrow areas start an arrow scroll, the item column past x 0.9 opens
	/// a popup for the item in the tapped band, and the strip from 0.855 accepts only the large
	/// centre item. Returns true when the tap was used, so HandleInput does not pass it on.
	/// </summary>
	public bool handleTap(float x, float y)
	{
		// These six band edges split the panel vertically into five slots, offsets -2 to +2 from
		// inventoryOffset; startDrag uses the same values written out.
		float centreBottom = 0.6512739f;
		float belowBottom = 0.7643312f;
		float twoBelowBottom = 0.8837579f;
		float twoAboveTop = 0.1289809f;
		float aboveTop = 0.2404459f;
		float centreTop = 0.3566879f;
		if (inventoryState == InventoryState.visible)
		{
			if (x > 0.876f && y < 0.12f)
			{
				// A tap on an arrow during a running arrow scroll is not consumed and falls
				// through to the view.
				if (scrollMode == ScrollMode.none)
				{
					buttonPressSound.Play();
					// At the first item the button still clicks and consumes the tap, but nothing
					// scrolls.
					if (inventoryOffset > 0)
					{
						scrollMode = ScrollMode.autoScrollUp;
						scrollT = 0f;
					}
					return true;
				}
			}
			else if (x > 0.876f && y > 0.878f)
			{
				if (scrollMode == ScrollMode.none)
				{
					buttonPressSound.Play();
					// The offset advances now and scrollT starts at 1, so scrollInventory's run
					// back to 0 animates the items into their new places.
					if (inventoryOffset < Inventory.inventory.Count - 1)
					{
						inventoryOffset++;
						scrollMode = ScrollMode.autoScrollDown;
						scrollT = 1f;
					}
					return true;
				}
			}
			else if (x > 0.9f)
			{
				if (scrollMode == ScrollMode.none)
				{
					InventoryItem tapped = null;
					// Each band also checks that the slot's index exists, so a tap on an empty
					// slot near either end of the list returns false.
					if (y >= twoAboveTop && y < aboveTop && inventoryOffset >= 2)
					{
						tapped = Inventory.inventory[inventoryOffset - 2];
					}
					else if (y >= aboveTop && y < centreTop && inventoryOffset >= 1)
					{
						tapped = Inventory.inventory[inventoryOffset - 1];
					}
					else if (y >= centreTop && y < centreBottom && inventoryOffset < Inventory.inventory.Count)
					{
						// UpdateInventory keeps inventoryOffset below Count whenever the list is
						// not empty, so this only passes over an empty inventory.
						tapped = Inventory.inventory[inventoryOffset];
					}
					else if (y >= centreBottom && y < belowBottom && inventoryOffset + 1 < Inventory.inventory.Count)
					{
						tapped = Inventory.inventory[inventoryOffset + 1];
					}
					else if (y >= belowBottom && y < twoBelowBottom && inventoryOffset + 2 < Inventory.inventory.Count)
					{
						tapped = Inventory.inventory[inventoryOffset + 2];
					}
					if (tapped != null)
					{
						buttonPressSound.Play();
						// The popup receives an icon from Inventory.InventoryFactory for the
						// item's id, not the icon object the panel positions and scales.
						PopupText.showPopup(tapped.description, Inventory.InventoryFactory(tapped.itemId).icon, false);
						return true;
					}
				}
			}
			else if (x > 0.855f && scrollMode == ScrollMode.none && y >= centreTop && y < centreBottom && inventoryOffset < Inventory.inventory.Count)
			{
				InventoryItem middleItem = Inventory.inventory[inventoryOffset];
				buttonPressSound.Play();
				PopupText.showPopup(middleItem.description, Inventory.InventoryFactory(middleItem.itemId).icon, false);
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Picks up the inventory item under the mouse when the press began over the visible panel. The
	/// press position decides the x test, but the current mouse position, already past the drag
	/// threshold, chooses the band, so a drag starting near a band edge can pick up the
	/// neighbouring item. Returns false when the band holds no item, and HandleInput then offers
	/// the drag to the view.
	/// </summary>
	private bool startDrag()
	{
		if (inventoryState == InventoryState.visible && mouseDownAt.x > INVENTORY_X * Screen.width)
		{
			InventoryItem inventoryItem = null;
			if (PhantomUtil.GetCurrentMouseCoord().y >= 0.1289809f && PhantomUtil.GetCurrentMouseCoord().y < 0.2404459f && inventoryOffset >= 2)
			{
				inventoryItem = Inventory.inventory[inventoryOffset - 2];
			}
			else if (PhantomUtil.GetCurrentMouseCoord().y >= 0.2404459f && PhantomUtil.GetCurrentMouseCoord().y < 0.3566879f && inventoryOffset >= 1)
			{
				inventoryItem = Inventory.inventory[inventoryOffset - 1];
			}
			else if (PhantomUtil.GetCurrentMouseCoord().y >= 0.3566879f && PhantomUtil.GetCurrentMouseCoord().y < 0.6512739f && inventoryOffset < Inventory.inventory.Count)
			{
				inventoryItem = Inventory.inventory[inventoryOffset];
			}
			else if (PhantomUtil.GetCurrentMouseCoord().y >= 0.6512739f && PhantomUtil.GetCurrentMouseCoord().y < 0.7643312f && inventoryOffset + 1 < Inventory.inventory.Count)
			{
				inventoryItem = Inventory.inventory[inventoryOffset + 1];
			}
			else if (PhantomUtil.GetCurrentMouseCoord().y >= 0.7643312f && PhantomUtil.GetCurrentMouseCoord().y < 0.8837579f && inventoryOffset + 2 < Inventory.inventory.Count)
			{
				inventoryItem = Inventory.inventory[inventoryOffset + 2];
			}
			if (inventoryItem != null)
			{
				buttonPressSound.Play();
				draggedItem = inventoryItem;
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Begins a drag scroll when the press was over the visible panel, starting from scrollT 0;
	/// unlike startDrag it needs no item under the mouse.
	/// </summary>
	private bool startScroll()
	{
		if (inventoryState == InventoryState.visible && mouseDownAt.x > INVENTORY_X * Screen.width)
		{
			buttonPressSound.Play();
			scrollT = 0f;
			dragScrolling = true;
			return true;
		}
		return false;
	}

	/// <summary>
	/// Gives the dragged item and the drop point, in top-left normalised coordinates, to the
	/// current view's onItemDragDropped. draggedItem is cleared only when that call is made.
	/// </summary>
	private void endDrag()
	{
		if (inventoryState == InventoryState.visible && draggedItem != null && currentView != null)
		{
			currentView.onItemDragDropped(draggedItem, Input.mousePosition.x / Screen.width, 1f - Input.mousePosition.y / Screen.height);
			draggedItem = null;
		}
	}

	/// <summary>
	/// Snaps a drag scroll to the nearest slot: at scrollT 0.5 or more the item above is closer to
	/// the centre, so the offset moves back one, and scrollT 0.6 at offset 3 ends at offset 2. At
	/// offset 0 scrollInventory holds scrollT at 0, so this cannot make the offset negative.
	/// </summary>
	private void endScroll()
	{
		dragScrolling = false;
		if (scrollT >= 0.5)
		{
			inventoryOffset--;
		}
		scrollT = 0f;
	}

	/// <summary>
	/// Unity's immediate-mode GUI callback; only the map draws GUI here.
	/// </summary>
	private void OnGUI()
	{
		mapView.OnGUI();
	}

	/// <summary>
	/// Requests a scene change. UpdateGame draws the loading sprite and calls Application.LoadLevel
	/// on its next pass.
	/// </summary>
	public void SetNextLevel(string name)
	{
		nextLevel = name;
	}
}
