/*
 * Implements a five-reel, twenty-line slot game with two features on top of the inherited reel
 * machinery: a wild-reel feature queued when the fifth reel shows a WILD, and a two-stage pick
 * bonus queued when three or more BONUS symbols land. The Init overrides set bet sizes, pays, reel
 * strips, textures and sounds. AddPrePayBonusRoundsToQueue chooses which feature to queue, and
 * InitBonus, UpdateBonus, RenderBonusRound and HandleBonusInput then run it by reading and writing
 * the shared fields m_eSubGameState, m_eCurrentBonus, m_iBonusMOIndex and m_dwBonusUpdateTime. In
 * the pick bonus the player breaks statue tiles until three anger tiles end it, or until the key
 * tile sets a 3x multiplier and opens the tomb stage, where pots are broken until three anger pots
 * end it. Clicking the closing screen sets the win to multiplier times accumulated award, and in
 * the wild-reel feature GetSymbolImageIndex reports every row of a flagged reel as WILD until
 * ResetSpinBasedVariables clears the flags.
 */
using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Every visual field below wraps one of the public Texture2D assets, so those assets must be
/// assigned before InitGraphics runs; the pick-bonus counters, tiles and timers are reset by
/// InitBonus at the start of each pick bonus, while the wild-reel flags are reset per spin by
/// ResetSpinBasedVariables.
/// </summary>
public class TunzamunnySlotGame : PhantomFiveReelConvertedSlotGame
{
	/// <summary>
	/// Stage of the pick bonus: InitBonus starts at STATUE, and UpdateStatueBonus switches
	/// m_eCurrentBonus to TOMB only after the key has been found and the beam and crumble sequence
	/// has played out. UpdateBonus, RenderBonusRound and HandleBonusInput all branch on this value.
	/// </summary>
	public enum TunzamunnyBonusRound
	{
		TUNZAMUNNY_BONUS_STATUE,
		TUNZAMUNNY_BONUS_TOMB
	}

	/// <summary>
	/// What a statue tile or tomb pot holds. KEY is placed only on the statue grid and sets the
	/// multiplier to 3 without adding its value; ANGER raises the statue anger level or advances
	/// the tomb mummy, yet its iPrizeValue is still added to the award when it cracks; VALUE only
	/// adds credits.
	/// </summary>
	public enum TUNZAMUNNY_PRIZE_TYPES
	{
		TUNZAMUNNY_PRIZE_KEY,
		TUNZAMUNNY_PRIZE_ANGER,
		TUNZAMUNNY_PRIZE_VALUE
	}

	/// <summary>
	/// Per-tile lifecycle: AVAILABLE tiles can be hovered and clicked, SELECTED marks the clicked
	/// tile while its value is shown, CRUMBLING lets the update loops advance iCurrentFrame toward
	/// iTargetFrame, and REVEALED displays the remaining values when a stage ends. RenderTombBonus
	/// skips drawing pots whose state is NONE.
	/// </summary>
	public enum TUNZAMUNNY_TILE_STATES
	{
		TUNZAMUNNY_TILE_SELECTED,
		TUNZAMUNNY_TILE_AVAILABLE,
		TUNZAMUNNY_TILE_REVEALED,
		TUNZAMUNNY_TILE_CRUMBLING,
		TUNZAMUNNY_TILE_NONE
	}

	/// <summary>
	/// Sub-state shared by both features and both stages. The pick bonus runs SHOWING_INSTRUCTIONS,
	/// WAITING_FOR_USER_DECISION, SHOWING_PRIZE, CRACKING_PRIZE and then GETTING_ANGRY or back to
	/// waiting; the key path runs ANIMATING_KEY, PREPARING_FOR_BEAMS, ACTIVATING_BEAMS, CRUMBLING
	/// and ENTERING_TOMB. The wild-reel feature reuses INITIAL_STATE, SPECIAL_RUMBLING_MUMMY and
	/// SPECIAL_MUMMY_LOOSE to pick which mummy animation to draw.
	/// </summary>
	public enum TunzamunnyStates
	{
		TUNZAMUNNY_INITIAL_STATE,
		TUNZAMUNNY_STATE_SHOWING_INSTRUCTIONS,
		TUNZAMUNNY_STATE_WAITING_FOR_USER_DECISION,
		TUNZAMUNNY_STATE_GETTING_ANGRY,
		TUNZAMUNNY_STATE_ANIMATING_KEY,
		TUNZAMUNNY_STATE_PREPARING_FOR_BEAMS,
		TUNZAMUNNY_STATE_ACTIVATING_BEAMS,
		TUNZAMUNNY_STATE_CRUMBLING,
		TUNZAMUNNY_STATE_ENTERING_TOMB,
		TUNZAMUNNY_STATE_SHOWING_TOTAL_BONUS_PRIZE,
		TUNZAMUNNY_STATE_SHOWING_PRIZE,
		TUNZAMUNNY_STATE_CRACKING_PRIZE,
		TUNZAMUNNY_STATE_SPECIAL_RUMBLING_MUMMY,
		TUNZAMUNNY_STATE_SPECIAL_MUMMY_LOOSE
	}

	/// <summary>
	/// One clickable tile or pot. iCurrentFrame indexes the break or pot animation and only grows
	/// while the state is CRUMBLING and it is below iTargetFrame; dwUpdateTime is both the pacing
	/// stamp for those frame steps and the start of the text fade in the render methods. pLocation
	/// is the sprite centre and rMORect the hit rectangle tested against the mouse, both in 0-to-1
	/// screen coordinates.
	/// </summary>
	public struct TunzamunnyTileStruct
	{
		public TUNZAMUNNY_PRIZE_TYPES iPrizeType;

		public int iPrizeValue;

		public int iCurrentFrame;

		public TUNZAMUNNY_TILE_STATES iCurrentState;

		public float dwUpdateTime;

		public int iTargetFrame;

		public PhantomPoint pLocation;

		public PhantomRect rMORect;

		public PhantomTextArea taTileText;
	}

	public const int TUNZAMUNNY_NUMBER_OF_COUNTER_LOOPS = 1;

	public const int TUNZAMUNNY_NUMBER_OF_SMALL_PAY_SOUNDS = 4;

	public const int TUNZAMUNNY_NUMBER_OF_BONUS_TRIGGERS = 5;

	/// <summary>
	/// Symbol ids, used as indexes into iSymbolRank, animatingSymbols, symbolSounds and the reel
	/// strip tables; TUNZAMUNNY_SYMBOL_COUNT (11) sizes the arrays indexed by these ids.
	/// </summary>
	public const int TUNZAMUNNY_SYMBOL_RA = 0;

	public const int TUNZAMUNNY_SYMBOL_ANUBIS = 1;

	public const int TUNZAMUNNY_SYMBOL_SCARAB = 2;

	public const int TUNZAMUNNY_SYMBOL_ANKH = 3;

	public const int TUNZAMUNNY_SYMBOL_GOLD = 4;

	public const int TUNZAMUNNY_SYMBOL_TABLET = 5;

	public const int TUNZAMUNNY_SYMBOL_SCROLL = 6;

	public const int TUNZAMUNNY_SYMBOL_STATUE = 7;

	public const int TUNZAMUNNY_SYMBOL_GLYPH = 8;

	public const int TUNZAMUNNY_SYMBOL_WILD = 9;

	public const int TUNZAMUNNY_SYMBOL_BONUS = 10;

	public const int TUNZAMUNNY_SYMBOL_COUNT = 11;

	/// <summary>
	/// Unique ids for BonusInformation entries: AddPrePayBonusRoundsToQueue tags each queued
	/// feature with one, and InitBonus, UpdateBonus and RenderBonusRound switch on
	/// GetCurrentBonusID against them.
	/// </summary>
	public const int TUNZAMUNNY_BONUS_SECOND_SCREEN = 0;

	public const int TUNZAMUNNY_BONUS_ON_REELS = 1;

	/// <summary>
	/// Public so Unity serializes these textures as assignable assets; InitGraphics and
	/// InitBonusGraphics wrap each one in PhantomTexture or PhantomTileMap objects and cut
	/// sub-rectangles out of the shared sheets.
	/// </summary>
	public Texture2D leftSkittlesTexture;

	public Texture2D rightSkittlesTexture;

	public Texture2D staticSymbolsTexture;

	public Texture2D SymbolAnim0Texture;

	public Texture2D SymbolAnim1Texture;

	public Texture2D SymbolAnim2Texture;

	public Texture2D SymbolAnim3Texture;

	public Texture2D BonusSymbolAnimTexture;

	public Texture2D WildOverlayAnimation000Texture;

	public Texture2D Font_MetersTexture;

	public Texture2D Font_RevealedTexture;

	public Texture2D Font_TilesTexture;

	public Texture2D BonusPlate2Texture;

	public Texture2D MummyClosedAnimation000Texture;

	public Texture2D MummyOpenAnimation000Texture;

	public Texture2D TorchAnimation000Texture;

	public Texture2D TreasureAnimations000Texture;

	public Texture2D BonusBackgroundTexture;

	public Texture2D EyesOpenAnimation000Texture;

	public Texture2D KeyAnimation000Texture;

	public Texture2D RiseAnimations000Texture;

	public Texture2D StaffAnimation000Texture;

	public Texture2D TileBreakAnimation000Texture;

	protected TunzamunnyStates m_eSubGameState;

	protected PhantomTileMap m_pStaticSymbols;

	protected PhantomTileMap m_pSymbolAnims;

	protected PhantomTileMap m_pBonusSymbolAnim;

	private PhantomSample m_pSampleMouseOver;

	private PhantomSample m_pSampleBonusMusic;

	/// <summary>
	/// Created empty in InitSounds; HandleBonusInput loads a different clip into it before each
	/// Play, depending on the prize size or the key.
	/// </summary>
	private PhantomSample m_pSampleBonusCredits;

	/// <summary>
	/// Also created empty; the update methods load a crack clip chosen by the tile's target frame
	/// just before playing it.
	/// </summary>
	private PhantomSample m_pSampleCrackingSound;

	private PhantomSample m_pSampleLaserBeam;

	private PhantomSample m_pSampleRaiseObelisks;

	private SVideoSlotCreditCounterLoop m_LargeJackCreditCounter;

	private SVideoSlotCreditCounterLoop m_SmallJackCreditCounter;

	/// <summary>
	/// Three-entry sound arrays: m_pSampleEyesOpen is indexed by the statue anger level before it
	/// is incremented (0 to 2), m_pSampleMummyAnim by the tomb mummy rest frame,
	/// m_pSampleMummyWildSound by the wild-reel outcome, and m_pSampleBonusTriggers by
	/// m_nBonusTriggerSoundsPlayed.
	/// </summary>
	private PhantomSample[] m_pSampleEyesOpen = new PhantomSample[3];

	private PhantomSample[] m_pSampleMummyAnim = new PhantomSample[3];

	private PhantomSample[] m_pSampleMummyWildSound = new PhantomSample[3];

	private PhantomSample[] m_pSampleBonusTriggers = new PhantomSample[3];

	/// <summary>
	/// Index 0 plays when one reel turns wild, index 1 when the fifth reel plus one other do; both
	/// are drawn over the fifth reel's WILD cells, and their progress gates the dust burst in
	/// UpdateBonus.
	/// </summary>
	private AnimatingTileMap[] m_pPVMummyWildAnim = new AnimatingTileMap[2];

	/// <summary>
	/// Looping shake drawn over the fifth reel's WILD cells during the rumble before the wild-reel
	/// outcome is chosen.
	/// </summary>
	private AnimatingTileMap m_pPVMummyWildShakeAnim;

	/// <summary>
	/// Dust effect per reel and visible row (5 by 3), positioned on symbolCoords row j + 1, so row
	/// 0 of these arrays is the first visible row.
	/// </summary>
	private PhantomParticleSystem[,] m_strDustAnimParticles = new PhantomParticleSystem[5, 3];

	private PhantomSprite[,] m_strDustAnim = new PhantomSprite[5, 3];

	/// <summary>
	/// -1 means the dust burst has not started. UpdateSymbolOverlayLayer steps it once per 66-unit
	/// tick up to 59; at 20 it starts the wild overlay, and UpdateBonus ends the feature once it
	/// reaches 40.
	/// </summary>
	private int m_iDustAnimFrame;

	/// <summary>
	/// -1 means no overlay. After starting at 0 it climbs to 28, then wraps back to 5, so the
	/// opening frames play once and frames 5 to 28 loop.
	/// </summary>
	private int m_iWildOverlayFrame;

	private PhantomTexture[] m_strWildOverlayAnim = new PhantomTexture[29];

	/// <summary>
	/// True only while the wild-reel feature's mummy animations should be drawn over the fifth
	/// reel.
	/// </summary>
	private bool m_bShowSpecialMovie;

	/// <summary>
	/// Set per spin by the wild-reel feature; while a flag is set, GetSymbolImageIndex returns WILD
	/// for every row of that reel.
	/// </summary>
	private bool[] m_bReelIsWild = new bool[5];

	/// <summary>
	/// Running award and multiplier of the pick bonus; HandleBonusInput multiplies them into
	/// m_i64BonusWinAmount when the closing screen is clicked. InitBonus resets them to 0 and 1.
	/// </summary>
	private GhostedInteger m_iBonusAward;

	private GhostedInteger m_iBonusMultiplier;

	/// <summary>
	/// Per-cell start delay (0 to 9 frames) for the wild overlay: entries 0 to 2 serve the rows of
	/// reels 0 to 3 and entries 3 to 5 the rows of the fifth reel, so the first four reels share
	/// one offset per row.
	/// </summary>
	private int[] m_iSymbolOffset = new int[6];

	private PhantomFont m_pMeterFont;

	private PhantomFont m_pTileFont;

	private PhantomFont m_pGreyTileFont;

	private PhantomTextArea m_taStatueBonusAmount;

	private PhantomTextArea m_taStatueBonusMultiplier;

	private bool m_bBonusMouseIsDown;

	/// <summary>
	/// Hovered or chosen pick: -1 for none, row * 6 + column on the statue grid (row 2, column 1
	/// gives 13), or pot index 0 to 29 in the tomb.
	/// </summary>
	private int m_iBonusMOIndex;

	/// <summary>
	/// Statue grid of 3 rows by 6 columns; positions and hit rects are set in InitGameVariables,
	/// prizes and types in InitBonus.
	/// </summary>
	private TunzamunnyTileStruct[,] m_sStatueTiles = new TunzamunnyTileStruct[3, 6];

	private TunzamunnyBonusRound m_eCurrentBonus;

	/// <summary>
	/// General timer in units of timeGetTime, reused by many sub-states and by the wild-reel
	/// overlay pacing. Each state that waits on it stamps it on entry, because a wait measured
	/// against an old stamp would pass on the first check.
	/// </summary>
	private float m_dwBonusUpdateTime;

	/// <summary>
	/// Highlight sprite for a hovered pot, indexed by pot type: 0 for the four top pots, 1 for the
	/// rest.
	/// </summary>
	private PhantomTexture[] m_strTreasurePotMO = new PhantomTexture[2];

	/// <summary>
	/// [0] is the full statue backdrop; [1] is its upper strip, drawn with an alpha that rises with
	/// the anger level.
	/// </summary>
	private PhantomTexture[] m_strStatueBonusBackground = new PhantomTexture[2];

	private PhantomTexture m_strStatueBonusOverlay;

	private PhantomTexture m_strStatueBonusEyeBeams;

	private PhantomTexture m_strStatueInstructions;

	private PhantomTexture m_strStatueFailScreen;

	private PhantomTexture m_strTombFailScreen;

	private PhantomTexture m_strRedEyes;

	private PhantomTexture[] m_strStatueTile = new PhantomTexture[2];

	/// <summary>
	/// 16 eye frames; m_iStatueEyeFrame indexes it and is kept between 0 and 15.
	/// </summary>
	private PhantomTexture[] m_strStatueEyeAnim = new PhantomTexture[16];

	/// <summary>
	/// 31 key frames; m_iStatueKeyFrame is -1 while the key is hidden and 0 to 30 while it
	/// animates.
	/// </summary>
	private PhantomTexture[] m_strStatueKeyAnim = new PhantomTexture[31];

	/// <summary>
	/// Tower rise frames: [0, i] for the left tower and [1, i] for the right, both indexed by
	/// m_iStatueTowerFrame from 0 to 15.
	/// </summary>
	private PhantomTexture[,] m_strStatueRiseAnim = new PhantomTexture[2, 16];

	private PhantomTexture[] m_strStatueStaffAnim = new PhantomTexture[5];

	private PhantomTexture[] m_strStatueTileBreakAnim = new PhantomTexture[8];

	/// <summary>
	/// Number of anger tiles cracked on the statue (0 to 3); reaching 3 ends the bonus. It is
	/// zeroed when the beams start and when the tomb stage begins.
	/// </summary>
	private int m_iStatueAngerLevel;

	/// <summary>
	/// Stamp of the last anger change, used for the anger overlay and red-eye fade-ins; the
	/// wild-reel feature also uses it as the start of its 1500-unit rumble.
	/// </summary>
	private float m_dwStatueAngerChangeTime;

	private int m_iStatueKeyFrame;

	private int m_iStatueTowerFrame;

	private int m_iStatueEyeFrame;

	private float m_dwStatueBeamStartTime;

	private float m_dwStatueTowerUpdateTime;

	/// <summary>
	/// Clip rectangle for the eye beams; its height grows from 0 to 1 during ACTIVATING_BEAMS,
	/// revealing the beam texture from the top.
	/// </summary>
	private PhantomRect m_rStatueBeamClipRect;

	/// <summary>
	/// Thirty tomb pots: 0 to 3 across the top, 4 to 16 on the left half and 17 to 29 on the right,
	/// going by the x coordinates set in InitGameVariables.
	/// </summary>
	private TunzamunnyTileStruct[] m_sTombPrizes = new TunzamunnyTileStruct[30];

	private PhantomTexture m_strTombInstructions;

	/// <summary>
	/// Pot animation frames by pot type; InitBonusGraphics fills entries 0 to 30 of each row, and
	/// the break targets set in this class stay within that range (at most 30).
	/// </summary>
	private PhantomTexture[,] m_strTreasurePots = new PhantomTexture[2, 60];

	private PhantomTexture m_strTombBackground;

	private PhantomTexture[] m_strTombTorchAnim = new PhantomTexture[30];

	/// <summary>
	/// Mummy frames; InitBonusGraphics fills 0 to 35, with 22 closed frames followed by 14 from the
	/// open sheet, and m_iTombMummyFrame stays within 0 to 35.
	/// </summary>
	private PhantomTexture[] m_strTombMummyAnim = new PhantomTexture[143];

	private int m_iTombTorchFrame;

	private float m_dwTombTorchUpdate;

	/// <summary>
	/// Twelve wall torches, each with its own one-row tile map, updated in UpdateBonus and drawn by
	/// RenderTombBonus.
	/// </summary>
	private AnimatingTileMap[] m_pBonusTorch = new AnimatingTileMap[12];

	/// <summary>
	/// Current mummy frame. It rests at 0, 2 and 20 between anger pots, and reaching 35 ends the
	/// tomb stage.
	/// </summary>
	private int m_iTombMummyFrame;

	/// <summary>
	/// Prefab handed to every dust emitter by CreateParticleSystem; it must be assigned before
	/// InitBonusGraphics builds the 15 dust systems.
	/// </summary>
	public GameObject DustParticleObject;

	/// <summary>
	/// Only the pick bonus has a stats name; the wild-reel feature and any other id yield an empty
	/// string.
	/// </summary>
	public static string GetBonusStatsName(int iUniqueID)
	{
		switch (iUniqueID)
		{
		case TUNZAMUNNY_BONUS_SECOND_SCREEN:
			return "Bonus";
		default:
			return string.Empty;
		}
	}

	/// <summary>
	/// Builds a one-emitter dust system. Every property is written through emitters[Size() - 1],
	/// the emitter that CreateEmitter just appended, so another CreateEmitter call between these
	/// lines would redirect the remaining settings to the new emitter.
	/// </summary>
	public PhantomParticleSystem CreateParticleSystem()
	{
		PhantomParticleSystem phantomParticleSystem = new PhantomParticleSystem();
		phantomParticleSystem.CreateEmitter();
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].particlePrefab = DustParticleObject;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].emitterName = "Unnamed Emitter";
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].particleWidthPixels = 64f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].particleHeightPixels = 64f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].emitterStartTime = 21889296f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].emitterStartTimeOffset = 0f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].emissionDuration = 1200f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].emissionRate = 12f;
		// The location is reset to a default point first, so only the x and y written next apply.
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].emitterLocation = default(PhantomPoint);
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].emitterLocation.x = 0.5f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].emitterLocation.y = 0.575f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].bEmitterActive = true;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].emitterQuota = 500f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].lastEmissionTime = 21890484f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].emitterType = 2;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].emitterCircleRadius = 0.1f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].emitterRectWidth = 0.125f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].emitterRectHeight = 0.005f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].emitterTolerance = 0f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].bAdditive = false;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].bReverse = false;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].particleLifetimeMin = 1500f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].particleLifetimeMax = 2000f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].xVelMin = -0.3f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].xVelMax = 0.3f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].xAccelMin = 0f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].xAccelMax = 0f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].yVelMin = -0.6f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].yVelMax = -0.9f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].yAccelMin = 0f - 0f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].yAccelMax = 0f - 0.08f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].startScaleMin = 0.2f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].startScaleMax = 0.5f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].endScaleMin = 1f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].endScaleMax = 1.25f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].startRotationMin = -90f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].startRotationMax = 90f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].rotateRateMin = -60f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].rotateRateMax = 120f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].bMatchRotationToDirection = false;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].startFadeMin = 0.5f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].startFadeMax = 0.8f;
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
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].velMin = 0f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].velMax = 0f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].angleDegrees = 0f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].spreadDegrees = 0f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].localAccelMin = 0f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].localAccelMax = 0f;
		phantomParticleSystem.emitters[phantomParticleSystem.emitters.Size() - 1].emitterRotateRate = 0f;
		return phantomParticleSystem;
	}

	/// <summary>
	/// Order matters: InitGameVariables sets the tile positions and hit rects that
	/// InitBonusGraphics, reached through InitGraphics, turns into text areas, and the wild flags
	/// it clears are read by GetSymbolImageIndex during later setup.
	/// </summary>
	public override void Init()
	{
		base.Init();
		InitGameVariables();
		InitPaylineRenderer();
		InitSymbolPays();
		InitReels();
		InitReelProbs();
		SetSavedReels();
		InitBonusCoords();
		InitGraphics();
		InitSounds();
	}

	/// <summary>
	/// Sets the bet layout: 20 paylines, all bet at 5 per line, so at these values one bet unit,
	/// m_iPaylinesBetCount * m_iBetPerLine, is 100, and every bonus prize is a whole multiple of
	/// the unit. It also clears the wild flags and overlay counters and lays out the statue and
	/// tomb coordinates.
	/// </summary>
	public override void InitGameVariables()
	{
		base.InitGameVariables();
		m_eSubGameState = TunzamunnyStates.TUNZAMUNNY_INITIAL_STATE;
		animatingSymbolCount = 11;
		m_iNumberOfPaylines = 20;
		m_iNumberOfPaycharts = 3;
		m_iPaylinesBetCount = m_iNumberOfPaylines;
		m_iBetPerLine = 5;
		m_iNumberOfSmallPaySounds = 4;
		m_iNumberOfNormalPayCounterLoops = 1;
		for (int i = 0; i < 5; i++)
		{
			m_bReelIsWild[i] = false;
		}
		m_iWildOverlayFrame = -1;
		m_iDustAnimFrame = -1;
		m_bShowSpecialMovie = false;
		// Statue tile centres form a 6 by 3 grid: columns step by 0.091796875 (0.2705078125 to
		// 0.7294921875) and rows sit at about 0.582, 0.704 and 0.827. Each hit rect below is
		// 0.078125 wide and about 0.104 tall and starts half that size up-left of its centre, e.g.
		// 0.2705078125 - 0.0390625 = 0.2314453125, so the rects are centred on the tiles.
		InitPoint(out m_sStatueTiles[0, 0].pLocation, 0.2705078125, 0.58203125);
		InitPoint(out m_sStatueTiles[0, 1].pLocation, 0.3623046875, 0.58203125);
		InitPoint(out m_sStatueTiles[0, 2].pLocation, 0.4541015625, 0.58203125);
		InitPoint(out m_sStatueTiles[0, 3].pLocation, 0.5458984375, 0.58203125);
		InitPoint(out m_sStatueTiles[0, 4].pLocation, 0.6376953125, 0.58203125);
		InitPoint(out m_sStatueTiles[0, 5].pLocation, 0.7294921875, 0.58203125);
		InitPoint(out m_sStatueTiles[1, 0].pLocation, 0.2705078125, 0.704427083333333);
		InitPoint(out m_sStatueTiles[1, 1].pLocation, 0.3623046875, 0.704427083333333);
		InitPoint(out m_sStatueTiles[1, 2].pLocation, 0.4541015625, 0.704427083333333);
		InitPoint(out m_sStatueTiles[1, 3].pLocation, 0.5458984375, 0.704427083333333);
		InitPoint(out m_sStatueTiles[1, 4].pLocation, 0.6376953125, 0.704427083333333);
		InitPoint(out m_sStatueTiles[1, 5].pLocation, 0.7294921875, 0.704427083333333);
		InitPoint(out m_sStatueTiles[2, 0].pLocation, 0.2705078125, 0.826822916666667);
		InitPoint(out m_sStatueTiles[2, 1].pLocation, 0.3623046875, 0.826822916666667);
		InitPoint(out m_sStatueTiles[2, 2].pLocation, 0.4541015625, 0.826822916666667);
		InitPoint(out m_sStatueTiles[2, 3].pLocation, 0.5458984375, 0.826822916666667);
		InitPoint(out m_sStatueTiles[2, 4].pLocation, 0.6376953125, 0.826822916666667);
		InitPoint(out m_sStatueTiles[2, 5].pLocation, 0.7294921875, 0.826822916666667);
		InitRect(out m_sStatueTiles[0, 0].rMORect, 0.2314453125, 0.529947916666667, 0.078125, 0.104166666666667);
		InitRect(out m_sStatueTiles[0, 1].rMORect, 0.3232421875, 0.529947916666667, 0.078125, 0.104166666666667);
		InitRect(out m_sStatueTiles[0, 2].rMORect, 0.4150390625, 0.529947916666667, 0.078125, 0.104166666666667);
		InitRect(out m_sStatueTiles[0, 3].rMORect, 0.5068359375, 0.529947916666667, 0.078125, 0.104166666666667);
		InitRect(out m_sStatueTiles[0, 4].rMORect, 0.5986328125, 0.529947916666667, 0.078125, 0.104166666666667);
		InitRect(out m_sStatueTiles[0, 5].rMORect, 0.6904296875, 0.529947916666667, 0.078125, 0.104166666666667);
		InitRect(out m_sStatueTiles[1, 0].rMORect, 0.2314453125, 0.65234375, 0.078125, 0.104166666666667);
		InitRect(out m_sStatueTiles[1, 1].rMORect, 0.3232421875, 0.65234375, 0.078125, 0.104166666666667);
		InitRect(out m_sStatueTiles[1, 2].rMORect, 0.4150390625, 0.65234375, 0.078125, 0.104166666666667);
		InitRect(out m_sStatueTiles[1, 3].rMORect, 0.5068359375, 0.65234375, 0.078125, 0.104166666666667);
		InitRect(out m_sStatueTiles[1, 4].rMORect, 0.5986328125, 0.65234375, 0.078125, 0.104166666666667);
		InitRect(out m_sStatueTiles[1, 5].rMORect, 0.6904296875, 0.65234375, 0.078125, 0.104166666666667);
		InitRect(out m_sStatueTiles[2, 0].rMORect, 0.2314453125, 0.774739583333333, 0.078125, 0.104166666666667);
		InitRect(out m_sStatueTiles[2, 1].rMORect, 0.3232421875, 0.774739583333333, 0.078125, 0.104166666666667);
		InitRect(out m_sStatueTiles[2, 2].rMORect, 0.4150390625, 0.774739583333333, 0.078125, 0.104166666666667);
		InitRect(out m_sStatueTiles[2, 3].rMORect, 0.5068359375, 0.774739583333333, 0.078125, 0.104166666666667);
		InitRect(out m_sStatueTiles[2, 4].rMORect, 0.5986328125, 0.774739583333333, 0.078125, 0.104166666666667);
		InitRect(out m_sStatueTiles[2, 5].rMORect, 0.6904296875, 0.774739583333333, 0.078125, 0.104166666666667);
		// Tomb pot centres: the top row 0 to 3 spans both sides, indices 4 to 16 sit on the left
		// half and 17 to 29 on the right, with 29 mirroring 7 (1 - 0.3095703125 = 0.6904296875).
		// Hit rects are 0.068359375 by about 0.091 and centred the same way, e.g. 0.138671875 -
		// 0.0341796875 = 0.1044921875.
		InitPoint(out m_sTombPrizes[0].pLocation, 0.138671875, 0.196614583333333);
		InitPoint(out m_sTombPrizes[1].pLocation, 0.2822265625, 0.196614583333333);
		InitPoint(out m_sTombPrizes[2].pLocation, 0.7177734375, 0.196614583333333);
		InitPoint(out m_sTombPrizes[3].pLocation, 0.861328125, 0.196614583333333);
		InitPoint(out m_sTombPrizes[4].pLocation, 0.138671875, 0.33984375);
		InitPoint(out m_sTombPrizes[5].pLocation, 0.28515625, 0.334635416666667);
		InitPoint(out m_sTombPrizes[6].pLocation, 0.2080078125, 0.46484375);
		InitPoint(out m_sTombPrizes[7].pLocation, 0.3095703125, 0.494791666666667);
		InitPoint(out m_sTombPrizes[8].pLocation, 0.1123046875, 0.55859375);
		InitPoint(out m_sTombPrizes[9].pLocation, 0.193359375, 0.596354166666667);
		InitPoint(out m_sTombPrizes[10].pLocation, 0.294921875, 0.596354166666667);
		InitPoint(out m_sTombPrizes[11].pLocation, 0.0703125, 0.705729166666667);
		InitPoint(out m_sTombPrizes[12].pLocation, 0.177734375, 0.705729166666667);
		InitPoint(out m_sTombPrizes[13].pLocation, 0.28515625, 0.705729166666667);
		InitPoint(out m_sTombPrizes[14].pLocation, 0.0419921875, 0.83203125);
		InitPoint(out m_sTombPrizes[15].pLocation, 0.1572265625, 0.83203125);
		InitPoint(out m_sTombPrizes[16].pLocation, 0.2724609375, 0.83203125);
		InitPoint(out m_sTombPrizes[17].pLocation, 0.71484375, 0.334635416666667);
		InitPoint(out m_sTombPrizes[18].pLocation, 0.861328125, 0.33984375);
		InitPoint(out m_sTombPrizes[19].pLocation, 0.7919921875, 0.46484375);
		InitPoint(out m_sTombPrizes[20].pLocation, 0.705078125, 0.596354166666667);
		InitPoint(out m_sTombPrizes[21].pLocation, 0.806640625, 0.596354166666667);
		InitPoint(out m_sTombPrizes[22].pLocation, 0.8876953125, 0.55859375);
		InitPoint(out m_sTombPrizes[23].pLocation, 0.71484375, 0.705729166666667);
		InitPoint(out m_sTombPrizes[24].pLocation, 0.822265625, 0.705729166666667);
		InitPoint(out m_sTombPrizes[25].pLocation, 0.9296875, 0.705729166666667);
		InitPoint(out m_sTombPrizes[26].pLocation, 0.7275390625, 0.83203125);
		InitPoint(out m_sTombPrizes[27].pLocation, 0.8427734375, 0.83203125);
		InitPoint(out m_sTombPrizes[28].pLocation, 0.9580078125, 0.83203125);
		InitPoint(out m_sTombPrizes[29].pLocation, 0.6904296875, 0.494791666666667);
		InitRect(out m_sTombPrizes[0].rMORect, 0.1044921875, 0.151041666666667, 0.068359375, 0.0911458333333333);
		InitRect(out m_sTombPrizes[1].rMORect, 0.248046875, 0.151041666666667, 0.068359375, 0.0911458333333333);
		InitRect(out m_sTombPrizes[2].rMORect, 0.68359375, 0.151041666666667, 0.068359375, 0.0911458333333333);
		InitRect(out m_sTombPrizes[3].rMORect, 0.8271484375, 0.151041666666667, 0.068359375, 0.0911458333333333);
		InitRect(out m_sTombPrizes[4].rMORect, 0.1044921875, 0.294270833333333, 0.068359375, 0.0911458333333333);
		InitRect(out m_sTombPrizes[5].rMORect, 0.2509765625, 0.2890625, 0.068359375, 0.0911458333333333);
		InitRect(out m_sTombPrizes[6].rMORect, 0.173828125, 0.419270833333333, 0.068359375, 0.0911458333333333);
		InitRect(out m_sTombPrizes[7].rMORect, 0.275390625, 0.44921875, 0.068359375, 0.0911458333333333);
		InitRect(out m_sTombPrizes[8].rMORect, 0.078125, 0.513020833333333, 0.068359375, 0.0911458333333333);
		InitRect(out m_sTombPrizes[9].rMORect, 0.1591796875, 0.55078125, 0.068359375, 0.0911458333333333);
		InitRect(out m_sTombPrizes[10].rMORect, 0.2607421875, 0.55078125, 0.068359375, 0.0911458333333333);
		InitRect(out m_sTombPrizes[11].rMORect, 0.0361328125, 0.66015625, 0.068359375, 0.0911458333333333);
		InitRect(out m_sTombPrizes[12].rMORect, 0.1435546875, 0.66015625, 0.068359375, 0.0911458333333333);
		InitRect(out m_sTombPrizes[13].rMORect, 0.2509765625, 0.66015625, 0.068359375, 0.0911458333333333);
		InitRect(out m_sTombPrizes[14].rMORect, 0.0078125, 0.786458333333333, 0.068359375, 0.0911458333333333);
		InitRect(out m_sTombPrizes[15].rMORect, 0.123046875, 0.786458333333333, 0.068359375, 0.0911458333333333);
		InitRect(out m_sTombPrizes[16].rMORect, 0.23828125, 0.786458333333333, 0.068359375, 0.0911458333333333);
		InitRect(out m_sTombPrizes[17].rMORect, 0.6806640625, 0.2890625, 0.068359375, 0.0911458333333333);
		InitRect(out m_sTombPrizes[18].rMORect, 0.8271484375, 0.294270833333333, 0.068359375, 0.0911458333333333);
		InitRect(out m_sTombPrizes[19].rMORect, 0.7578125, 0.419270833333333, 0.068359375, 0.0911458333333333);
		InitRect(out m_sTombPrizes[20].rMORect, 0.6708984375, 0.55078125, 0.068359375, 0.0911458333333333);
		InitRect(out m_sTombPrizes[21].rMORect, 0.7724609375, 0.55078125, 0.068359375, 0.0911458333333333);
		InitRect(out m_sTombPrizes[22].rMORect, 0.853515625, 0.513020833333333, 0.068359375, 0.0911458333333333);
		InitRect(out m_sTombPrizes[23].rMORect, 0.6806640625, 0.66015625, 0.068359375, 0.0911458333333333);
		InitRect(out m_sTombPrizes[24].rMORect, 0.7880859375, 0.66015625, 0.068359375, 0.0911458333333333);
		InitRect(out m_sTombPrizes[25].rMORect, 0.8955078125, 0.66015625, 0.068359375, 0.0911458333333333);
		InitRect(out m_sTombPrizes[26].rMORect, 0.693359375, 0.786458333333333, 0.068359375, 0.0911458333333333);
		InitRect(out m_sTombPrizes[27].rMORect, 0.80859375, 0.786458333333333, 0.068359375, 0.0911458333333333);
		InitRect(out m_sTombPrizes[28].rMORect, 0.923828125, 0.786458333333333, 0.068359375, 0.0911458333333333);
		InitRect(out m_sTombPrizes[29].rMORect, 0.65625, 0.44921875, 0.068359375, 0.0911458333333333);
	}

	/// <summary>
	/// Assigns ranks 0 to 7 to WILD and to RA through SCROLL, leaving STATUE, GLYPH and BONUS at
	/// whatever the base set. Each AddSymbolPay call lists five pay values for its symbol; WILD has
	/// the largest last value (5000), and BONUS pays nothing through this table, since it only
	/// triggers the pick bonus.
	/// </summary>
	public override void InitSymbolPays()
	{
		base.InitSymbolPays();
		iSymbolRank[TUNZAMUNNY_SYMBOL_WILD] = 0;
		iSymbolRank[TUNZAMUNNY_SYMBOL_RA] = 1;
		iSymbolRank[TUNZAMUNNY_SYMBOL_ANUBIS] = 2;
		iSymbolRank[TUNZAMUNNY_SYMBOL_SCARAB] = 3;
		iSymbolRank[TUNZAMUNNY_SYMBOL_ANKH] = 4;
		iSymbolRank[TUNZAMUNNY_SYMBOL_GOLD] = 5;
		iSymbolRank[TUNZAMUNNY_SYMBOL_TABLET] = 6;
		iSymbolRank[TUNZAMUNNY_SYMBOL_SCROLL] = 7;
		AddSymbolPay(TUNZAMUNNY_SYMBOL_RA, 0, 2, 25, 250, 1000);
		AddSymbolPay(TUNZAMUNNY_SYMBOL_ANUBIS, 0, 2, 20, 75, 500);
		AddSymbolPay(TUNZAMUNNY_SYMBOL_SCARAB, 0, 0, 15, 60, 300);
		AddSymbolPay(TUNZAMUNNY_SYMBOL_ANKH, 0, 0, 15, 50, 250);
		AddSymbolPay(TUNZAMUNNY_SYMBOL_GOLD, 0, 0, 10, 40, 250);
		AddSymbolPay(TUNZAMUNNY_SYMBOL_TABLET, 0, 0, 10, 30, 100);
		AddSymbolPay(TUNZAMUNNY_SYMBOL_SCROLL, 0, 0, 8, 20, 100);
		AddSymbolPay(TUNZAMUNNY_SYMBOL_STATUE, 0, 0, 8, 20, 80);
		AddSymbolPay(TUNZAMUNNY_SYMBOL_GLYPH, 0, 0, 6, 20, 80);
		AddSymbolPay(TUNZAMUNNY_SYMBOL_WILD, 0, 2, 30, 250, 5000);
		AddSymbolPay(TUNZAMUNNY_SYMBOL_BONUS, 0, 0, 0, 0, 0);
	}

	/// <summary>
	/// Loads one 64-entry strip of symbol ids per reel, from the bDreamWorld set or the normal set,
	/// and starts each reel at a random position; Random.Range with int arguments excludes 64, so
	/// positions are 0 to 63. In both sets the strips for reels 0 and 4 contain no 10 (BONUS), so
	/// BONUS can land only on reels 1 to 3, the reels PlaySymbolLandingSound checks.
	/// </summary>
	public override void InitReelProbs()
	{
		base.InitReelProbs();
		if (bDreamWorld)
		{
			int[][] dreamStrips = new int[5][]
			{
				new int[64]
				{
					0, 2, 5, 3, 4, 6, 7, 2, 6, 8,
					4, 4, 6, 8, 3, 7, 2, 6, 7, 4,
					9, 7, 4, 5, 3, 1, 5, 6, 2, 1,
					4, 9, 8, 7, 4, 8, 2, 6, 0, 7,
					2, 4, 8, 7, 8, 5, 7, 8, 9, 5,
					0, 1, 3, 5, 8, 3, 5, 6, 3, 1,
					5, 0, 2, 3
				},
				new int[64]
				{
					0, 2, 5, 10, 4, 5, 7, 2, 5, 1,
					3, 4, 7, 8, 3, 1, 7, 1, 3, 9,
					8, 10, 4, 3, 7, 2, 5, 10, 2, 6,
					7, 5, 6, 9, 10, 6, 1, 7, 8, 5,
					3, 8, 4, 9, 5, 7, 6, 3, 4, 6,
					8, 2, 4, 6, 8, 6, 4, 0, 3, 1,
					10, 0, 2, 4
				},
				new int[64]
				{
					0, 2, 5, 10, 4, 5, 7, 2, 5, 1,
					3, 8, 7, 9, 3, 1, 7, 1, 3, 7,
					8, 10, 4, 3, 7, 2, 5, 10, 2, 0,
					7, 5, 6, 9, 10, 6, 1, 7, 8, 5,
					3, 9, 4, 6, 5, 8, 6, 3, 4, 6,
					8, 2, 4, 6, 8, 8, 4, 0, 3, 1,
					10, 0, 2, 4
				},
				new int[64]
				{
					0, 2, 5, 10, 6, 5, 7, 2, 9, 1,
					3, 8, 7, 10, 3, 1, 7, 1, 3, 7,
					8, 10, 4, 3, 7, 2, 5, 10, 2, 0,
					7, 5, 6, 9, 10, 6, 1, 7, 8, 5,
					3, 9, 4, 6, 5, 8, 6, 0, 4, 6,
					8, 2, 4, 6, 8, 8, 4, 0, 3, 1,
					10, 0, 2, 4
				},
				new int[64]
				{
					9, 2, 5, 3, 4, 6, 7, 2, 6, 8,
					4, 4, 6, 8, 3, 7, 2, 6, 7, 4,
					0, 7, 4, 5, 0, 1, 5, 6, 2, 1,
					4, 6, 8, 7, 4, 8, 2, 6, 0, 7,
					2, 4, 8, 1, 8, 5, 7, 8, 9, 5,
					0, 1, 3, 5, 8, 3, 5, 6, 3, 1,
					5, 0, 2, 3
				}
			};
			slotReels[0].InitReelStrip(dreamStrips[0], 64);
			slotReels[0].SetReelPosition(UnityEngine.Random.Range(0, 64));
			slotReels[1].InitReelStrip(dreamStrips[1], 64);
			slotReels[1].SetReelPosition(UnityEngine.Random.Range(0, 64));
			slotReels[2].InitReelStrip(dreamStrips[2], 64);
			slotReels[2].SetReelPosition(UnityEngine.Random.Range(0, 64));
			slotReels[3].InitReelStrip(dreamStrips[3], 64);
			slotReels[3].SetReelPosition(UnityEngine.Random.Range(0, 64));
			slotReels[4].InitReelStrip(dreamStrips[4], 64);
			slotReels[4].SetReelPosition(UnityEngine.Random.Range(0, 64));
			// Returning here keeps the normal strips below from replacing the dream strips just
			// loaded.
			return;
		}
		int[][] reelStrips = new int[5][]
		{
			new int[64]
			{
				0, 2, 5, 3, 4, 6, 7, 2, 6, 8,
				4, 4, 6, 8, 3, 7, 2, 6, 7, 4,
				8, 7, 4, 5, 3, 1, 5, 6, 2, 1,
				4, 6, 8, 7, 4, 8, 2, 6, 0, 7,
				2, 4, 8, 7, 8, 5, 7, 8, 9, 5,
				0, 1, 3, 5, 8, 3, 5, 6, 3, 1,
				5, 0, 2, 3
			},
			new int[64]
			{
				0, 2, 5, 10, 4, 5, 7, 2, 5, 1,
				3, 4, 7, 8, 3, 1, 7, 1, 3, 7,
				8, 10, 4, 3, 7, 2, 5, 10, 2, 6,
				7, 5, 6, 9, 10, 6, 1, 7, 8, 5,
				3, 8, 4, 6, 5, 7, 6, 3, 4, 6,
				8, 2, 4, 6, 8, 6, 4, 0, 3, 1,
				10, 0, 2, 4
			},
			new int[64]
			{
				0, 2, 5, 10, 4, 5, 7, 2, 5, 1,
				3, 8, 7, 8, 3, 1, 7, 1, 3, 7,
				8, 10, 4, 3, 7, 2, 5, 10, 2, 0,
				7, 5, 6, 9, 10, 6, 1, 7, 8, 5,
				3, 9, 4, 6, 5, 8, 6, 3, 4, 6,
				8, 2, 4, 6, 8, 8, 4, 0, 3, 1,
				10, 0, 2, 4
			},
			new int[64]
			{
				0, 2, 5, 10, 6, 5, 7, 2, 5, 1,
				3, 8, 7, 8, 3, 1, 7, 1, 3, 7,
				8, 10, 4, 3, 7, 2, 5, 10, 2, 0,
				7, 5, 6, 9, 10, 6, 1, 7, 8, 5,
				3, 9, 4, 6, 5, 8, 6, 0, 4, 6,
				8, 2, 4, 6, 8, 8, 4, 0, 3, 1,
				10, 0, 2, 4
			},
			new int[64]
			{
				9, 2, 5, 3, 4, 6, 7, 2, 6, 8,
				4, 4, 6, 8, 3, 7, 2, 6, 7, 4,
				0, 7, 4, 5, 0, 1, 5, 6, 2, 1,
				4, 6, 8, 7, 4, 8, 2, 6, 0, 7,
				2, 4, 8, 1, 8, 5, 7, 8, 9, 5,
				0, 1, 3, 5, 8, 3, 5, 6, 3, 1,
				5, 0, 2, 3
			}
		};
		slotReels[0].InitReelStrip(reelStrips[0], 64);
		slotReels[0].SetReelPosition(UnityEngine.Random.Range(0, 64));
		slotReels[1].InitReelStrip(reelStrips[1], 64);
		slotReels[1].SetReelPosition(UnityEngine.Random.Range(0, 64));
		slotReels[2].InitReelStrip(reelStrips[2], 64);
		slotReels[2].SetReelPosition(UnityEngine.Random.Range(0, 64));
		slotReels[3].InitReelStrip(reelStrips[3], 64);
		slotReels[3].SetReelPosition(UnityEngine.Random.Range(0, 64));
		slotReels[4].InitReelStrip(reelStrips[4], 64);
		slotReels[4].SetReelPosition(UnityEngine.Random.Range(0, 64));
	}

	/// <summary>
	/// Reel symbols draw from two tile maps: m_pStaticSymbols holds one still per symbol, and
	/// m_pSymbolAnims stacks four sheets of 64, 64, 64 and 32 cells (224 frames) addressed as one
	/// continuous frame range. InitBonusGraphics later takes frames 144 to 208 of the same map for
	/// the mummy wild animations.
	/// </summary>
	public override void InitGraphics()
	{
		base.InitGraphics();
		pLeftSkittles = new PhantomTexture(leftSkittlesTexture, 0.125f, 0.6666667f);
		pRightSkittles = new PhantomTexture(rightSkittlesTexture, 0.125f, 0.6666667f);
		m_pStaticSymbols = new PhantomTileMap(new PhantomTexture(staticSymbolsTexture), SlotUtilityFunctions.GetSymbolWidth(m_eSlotType), SlotUtilityFunctions.GetSymbolHeight(m_eSlotType), 126f, 126f, 8, 2, 1, 1024f, 256f);
		m_pSymbolAnims = new PhantomTileMap(new PhantomTexture(SymbolAnim0Texture), SlotUtilityFunctions.GetSymbolWidth(m_eSlotType), SlotUtilityFunctions.GetSymbolHeight(m_eSlotType), 126f, 126f, 8, 8, 1, 1024f, 1024f);
		m_pSymbolAnims.AddTexture(new PhantomTexture(SymbolAnim1Texture), 8, 8, 1024f, 1024f);
		m_pSymbolAnims.AddTexture(new PhantomTexture(SymbolAnim2Texture), 8, 8, 1024f, 1024f);
		m_pSymbolAnims.AddTexture(new PhantomTexture(SymbolAnim3Texture), 8, 4, 1024f, 512f);
		// The BONUS sheet has larger cells (160 pixels against 126), so its on-screen size is
		// scaled by the slot type's symbol ratio instead of taken from GetSymbolWidth.
		m_pBonusSymbolAnim = new PhantomTileMap(new PhantomTexture(BonusSymbolAnimTexture), 0.15625f * SlotUtilityFunctions.GetSymbolSizeRatio(m_eSlotType).x, 0.20833333f * SlotUtilityFunctions.GetSymbolSizeRatio(m_eSlotType).y, 160f, 160f, 6, 6, 1, 1024f, 1024f);
		animatingSymbols = new AnimatingTileMap[TUNZAMUNNY_SYMBOL_COUNT];
		// The third argument is the symbol's tile in the static map, in an order that differs from
		// the ids (ANKH, id 3, uses tile 0). Animation ranges in m_pSymbolAnims follow on without
		// overlap (0-22, 23-52, 53-83, 84-113, 114-143); GLYPH, SCROLL, STATUE, TABLET and WILD
		// get a null animation map and an end of -1, and BONUS uses its own 6 by 6 sheet.
		animatingSymbols[TUNZAMUNNY_SYMBOL_ANKH] = new AnimatingTileMap(m_pStaticSymbols, m_pSymbolAnims, 0, 0, 22, 15f);
		animatingSymbols[TUNZAMUNNY_SYMBOL_ANUBIS] = new AnimatingTileMap(m_pStaticSymbols, m_pSymbolAnims, 1, 23, 52, 15f);
		animatingSymbols[TUNZAMUNNY_SYMBOL_BONUS] = new AnimatingTileMap(m_pStaticSymbols, m_pBonusSymbolAnim, 2, 0, 30, 15f);
		animatingSymbols[TUNZAMUNNY_SYMBOL_GLYPH] = new AnimatingTileMap(m_pStaticSymbols, null, 3, 0, -1, 15f);
		animatingSymbols[TUNZAMUNNY_SYMBOL_GOLD] = new AnimatingTileMap(m_pStaticSymbols, m_pSymbolAnims, 4, 53, 83, 15f);
		animatingSymbols[TUNZAMUNNY_SYMBOL_RA] = new AnimatingTileMap(m_pStaticSymbols, m_pSymbolAnims, 5, 84, 113, 15f);
		animatingSymbols[TUNZAMUNNY_SYMBOL_SCARAB] = new AnimatingTileMap(m_pStaticSymbols, m_pSymbolAnims, 6, 114, 143, 15f);
		animatingSymbols[TUNZAMUNNY_SYMBOL_SCROLL] = new AnimatingTileMap(m_pStaticSymbols, null, 7, 0, -1, 15f);
		animatingSymbols[TUNZAMUNNY_SYMBOL_STATUE] = new AnimatingTileMap(m_pStaticSymbols, null, 8, 0, -1, 15f);
		animatingSymbols[TUNZAMUNNY_SYMBOL_TABLET] = new AnimatingTileMap(m_pStaticSymbols, null, 9, 0, -1, 15f);
		animatingSymbols[TUNZAMUNNY_SYMBOL_WILD] = new AnimatingTileMap(m_pStaticSymbols, null, 10, 0, -1, 15f);
		InitBonusGraphics();
	}

	/// <summary>
	/// Cuts every bonus sprite out of its sheet. Most loops follow one pattern: frame n sits in
	/// column n % C and row n / C of a grid of fixed-size cells with a 1-pixel border, and the
	/// pixel offset is divided by the sheet size to get a texture fraction. Integer division in n /
	/// C is what moves the cut to the next row.
	/// </summary>
	public void InitBonusGraphics()
	{
		m_strTreasurePotMO[1] = new PhantomTexture(TreasureAnimations000Texture, 0.087890625f, 0.1171875f, new PhantomRect(0.3046875f, 0.7548828f, 0.087890625f, 0.087890625f));
		m_strTreasurePotMO[0] = new PhantomTexture(TreasureAnimations000Texture, 0.078125f, 0.104166664f, new PhantomRect(0.3154297f, 0.6689453f, 0.078125f, 0.078125f));
		m_strStatueBonusBackground[0] = new PhantomTexture(BonusBackgroundTexture, 1f, 1f, new PhantomRect(0f, 0f, 1f, 0.75f));
		m_strStatueBonusBackground[1] = new PhantomTexture(BonusBackgroundTexture, 1f, 0.48177084f, new PhantomRect(0f, 0.6386719f, 1f, 0.36132812f));
		m_strStatueBonusOverlay = new PhantomTexture(EyesOpenAnimation000Texture, 1f, 1f, new PhantomRect(0f, 0.25f, 1f, 0.75f));
		m_strStatueBonusEyeBeams = new PhantomTexture(StaffAnimation000Texture, 1f, 0.5989583f, new PhantomRect(0.0009765625f, 0.7294922f, 0.5f, 0.22460938f));
		m_strStatueInstructions = new PhantomTexture(StaffAnimation000Texture, 0.3173828f, 0.78125f, new PhantomRect(0.6816406f, 0.41308594f, 0.3173828f, 0.5859375f));
		m_strTombInstructions = new PhantomTexture(TorchAnimation000Texture, 0.5859375f, 0.4231771f, new PhantomRect(0.08984375f, 0.01953125f, 0.5859375f, 0.6347656f));
		m_strStatueTile[0] = new PhantomTexture(KeyAnimation000Texture, 0.078125f, 0.104166664f, new PhantomRect(0.3203125f, 0.8154297f, 0.078125f, 0.078125f));
		m_strStatueTile[1] = new PhantomTexture(KeyAnimation000Texture, 0.0859375f, 0.114583336f, new PhantomRect(0.31445312f, 0.9082031f, 0.0859375f, 0.0859375f));
		for (int i = 0; i < 16; i++)
		{
			// Rise frames: 12 columns of 82 by 142 pixels on a 1024 by 512 sheet; the left tower
			// uses cells 0 to 15 and the right tower cells 16 to 31. For i = 13 the left cell is
			// column 1, row 1, at x = 83 / 1024 and y = 143 / 512.
			m_strStatueRiseAnim[0, i] = new PhantomTexture(RiseAnimations000Texture, 0.078125f, 0.18229167f, new PhantomRect((i % 12 * 82f + 1f) / 1024f, (i / 12 * 142f + 1f) / 512f, 0.078125f, 0.2734375f));
			m_strStatueRiseAnim[1, i] = new PhantomTexture(RiseAnimations000Texture, 0.078125f, 0.18229167f, new PhantomRect(((i + 16) % 12 * 82f + 1f) / 1024f, ((i + 16) / 12 * 142f + 1f) / 512f, 0.078125f, 0.2734375f));
		}
		for (int j = 0; j < 5; j++)
		{
			// Staff frames: 3 columns of 282 by 342 pixels, so frame 4 is column 1, row 1.
			m_strStatueStaffAnim[j] = new PhantomTexture(StaffAnimation000Texture, 0.2734375f, 0.44270834f, new PhantomRect((j % 3 * 282f + 1f) / 1024f, (j / 3 * 342f + 1f) / 1024f, 0.2734375f, 0.33203125f));
		}
		for (int k = 0; k < 8; k++)
		{
			// Tile break frames: 3 columns of 82 pixels and 8 frames, so index 7 is the last break
			// frame, the target HandleBonusInput gives anger tiles.
			m_strStatueTileBreakAnim[k] = new PhantomTexture(TileBreakAnimation000Texture, 0.078125f, 0.104166664f, new PhantomRect((k % 3 * 82f + 1f) / 1024f, (k / 3 * 82f + 1f) / 1024f, 0.078125f, 0.078125f));
		}
		for (int l = 0; l < 16; l++)
		{
			// Eye frames: 5 columns of 182 by 42 pixels; frame 15 is column 0, row 3.
			m_strStatueEyeAnim[l] = new PhantomTexture(EyesOpenAnimation000Texture, 0.17578125f, 0.052083332f, new PhantomRect((l % 5 * 182f + 1f) / 1024f, (l / 5 * 42f + 1f) / 1024f, 0.17578125f, 0.0390625f));
		}
		for (int m = 0; m < 31; m++)
		{
			// Key frames: 7 columns of 142 pixels, 31 frames, indexed 0 to 30 by
			// m_iStatueKeyFrame.
			m_strStatueKeyAnim[m] = new PhantomTexture(KeyAnimation000Texture, 0.13671875f, 0.18229167f, new PhantomRect((m % 7 * 142f + 1f) / 1024f, (m / 7 * 142f + 1f) / 1024f, 0.13671875f, 0.13671875f));
		}
		m_strRedEyes = new PhantomTexture(StaffAnimation000Texture, 0.14648438f, 0.052083332f, new PhantomRect(0.51171875f, 0.73046875f, 0.14648438f, 0.0390625f));
		// The tile font holds the ten digits and 'x', so it can print prize values and the key's
		// "3x" label; the grey font uses the same metrics on another sheet and is used for tiles
		// not yet clicked.
		m_pTileFont = new PhantomFont(Font_TilesTexture, 27, 47, 11, 512f, 64f);
		m_pTileFont.AddCharacter('0', 26);
		m_pTileFont.AddCharacter('1', 25);
		m_pTileFont.AddCharacter('2', 26);
		m_pTileFont.AddCharacter('3', 26);
		m_pTileFont.AddCharacter('4', 27);
		m_pTileFont.AddCharacter('5', 26);
		m_pTileFont.AddCharacter('6', 26);
		m_pTileFont.AddCharacter('7', 25);
		m_pTileFont.AddCharacter('8', 27);
		m_pTileFont.AddCharacter('9', 26);
		m_pTileFont.AddCharacter('x', 25);
		m_pGreyTileFont = new PhantomFont(Font_RevealedTexture, 27, 47, 11, 512f, 64f);
		m_pGreyTileFont.AddCharacter('0', 26);
		m_pGreyTileFont.AddCharacter('1', 25);
		m_pGreyTileFont.AddCharacter('2', 26);
		m_pGreyTileFont.AddCharacter('3', 26);
		m_pGreyTileFont.AddCharacter('4', 27);
		m_pGreyTileFont.AddCharacter('5', 26);
		m_pGreyTileFont.AddCharacter('6', 26);
		m_pGreyTileFont.AddCharacter('7', 25);
		m_pGreyTileFont.AddCharacter('8', 27);
		m_pGreyTileFont.AddCharacter('9', 26);
		m_pGreyTileFont.AddCharacter('x', 25);
		// The meter font holds digits only, since the meters show plain award and multiplier
		// numbers.
		m_pMeterFont = new PhantomFont(Font_MetersTexture, 25, 26, 10, 256f, 32f);
		m_pMeterFont.AddCharacter('0', 25);
		m_pMeterFont.AddCharacter('1', 18);
		m_pMeterFont.AddCharacter('2', 22);
		m_pMeterFont.AddCharacter('3', 23);
		m_pMeterFont.AddCharacter('4', 24);
		m_pMeterFont.AddCharacter('5', 22);
		m_pMeterFont.AddCharacter('6', 23);
		m_pMeterFont.AddCharacter('7', 25);
		m_pMeterFont.AddCharacter('8', 23);
		m_pMeterFont.AddCharacter('9', 23);
		PhantomRect meterRect = default(PhantomRect);
		// The two meters share meterRect: the award at left (x about 0.063) and the multiplier at
		// right (x about 0.776), both with centred text.
		InitRect(out meterRect, 0.0634765625, 0.913411458333333, 0.15625, 0.03515625);
		m_taStatueBonusAmount = new PhantomTextArea();
		m_taStatueBonusAmount.Create(meterRect);
		m_taStatueBonusAmount.SetFont(m_pMeterFont);
		m_taStatueBonusAmount.SetJustification(PHANTOM_H_ALIGN_CENTER | PHANTOM_V_ALIGN_MIDDLE);
		m_taStatueBonusAmount.SetText("0");
		m_taStatueBonusAmount.Update();
		InitRect(out meterRect, 0.7763671875, 0.913411458333333, 0.15625, 0.03515625);
		m_taStatueBonusMultiplier = new PhantomTextArea();
		m_taStatueBonusMultiplier.Create(meterRect);
		m_taStatueBonusMultiplier.SetFont(m_pMeterFont);
		m_taStatueBonusMultiplier.SetJustification(PHANTOM_H_ALIGN_CENTER | PHANTOM_V_ALIGN_MIDDLE);
		m_taStatueBonusMultiplier.SetText("0");
		m_taStatueBonusMultiplier.Update();
		// Each statue tile's text area is built on the tile's hit rect, so InitGameVariables must
		// have filled rMORect first.
		for (int row = 0; row < 3; row++)
		{
			for (int col = 0; col < 6; col++)
			{
				m_sStatueTiles[row, col].taTileText = new PhantomTextArea();
				m_sStatueTiles[row, col].taTileText.Create(m_sStatueTiles[row, col].rMORect);
				m_sStatueTiles[row, col].taTileText.SetFont(m_pTileFont);
				m_sStatueTiles[row, col].taTileText.SetJustification(PHANTOM_H_ALIGN_CENTER | PHANTOM_V_ALIGN_MIDDLE);
				m_sStatueTiles[row, col].taTileText.SetText(string.Empty);
				m_sStatueTiles[row, col].taTileText.Update();
			}
		}
		// Mummy animations cut from m_pSymbolAnims: 144 to 148 loops as the shake, while 149 to
		// 178 and 179 to 208 play once for the two wild outcomes.
		m_pPVMummyWildShakeAnim = new AnimatingTileMap(m_pSymbolAnims, 144, 148, 15f, continuous: true);
		m_pPVMummyWildAnim[0] = new AnimatingTileMap(m_pSymbolAnims, 149, 178, 15f, continuous: false);
		m_pPVMummyWildAnim[1] = new AnimatingTileMap(m_pSymbolAnims, 179, 208, 15f, continuous: false);
		for (int reel = 0; reel < 5; reel++)
		{
			for (int row = 0; row < 3; row++)
			{
				// One particle system and sprite per reel and visible row, scaled by the slot
				// type's symbol ratio and centred on symbolCoords[reel, row + 1], since the
				// visible rows are 1 to 3 elsewhere in this class.
				m_strDustAnimParticles[reel, row] = CreateParticleSystem();
				m_strDustAnimParticles[reel, row].SetScale(SlotUtilityFunctions.GetSymbolSizeRatio(m_eSlotType).x, SlotUtilityFunctions.GetSymbolSizeRatio(m_eSlotType).y);
				m_strDustAnim[reel, row] = new PhantomSprite(m_strDustAnimParticles[reel, row]);
				m_strDustAnim[reel, row].SetMidPosition(symbolCoords[reel, row + 1]);
			}
		}
		for (int frame = 0; frame < 29; frame++)
		{
			// Wild overlay: 8 columns of 128 pixels on a 1024 by 512 sheet, 29 frames; frame 10 is
			// column 2, row 1.
			m_strWildOverlayAnim[frame] = new PhantomTexture(WildOverlayAnimation000Texture, 0.123046875f, 0.1640625f, new PhantomRect((128f * (frame % 8) + 1f) / 1024f, (128f * (frame / 8) + 1f) / 512f, 0.123046875f, 0.24609375f));
		}
		m_strTombBackground = new PhantomTexture(BonusPlate2Texture);
		for (int frame = 0; frame < 31; frame++)
		{
			// Pot frames: 10 columns of 102 pixels; type 0 uses cells 0 to 30 and type 1 cells 31
			// to 61, so frame 5 of type 1 is cell 36, at column 6, row 3.
			m_strTreasurePots[0, frame] = new PhantomTexture(TreasureAnimations000Texture, 0.09765625f, 0.13020833f, new PhantomRect((frame % 10 * 102 + 1) / 1024f, (frame / 10 * 102 + 1) / 1024f, 0.09765625f, 0.09765625f));
			m_strTreasurePots[1, frame] = new PhantomTexture(TreasureAnimations000Texture, 0.09765625f, 0.13020833f, new PhantomRect(((frame + 31) % 10 * 102 + 1) / 1024f, ((frame + 31) / 10 * 102 + 1) / 1024f, 0.09765625f, 0.09765625f));
		}
		for (int frame = 0; frame < 22; frame++)
		{
			// Closed mummy: 22 frames from an 8-column sheet; frames 22 to 35 continue from the
			// open sheet (4 columns of 250 pixels) starting at its cell 0, so one index runs
			// through both sheets.
			m_strTombMummyAnim[frame] = new PhantomTexture(MummyClosedAnimation000Texture, 0.125f, 0.45572916f, new PhantomRect((frame % 8 * 128 + 1) / 1024f, (frame / 8 * 256 + 1) / 1024f, 0.123046875f, 0.24804688f));
		}
		for (int frame = 22; frame < 36; frame++)
		{
			m_strTombMummyAnim[frame] = new PhantomTexture(MummyOpenAnimation000Texture, 0.24414062f, 0.45572916f, new PhantomRect(((frame - 22) % 4 * 250 + 1) / 1024f, ((frame - 22) / 4 * 256 + 1) / 1024f, 0.2421875f, 0.24804688f));
		}
		for (int index = 0; index < 30; index++)
		{
			PhantomRect textRect = default(PhantomRect);
			// Pot text is 0.2 wide and centred on the pot's x, wider than the pot's hit rect, with
			// the hit rect's top and height.
			InitRect(out textRect, m_sTombPrizes[index].pLocation.x - 0.1f, m_sTombPrizes[index].rMORect.y, 0.2f, m_sTombPrizes[index].rMORect.h);
			m_sTombPrizes[index].taTileText = new PhantomTextArea();
			m_sTombPrizes[index].taTileText.Create(textRect);
			m_sTombPrizes[index].taTileText.SetFont(m_pTileFont);
			m_sTombPrizes[index].taTileText.SetJustification(PHANTOM_H_ALIGN_CENTER | PHANTOM_V_ALIGN_MIDDLE);
			m_sTombPrizes[index].taTileText.SetText(string.Empty);
			m_sTombPrizes[index].taTileText.Update();
		}
		for (int torch = 0; torch < 12; torch++)
		{
			// Each torch gets its own tile map of 15 frames (0 to 14) so it can run on its own
			// frame.
			m_pBonusTorch[torch] = new AnimatingTileMap(new PhantomTileMap(TorchAnimation000Texture, 0.02734375f, 0.041666668f, 28f, 32f, 1, 15, 1, 1024f, 512f), 0, 14, 15f, continuous: true);
		}
		m_strStatueFailScreen = new PhantomTexture(KeyAnimation000Texture, 0.5859375f, 0.4231771f, new PhantomRect(0.41308594f, 0.6816406f, 0.5859375f, 0.3173828f));
		m_strTombFailScreen = new PhantomTexture(TreasureAnimations000Texture, 0.5859375f, 0.4231771f, new PhantomRect(0.40039062f, 0.6699219f, 0.5859375f, 0.3173828f));
	}

	public void UnloadBonusTextures()
	{
	}

	/// <summary>
	/// Samples with numbered variants load names ending in 1 to 3. m_pSampleBonusCredits and
	/// m_pSampleCrackingSound are only created here; HandleBonusInput and the update methods load a
	/// clip into them just before each Play.
	/// </summary>
	public override void InitSounds()
	{
		base.InitSounds();
		for (int i = 0; i < 3; i++)
		{
			m_pSampleBonusTriggers[i] = new PhantomSample();
			m_pSampleBonusTriggers[i].LoadSound("TZBonusTrig" + StringConverter.ToString(i + 1));
		}
		m_pSampleMouseOver = new PhantomSample();
		m_pSampleMouseOver.LoadSound("TZMouseOver");
		m_pSampleBonusMusic = new PhantomSample();
		m_pSampleBonusMusic.LoadSound("TZBonusMusic", 1);
		m_pSampleBonusCredits = new PhantomSample();
		m_pSampleCrackingSound = new PhantomSample();
		m_pSampleLaserBeam = new PhantomSample();
		m_pSampleRaiseObelisks = new PhantomSample();
		m_pSampleLaserBeam.LoadSound("TZLaserBeam");
		m_pSampleRaiseObelisks.LoadSound("TZObelisksRaise");
		for (int j = 0; j < 3; j++)
		{
			m_pSampleMummyAnim[j] = new PhantomSample();
			m_pSampleEyesOpen[j] = new PhantomSample();
			m_pSampleMummyWildSound[j] = new PhantomSample();
			m_pSampleMummyAnim[j].LoadSound("TZMummyAnim" + (j + 1));
			m_pSampleEyesOpen[j].LoadSound("TZEyesOpen" + (j + 1));
			m_pSampleMummyWildSound[j].LoadSound("TZWild" + (j + 1));
		}
	}

	public override void DeleteSounds()
	{
		base.DeleteSounds();
	}

	/// <summary>
	/// Tears down in order: base first, then sounds, allocated resources and textures, with each
	/// override calling its base before its own work.
	/// </summary>
	public override void DeInit()
	{
		base.DeInit();
		DeleteSounds();
		DeleteAllocatedResources();
		UnloadTextures();
	}

	public override void DeleteAllocatedResources()
	{
		base.DeleteAllocatedResources();
	}

	public override void UnloadTextures()
	{
		base.UnloadTextures();
		UnloadBonusTextures();
	}

	/// <summary>
	/// Only intro, lever pull and reel stop have clips; every other sound type maps to an empty
	/// name.
	/// </summary>
	public override string GetSlotSoundFilename(SoundTypes eSoundType)
	{
		switch (eSoundType)
		{
		case SoundTypes.INTRO:
			return "TZIntro";
		case SoundTypes.LEVER_PULL:
			return "TZLeverPull";
		case SoundTypes.REEL_STOP:
			return "TZReelStop";
		case SoundTypes.SMALL_JACKPOT:
			return string.Empty;
		case SoundTypes.LARGE_JACKPOT:
			return string.Empty;
		default:
			return string.Empty;
		}
	}

	public override string GetStoryboardMusicFilename()
	{
		return "TZStorboard";
	}

	public override string GetWinningWildSoundFilename()
	{
		return string.Empty;
	}

	/// <summary>
	/// Only BONUS has a trigger clip; free-spin and on-reels special symbols fall through to the
	/// same empty name as everything else.
	/// </summary>
	public override string GetTriggeredFeatureSoundFilename(int triggeringSymbol)
	{
		if (IsABonusSymbol(triggeringSymbol))
		{
			return "TZBonus";
		}
		if (IsAFreeSpinSymbol(triggeringSymbol))
		{
			return string.Empty;
		}
		if (IsAnOnReelsSpecialSymbol(triggeringSymbol))
		{
			return string.Empty;
		}
		return string.Empty;
	}

	/// <summary>
	/// Chooses the clip of the symbol on the payline that won most credits, skipping symbols whose
	/// entry in symbolSounds is empty. For each payline only the lowest symbol id for which
	/// IsWinningSymbolType is true is considered, because the inner loop breaks on the first match.
	/// Example: RA paying 50 on one line and TABLET paying 80 on another gives TZRa, since TABLET
	/// has no clip and cannot become the best.
	/// </summary>
	public override string GetWinningSymbolSoundFilename()
	{
		int bestSymbol = 0;
		int bestCredits = -1;
		string result = string.Empty;
		string[] symbolSounds = new string[TUNZAMUNNY_SYMBOL_COUNT]
		{
			"TZRa",
			"TZAnubis",
			"TZScarab",
			"TZAnkh",
			"TZGold",
			string.Empty,
			"TZScroll",
			string.Empty,
			string.Empty,
			string.Empty,
			"TZBonus"
		};
		if (m_bDoingFreeSpins)
		{
			return string.Empty;
		}
		// Returns no clip when the total win is at most one full bet at the maximum bet per line
		// on every payline and a small-pay clip name exists.
		if (GetTotalWinAmount() <= 1 * (m_iNumberOfPaylines * m_iMaxBetPerLine) && GetSmallPaySFXFilename().Length > 0)
		{
			return string.Empty;
		}
		for (int i = 0; i < currentWinningLines.Size(); i++)
		{
			if (currentWinningLines[i].winningLineType == WinningLineTypes.PAY_LINE)
			{
				for (int j = 0; j < TUNZAMUNNY_SYMBOL_COUNT; j++)
				{
					if (currentWinningLines[i].IsWinningSymbolType(j))
					{
						if (currentWinningLines[i].creditsWon > bestCredits && symbolSounds[j].Length > 0)
						{
							bestCredits = currentWinningLines[i].creditsWon;
							bestSymbol = j;
						}
						break;
					}
				}
			}
			else if (currentWinningLines[i].winningLineType == WinningLineTypes.SPECIFIC_SYMBOLS && currentWinningLines[i].IsWinningSymbolType(GetScatterSymbol()) && currentWinningLines[i].creditsWon > bestCredits && symbolSounds[GetScatterSymbol()].Length > 0)
			{
				bestCredits = currentWinningLines[i].creditsWon;
				bestSymbol = GetScatterSymbol();
			}
		}
		// bestCredits starts at -1, so a 0-credit line can be recorded; only a positive best
		// returns a clip and, for WILD, clears the pending wild sound flag.
		if (bestCredits > 0)
		{
			if (bestSymbol == GetWildSymbol())
			{
				m_bNeedToPlayWinningWildSound = false;
			}
			result = symbolSounds[bestSymbol];
		}
		return result;
	}

	/// <summary>
	/// Plays the next bonus-trigger clip as each reel stops, but only while the stopped reels form
	/// an unbroken run of bonus-bearing reels starting at reel 1 (rows 1 to 3 checked). Reel 1 with
	/// a BONUS plays clip 0; if reel 2 also has one, clip 1 follows; if reel 2 lacks one, reel 3
	/// plays nothing even with a BONUS. m_nBonusTriggerSoundsPlayed picks the clip and is advanced
	/// here.
	/// </summary>
	public override void PlaySymbolLandingSound()
	{
		if (!m_bDoingFreeSpins)
		{
			// Only entries up to m_iCurrentReel are filled; later reels stay false.
			bool[] reelHasBonus = new bool[5];
			for (int i = 0; i <= m_iCurrentReel; i++)
			{
				reelHasBonus[i] = IsABonusSymbol(GetSymbolImageIndex(i, 1)) || IsABonusSymbol(GetSymbolImageIndex(i, 2)) || IsABonusSymbol(GetSymbolImageIndex(i, 3));
			}
			if (m_iCurrentReel == 3)
			{
				if (reelHasBonus[1] && reelHasBonus[2] && reelHasBonus[3])
				{
					m_pSampleBonusTriggers[m_nBonusTriggerSoundsPlayed].Play();
					m_nBonusTriggerSoundsPlayed++;
				}
			}
			else if (m_iCurrentReel == 2)
			{
				if (reelHasBonus[1] && reelHasBonus[2])
				{
					m_pSampleBonusTriggers[m_nBonusTriggerSoundsPlayed].Play();
					m_nBonusTriggerSoundsPlayed++;
				}
			}
			else if (m_iCurrentReel == 1 && reelHasBonus[1])
			{
				m_pSampleBonusTriggers[m_nBonusTriggerSoundsPlayed].Play();
				m_nBonusTriggerSoundsPlayed++;
			}
		}
	}

	/// <summary>
	/// Beat lengths per counter loop type; unknown types get the same 125 as GENERIC_DING.
	/// </summary>
	public override float GetCounterLoopBeatTime(CreditCounterLoopTypes eType)
	{
		switch (eType)
		{
		case CreditCounterLoopTypes.GENERIC_DING:
			return 125f;
		case CreditCounterLoopTypes.NORMAL:
			return 500f;
		case CreditCounterLoopTypes.SMALL_JACKPOT:
			return 555f;
		case CreditCounterLoopTypes.LARGE_JACKPOT:
			return 352f;
		default:
			return 125f;
		}
	}

	public override string GetCounterLoopSFXFilename(CreditCounterLoopTypes eType)
	{
		switch (eType)
		{
		case CreditCounterLoopTypes.NORMAL:
			return "TZCounterLoop";
		case CreditCounterLoopTypes.SMALL_JACKPOT:
			return "TZSmallJackLoop";
		case CreditCounterLoopTypes.LARGE_JACKPOT:
			return "TZLargeJackLoop";
		default:
			return string.Empty;
		}
	}

	public override string GetStingerSFXFilename(CreditCounterLoopTypes eType)
	{
		switch (eType)
		{
		case CreditCounterLoopTypes.NORMAL:
			return "TZStinger";
		case CreditCounterLoopTypes.SMALL_JACKPOT:
			return "TZSmallJackStinger";
		case CreditCounterLoopTypes.LARGE_JACKPOT:
			return "TZLargeJackStinger";
		default:
			return string.Empty;
		}
	}

	public override string GetSmallPaySFXFilename()
	{
		return string.Empty;
	}

	public override int GetWildSymbol()
	{
		return TUNZAMUNNY_SYMBOL_WILD;
	}

	/// <summary>
	/// -1 marks that the game has no scatter symbol.
	/// </summary>
	public override int GetScatterSymbol()
	{
		return -1;
	}

	public override int GetBonusSymbol()
	{
		return TUNZAMUNNY_SYMBOL_BONUS;
	}

	/// <summary>
	/// Acts only on the frame the left button is released. The statue branch re-runs the hover hit
	/// test itself before acting, while the tomb branch relies on the m_iBonusMOIndex left by
	/// UpdateTombBonus. Both stages end the same way: a click on the closing screen stores
	/// multiplier times award (3 times 1200 gives 3600) in m_i64BonusWinAmount and stops the bonus
	/// music.
	/// </summary>
	public override void HandleBonusInput()
	{
		if (!Input.GetMouseButtonUp(0))
		{
			return;
		}
		if (m_eCurrentBonus == TunzamunnyBonusRound.TUNZAMUNNY_BONUS_STATUE)
		{
			if (m_eSubGameState == TunzamunnyStates.TUNZAMUNNY_STATE_SHOWING_INSTRUCTIONS)
			{
				m_eSubGameState = TunzamunnyStates.TUNZAMUNNY_STATE_WAITING_FOR_USER_DECISION;
				m_iBonusMOIndex = -1;
			}
			else if (m_eSubGameState == TunzamunnyStates.TUNZAMUNNY_STATE_WAITING_FOR_USER_DECISION)
			{
				bool found = false;
				for (int i = 0; !found && i < 3; i++)
				{
					for (int j = 0; !found && j < 6; j++)
					{
						if (m_sStatueTiles[i, j].iCurrentState != TUNZAMUNNY_TILE_STATES.TUNZAMUNNY_TILE_AVAILABLE || !IsPointInRect(PhantomUtil.GetCurrentMouseCoord(), m_sStatueTiles[i, j].rMORect))
						{
							continue;
						}
						// When the mouse is not flagged as held, any hit tile qualifies; while it
						// is held, only the tile already in m_iBonusMOIndex keeps the hover.
						if (!m_bBonusMouseIsDown || m_iBonusMOIndex == i * 6 + j)
						{
							found = true;
							m_iBonusMOIndex = i * 6 + j;
						}
					}
				}
				if (!found)
				{
					m_iBonusMOIndex = -1;
				}
				if (m_iBonusMOIndex != -1)
				{
					// Row and column come back from the packed index: 13 / 6 = 2 and 13 % 6 = 1.
					// The clicked tile switches from the grey font to the full tile font.
					m_sStatueTiles[m_iBonusMOIndex / 6, m_iBonusMOIndex % 6].iCurrentState = TUNZAMUNNY_TILE_STATES.TUNZAMUNNY_TILE_SELECTED;
					m_dwBonusUpdateTime = timeGetTime();
					m_sStatueTiles[m_iBonusMOIndex / 6, m_iBonusMOIndex % 6].dwUpdateTime = timeGetTime();
					m_sStatueTiles[m_iBonusMOIndex / 6, m_iBonusMOIndex % 6].taTileText.SetFont(m_pTileFont);
					// The key skips SHOWING_PRIZE, so its iPrizeValue is not added to the award;
					// UpdateStatueBonus plays the key animation instead.
					if (m_sStatueTiles[m_iBonusMOIndex / 6, m_iBonusMOIndex % 6].iPrizeType == TUNZAMUNNY_PRIZE_TYPES.TUNZAMUNNY_PRIZE_KEY)
					{
						m_eSubGameState = TunzamunnyStates.TUNZAMUNNY_STATE_ANIMATING_KEY;
						m_iStatueKeyFrame = 0;
						m_pSampleBonusCredits.LoadSound("TZFindKey");
						m_pSampleBonusCredits.Play();
					}
					else
					{
						m_eSubGameState = TunzamunnyStates.TUNZAMUNNY_STATE_SHOWING_PRIZE;
						if (m_sStatueTiles[m_iBonusMOIndex / 6, m_iBonusMOIndex % 6].iPrizeType == TUNZAMUNNY_PRIZE_TYPES.TUNZAMUNNY_PRIZE_VALUE)
						{
							// Value tiles crack to a random break frame from 2 to 5, anger tiles
							// to 7, the last break frame; UpdateStatueBonus later picks the crack
							// clip from this target.
							m_sStatueTiles[m_iBonusMOIndex / 6, m_iBonusMOIndex % 6].iTargetFrame = 2 + UnityEngine.Random.Range(0, 4);
						}
						else
						{
							m_sStatueTiles[m_iBonusMOIndex / 6, m_iBonusMOIndex % 6].iTargetFrame = 7;
						}
						// Clip chosen by value in bet units: with a unit of 100, a 250 prize is
						// under 300 and plays TZCredits2, while a 500 prize falls through to
						// TZCredits5.
						if (m_sStatueTiles[m_iBonusMOIndex / 6, m_iBonusMOIndex % 6].iPrizeValue < 2 * m_iPaylinesBetCount * m_iBetPerLine)
						{
							m_pSampleBonusCredits.LoadSound("TZCredits1");
						}
						else if (m_sStatueTiles[m_iBonusMOIndex / 6, m_iBonusMOIndex % 6].iPrizeValue < 3 * m_iPaylinesBetCount * m_iBetPerLine)
						{
							m_pSampleBonusCredits.LoadSound("TZCredits2");
						}
						else if (m_sStatueTiles[m_iBonusMOIndex / 6, m_iBonusMOIndex % 6].iPrizeValue < 4 * m_iPaylinesBetCount * m_iBetPerLine)
						{
							m_pSampleBonusCredits.LoadSound("TZCredits3");
						}
						else if (m_sStatueTiles[m_iBonusMOIndex / 6, m_iBonusMOIndex % 6].iPrizeValue < 5 * m_iPaylinesBetCount * m_iBetPerLine)
						{
							m_pSampleBonusCredits.LoadSound("TZCredits4");
						}
						else
						{
							m_pSampleBonusCredits.LoadSound("TZCredits5");
						}
						m_pSampleBonusCredits.Play();
					}
				}
			}
			else if (m_eSubGameState == TunzamunnyStates.TUNZAMUNNY_STATE_SHOWING_TOTAL_BONUS_PRIZE)
			{
				m_i64BonusWinAmount = (int)m_iBonusMultiplier * (int)m_iBonusAward;
				CheckPostSecondScreenBonusStatus();
				m_pSampleBonusMusic.Stop();
			}
			return;
		}
		if (m_eSubGameState == TunzamunnyStates.TUNZAMUNNY_STATE_SHOWING_INSTRUCTIONS)
		{
			m_eSubGameState = TunzamunnyStates.TUNZAMUNNY_STATE_WAITING_FOR_USER_DECISION;
			m_iBonusMOIndex = -1;
		}
		else if (m_eSubGameState == TunzamunnyStates.TUNZAMUNNY_STATE_WAITING_FOR_USER_DECISION && m_iBonusMOIndex != -1)
		{
			// The chosen pot switches to the full-colour tile font; unpicked pots keep the grey
			// font set in InitBonus.
			m_sTombPrizes[m_iBonusMOIndex].taTileText.SetFont(m_pTileFont);
			m_sTombPrizes[m_iBonusMOIndex].iCurrentState = TUNZAMUNNY_TILE_STATES.TUNZAMUNNY_TILE_SELECTED;
			m_dwBonusUpdateTime = timeGetTime();
			m_sTombPrizes[m_iBonusMOIndex].dwUpdateTime = timeGetTime();
			m_eSubGameState = TunzamunnyStates.TUNZAMUNNY_STATE_SHOWING_PRIZE;
			if (m_sTombPrizes[m_iBonusMOIndex].iPrizeType == TUNZAMUNNY_PRIZE_TYPES.TUNZAMUNNY_PRIZE_ANGER)
			{
				// Anger pots break through to pot frame 30; value pots stop at a random 3 to 12,
				// which also selects the crack clip later.
				m_sTombPrizes[m_iBonusMOIndex].iTargetFrame = 30;
			}
			else
			{
				m_sTombPrizes[m_iBonusMOIndex].iTargetFrame = 3 + UnityEngine.Random.Range(0, 10);
			}
			// Tomb prizes are 1, 2 or 3 units, so with a unit of 100: 100 plays TZCredits1, 200
			// plays TZCredits3 and 300 plays TZCredits5.
			if (m_sTombPrizes[m_iBonusMOIndex].iPrizeValue < 2 * m_iPaylinesBetCount * m_iBetPerLine)
			{
				m_pSampleBonusCredits.LoadSound("TZCredits1");
			}
			else if (m_sTombPrizes[m_iBonusMOIndex].iPrizeValue < 3 * m_iPaylinesBetCount * m_iBetPerLine)
			{
				m_pSampleBonusCredits.LoadSound("TZCredits3");
			}
			else
			{
				m_pSampleBonusCredits.LoadSound("TZCredits5");
			}
			m_pSampleBonusCredits.Play();
		}
		else if (m_eSubGameState == TunzamunnyStates.TUNZAMUNNY_STATE_SHOWING_TOTAL_BONUS_PRIZE)
		{
			m_i64BonusWinAmount = (int)m_iBonusMultiplier * (int)m_iBonusAward;
			CheckPostSecondScreenBonusStatus();
			m_pSampleBonusMusic.Stop();
		}
	}

	/// <summary>
	/// Queues the wild-reel feature when the fifth reel (index 4) shows any WILD, then the pick
	/// bonus when at least three BONUS symbols are on the reels; both can be queued on the same
	/// spin, wild-reel first. The pick bonus records every BONUS position in visible rows 1 to the
	/// row count as symbols of interest on its line, with bNeedsToShowPaylineInfo set.
	/// </summary>
	protected override void AddPrePayBonusRoundsToQueue(PhantomArrayList<BonusInformation> pQueue)
	{
		if (GetNumberOfSymbolsOnThisReel(4, TUNZAMUNNY_SYMBOL_WILD) > 0)
		{
			BonusInformation wildReelBonus = new BonusInformation();
			wildReelBonus.eTaskType = BonusRoundTasks.BONUS;
			wildReelBonus.iUniqueID = TUNZAMUNNY_BONUS_ON_REELS;
			wildReelBonus.fTimeToShowTriggered = 0f;
			wildReelBonus.bNeedsToShowPaylineInfo = false;
			wildReelBonus.bHideHUDItems = false;
			AddBonusToQueue(wildReelBonus, pQueue);
		}
		if (GetNumberOfSymbolsOnReels(TUNZAMUNNY_SYMBOL_BONUS) >= 3)
		{
			BonusInformation pickBonus = new BonusInformation();
			pickBonus.eTaskType = BonusRoundTasks.BONUS;
			pickBonus.iUniqueID = TUNZAMUNNY_BONUS_SECOND_SCREEN;
			pickBonus.bNeedsToShowPaylineInfo = true;
			pickBonus.line.winningLineType = WinningLineTypes.SPECIFIC_SYMBOLS;
			pickBonus.line.AddWinningSymbol(TUNZAMUNNY_SYMBOL_BONUS);
			for (int i = 0; i < 5; i++)
			{
				for (int j = 1; j < SlotUtilityFunctions.GetSlotRowCount(m_eSlotType) + 1; j++)
				{
					if (GetSymbolImageIndex(i, j) == TUNZAMUNNY_SYMBOL_BONUS)
					{
						pickBonus.line.AddSymbolOfInterest(i, j);
					}
				}
			}
			AddBonusToQueue(pickBonus, pQueue);
		}
	}

	protected override void AddPostPayBonusRoundsToQueue(PhantomArrayList<BonusInformation> pQueue)
	{
	}

	/// <summary>
	/// Prepares whichever feature is current: the wild-reel branch starts the rumble, and the pick
	/// branch resets meters, timers and frames, rolls all prizes and shuffles the tile and pot
	/// types before the first update.
	/// </summary>
	public override void InitBonus()
	{
		switch (GetCurrentBonusID())
		{
		case TUNZAMUNNY_BONUS_ON_REELS:
			// Both timers are stamped now: UpdateBonus waits 1500 units past
			// m_dwStatueAngerChangeTime before choosing an outcome, and the overlay pacing counts
			// from m_dwBonusUpdateTime.
			m_bShowSpecialMovie = true;
			m_dwBonusUpdateTime = timeGetTime();
			m_dwStatueAngerChangeTime = timeGetTime();
			m_pPVMummyWildShakeAnim.StartAnimating();
			m_pPVMummyWildShakeAnim.Update();
			m_eSubGameState = TunzamunnyStates.TUNZAMUNNY_STATE_SPECIAL_RUMBLING_MUMMY;
			m_pSampleMummyWildSound[2].Play();
			StartCoroutine(DoScreenShake(PhantomUtil.PhantomGetTimeMS(), 1500f, 0.001f));
			for (int i = 0; i < 6; i++)
			{
				// Overlay delays of 0 to 9 frames for the six offset slots read by
				// RenderSymbolOverlayLayer.
				m_iSymbolOffset[i] = UnityEngine.Random.Range(0, 10);
			}
			break;
		case TUNZAMUNNY_BONUS_SECOND_SCREEN:
		{
			// Pick bonus start: award 0 and multiplier 1 on the meters, all statue frames and
			// timers reset, and play begins on the statue instructions.
			m_pSampleBonusMusic.Loop();
			m_iBonusAward = (GhostedInteger)0;
			m_iBonusMultiplier = (GhostedInteger)1;
			m_taStatueBonusMultiplier.SetText(StringConverter.ToString((int)m_iBonusMultiplier));
			m_taStatueBonusMultiplier.Update();
			m_taStatueBonusAmount.SetText(StringConverter.ToString((int)m_iBonusAward));
			m_taStatueBonusAmount.Update();
			m_bBonusMouseIsDown = false;
			m_iBonusMOIndex = -1;
			m_dwBonusUpdateTime = timeGetTime();
			m_iStatueAngerLevel = 0;
			m_iStatueKeyFrame = -1;
			m_iStatueTowerFrame = 0;
			m_iStatueEyeFrame = 0;
			m_dwStatueBeamStartTime = 0f;
			m_dwStatueAngerChangeTime = 0f;
			// The beam clip starts with zero height, so no beam is drawn until ACTIVATING_BEAMS
			// grows it.
			InitRect(out m_rStatueBeamClipRect, 0.0, 0.0, 1.0, 0.0);
			m_eCurrentBonus = TunzamunnyBonusRound.TUNZAMUNNY_BONUS_STATUE;
			m_eSubGameState = TunzamunnyStates.TUNZAMUNNY_STATE_SHOWING_INSTRUCTIONS;
			m_iTombMummyFrame = 0;
			for (int row = 0; row < 3; row++)
			{
				for (int col = 0; col < 6; col++)
				{
					m_sStatueTiles[row, col].iCurrentFrame = 0;
					m_sStatueTiles[row, col].dwUpdateTime = 0f;
					m_sStatueTiles[row, col].iPrizeType = TUNZAMUNNY_PRIZE_TYPES.TUNZAMUNNY_PRIZE_VALUE;
					// Value weights: of 11 entries, four are 1, three 2, two 3 and one each of 4
					// and 5, so a tile pays 1 unit with chance 4/11; times the unit of 100 this
					// gives prizes of 100 to 500.
					m_sStatueTiles[row, col].iPrizeValue = new int[11]
					{
						1, 1, 1, 1, 2, 2, 2, 3, 3, 4,
						5
					}[UnityEngine.Random.Range(0, 11)] * m_iPaylinesBetCount * m_iBetPerLine;
					m_sStatueTiles[row, col].iCurrentState = TUNZAMUNNY_TILE_STATES.TUNZAMUNNY_TILE_AVAILABLE;
				}
			}
			// Exactly one key and eight anger tiles are placed at fixed slots, leaving nine value
			// tiles. The 1000 random swaps below shuffle only the types, so each position keeps
			// the value rolled above and anger tiles also carry a value.
			m_sStatueTiles[0, 0].iPrizeType = TUNZAMUNNY_PRIZE_TYPES.TUNZAMUNNY_PRIZE_KEY;
			m_sStatueTiles[0, 1].iPrizeType = TUNZAMUNNY_PRIZE_TYPES.TUNZAMUNNY_PRIZE_ANGER;
			m_sStatueTiles[0, 2].iPrizeType = TUNZAMUNNY_PRIZE_TYPES.TUNZAMUNNY_PRIZE_ANGER;
			m_sStatueTiles[0, 3].iPrizeType = TUNZAMUNNY_PRIZE_TYPES.TUNZAMUNNY_PRIZE_ANGER;
			m_sStatueTiles[0, 4].iPrizeType = TUNZAMUNNY_PRIZE_TYPES.TUNZAMUNNY_PRIZE_ANGER;
			m_sStatueTiles[0, 5].iPrizeType = TUNZAMUNNY_PRIZE_TYPES.TUNZAMUNNY_PRIZE_ANGER;
			m_sStatueTiles[1, 0].iPrizeType = TUNZAMUNNY_PRIZE_TYPES.TUNZAMUNNY_PRIZE_ANGER;
			m_sStatueTiles[1, 1].iPrizeType = TUNZAMUNNY_PRIZE_TYPES.TUNZAMUNNY_PRIZE_ANGER;
			m_sStatueTiles[1, 2].iPrizeType = TUNZAMUNNY_PRIZE_TYPES.TUNZAMUNNY_PRIZE_ANGER;
			// A swap may pick the same index twice, which leaves that step unchanged; the count of
			// each type is preserved by every swap.
			for (int swap = 0; swap < 1000; swap++)
			{
				int first = UnityEngine.Random.Range(0, 18);
				int second = UnityEngine.Random.Range(0, 18);
				TUNZAMUNNY_PRIZE_TYPES prizeType = m_sStatueTiles[first / 6, first % 6].iPrizeType;
				m_sStatueTiles[first / 6, first % 6].iPrizeType = m_sStatueTiles[second / 6, second % 6].iPrizeType;
				m_sStatueTiles[second / 6, second % 6].iPrizeType = prizeType;
			}
			for (int row = 0; row < 3; row++)
			{
				for (int col = 0; col < 6; col++)
				{
					// Every tile starts in the grey font and shows its prize, or "3x" for the key.
					m_sStatueTiles[row, col].taTileText.SetFont(m_pGreyTileFont);
					if (m_sStatueTiles[row, col].iPrizeType == TUNZAMUNNY_PRIZE_TYPES.TUNZAMUNNY_PRIZE_KEY)
					{
						m_sStatueTiles[row, col].taTileText.SetText("3x");
					}
					else
					{
						m_sStatueTiles[row, col].taTileText.SetText(StringConverter.ToString(m_sStatueTiles[row, col].iPrizeValue));
					}
					m_sStatueTiles[row, col].taTileText.Update();
				}
			}
			for (int index = 0; index < 30; index++)
			{
				m_sTombPrizes[index].iCurrentFrame = 0;
				m_sTombPrizes[index].dwUpdateTime = 0f;
				m_sTombPrizes[index].iPrizeType = TUNZAMUNNY_PRIZE_TYPES.TUNZAMUNNY_PRIZE_VALUE;
				// Pot weights: five 1s, three 2s and one 3 out of nine, giving 100, 200 or 300 at
				// the unit of 100.
				m_sTombPrizes[index].iPrizeValue = new int[9] { 1, 1, 1, 1, 1, 2, 2, 2, 3 }[UnityEngine.Random.Range(0, 9)] * m_iPaylinesBetCount * m_iBetPerLine;
				m_sTombPrizes[index].iCurrentState = TUNZAMUNNY_TILE_STATES.TUNZAMUNNY_TILE_AVAILABLE;
			}
			// Seven anger pots (indices 0 to 4, 6 and 7 before shuffling) among 30; their types
			// are shuffled the same way as the statue grid.
			m_sTombPrizes[0].iPrizeType = TUNZAMUNNY_PRIZE_TYPES.TUNZAMUNNY_PRIZE_ANGER;
			m_sTombPrizes[1].iPrizeType = TUNZAMUNNY_PRIZE_TYPES.TUNZAMUNNY_PRIZE_ANGER;
			m_sTombPrizes[2].iPrizeType = TUNZAMUNNY_PRIZE_TYPES.TUNZAMUNNY_PRIZE_ANGER;
			m_sTombPrizes[3].iPrizeType = TUNZAMUNNY_PRIZE_TYPES.TUNZAMUNNY_PRIZE_ANGER;
			m_sTombPrizes[4].iPrizeType = TUNZAMUNNY_PRIZE_TYPES.TUNZAMUNNY_PRIZE_ANGER;
			m_sTombPrizes[6].iPrizeType = TUNZAMUNNY_PRIZE_TYPES.TUNZAMUNNY_PRIZE_ANGER;
			m_sTombPrizes[7].iPrizeType = TUNZAMUNNY_PRIZE_TYPES.TUNZAMUNNY_PRIZE_ANGER;
			for (int swap = 0; swap < 1000; swap++)
			{
				int first = UnityEngine.Random.Range(0, 30);
				int second = UnityEngine.Random.Range(0, 30);
				TUNZAMUNNY_PRIZE_TYPES prizeType = m_sTombPrizes[first].iPrizeType;
				m_sTombPrizes[first].iPrizeType = m_sTombPrizes[second].iPrizeType;
				m_sTombPrizes[second].iPrizeType = prizeType;
			}
			for (int index = 0; index < 30; index++)
			{
				m_sTombPrizes[index].taTileText.SetText(StringConverter.ToString(m_sTombPrizes[index].iPrizeValue));
				m_sTombPrizes[index].taTileText.SetFont(m_pGreyTileFont);
				m_sTombPrizes[index].taTileText.Update();
			}
			for (int torch = 0; torch < 12; torch++)
			{
				// Torches start on staggered frames so they do not animate in step.
				m_pBonusTorch[torch].SetCurrentFrame(torch * 5 % 30);
				m_pBonusTorch[torch].StartAnimating();
			}
			break;
		}
		}
	}

	public override void UpdateBonus()
	{
		switch (GetCurrentBonusID())
		{
		case TUNZAMUNNY_BONUS_ON_REELS:
		{
			// The dust burst waits until the active mummy animation is this many frames past its
			// start: 20 for the one-reel outcome and 19 for MUMMY_LOOSE.
			int framesBeforeDust = 20;
			if (m_eSubGameState == TunzamunnyStates.TUNZAMUNNY_STATE_SPECIAL_MUMMY_LOOSE)
			{
				framesBeforeDust = 19;
			}
			if (m_eSubGameState == TunzamunnyStates.TUNZAMUNNY_STATE_SPECIAL_RUMBLING_MUMMY && timeGetTime() - 1500f > m_dwStatueAngerChangeTime)
			{
				m_pPVMummyWildShakeAnim.StopAnimating();
				// Outcome from Random.Range(0, 10): 0 or 1 (2 in 10) ends the feature with no wild
				// reel and returns before the overlay update; 2 to 5 (4 in 10) turns one of reels
				// 0 to 3 wild; 6 to 9 turns the fifth reel wild plus one of reels 0 to 3.
				// Random.Range(0, 4) cannot pick the fifth reel.
				switch (UnityEngine.Random.Range(0, 10))
				{
				case 0:
				case 1:
					m_bShowSpecialMovie = false;
					m_pPVMummyWildShakeAnim.StopAnimating();
					m_eSubGameState = TunzamunnyStates.TUNZAMUNNY_INITIAL_STATE;
					m_iDustAnimFrame = -1;
					CheckPostOnReelsSpecialStatus();
					return;
				case 2:
				case 3:
				case 4:
				case 5:
					m_pPVMummyWildAnim[0].StartAnimating();
					m_pPVMummyWildAnim[0].Update();
					m_pSampleMummyWildSound[0].Play();
					m_eSubGameState = TunzamunnyStates.TUNZAMUNNY_INITIAL_STATE;
					m_bReelIsWild[UnityEngine.Random.Range(0, 4)] = true;
					break;
				default:
					m_pPVMummyWildAnim[1].StartAnimating();
					m_pPVMummyWildAnim[1].Update();
					m_pSampleMummyWildSound[1].Play();
					m_eSubGameState = TunzamunnyStates.TUNZAMUNNY_STATE_SPECIAL_MUMMY_LOOSE;
					m_bReelIsWild[4] = true;
					m_bReelIsWild[UnityEngine.Random.Range(0, 4)] = true;
					break;
				}
			}
			else if (((m_eSubGameState == TunzamunnyStates.TUNZAMUNNY_STATE_SPECIAL_MUMMY_LOOSE && m_pPVMummyWildAnim[1].GetCurrentFrame() - m_pPVMummyWildAnim[1].GetStartFrame() >= framesBeforeDust) || (m_eSubGameState == TunzamunnyStates.TUNZAMUNNY_INITIAL_STATE && m_pPVMummyWildAnim[0].GetCurrentFrame() - m_pPVMummyWildAnim[0].GetStartFrame() >= framesBeforeDust)) && m_iDustAnimFrame == -1)
			{
				// Dust starts on all three rows of every wild reel together, and only once,
				// because m_iDustAnimFrame leaves -1 here.
				for (int i = 0; i < 5; i++)
				{
					if (!m_bReelIsWild[i])
					{
						continue;
					}
					for (int j = 0; j < 3; j++)
					{
						m_strDustAnim[i, j].QueueStartAnimation(PhantomUtil.PhantomGetTimeMS());
					}
				}
				m_iDustAnimFrame = 0;
				StartCoroutine(DoScreenShake(PhantomUtil.PhantomGetTimeMS(), 400f, 0.005f));
			}
			else if (m_iDustAnimFrame >= 40)
			{
				// Ends once the dust counter, stepped every 66 units, reaches 40; with the overlay
				// started at 20, about 20 overlay steps are visible before the feature hands back.
				CheckPostOnReelsSpecialStatus();
			}
			UpdateSymbolOverlayLayer();
			break;
		}
		case TUNZAMUNNY_BONUS_SECOND_SCREEN:
			// Torches are updated during the statue stage too, so they are already moving when
			// RenderStatueBonus fades the tomb in.
			for (int k = 0; k < 12; k++)
			{
				m_pBonusTorch[k].Update();
			}
			if (m_eCurrentBonus == TunzamunnyBonusRound.TUNZAMUNNY_BONUS_STATUE)
			{
				UpdateStatueBonus();
			}
			else
			{
				UpdateTombBonus();
			}
			break;
		}
	}

	/// <summary>
	/// The wild-reel feature redraws the whole reel screen layer by layer, with
	/// RenderSymbolOverlayLayer adding the mummy, dust and wild overlays; the pick bonus draws only
	/// its current stage, with no transform.
	/// </summary>
	public override void RenderBonusRound()
	{
		switch (GetCurrentBonusID())
		{
		case TUNZAMUNNY_BONUS_ON_REELS:
			RenderReelPlateLayer();
			RenderCaseDenomination();
			RenderGameLogoAndInfoBanners();
			RenderSlotCaseButtons();
			RenderPreSymbolLayer();
			RenderSymbolsLayer();
			RenderSavedSymbolsLayer();
			RenderSymbolOverlayLayer();
			RenderPaylineLayer();
			RenderPaylineOverlayLayer();
			RenderCreditAndBetInformation();
			RenderDashboardInformationText();
			RenderSkittles();
			RenderGameOverlay();
			break;
		case TUNZAMUNNY_BONUS_SECOND_SCREEN:
			if (m_eCurrentBonus == TunzamunnyBonusRound.TUNZAMUNNY_BONUS_STATUE)
			{
				RenderStatueBonus();
			}
			else
			{
				RenderTombBonus(null);
			}
			break;
		}
	}

	public override void RenderSkittles()
	{
		pLeftSkittles.DrawMid(leftSkittlesCoord.x, leftSkittlesCoord.y);
		pRightSkittles.DrawMid(rightSkittlesCoord.x, rightSkittlesCoord.y);
	}

	/// <summary>
	/// Clears everything the wild-reel feature left behind, so GetSymbolImageIndex again returns
	/// the real reel symbols on the next spin.
	/// </summary>
	public override void ResetSpinBasedVariables()
	{
		for (int i = 0; i < 5; i++)
		{
			m_bReelIsWild[i] = false;
		}
		m_iDustAnimFrame = -1;
		m_iWildOverlayFrame = -1;
		m_bShowSpecialMovie = false;
		m_pPVMummyWildShakeAnim.StopAnimating();
		m_pPVMummyWildAnim[0].StopAnimating();
		m_pPVMummyWildAnim[1].StopAnimating();
	}

	/// <summary>
	/// Dust sprites update on every call, but the dust and overlay counters and the mummy
	/// animations step only when more than 66 units have passed since m_dwBonusUpdateTime.
	/// </summary>
	public override void UpdateSymbolOverlayLayer()
	{
		for (int i = 0; i < 5; i++)
		{
			for (int j = 0; j < 3; j++)
			{
				m_strDustAnim[i, j].Update();
			}
		}
		if (!(timeGetTime() - 66f > m_dwBonusUpdateTime))
		{
			return;
		}
		m_dwBonusUpdateTime = timeGetTime();
		// The dust counter stops at 59. When it reaches 20 the overlay is set to 0 and, in the
		// same call, stepped to 1 by the block below.
		if (m_iDustAnimFrame >= 0 && m_iDustAnimFrame < 59)
		{
			m_iDustAnimFrame++;
			if (m_iDustAnimFrame == 20)
			{
				m_iWildOverlayFrame = 0;
			}
		}
		if (m_iWildOverlayFrame >= 0)
		{
			m_iWildOverlayFrame++;
			// The overlay runs 1 to 28, then jumps back to 5, looping frames 5 to 28.
			if (m_iWildOverlayFrame == 29)
			{
				m_iWildOverlayFrame = 5;
			}
		}
		if (m_pPVMummyWildShakeAnim.IsAnimating())
		{
			m_pPVMummyWildShakeAnim.Update();
		}
		if (m_pPVMummyWildAnim[0].IsAnimating())
		{
			m_pPVMummyWildAnim[0].Update();
		}
		if (m_pPVMummyWildAnim[1].IsAnimating())
		{
			m_pPVMummyWildAnim[1].Update();
		}
	}

	/// <summary>
	/// Mummy animations draw only over fifth-reel rows whose strip symbol is WILD, read through
	/// slotReels[i].GetReelSymbol so the wild flags do not count, and only once the chosen
	/// animation has moved past its first frame. Dust is drawn on every cell.
	/// </summary>
	public override void RenderSymbolOverlayLayer()
	{
		for (int i = 0; i < 5; i++)
		{
			for (int j = 0; j < 3; j++)
			{
				if (i == 4 && slotReels[i].GetReelSymbol(j + 1) == TUNZAMUNNY_SYMBOL_WILD)
				{
					if (m_eSubGameState == TunzamunnyStates.TUNZAMUNNY_STATE_SPECIAL_RUMBLING_MUMMY && m_bShowSpecialMovie && m_pPVMummyWildShakeAnim.GetCurrentFrame() - m_pPVMummyWildShakeAnim.GetStartFrame() > 0)
					{
						m_pPVMummyWildShakeAnim.DrawMid(symbolCoords[i, j + 1]);
					}
					else if (m_eSubGameState == TunzamunnyStates.TUNZAMUNNY_STATE_SPECIAL_MUMMY_LOOSE && m_bShowSpecialMovie && m_pPVMummyWildAnim[1].GetCurrentFrame() - m_pPVMummyWildAnim[1].GetStartFrame() > 0)
					{
						m_pPVMummyWildAnim[1].DrawMid(symbolCoords[i, j + 1], doClipping: true);
					}
					else if (m_eSubGameState == TunzamunnyStates.TUNZAMUNNY_INITIAL_STATE && m_bShowSpecialMovie && m_pPVMummyWildAnim[0].GetCurrentFrame() - m_pPVMummyWildAnim[0].GetStartFrame() > 0)
					{
						m_pPVMummyWildAnim[0].DrawMid(symbolCoords[i, j + 1], doClipping: true);
					}
				}
				m_strDustAnim[i, j].Draw();
				if (!m_bReelIsWild[i])
				{
					continue;
				}
				// Per-cell overlay frame is the shared frame minus the cell's delay, reduced by 28
				// when above 28 and skipped unless positive. With overlay frame 6 and delay 9 the
				// result is -3 and nothing is drawn; with frame 28 and delay 0, frame 28 is drawn.
				int offsetIndex = j;
				if (i == 4)
				{
					offsetIndex += 3;
				}
				int overlayFrame = m_iWildOverlayFrame - m_iSymbolOffset[offsetIndex];
				if (overlayFrame > 28)
				{
					overlayFrame -= 28;
				}
				if (overlayFrame > 0)
				{
					m_strWildOverlayAnim[overlayFrame].DrawMid(symbolCoords[i, j + 1]);
				}
			}
		}
	}

	public override void RenderReelPlateLayer()
	{
		base.RenderReelPlateLayer();
	}

	public override bool SymbolIsWild(int symbolType)
	{
		return symbolType == GetWildSymbol();
	}

	/// <summary>
	/// Every row of a reel flagged wild reports WILD, so any caller of this method, including the
	/// landing sound and bonus queue checks, sees that reel as all wild until
	/// ResetSpinBasedVariables.
	/// </summary>
	public override int GetSymbolImageIndex(int reel, int row)
	{
		if (m_bReelIsWild[reel])
		{
			return TUNZAMUNNY_SYMBOL_WILD;
		}
		return base.GetSymbolImageIndex(reel, row);
	}

	/// <summary>
	/// Runs once per frame on the statue stage. The hover block and the GETTING_ANGRY block are
	/// separate ifs, then one else-if chain handles prize reveal and cracking and another the key,
	/// beam and crumble path, and a final loop advances every crumbling tile one frame per 33 units
	/// until it reaches its target.
	/// </summary>
	public void UpdateStatueBonus()
	{
		float now = timeGetTime();
		if (m_eSubGameState == TunzamunnyStates.TUNZAMUNNY_STATE_WAITING_FOR_USER_DECISION)
		{
			int previousIndex = m_iBonusMOIndex;
			bool found = false;
			for (int i = 0; !found && i < 3; i++)
			{
				for (int j = 0; !found && j < 6; j++)
				{
					if (m_sStatueTiles[i, j].iCurrentState != TUNZAMUNNY_TILE_STATES.TUNZAMUNNY_TILE_AVAILABLE || !IsPointInRect(PhantomUtil.GetCurrentMouseCoord(), m_sStatueTiles[i, j].rMORect))
					{
						continue;
					}
					if (!m_bBonusMouseIsDown || m_iBonusMOIndex == i * 6 + j)
					{
						found = true;
						m_iBonusMOIndex = i * 6 + j;
						// The hover clip plays only when the hovered tile changes.
						if (m_iBonusMOIndex != previousIndex)
						{
							m_pSampleMouseOver.Play();
						}
					}
				}
			}
			if (!found)
			{
				m_iBonusMOIndex = -1;
			}
		}
		// Eye frames advance every 33 units and pause at each multiple of 5: anger 1 stops at 5,
		// anger 2 at 10 and anger 3 at 15, which then ends the bonus and reveals every tile still
		// AVAILABLE.
		if (m_eSubGameState == TunzamunnyStates.TUNZAMUNNY_STATE_GETTING_ANGRY && now - 33f > m_dwBonusUpdateTime)
		{
			m_iStatueEyeFrame++;
			m_dwBonusUpdateTime = now;
			if (m_iStatueEyeFrame % 5 == 0)
			{
				if (m_iStatueAngerLevel == 3)
				{
					m_eSubGameState = TunzamunnyStates.TUNZAMUNNY_STATE_SHOWING_TOTAL_BONUS_PRIZE;
					m_dwBonusUpdateTime = now;
					m_iStatueKeyFrame = 0;
					for (int k = 0; k < 3; k++)
					{
						for (int l = 0; l < 6; l++)
						{
							if (m_sStatueTiles[k, l].iCurrentState == TUNZAMUNNY_TILE_STATES.TUNZAMUNNY_TILE_AVAILABLE)
							{
								m_sStatueTiles[k, l].iCurrentState = TUNZAMUNNY_TILE_STATES.TUNZAMUNNY_TILE_REVEALED;
								m_sStatueTiles[k, l].dwUpdateTime = now;
							}
						}
					}
				}
				else
				{
					m_eSubGameState = TunzamunnyStates.TUNZAMUNNY_STATE_WAITING_FOR_USER_DECISION;
					m_iBonusMOIndex = -1;
					m_dwBonusUpdateTime = now;
				}
			}
		}
		// After 1500 units on the shown prize, its value joins the award whatever the tile type,
		// the text is cleared and the tile starts crumbling. Crack clip by target frame: 2 plays
		// TZTileCrack1, 3 to 5 TZTileCrack2, and 7 (anger) TZTileCrack3.
		if (m_eSubGameState == TunzamunnyStates.TUNZAMUNNY_STATE_SHOWING_PRIZE && now - 1500f > m_sStatueTiles[m_iBonusMOIndex / 6, m_iBonusMOIndex % 6].dwUpdateTime)
		{
			m_iBonusAward += m_sStatueTiles[m_iBonusMOIndex / 6, m_iBonusMOIndex % 6].iPrizeValue;
			m_taStatueBonusAmount.SetText(StringConverter.ToString((int)m_iBonusAward));
			m_taStatueBonusAmount.Update();
			m_sStatueTiles[m_iBonusMOIndex / 6, m_iBonusMOIndex % 6].taTileText.SetText(string.Empty);
			m_sStatueTiles[m_iBonusMOIndex / 6, m_iBonusMOIndex % 6].taTileText.Update();
			m_eSubGameState = TunzamunnyStates.TUNZAMUNNY_STATE_CRACKING_PRIZE;
			m_sStatueTiles[m_iBonusMOIndex / 6, m_iBonusMOIndex % 6].iCurrentState = TUNZAMUNNY_TILE_STATES.TUNZAMUNNY_TILE_CRUMBLING;
			if (m_sStatueTiles[m_iBonusMOIndex / 6, m_iBonusMOIndex % 6].iTargetFrame < 3)
			{
				m_pSampleCrackingSound.LoadSound("TZTileCrack1");
			}
			else if (m_sStatueTiles[m_iBonusMOIndex / 6, m_iBonusMOIndex % 6].iTargetFrame < 6)
			{
				m_pSampleCrackingSound.LoadSound("TZTileCrack2");
			}
			else
			{
				m_pSampleCrackingSound.LoadSound("TZTileCrack3");
			}
			m_pSampleCrackingSound.Play();
		}
		else if (m_eSubGameState == TunzamunnyStates.TUNZAMUNNY_STATE_CRACKING_PRIZE && m_sStatueTiles[m_iBonusMOIndex / 6, m_iBonusMOIndex % 6].iCurrentFrame == m_sStatueTiles[m_iBonusMOIndex / 6, m_iBonusMOIndex % 6].iTargetFrame)
		{
			if (m_sStatueTiles[m_iBonusMOIndex / 6, m_iBonusMOIndex % 6].iPrizeType == TUNZAMUNNY_PRIZE_TYPES.TUNZAMUNNY_PRIZE_ANGER)
			{
				// The eye clip index is the anger level before the increment, 0 to 2.
				m_pSampleEyesOpen[m_iStatueAngerLevel].Play();
				m_iStatueAngerLevel++;
				m_dwStatueAngerChangeTime = timeGetTime();
				m_eSubGameState = TunzamunnyStates.TUNZAMUNNY_STATE_GETTING_ANGRY;
				StartCoroutine(DoScreenShake(PhantomUtil.PhantomGetTimeMS(), 660f, 0.003f));
			}
			else
			{
				m_eSubGameState = TunzamunnyStates.TUNZAMUNNY_STATE_WAITING_FOR_USER_DECISION;
				m_iBonusMOIndex = -1;
				m_dwBonusUpdateTime = now;
			}
		}
		if (m_eSubGameState == TunzamunnyStates.TUNZAMUNNY_STATE_ANIMATING_KEY && now - 33f > m_dwBonusUpdateTime)
		{
			// Key frames step every 33 units; after frame 30 the multiplier becomes 3, the key
			// text is cleared and the obelisk sequence starts with both timers stamped.
			m_iStatueKeyFrame++;
			m_dwBonusUpdateTime = now;
			if (m_iStatueKeyFrame > 30)
			{
				m_iBonusMultiplier = (GhostedInteger)3;
				m_taStatueBonusMultiplier.SetText(StringConverter.ToString((int)m_iBonusMultiplier));
				m_taStatueBonusMultiplier.Update();
				m_sStatueTiles[m_iBonusMOIndex / 6, m_iBonusMOIndex % 6].taTileText.SetText(string.Empty);
				m_sStatueTiles[m_iBonusMOIndex / 6, m_iBonusMOIndex % 6].taTileText.Update();
				m_iStatueKeyFrame = -1;
				m_eSubGameState = TunzamunnyStates.TUNZAMUNNY_STATE_PREPARING_FOR_BEAMS;
				m_dwStatueTowerUpdateTime = now;
				m_dwBonusUpdateTime = now;
				m_pSampleRaiseObelisks.Play();
			}
		}
		else if (m_eSubGameState == TunzamunnyStates.TUNZAMUNNY_STATE_PREPARING_FOR_BEAMS)
		{
			if (now - 66f > m_dwStatueTowerUpdateTime)
			{
				m_dwStatueTowerUpdateTime = now;
				// Eye and tower frames each step per 66 units and clamp at 15; allRaised stays
				// true only when both went past 15 and were clamped back, so the beams start one
				// step after the slower of the two reaches 15.
				bool allRaised = true;
				m_iStatueEyeFrame++;
				if (m_iStatueEyeFrame > 15)
				{
					m_iStatueEyeFrame = 15;
				}
				else
				{
					allRaised = false;
				}
				m_iStatueTowerFrame++;
				if (m_iStatueTowerFrame > 15)
				{
					m_iStatueTowerFrame = 15;
				}
				else
				{
					allRaised = false;
				}
				if (allRaised)
				{
					m_pSampleLaserBeam.Play();
					m_eSubGameState = TunzamunnyStates.TUNZAMUNNY_STATE_ACTIVATING_BEAMS;
					m_dwStatueBeamStartTime = now;
					m_dwBonusUpdateTime = now;
					m_iStatueAngerLevel = 0;
				}
			}
		}
		else if (m_eSubGameState == TunzamunnyStates.TUNZAMUNNY_STATE_ACTIVATING_BEAMS)
		{
			// Beam height grows linearly over 450 units; 225 units in, it is 0.5. At full height
			// every tile becomes REVEALED with target 0 and the crumble shake starts.
			float beamProgress = (now - m_dwStatueBeamStartTime) / 450f;
			beamProgress = Mathf.Min(1f, Mathf.Max(0f, beamProgress));
			m_rStatueBeamClipRect.h = beamProgress;
			if (beamProgress == 1f)
			{
				m_eSubGameState = TunzamunnyStates.TUNZAMUNNY_STATE_CRUMBLING;
				m_dwBonusUpdateTime = now;
				StartCoroutine(DoScreenShake(PhantomUtil.PhantomGetTimeMS(), 1000f, 0.01f));
				for (int m = 0; m < 3; m++)
				{
					for (int n = 0; n < 6; n++)
					{
						m_sStatueTiles[m, n].iCurrentState = TUNZAMUNNY_TILE_STATES.TUNZAMUNNY_TILE_REVEALED;
						m_sStatueTiles[m, n].dwUpdateTime = now;
						m_sStatueTiles[m, n].iTargetFrame = 0;
					}
				}
			}
		}
		else if (m_eSubGameState == TunzamunnyStates.TUNZAMUNNY_STATE_CRUMBLING)
		{
			// The crumble lasts 2500 units, then ENTERING_TOMB fades the tomb in for 800 units
			// before the stage switches and the tomb instructions appear.
			if (now - 2500f > m_dwBonusUpdateTime)
			{
				m_eSubGameState = TunzamunnyStates.TUNZAMUNNY_STATE_ENTERING_TOMB;
				m_dwBonusUpdateTime = now;
			}
		}
		else if (m_eSubGameState == TunzamunnyStates.TUNZAMUNNY_STATE_ENTERING_TOMB && now - 800f > m_dwBonusUpdateTime)
		{
			m_eCurrentBonus = TunzamunnyBonusRound.TUNZAMUNNY_BONUS_TOMB;
			m_eSubGameState = TunzamunnyStates.TUNZAMUNNY_STATE_SHOWING_INSTRUCTIONS;
			m_iStatueAngerLevel = 0;
			m_dwBonusUpdateTime = now;
		}
		for (int row = 0; row < 3; row++)
		{
			for (int col = 0; col < 6; col++)
			{
				if (m_sStatueTiles[row, col].iCurrentState == TUNZAMUNNY_TILE_STATES.TUNZAMUNNY_TILE_CRUMBLING && now - 33f > m_sStatueTiles[row, col].dwUpdateTime && m_sStatueTiles[row, col].iCurrentFrame < m_sStatueTiles[row, col].iTargetFrame)
				{
					m_sStatueTiles[row, col].iCurrentFrame++;
					m_sStatueTiles[row, col].dwUpdateTime = now;
				}
			}
		}
	}

	/// <summary>
	/// Draws the statue stage back to front: backdrop with anger strip, overlay and meters, then
	/// tiles with their text, eyes, towers, clipped beams and staff, and finally the instructions,
	/// closing screen or tomb fade-in.
	/// </summary>
	public void RenderStatueBonus()
	{
		float now = timeGetTime();
		m_strStatueBonusBackground[0].DrawMid(0.5f, 0.5f, null);
		if (m_iStatueAngerLevel > 0)
		{
			RenderTransform renderTransform = new RenderTransform();
			// Anger overlay alpha steps by 0.33 per level and ramps the newest third in over 800
			// units: at level 2, 400 units after the change, it is 0.33 + 0.5 * 0.33 = 0.495.
			renderTransform.color.a = (m_iStatueAngerLevel - 1) * 0.33f + Mathf.Min(1f, Mathf.Max(0f, (now - m_dwStatueAngerChangeTime) / 800f)) * 0.33f;
			m_strStatueBonusBackground[1].DrawMid(0.5f, 0.24088542f, renderTransform);
			if (m_eSubGameState == TunzamunnyStates.TUNZAMUNNY_STATE_PREPARING_FOR_BEAMS)
			{
				// While the obelisks rise, the base backdrop is redrawn on top with alpha rising
				// over 300 units, covering the anger strip.
				renderTransform.color.a = Mathf.Min(1f, Mathf.Max(0f, (now - m_dwBonusUpdateTime) / 300f));
				m_strStatueBonusBackground[0].DrawMid(0.5f, 0.5f, renderTransform);
			}
		}
		m_strStatueBonusOverlay.DrawMid(0.5f, 0.5f);
		m_taStatueBonusMultiplier.Draw();
		m_taStatueBonusAmount.Draw();
		for (int i = 0; i < 3; i++)
		{
			for (int j = 0; j < 6; j++)
			{
				RenderTransform transform = new RenderTransform();
				// The hover highlight is drawn first so the tile sprite sits over it.
				if (i * 6 + j == m_iBonusMOIndex)
				{
					m_strStatueTile[1].DrawMid(m_sStatueTiles[i, j].pLocation);
				}
				if (m_sStatueTiles[i, j].iCurrentState == TUNZAMUNNY_TILE_STATES.TUNZAMUNNY_TILE_AVAILABLE)
				{
					m_strStatueTile[0].DrawMid(m_sStatueTiles[i, j].pLocation);
				}
				else if (m_sStatueTiles[i, j].iCurrentState == TUNZAMUNNY_TILE_STATES.TUNZAMUNNY_TILE_SELECTED || m_sStatueTiles[i, j].iCurrentState == TUNZAMUNNY_TILE_STATES.TUNZAMUNNY_TILE_REVEALED)
				{
					m_strStatueTileBreakAnim[m_sStatueTiles[i, j].iCurrentFrame].DrawMid(m_sStatueTiles[i, j].pLocation);
					if (m_sStatueTiles[i, j].iPrizeType == TUNZAMUNNY_PRIZE_TYPES.TUNZAMUNNY_PRIZE_KEY && m_iStatueKeyFrame >= 0)
					{
						m_strStatueKeyAnim[m_iStatueKeyFrame].DrawMid(m_sStatueTiles[i, j].pLocation);
					}
					// Selected tiles grow their text from scale 0 to 1 over 600 units; revealed
					// tiles fade it in instead. The text is set again each frame because
					// UpdateStatueBonus cleared it when the tile began crumbling.
					float fadeIn = (now - m_sStatueTiles[i, j].dwUpdateTime) / 600f;
					fadeIn = Mathf.Min(1f, Mathf.Max(0f, fadeIn));
					if (m_sStatueTiles[i, j].iCurrentState == TUNZAMUNNY_TILE_STATES.TUNZAMUNNY_TILE_REVEALED)
					{
						transform.color.a = fadeIn;
					}
					else
					{
						transform.globalScale = fadeIn;
					}
					if (m_sStatueTiles[i, j].iPrizeType == TUNZAMUNNY_PRIZE_TYPES.TUNZAMUNNY_PRIZE_KEY)
					{
						m_sStatueTiles[i, j].taTileText.SetText("3x");
					}
					else
					{
						m_sStatueTiles[i, j].taTileText.SetText(StringConverter.ToString(m_sStatueTiles[i, j].iPrizeValue));
					}
					m_sStatueTiles[i, j].taTileText.Draw(transform);
				}
				else
				{
					// The remaining case is CRUMBLING: text fades out over 600 units measured from
					// dwUpdateTime, which UpdateStatueBonus restamps on each frame step.
					m_strStatueTileBreakAnim[m_sStatueTiles[i, j].iCurrentFrame].DrawMid(m_sStatueTiles[i, j].pLocation);
					if (m_sStatueTiles[i, j].iPrizeType == TUNZAMUNNY_PRIZE_TYPES.TUNZAMUNNY_PRIZE_KEY && m_iStatueKeyFrame >= 0)
					{
						m_strStatueKeyAnim[m_iStatueKeyFrame].DrawMid(m_sStatueTiles[i, j].pLocation);
					}
					float fadeOut = (now - m_sStatueTiles[i, j].dwUpdateTime) / 600f;
					fadeOut = Mathf.Min(1f, Mathf.Max(0f, fadeOut));
					transform.color.a = 1f - fadeOut;
					if (m_sStatueTiles[i, j].iPrizeType == TUNZAMUNNY_PRIZE_TYPES.TUNZAMUNNY_PRIZE_KEY)
					{
						m_sStatueTiles[i, j].taTileText.SetText("3x");
					}
					else
					{
						m_sStatueTiles[i, j].taTileText.SetText(StringConverter.ToString(m_sStatueTiles[i, j].iPrizeValue));
					}
					m_sStatueTiles[i, j].taTileText.Draw(transform);
				}
			}
		}
		// The eye frame comes from m_iStatueEyeFrame (0 to 15); red eyes fade in over 800 units
		// once anger reaches 3.
		m_strStatueEyeAnim[m_iStatueEyeFrame].DrawMid(0.5f, 0.17317708f);
		if (m_iStatueAngerLevel == 3)
		{
			RenderTransform redEyesTransform = new RenderTransform();
			redEyesTransform.color.a = Mathf.Min(1f, Mathf.Max(0f, (now - m_dwStatueAngerChangeTime) / 800f));
			m_strRedEyes.DrawMid(0.5f, 0.17317708f, redEyesTransform);
		}
		m_strStatueRiseAnim[0, m_iStatueTowerFrame].DrawMid(0.0390625f, 0.4544271f);
		m_strStatueRiseAnim[1, m_iStatueTowerFrame].DrawMid(0.9609375f, 0.4544271f);
		// The clip limits the beam texture to m_rStatueBeamClipRect, whose height
		// UpdateStatueBonus grows from 0.
		DrawUtils.SetClipRect(m_rStatueBeamClipRect);
		m_strStatueBonusEyeBeams.Draw(0f, 0.0546875f);
		DrawUtils.UnSetClipRect();
		if (m_iStatueTowerFrame > 0)
		{
			// The staff frame follows the tower frame minus one, capped at 4: tower 1 draws staff
			// 0, and tower 5 or higher draws staff 4.
			m_strStatueStaffAnim[Mathf.Min(4, m_iStatueTowerFrame - 1)].DrawMid(0.58203125f, 0.7786458f);
		}
		if (m_eSubGameState == TunzamunnyStates.TUNZAMUNNY_STATE_SHOWING_INSTRUCTIONS)
		{
			RenderTransform instructionsTransform = new RenderTransform();
			instructionsTransform.rotate = -90f;
			m_strStatueInstructions.DrawMid(0.5f, 0.5f, instructionsTransform);
		}
		else if (m_eSubGameState == TunzamunnyStates.TUNZAMUNNY_STATE_SHOWING_TOTAL_BONUS_PRIZE)
		{
			m_strStatueFailScreen.DrawMid(0.5f, 0.5f);
		}
		if (m_eSubGameState == TunzamunnyStates.TUNZAMUNNY_STATE_ENTERING_TOMB)
		{
			// During ENTERING_TOMB the whole tomb scene is drawn over the statue with alpha rising
			// over 800 units.
			RenderTransform tombTransform = new RenderTransform();
			float tombFade = (now - m_dwBonusUpdateTime) / 800f;
			tombFade = Mathf.Min(1f, Mathf.Max(0f, tombFade));
			tombTransform.color.a = tombFade;
			RenderTombBonus(tombTransform);
		}
	}

	/// <summary>
	/// Runs once per frame on the tomb stage with the same shape as UpdateStatueBonus: hover test,
	/// mummy stepping, prize reveal, cracking and crumble, then a loop that advances crumbling pots
	/// one frame per 33 units.
	/// </summary>
	public void UpdateTombBonus()
	{
		float now = timeGetTime();
		if (m_eSubGameState == TunzamunnyStates.TUNZAMUNNY_STATE_WAITING_FOR_USER_DECISION)
		{
			int previousIndex = m_iBonusMOIndex;
			bool found = false;
			for (int i = 0; !found && i < 30; i++)
			{
				if (m_sTombPrizes[i].iCurrentState == TUNZAMUNNY_TILE_STATES.TUNZAMUNNY_TILE_AVAILABLE && IsPointInRect(PhantomUtil.GetCurrentMouseCoord(), m_sTombPrizes[i].rMORect) && (!m_bBonusMouseIsDown || m_iBonusMOIndex == i))
				{
					found = true;
					m_iBonusMOIndex = i;
					if (m_iBonusMOIndex != previousIndex)
					{
						m_pSampleMouseOver.Play();
					}
				}
			}
			if (!found)
			{
				m_iBonusMOIndex = -1;
			}
		}
		// Every pick passes through GETTING_ANGRY. A value pot arrives with the mummy resting on
		// 0, 2 or 20 and goes straight back to waiting; an anger pot has already moved it one
		// frame on, so it steps every 66 units to the next rest. First anger: 1 to 2. Second: 3 to
		// 20. Third: 21 to 35, which crumbles every pot to frame 12 and ends the stage.
		if (m_eSubGameState == TunzamunnyStates.TUNZAMUNNY_STATE_GETTING_ANGRY && now - 66f > m_dwBonusUpdateTime)
		{
			if (m_iTombMummyFrame == 0)
			{
				m_eSubGameState = TunzamunnyStates.TUNZAMUNNY_STATE_WAITING_FOR_USER_DECISION;
				m_iBonusMOIndex = -1;
			}
			else if (m_iTombMummyFrame == 2)
			{
				m_eSubGameState = TunzamunnyStates.TUNZAMUNNY_STATE_WAITING_FOR_USER_DECISION;
				m_iBonusMOIndex = -1;
			}
			else if (m_iTombMummyFrame == 20)
			{
				m_eSubGameState = TunzamunnyStates.TUNZAMUNNY_STATE_WAITING_FOR_USER_DECISION;
				m_iBonusMOIndex = -1;
			}
			else if (m_iTombMummyFrame == 35)
			{
				m_eSubGameState = TunzamunnyStates.TUNZAMUNNY_STATE_CRUMBLING;
				StartCoroutine(DoScreenShake(PhantomUtil.PhantomGetTimeMS(), 1000f, 0.003f));
				for (int j = 0; j < 30; j++)
				{
					m_sTombPrizes[j].iCurrentState = TUNZAMUNNY_TILE_STATES.TUNZAMUNNY_TILE_CRUMBLING;
					m_sTombPrizes[j].dwUpdateTime = now;
					// Pots already past frame 12, such as anger pots at 30, keep their frame,
					// since the loop below only advances frames that are under the target.
					m_sTombPrizes[j].iTargetFrame = 12;
				}
				m_iBonusMOIndex = -1;
			}
			else
			{
				m_iTombMummyFrame++;
			}
			m_dwBonusUpdateTime = now;
		}
		// After 1500 units the pot's value joins the award, anger pot or not, and the pot starts
		// breaking. Crack clip by target: 3 to 6 plays TZPotCrack1, 7 to 12 TZPotCrack2, and 30
		// (anger) TZPotCrack3.
		if (m_eSubGameState == TunzamunnyStates.TUNZAMUNNY_STATE_SHOWING_PRIZE && now - 1500f > m_sTombPrizes[m_iBonusMOIndex].dwUpdateTime)
		{
			m_iBonusAward += m_sTombPrizes[m_iBonusMOIndex].iPrizeValue;
			m_taStatueBonusAmount.SetText(StringConverter.ToString((int)m_iBonusAward));
			m_taStatueBonusAmount.Update();
			m_sTombPrizes[m_iBonusMOIndex].taTileText.SetText(string.Empty);
			m_sTombPrizes[m_iBonusMOIndex].taTileText.Update();
			m_sTombPrizes[m_iBonusMOIndex].iCurrentState = TUNZAMUNNY_TILE_STATES.TUNZAMUNNY_TILE_CRUMBLING;
			m_sTombPrizes[m_iBonusMOIndex].dwUpdateTime = now;
			m_eSubGameState = TunzamunnyStates.TUNZAMUNNY_STATE_CRACKING_PRIZE;
			if (m_sTombPrizes[m_iBonusMOIndex].iTargetFrame < 7)
			{
				m_pSampleCrackingSound.LoadSound("TZPotCrack1");
			}
			else if (m_sTombPrizes[m_iBonusMOIndex].iTargetFrame < 14)
			{
				m_pSampleCrackingSound.LoadSound("TZPotCrack2");
			}
			else
			{
				m_pSampleCrackingSound.LoadSound("TZPotCrack3");
			}
			m_pSampleCrackingSound.Play();
		}
		else if (m_eSubGameState == TunzamunnyStates.TUNZAMUNNY_STATE_CRACKING_PRIZE && m_sTombPrizes[m_iBonusMOIndex].iCurrentFrame == m_sTombPrizes[m_iBonusMOIndex].iTargetFrame)
		{
			m_eSubGameState = TunzamunnyStates.TUNZAMUNNY_STATE_GETTING_ANGRY;
			// Only a pot that broke to frame 30 is an anger pot; its mummy clip depends on the
			// rest frame before the step (0, 2 or any other), and the increment starts the mummy
			// moving.
			if (m_sTombPrizes[m_iBonusMOIndex].iCurrentFrame == 30)
			{
				if (m_iTombMummyFrame == 0)
				{
					m_pSampleMummyAnim[0].Play();
				}
				else if (m_iTombMummyFrame == 2)
				{
					m_pSampleMummyAnim[1].Play();
				}
				else
				{
					m_pSampleMummyAnim[2].Play();
				}
				m_dwBonusUpdateTime = now;
				m_iTombMummyFrame++;
				StartCoroutine(DoScreenShake(PhantomUtil.PhantomGetTimeMS(), 500f, 0.001f));
			}
		}
		else if (m_eSubGameState == TunzamunnyStates.TUNZAMUNNY_STATE_CRUMBLING && now - 2000f > m_dwBonusUpdateTime)
		{
			m_eSubGameState = TunzamunnyStates.TUNZAMUNNY_STATE_SHOWING_TOTAL_BONUS_PRIZE;
			m_dwBonusUpdateTime = now;
		}
		for (int k = 0; k < 30; k++)
		{
			if (m_sTombPrizes[k].iCurrentState == TUNZAMUNNY_TILE_STATES.TUNZAMUNNY_TILE_CRUMBLING && now - 33f > m_sTombPrizes[k].dwUpdateTime && m_sTombPrizes[k].iCurrentFrame < m_sTombPrizes[k].iTargetFrame)
			{
				m_sTombPrizes[k].iCurrentFrame++;
				m_sTombPrizes[k].dwUpdateTime = now;
			}
		}
	}

	/// <summary>
	/// Draws the tomb with an optional transform: null while the tomb stage is active, a fading
	/// alpha while the statue stage hands over. Torch positions and the pot layout mirror across
	/// the screen centre.
	/// </summary>
	public void RenderTombBonus(RenderTransform transform)
	{
		float now = timeGetTime();
		m_strTombBackground.DrawMid(0.5f, 0.5f, transform);
		m_pBonusTorch[0].DrawMid(0.12792969f, 0.11328125f, transform);
		m_pBonusTorch[1].DrawMid(0.29003906f, 0.118489586f, transform);
		m_pBonusTorch[2].DrawMid(0.33203125f, 0.0546875f, transform);
		m_pBonusTorch[3].DrawMid(0.12792969f, 0.2903646f, transform);
		m_pBonusTorch[4].DrawMid(0.29003906f, 0.2877604f, transform);
		m_pBonusTorch[5].DrawMid(0.33984375f, 0.2591146f, transform);
		m_pBonusTorch[6].DrawMid(0.66796875f, 0.0546875f, transform);
		m_pBonusTorch[7].DrawMid(0.70996094f, 0.118489586f, transform);
		m_pBonusTorch[8].DrawMid(0.8720703f, 0.11328125f, transform);
		m_pBonusTorch[9].DrawMid(0.66015625f, 0.2591146f, transform);
		m_pBonusTorch[10].DrawMid(0.70996094f, 0.2877604f, transform);
		m_pBonusTorch[11].DrawMid(0.8720703f, 0.2903646f, transform);
		m_taStatueBonusMultiplier.Draw(transform);
		m_taStatueBonusAmount.Draw(transform);
		for (int i = 0; i < 30; i++)
		{
			if (m_sTombPrizes[i].iCurrentState != TUNZAMUNNY_TILE_STATES.TUNZAMUNNY_TILE_NONE)
			{
				// Top-row pots 0 to 3 use pot type 0 and all others type 1, for both the hover
				// sprite and the break frames.
				int potType = 1;
				if (i < 4)
				{
					potType = 0;
				}
				// The hover sprite replaces the pot only while it is still on frame 0.
				if (i == m_iBonusMOIndex && m_sTombPrizes[i].iCurrentFrame == 0)
				{
					m_strTreasurePotMO[potType].DrawMid(m_sTombPrizes[i].pLocation, transform);
				}
				else
				{
					m_strTreasurePots[potType, m_sTombPrizes[i].iCurrentFrame].DrawMid(m_sTombPrizes[i].pLocation, transform);
				}
			}
			// Crumbling pots scale their value text up over 800 units; revealed pots fade it in.
			// The text is set again from iPrizeValue because UpdateTombBonus cleared it when the
			// pot began breaking.
			if (m_sTombPrizes[i].iCurrentState == TUNZAMUNNY_TILE_STATES.TUNZAMUNNY_TILE_CRUMBLING || m_sTombPrizes[i].iCurrentState == TUNZAMUNNY_TILE_STATES.TUNZAMUNNY_TILE_REVEALED)
			{
				RenderTransform renderTransform = new RenderTransform();
				float fade = (now - m_sTombPrizes[i].dwUpdateTime) / 800f;
				fade = Mathf.Min(1f, Mathf.Max(0f, fade));
				if (m_sTombPrizes[i].iCurrentState == TUNZAMUNNY_TILE_STATES.TUNZAMUNNY_TILE_REVEALED)
				{
					renderTransform.color.a = fade;
				}
				else
				{
					renderTransform.globalScale = fade;
				}
				m_sTombPrizes[i].taTileText.SetText(m_sTombPrizes[i].iPrizeValue.ToString());
				m_sTombPrizes[i].taTileText.Draw(renderTransform);
			}
		}
		m_strTombMummyAnim[m_iTombMummyFrame].DrawMid(0.5f, 0.22916667f, transform);
		if (m_eSubGameState == TunzamunnyStates.TUNZAMUNNY_STATE_SHOWING_INSTRUCTIONS)
		{
			m_strTombInstructions.DrawMid(0.5f, 0.5f, transform);
		}
		else if (m_eSubGameState == TunzamunnyStates.TUNZAMUNNY_STATE_SHOWING_TOTAL_BONUS_PRIZE)
		{
			// The closing screen is drawn without the transform.
			m_strTombFailScreen.DrawMid(0.5f, 0.5f);
		}
	}

	/// <summary>
	/// Only the BONUS id counts; PlaySymbolLandingSound and GetTriggeredFeatureSoundFilename rely
	/// on this test.
	/// </summary>
	public override bool IsABonusSymbol(int symbol)
	{
		return symbol == TUNZAMUNNY_SYMBOL_BONUS;
	}
}
