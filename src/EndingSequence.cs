/*
 * Plays the closing motion comic as a chain of click-advanced panels. All nine component sprites
 * share one virtual camera: the four background quarters and five character pieces each keep a
 * fixed offset from a common center, so a single pan or zoom moves the whole scene. Start builds
 * every sprite and then enters the first panel through IncrementAnimationStep. UpdateGame draws
 * everything each frame. HandleInput advances one panel per click, but only once every queued
 * component and black-bar action has finished, and after the last panel it loads the Map level. On
 * the last panel a congratulations popup with an email field may also appear, drawn by OnGUI and
 * answered in HandleInput.
 */
using UnityEngine;

// The game's closing motion comic
public class EndingSequence : PhantomGame {
	/// <summary>
	/// Pixel size of the layout space. Art-space pixel coordinates are divided by these two values
	/// to get normalized screen fractions, for example 960/1024 and 616/680 for the click icon.
	/// </summary>
	private const float SCREEN_WIDTH =  1024f;
	private const float SCREEN_HEIGHT = 680f;

	/// <summary>
	/// Indices 0 to 3 hold the four background quarters and 4 to 8 hold the character pieces.
	/// UpdateGame and HandleInput depend on this split.
	/// </summary>
	private const int COMPONENT_COUNT = 9;
	/// <summary>
	/// Sizes textBubbleSprites. UpdateGame loops over the literal 5, so the two must stay equal.
	/// </summary>
	private const int TEXT_BUBBLE_COUNT = 5;

	protected Texture2D BkgPart1Texture;
	protected Texture2D BkgPart2Texture;
	protected Texture2D BkgPart3Texture;
	protected Texture2D BkgPart4Texture;
	protected Texture2D FinalStoryHalfSizeTexture;
	protected Texture2D BkgPart6Texture;
	protected Texture2D arialTexture2D;
	protected Texture2D ClickTapIconsTexture2D;
	
	private PhantomTexture pAlienArmLeg_Texture;
	private PhantomTexture pAlienClaws_Texture;
	private PhantomTexture pCoatTale_Texture;
	private PhantomTexture pIBrought_Texture;
	private PhantomTexture pItHadToBe_Texture;
	private PhantomTexture pMortyBack_Texture;
	private PhantomTexture pSarcophHead_Texture;
	private PhantomTexture pShutTheDoor_Texture;
	private PhantomTexture pUncleMorty_Texture;
	private PhantomTexture pWhyMortyWhy_Texture;
	private PhantomTexture blackTexture;
	private PhantomTexture whiteTexture;
	
	private PhantomTileMap clickTapIconsTileMap;
	private AnimatingTileMap clickTapIconsAnimatingTileMap;
	
	private PhantomFont arialFont;
	
	private PhantomSprite pAlienArmLeg_Sprite;
	private PhantomSprite pAlienClaws_Sprite;
	private PhantomSprite pCoatTale_Sprite;
	private PhantomSprite pIBrought_Sprite;
	private PhantomSprite pItHadToBe_Sprite;
	private PhantomSprite pMortyBack_Sprite;
	private PhantomSprite pSarcophHead_Sprite;
	private PhantomSprite pShutTheDoor_Sprite;
	private PhantomSprite pUncleMorty_Sprite;
	private PhantomSprite pWhyMortyWhy_Sprite;
	
	private PhantomSample motionComicMusicSound;

	/// <summary>
	/// Quarters of one large background in a 2048-wide art space. Indices 0 and 1 are 1024 by 1024,
	/// and indices 2 and 3 are 1024 by 512. Their heights are given as 1024/680 and 512/680 of the
	/// screen.
	/// </summary>
	protected PhantomTexture[] backgroundTextures = new PhantomTexture[4];
	/// <summary>
	/// Every entry is moved and scaled together by QueueComponentMove, so each entry needs a
	/// matching componentOffsets entry.
	/// </summary>
	protected PhantomSprite[] componentSprites = new PhantomSprite[COMPONENT_COUNT];
	/// <summary>
	/// Four full-screen letterbox bars, indexed through BlackSpriteDirection. They slide in and out
	/// to frame each panel.
	/// </summary>
	private PhantomSprite[] blackSprites = new PhantomSprite[4];

	/// <summary>
	/// Panel captions. Every one is hidden again at the start of each step.
	/// </summary>
	protected PhantomSprite[] textBubbleSprites = new PhantomSprite[TEXT_BUBBLE_COUNT];
	/// <summary>
	/// Strips behind the two narration lines: index 0 near the top of the screen and index 1 near
	/// the bottom. Each fades in together with its narrationSprites entry.
	/// </summary>
	private PhantomSprite[] whiteSprites = new PhantomSprite[2];
	/// <summary>
	/// Index 0 is the top narration line and index 1 the bottom one. The bottom one has a narrower
	/// wrap width, 0.865 instead of 0.99.
	/// </summary>
	private PhantomWordWrapText[] narrationSprites = new PhantomWordWrapText[2];

	/// <summary>
	/// Each component's mid point relative to the camera center, in screen fractions at scale 1.
	/// Start fills it from art-space coordinates.
	/// </summary>
	protected PhantomPoint[] componentOffsets = new PhantomPoint[COMPONENT_COUNT];
	
	protected enum AnimationStep {
		Begin = 0,
		UncleMortyQuestionMark = 1,
		ShutTheDoor = 2,
		IBroughtYouHere = 3,
		AlienFight = 4,
		AlienTackle = 5,
		WhyUncleMorty = 6,
		ItHadToBeThisWay = 7,
		TheEnd = 8
	}
	/// <summary>
	/// Starts at Begin, the enum default. Start calls IncrementAnimationStep once, so the first
	/// panel shown is UncleMortyQuestionMark.
	/// </summary>
	protected AnimationStep animationStep;

	/// <summary>
	/// Set on the last panel only when no email was submitted and unlimited spins are off. While it
	/// is set, HandleInput never advances or leaves the scene.
	/// </summary>
	private bool showingCongratsPopup;
	private Texture2D CongratsPopTexture2D;
	private PhantomTexture CongratsPopPhantomTexture;
	private PhantomSprite CongratsPopPhantomSprite;
	/// <summary>
	/// Bound to the OnGUI text field and checked by EmailIsValid before it is stored.
	/// </summary>
	protected string playerEmail = "";
	protected GUISkin mysteryTextGUISkin;

	/// <summary>
	/// The load and setup order matters. Textures must exist before sprites wrap them, and
	/// componentOffsets must be filled before the loop that sets scale and position from them.
	/// </summary>
	void Start() {
		BkgPart1Texture = (Texture2D) Resources.Load("FinalStory/BkgPart1");
		BkgPart2Texture = (Texture2D) Resources.Load("FinalStory/BkgPart2");
		BkgPart3Texture = (Texture2D) Resources.Load("FinalStory/BkgPart3");
		BkgPart4Texture = (Texture2D) Resources.Load("FinalStory/BkgPart4");
		FinalStoryHalfSizeTexture = (Texture2D) Resources.Load("FinalStory/FinalStoryHalfSize");
		ClickTapIconsTexture2D = (Texture2D) Resources.Load("FinalStory/ClickTapIcons");	

		// Each piece is a sub-rectangle of the half-size atlas. The rect divides every value by
		// 1024. The size arguments divide the same pixel width by SCREEN_WIDTH and the height by
		// SCREEN_HEIGHT.
		pAlienArmLeg_Texture = new PhantomTexture(FinalStoryHalfSizeTexture, 401f/1024f, 173f/680f,	
			new PhantomRect( (2f/1024f), (314f/1024f), (401f/1024f), (173f/1024f))); 
		pAlienClaws_Texture = new PhantomTexture(FinalStoryHalfSizeTexture, 111f/1024f, 362f/680f,	
			new PhantomRect( (283f/1024f), (489f/1024f), (111f/1024f), (362f/1024f))); 
		pCoatTale_Texture = new PhantomTexture(FinalStoryHalfSizeTexture, 128f/1024f, 145f/680f,	
			new PhantomRect( (111f/1024f), (853f/1024f), (128f/1024f), (145f/1024f))); 
		pIBrought_Texture = new PhantomTexture(FinalStoryHalfSizeTexture, 563f/1024f, 310f/680f,	
			new PhantomRect( (2f/1024f), (2f/1024f), (563f/1024f), (310f/1024f))); 
		pItHadToBe_Texture = new PhantomTexture(FinalStoryHalfSizeTexture, 279f/1024f, 174f/680f,	
			new PhantomRect( (2f/1024f), (489f/1024f), (279f/1024f), (174f/1024f))); 
		pMortyBack_Texture = new PhantomTexture(FinalStoryHalfSizeTexture, 374f/1024f, 248f/680f,	
			new PhantomRect( (553f/1024f), (372f/1024f), (374f/1024f), (248f/1024f))); 
		pSarcophHead_Texture = new PhantomTexture(FinalStoryHalfSizeTexture, 453f/1024f, 368f/680f,	
			new PhantomRect( (567f/1024f), (2f/1024f), (453f/1024f), (368f/1024f)));
		pShutTheDoor_Texture = new PhantomTexture(FinalStoryHalfSizeTexture, 107f/1024f, 323f/680f,	
			new PhantomRect( (2f/1024f), (677f/1024f), (107f/1024f), (323f/1024f)));
		pUncleMorty_Texture = new PhantomTexture(FinalStoryHalfSizeTexture, 278f/1024f, 106f/680f,	
			new PhantomRect( (241f/1024f), (853f/1024f), (278f/1024f), (106f/1024f))); 
		pWhyMortyWhy_Texture = new PhantomTexture(FinalStoryHalfSizeTexture, 146f/1024f, 361f/680f,	
			new PhantomRect( (405f/1024f), (314f/1024f), (146f/1024f), (361f/1024f))); 
		
		// click/tap icons
		clickTapIconsTileMap = new PhantomTileMap(ClickTapIconsTexture2D, 128f/1024, 128f/680f, //TileWidth, TileHeight, 
			128f, 128f, 6, 2, 1, 
			SCREEN_WIDTH, 256f);
		// Started once here. It keeps animating every frame, but UpdateGame draws it only when the
		// current panel's actions are done.
		clickTapIconsAnimatingTileMap = new AnimatingTileMap(clickTapIconsTileMap, 6,11, 15f);
		
		clickTapIconsAnimatingTileMap.StartAnimating();

		// black and white textures		
		blackTexture = new PhantomTexture(FinalStoryHalfSizeTexture, 1f, 1f, 
			new PhantomRect( (480f / 512f) + (1f/1024f), (480f / 512f) + (1f/1024f), (31f / 512f), (31f / 512f)));
		// Uses the same atlas region width as blackTexture, but has a screen height of 0.13. That
		// makes it a horizontal band for narration instead of a full-screen block.
		whiteTexture = new PhantomTexture(FinalStoryHalfSizeTexture, 1f, 0.13f, 
			new PhantomRect( (480f / 512f) + (1f/1024f), (448f / 512f) + (1f/1024f), (31f / 512f), (31f / 512f)));
	
		// arial font
		arialTexture2D = (Texture2D) Resources.Load("Textures/Arial");
		arialFont = new PhantomFont(arialTexture2D, 32, 32, 16, 512f, 512f);
	
		// Per-glyph advance widths for the Arial bitmap font, one per code from 0 to 255. The 256
		// passed below must match the length of this array.
		int[] charWidths = new int[] {
11, 22, 11, 11, 11, 11, 11, 11, 11, 0, 0, 11, 11, 0, 11, 11, 11, 11, 11, 11, 11, 11, 11, 11, 11, 11, 11, 11, 0, 0, 0, 0, 7, 8, 9, 13, 13, 21, 16, 5, 8, 8, 9, 14, 7, 8, 7, 7, 13, 13, 13, 13, 13, 13, 13, 13, 13, 13, 7, 7, 14, 14, 14, 13, 24, 15, 16, 17, 17, 16, 15, 19, 17, 6, 12, 16, 13, 19, 17, 19, 16, 19, 17, 16, 14, 17, 15, 23, 15, 16, 15, 7, 7, 7, 12, 13, 8, 13, 14, 12, 14, 13, 7, 14, 14, 5, 6, 12, 6, 20, 14, 13, 14, 14, 8, 12, 7, 14, 11, 17, 11, 12, 12, 8, 6, 8, 14, 6, 13, 0, 5, 13, 8, 24, 13, 13, 8, 26, 16, 8, 24, 0, 15, 0, 0, 5, 5, 8, 8, 8, 13, 24, 8, 24, 12, 8, 23, 0, 12, 16, 7, 8, 13, 13, 13, 13, 6, 13, 8, 18, 9, 13, 14, 8, 18, 13, 10, 13, 8, 8, 8, 14, 13, 8, 8, 8, 9, 13, 20, 20, 20, 15, 15, 15, 15, 15, 15, 15, 24, 17, 16, 16, 16, 16, 6, 6, 6, 6, 17, 17, 19, 19, 19, 19, 19, 14, 19, 17, 17, 17, 17, 16, 16, 15, 13, 13, 13, 13, 13, 13, 21, 12, 13, 13, 13, 13, 6, 6, 6, 6, 13, 14, 13, 13, 13, 13, 13, 13, 15, 14, 14, 14, 14, 12, 13, 12
		};

		arialFont.AddStandardAsciiCharacters(charWidths, 256);
		
		// background textures
		backgroundTextures[0] = new PhantomTexture(BkgPart1Texture, 1f, (128+256+128+512)/680f); 
		// The height fractions must agree with the heights passed to FindComponentOffset below:
		// 1024 for the top quarters and 512 for the bottom ones.
		backgroundTextures[1] = new PhantomTexture(BkgPart2Texture, 1f, (128+256+128+512)/680f); 
		backgroundTextures[2] = new PhantomTexture(BkgPart3Texture, 1f, (128+256+128)/680f); 
		backgroundTextures[3] = new PhantomTexture(BkgPart4Texture, 1f, (128+256+128)/680f); 

		// The background quarters get no rotation or fade. Only pieces 4 to 8 are faded in and out
		// by the panels.
		componentSprites[0] = new PhantomSprite(backgroundTextures[0]); 
		componentSprites[1] = new PhantomSprite(backgroundTextures[1]);
		componentSprites[2] = new PhantomSprite(backgroundTextures[2]);
		componentSprites[3] = new PhantomSprite(backgroundTextures[3]);

		// Pieces 4, 5, 6 and 8 start fully faded out. Specific panels fade them in. Piece 7 starts
		// visible and is faded out in ShutTheDoor.
		componentSprites[4] = new PhantomSprite(pAlienArmLeg_Texture);
		componentSprites[4].SetRotation(-90);
		componentSprites[4].SetFadeLevel(0);

		componentSprites[5] = new PhantomSprite(pAlienClaws_Texture);
		componentSprites[5].SetRotation(-90);
		componentSprites[5].SetFadeLevel(0);
		
		componentSprites[6] = new PhantomSprite(pCoatTale_Texture);
		componentSprites[6].SetFadeLevel(0);
		
		// Bubble positions and scales are in screen space and stay fixed. They do not follow the
		// camera moves.
		textBubbleSprites[0] = new PhantomSprite(pIBrought_Texture);
		textBubbleSprites[0].SetMidPosition(0.58f, 0.35f);
		textBubbleSprites[0].SetScale(1.5f);
		
		textBubbleSprites[1] = new PhantomSprite(pItHadToBe_Texture);
		textBubbleSprites[1].SetMidPosition(0.4f, 0.25f);
		textBubbleSprites[1].SetScale(1.5f);
		
		componentSprites[7] = new PhantomSprite(pMortyBack_Texture);
		componentSprites[7].SetRotation(-90);
		
		componentSprites[8] = new PhantomSprite(pSarcophHead_Texture);
		componentSprites[8].SetFadeLevel(0);
		
		textBubbleSprites[2] = new PhantomSprite(pShutTheDoor_Texture);
		textBubbleSprites[2].SetRotation(-90);
		textBubbleSprites[2].SetMidPosition(0.275f, 0.15f);
		textBubbleSprites[2].SetScale(1.5f);

		textBubbleSprites[3] = new PhantomSprite(pUncleMorty_Texture);
		textBubbleSprites[3].SetMidPosition(0.285f, 0.75f);
		textBubbleSprites[3].SetScale(1.5f);
		
		textBubbleSprites[4] = new PhantomSprite(pWhyMortyWhy_Texture);
		textBubbleSprites[4].SetRotation(-90);
		textBubbleSprites[4].SetMidPosition(0.7f, 0.17f);
		textBubbleSprites[4].SetScale(1.5f);
		
		// All four bars share blackTexture. Their starting positions are set further down.
		for(int i = 0; i < 4; i++) {
			blackSprites[i] = new PhantomSprite(blackTexture);
		}
		
		// Each rect gives the wrap area. The narrower rect of the bottom line is centered at x
		// 0.4375, set further down.
		narrationSprites[0] = new PhantomWordWrapText(arialFont, new PhantomRect(0.01f, 0f, 0.99f, 0.1f));
		narrationSprites[1] = new PhantomWordWrapText(arialFont, new PhantomRect(0.01f, 0f, 0.865f, 0.1f));
		
		// Narration text is black on the white strips. Both start invisible until a panel queues
		// their fade-in.
		for(int i = 0; i < 2; i++) {
			whiteSprites[i] = new PhantomSprite(whiteTexture);
			whiteSprites[i].SetFadeLevel(0);
			
			narrationSprites[i].SetColor(new PhantomColor(0f,0f,0f, 1f));
			narrationSprites[i].SetFadeLevel(0f);
		}
		
		// The four quarters tile a 2x2 grid in art space at origins (0,0), (1024,0), (0,1024) and
		// (1024,1024). Worked example for index 0: the mid point is (512,512), giving x =
		// (874-512-589.2857)/1024 ≈ -0.222 and y = (662-512-353.5714)/680 ≈ -0.299.
		componentOffsets[0] = FindComponentOffset(0,0,SCREEN_WIDTH, SCREEN_WIDTH);
		componentOffsets[1] = FindComponentOffset(SCREEN_WIDTH,0,SCREEN_WIDTH, SCREEN_WIDTH);
		componentOffsets[2] = FindComponentOffset(0,SCREEN_WIDTH,SCREEN_WIDTH, 512f); 
		componentOffsets[3] = FindComponentOffset(SCREEN_WIDTH,SCREEN_WIDTH,SCREEN_WIDTH, 512f);
		// Character pieces are given by their mid points in the same art space as the backgrounds.
		// That keeps them aligned with the background art at every zoom.
		componentOffsets[4] = FindComponentOffsetMid(913.5f, 748.5f);
		componentOffsets[5] = FindComponentOffsetMid(1233f, 478.5f);
		componentOffsets[6] = FindComponentOffsetMid(935f, 409.5f);
		componentOffsets[7] = FindComponentOffsetMid(599, 365);
		componentOffsets[8] = FindComponentOffsetMid(1427.5f, 751f);
		
		for(int i = 0; i < TEXT_BUBBLE_COUNT; i++) {
			textBubbleSprites[i].SetFadeLevel(0f);
		}
		
		// If drawn at its 1 by 1 size, a bar centered at -0.5 or 1.5 is fully off screen. The left
		// bar at -0.44 starts with 0.06 of the screen width already covered.
		blackSprites[(int)BlackSpriteDirection.left].SetMidPosition(-0.44f, 0.5f);
		blackSprites[(int)BlackSpriteDirection.right].SetMidPosition(1.5f, 0.5f);
		blackSprites[(int)BlackSpriteDirection.top].SetMidPosition(0.5f, -0.5f);
		blackSprites[(int)BlackSpriteDirection.bottom].SetMidPosition(0.5f, 1.5f);
		whiteSprites[0].SetMidPosition(0.5f, 0.07f-0.03f);
		whiteSprites[1].SetMidPosition(0.5f, 0.92f+0.015f);
		narrationSprites[0].SetMidPosition(0.5f, 0.065f);
		narrationSprites[1].SetMidPosition(0.4375f, 0.95f);
		
		// Sets the opening framing: camera center (182,142) at scale 0.56. For component 0 this
		// places the mid at (182/1024 + 0.222*0.56, 142/680 + 0.299*0.56) ≈ (0.302, 0.376). The
		// last leg of TheEnd returns to exactly this framing.
		for(int i = 0; i < COMPONENT_COUNT; i++) {
			componentSprites[i].SetScale(0.56f);
			componentSprites[i].SetMidPosition(
				FindComponentPosition(
					new PhantomPoint(182f,142f), 
					componentOffsets[i],
					0.56f));
		}
		
		// The sample is looped from the end of Start. Nothing in this class stops it.
		motionComicMusicSound = new PhantomSample(true);
		motionComicMusicSound.LoadSound("Sounds/MotionComicMusic");
		
		
		
		// The popup starts hidden. Only TheEnd can queue it to become visible.
		CongratsPopTexture2D = (Texture2D) Resources.Load("Emails/CongratsPop");
		CongratsPopPhantomTexture = new PhantomTexture(CongratsPopTexture2D, (296f/512f), (320f/512f));
		CongratsPopPhantomSprite = new PhantomSprite(CongratsPopPhantomTexture);
		CongratsPopPhantomSprite.SetMidPosition(0.5f, 0.5f);
		CongratsPopPhantomSprite.SetVisible(false);
		
		mysteryTextGUISkin = (GUISkin) Resources.Load("MenuAssets/mysteryTextGUISkin");
		
		// Must run after all sprites exist, because the first step queues moves on components,
		// black bars, a bubble and narration.
		IncrementAnimationStep();
		motionComicMusicSound.Loop();
	}
	
	void OnDestroy() {
		
	}
	
	/// <summary>
	/// Queues a move with an explicit start position and scale. This is for a leg that begins after
	/// another leg queued in the same step, where the sprite's current position and scale are not
	/// yet the leg's starting values. The scales passed in are doubled: 0.81 becomes 1.62.
	/// </summary>
	private void QueueComponentMove(float startTime, float duration, PhantomPoint start, PhantomPoint end, float startScale, float endScale) {
		for(int i = 0; i < componentSprites.Length; i++) {
			componentSprites[i].QueueMove(
				startTime, 
				FindComponentPosition(start, componentOffsets[i], startScale * 2),
				FindComponentPosition(end, componentOffsets[i], endScale * 2),
				duration);
			componentSprites[i].QueueScale(startTime, startScale*2f, endScale*2f, duration);
		}
	}
	
	/// <summary>
	/// Starts from each sprite's scale at queue time. It therefore suits only the first leg of a
	/// step, which begins from wherever the previous step left the camera.
	/// </summary>
	private void QueueComponentMove(float startTime, float duration, PhantomPoint end, float endScale) {
		for(int i = 0; i < componentSprites.Length; i++) {
			componentSprites[i].QueueMove(
				startTime,
				FindComponentPosition(end, componentOffsets[i], endScale * 2),
				duration);
			componentSprites[i].QueueScale(startTime, componentSprites[i].GetScale(), endScale*2f, duration);
		}
	}
	
	/// <summary>
	/// Same as FindComponentOffsetMid applied to the rectangle's center (absX + w/2, absY + h/2).
	/// </summary>
	private PhantomPoint FindComponentOffset(float absX, float absY, float w, float h) {
		return new PhantomPoint(
			(874f - (absX + w/2f) - 589.2857f) / SCREEN_WIDTH,
			(662f - (absY + h/2f) - 353.5714f) / SCREEN_HEIGHT);
	}
	
	/// <summary>
	/// The same constants appear in every offset, so they cancel between components. The gap
	/// between two components' offsets is just their art-space mid gap divided by the screen size.
	/// That keeps the relative layout exact.
	/// </summary>
	private PhantomPoint FindComponentOffsetMid(float midX, float midY) {
		return new PhantomPoint(
			(874f - midX - 589.2857f) / SCREEN_WIDTH,
			(662f - midY - 353.5714f) / SCREEN_HEIGHT);
	}
	
	/// <summary>
	/// Turns an art-space camera center into a sprite mid point. Because the offset is multiplied
	/// by scale, zooming spreads the pieces apart around the center. For example, at scale 1.62 the
	/// background offset of -0.222 shifts x by +0.36.
	/// </summary>
	private PhantomPoint FindComponentPosition(PhantomPoint center, PhantomPoint offset, float scale) {
		return new PhantomPoint(
			(center.x / SCREEN_WIDTH) - (offset.x * scale),
			(center.y / SCREEN_HEIGHT) - (offset.y * scale));
	}
	
	/// <summary>
	/// Draw order sets the layering: backgrounds, then the black bars, then the character pieces,
	/// bubbles and narration, and the popup last. As a result, the bars frame the backgrounds but
	/// not the pieces drawn after them.
	/// </summary>
	public override void UpdateGame() {
		for(int i = 0; i < 4; i++) {
			componentSprites[i].Update();
			componentSprites[i].Draw();
		}
		for(int i = 0; i < 4; i++) {
			blackSprites[i].Update();
			blackSprites[i].Draw();
		}
		for(int i = 4; i < COMPONENT_COUNT; i++) {
			componentSprites[i].Update();
			componentSprites[i].Draw();
		}
		
		// Bubbles and narration are updated every frame, so their queued fades run even though the
		// completion checks below ignore them.
		for(int i = 0; i < 5; i++) {
			textBubbleSprites[i].Update();
			textBubbleSprites[i].Draw();
		}
		
		for(int i = 0; i < 2; i++) {
			whiteSprites[i].Update();
			whiteSprites[i].Draw();

			narrationSprites[i].Update();
			narrationSprites[i].Draw();
		}
		
		// The icon is updated every frame to keep its animation running, but it is drawn only when
		// the check below passes.
		clickTapIconsAnimatingTileMap.Update();
		
		// check whether all movements are complete
		bool allActionsComplete = true;
		// This check is repeated in HandleInput. Only component and black-bar actions count, so a
		// bubble or narration fade may still be running when the icon appears.
		for(int i = 0; i < COMPONENT_COUNT; i++) {
			if(!componentSprites[i].ActionsComplete()) {
				allActionsComplete = false;
				break;
			}
		}
		for(int i = 0; i < 4; i++) {
			if(!blackSprites[i].ActionsComplete()) {
				allActionsComplete = false;
				break;
			}
		}
		
		if(allActionsComplete) {
			// The icon sits near the bottom-right corner: (960,616) in the 1024x680 layout.
			clickTapIconsAnimatingTileMap.DrawMid(960f/SCREEN_WIDTH, 616f/SCREEN_HEIGHT);
		}
		
		CongratsPopPhantomSprite.Update();
		CongratsPopPhantomSprite.Draw();
	}
	
	/// <summary>
	/// Advancing happens on mouse-down. The mouse-up branch only logs the click position, as
	/// top-left-origin screen fractions with y flipped from Unity's bottom-up mouse coordinates.
	/// </summary>
	public override void HandleInput() {
		if(Input.GetMouseButtonUp(0)) {
			float x = Input.mousePosition.x / Screen.width;
			float y = 1f-(Input.mousePosition.y / Screen.height);
			Debug.Log("click at " + x + ", " + y);
		}
		
		// From the moment TheEnd sets this flag, clicks go only to the popup rectangles, including
		// the 4500 ms before the popup becomes visible; the close button works only once it is
		// visible. The Map is loaded only after the flag is cleared.
		if(showingCongratsPopup) {
			// Both rectangles are in normalized screen space, the same space as
			// GetCurrentMouseCoord, and match the popup centered at (0.5,0.5).
			PhantomRect noButtonRect = new PhantomRect(0.7352085f,0.1862069f,0.047526717f,0.0724138f);
			PhantomRect submitRect = new PhantomRect(0.3676043f,0.6672414f, 0.27740064f, 0.09482759f);
			if(Input.GetMouseButtonDown(0)) {
				// Closing stores the typed email only if it passes EmailIsValid. It does not set
				// emailSubmitted.
				if(CongratsPopPhantomSprite.GetVisible() && noButtonRect.Contains(PhantomUtil.GetCurrentMouseCoord())) {
					showingCongratsPopup = false;
					CongratsPopPhantomSprite.SetVisible(false);
					if(EmailIsValid()) {
						DataAdapter.setString(DataAdapter.Flag.emailAddress, playerEmail);	
					}
				} else if(submitRect.Contains(PhantomUtil.GetCurrentMouseCoord())) {
					// Submitting saves the email and marks it submitted, but leaves the popup open
					// and the flag set. Only the close button clears it.
					if(EmailIsValid()) {
						DataAdapter.setString(DataAdapter.Flag.emailAddress, playerEmail);
						DataAdapter.setBool(DataAdapter.Flag.emailSubmitted, true);	
					}
				}
			}
		} else if(Input.GetMouseButtonDown(0)) {
			// This is the same completion test as in UpdateGame, so a click counts only while the
			// click icon is showing.
			bool allActionsComplete = true;
			for(int i = 0; i < COMPONENT_COUNT; i++) {
				if(!componentSprites[i].ActionsComplete()) {
					allActionsComplete = false;
					break;
				}
			}
			for(int i = 0; i < 4; i++) {
				if(!blackSprites[i].ActionsComplete()) {
					allActionsComplete = false;
					break;
				}
			}
			
			if(allActionsComplete) {
				// TheEnd is the last enum value. It is never incremented past, so animationStep
				// stays within the enum's range.
				if(animationStep == AnimationStep.TheEnd) {
					Application.LoadLevel("Map");
				} else {
					IncrementAnimationStep();
				}
			}
		}
	}
	
	/// <summary>
	/// Moves to the next panel. Every caption and narration is hidden at once, then the new panel's
	/// timed actions are queued against the current clock, PhantomGetTimeMS, in milliseconds.
	/// </summary>
	private void IncrementAnimationStep() {
		// Relies on the enum values being consecutive and in story order.
		animationStep++;
		for(int i = 0; i < TEXT_BUBBLE_COUNT; i++) {
			textBubbleSprites[i].SetFadeLevel(0f);
		}
		for(int i = 0; i < 2; i++) {
			narrationSprites[i].SetFadeLevel(0f);
			whiteSprites[i].SetFadeLevel(0f);
		}
		
		switch(animationStep) {
		// The camera holds still for 3000 ms, then pans over 1500 ms while the side bars slide in.
		// The bubble and top narration are queued at now+4500, which is exactly when that pan
		// ends.
		case AnimationStep.UncleMortyQuestionMark:
			// black comes in from sides
			// move sprites
			QueueComponentMove(PhantomUtil.PhantomGetTimeMS()+3000, 1500f, 
				new PhantomPoint(486f, 328f), .63f);
			blackSprites[(int)BlackSpriteDirection.left].QueueMove(
				PhantomUtil.PhantomGetTimeMS()+3000, 
				new PhantomPoint(-0.3f, 0.5f), 
				1500f);
			blackSprites[(int)BlackSpriteDirection.right].QueueMove(
				PhantomUtil.PhantomGetTimeMS()+3000, 
				new PhantomPoint(1.22f, 0.5f),
				1500f);
			
			// fade in bubbles and narration
			textBubbleSprites[3].QueueFade(PhantomUtil.PhantomGetTimeMS()+1500f+3000f, 1f, 0f);
			narrationSprites[0].SetText("Without warning, Uncle Morty was suddenly between you and the alien.  He must have known what danger was behind this door.");
			narrationSprites[0].QueueFade(PhantomUtil.PhantomGetTimeMS()+1500f+3000f, 1f, 0f);
			narrationSprites[0].Update();
			whiteSprites[0].QueueFade(PhantomUtil.PhantomGetTimeMS()+1500f+3000f, 1f, 0f);
			break;
			
		// There are two legs. From 0 to 1500 ms the camera zooms to scale 1.62 while the top and
		// bottom bars close in. From 1500 to 3000 ms it pans and shrinks to 1.16 while the bars
		// ease back. The piece-7 fade is queued at 1500 and the claws, coat, caption and narration
		// at 3000, the end of the second leg.
		case AnimationStep.ShutTheDoor:
			// move in black sprites
			QueueComponentMove(PhantomUtil.PhantomGetTimeMS(), 1500f, 
				new PhantomPoint(  44f,  382.3f), .81f);
			blackSprites[(int)BlackSpriteDirection.top].QueueMove(
				PhantomUtil.PhantomGetTimeMS(), 
				new PhantomPoint(0.5f, -0.44f),
				1500f);
			blackSprites[(int)BlackSpriteDirection.bottom].QueueMove(
				PhantomUtil.PhantomGetTimeMS(), 
				new PhantomPoint(0.5f, 1.44f),
				1500f);
			blackSprites[(int)BlackSpriteDirection.left].QueueMove(
				PhantomUtil.PhantomGetTimeMS(), 
				new PhantomPoint(-0.5f, 0.5f),
				3000f);
			blackSprites[(int)BlackSpriteDirection.right].QueueMove(
				PhantomUtil.PhantomGetTimeMS(), 
				new PhantomPoint(1.5f, 0.5f),
				3000f);			
			// The explicit start point and scale here repeat the first leg's end, (44,382.3) at
			// .81. This keeps the second leg continuous.
			QueueComponentMove(PhantomUtil.PhantomGetTimeMS()+1500f, 1500f, 
				new PhantomPoint(  44f,  382.3f), new PhantomPoint(-233f, 410F), 
				.81f, .58f);
			blackSprites[(int)BlackSpriteDirection.top].QueueMove(
				PhantomUtil.PhantomGetTimeMS()+1500f, 
				new PhantomPoint(0.5f, -0.44f),
				new PhantomPoint(0.5f, -0.36f), 1500f);
			blackSprites[(int)BlackSpriteDirection.bottom].QueueMove(
				PhantomUtil.PhantomGetTimeMS()+1500f, 
				new PhantomPoint(0.5f, 1.44f),
				new PhantomPoint(0.5f, 1.36f),
				1500f);
			// hide morty
			componentSprites[7].QueueFade(
				PhantomUtil.PhantomGetTimeMS()+1500f, 
				0f, 0f);
			// show alien 
			componentSprites[5].QueueFade(
				PhantomUtil.PhantomGetTimeMS()+1500f+1500f, 1f, 0f);
			componentSprites[6].QueueFade(
				PhantomUtil.PhantomGetTimeMS()+1500f+1500f, 1f, 0f);
			
			// fade in bubble and narration
			textBubbleSprites[2].QueueFade(
				PhantomUtil.PhantomGetTimeMS()+1500f+1500f, 1f, 0f);
			narrationSprites[1].SetText("Quick as could be, Morty leapt forward and grabbed the alien before it could do anything.");
			narrationSprites[1].QueueFade(PhantomUtil.PhantomGetTimeMS()+1500f+1500f, 1f, 0f);
			narrationSprites[1].Update();
			whiteSprites[1].QueueFade(PhantomUtil.PhantomGetTimeMS()+1500f+1500f, 1f, 0f);
			break;
			
		// Only a camera pan is queued. The caption fade starts at now+1500, when the pan
		// completes.
		case AnimationStep.IBroughtYouHere:
			QueueComponentMove(PhantomUtil.PhantomGetTimeMS(), 1500f, 
				new PhantomPoint(-694f, 410F), .64f);
			textBubbleSprites[0].QueueFade(PhantomUtil.PhantomGetTimeMS()+1500f, 0f, 1f, 0f);
			break;

		// Pieces 5 and 6 are hidden at once. Then a 1500 ms pan runs, a 1500 ms hold follows, and
		// a zoom from scale 1.12 to 1.48 runs from 3000 to 4500 ms, after which the bottom
		// narration appears.
		case AnimationStep.AlienFight:
			componentSprites[5].QueueFade(PhantomUtil.PhantomGetTimeMS(), 0f, 0f);
			componentSprites[6].QueueFade(PhantomUtil.PhantomGetTimeMS(), 0f, 0f);
			QueueComponentMove(PhantomUtil.PhantomGetTimeMS(), 1500f, 
				new PhantomPoint(482f, -352f), .56f);
			blackSprites[(int)BlackSpriteDirection.top].QueueMove(PhantomUtil.PhantomGetTimeMS(), new PhantomPoint(0.5f, -0.5f),1500f);
			blackSprites[(int)BlackSpriteDirection.bottom].QueueMove(PhantomUtil.PhantomGetTimeMS(), new PhantomPoint(0.5f, 1.5f),1500f);
			blackSprites[(int)BlackSpriteDirection.left].QueueMove(PhantomUtil.PhantomGetTimeMS(), new PhantomPoint(-0.25f, 0.5f),1500f);
			blackSprites[(int)BlackSpriteDirection.right].QueueMove(PhantomUtil.PhantomGetTimeMS(), new PhantomPoint(1.22f, 0.5f),1500f);

			QueueComponentMove(PhantomUtil.PhantomGetTimeMS()+3000f, 1500f, 
				new PhantomPoint(482f, -352f), new PhantomPoint(460f, -674f), .56f, .74f);
			blackSprites[(int)BlackSpriteDirection.left].QueueMove(PhantomUtil.PhantomGetTimeMS()+3000f, new PhantomPoint(-0.25f, 0.5f),  new PhantomPoint(-0.35f, 0.5f), 1500f);
			blackSprites[(int)BlackSpriteDirection.right].QueueMove(PhantomUtil.PhantomGetTimeMS()+3000f, new PhantomPoint(1.22f, 0.5f),   new PhantomPoint(1.275f, 0.5f), 1500f);
			
			narrationSprites[1].SetText("Morty grappled the alien, keeping it from leaving it's prison chamber.");
			narrationSprites[1].QueueFade(PhantomUtil.PhantomGetTimeMS()+3000f+1500f, 1f, 0f);
			narrationSprites[1].Update();
			whiteSprites[1].QueueFade(PhantomUtil.PhantomGetTimeMS()+3000f+1500f, 1f, 0f);
			break;

		// Piece 4 is faded in at 1500 ms, after the first pan. The second leg from 3000 to 4500 ms
		// zooms from 1.0 to 1.46 while the side bars widen.
		case AnimationStep.AlienTackle:
			QueueComponentMove(PhantomUtil.PhantomGetTimeMS(), 1500f, 
				new PhantomPoint(68f, -137f), .50f);
			blackSprites[(int)BlackSpriteDirection.left].QueueMove(PhantomUtil.PhantomGetTimeMS(), new PhantomPoint(-0.2f, 0.5f),1500f);
			blackSprites[(int)BlackSpriteDirection.right].QueueMove(PhantomUtil.PhantomGetTimeMS(), new PhantomPoint(1.15f, 0.5f),   1500f);
			componentSprites[4].QueueFade(PhantomUtil.PhantomGetTimeMS()+1500f, 1f, 0f);

			QueueComponentMove(PhantomUtil.PhantomGetTimeMS()+3000f, 1500f, 
				new PhantomPoint(68f, -137f), new PhantomPoint(-116f, -457f), .50f, .73f);
			blackSprites[(int)BlackSpriteDirection.left].QueueMove(
				PhantomUtil.PhantomGetTimeMS()+3000f, 
				new PhantomPoint(-0.2f, 0.5f),
				new PhantomPoint(-0.27f, 0.5f),
				1500f);
			blackSprites[(int)BlackSpriteDirection.right].QueueMove(
				PhantomUtil.PhantomGetTimeMS()+3000f, 
				new PhantomPoint(1.15f, 0.5f),
				new PhantomPoint(1.24f, 0.5f),
				1500f);
			
			narrationSprites[0].SetText("Before you can stop him, Morty has tackled the alien and both of them landed in the sarcophagus.");
			narrationSprites[0].QueueFade(PhantomUtil.PhantomGetTimeMS()+3000f+1500f, 1f, 0f);
			narrationSprites[0].Update();
			whiteSprites[0].QueueFade(PhantomUtil.PhantomGetTimeMS()+3000f+1500f, 1f, 0f);
			break;
			
		// Piece 4 is hidden again at once. The caption and bottom narration fade in at 1500 ms,
		// when the zoom to scale 1.76 ends.
		case AnimationStep.WhyUncleMorty:
			componentSprites[4].QueueFade(PhantomUtil.PhantomGetTimeMS(), 0f, 0f);
			QueueComponentMove(PhantomUtil.PhantomGetTimeMS(), 1500f, 
				new PhantomPoint(-1188f, -137f), .88f);
			blackSprites[(int)BlackSpriteDirection.top].QueueMove(PhantomUtil.PhantomGetTimeMS(), new PhantomPoint(0.5f, -0.335f),1500f);
			blackSprites[(int)BlackSpriteDirection.bottom].QueueMove(PhantomUtil.PhantomGetTimeMS(), new PhantomPoint(0.5f, 1.37f),1500f);
			blackSprites[(int)BlackSpriteDirection.left].QueueMove(PhantomUtil.PhantomGetTimeMS(), new PhantomPoint(-0.5f, 0.5f),1500f);
			blackSprites[(int)BlackSpriteDirection.right].QueueMove(PhantomUtil.PhantomGetTimeMS(), new PhantomPoint(1.5f, 0.5f),   1500f);
			textBubbleSprites[4].QueueFade(PhantomUtil.PhantomGetTimeMS()+1500f, 0f, 1f, 0f);
			narrationSprites[1].SetText("He must have needed me to solve all of the puzzles,  he's trained me for them since birth.");
			narrationSprites[1].QueueFade(PhantomUtil.PhantomGetTimeMS()+1500f, 1f, 0f);
			narrationSprites[1].Update();
			whiteSprites[1].QueueFade(PhantomUtil.PhantomGetTimeMS()+1500f, 1f, 0f);
			break;
			
		// The side bars move over 3000 ms, spanning both 1500 ms camera legs. The caption is
		// queued at 3000 ms, when the second leg ends.
		case AnimationStep.ItHadToBeThisWay:
			QueueComponentMove(PhantomUtil.PhantomGetTimeMS(), 1500f, 
				new PhantomPoint(-944f, -55f), .74f);
			blackSprites[(int)BlackSpriteDirection.top].QueueMove(PhantomUtil.PhantomGetTimeMS(), new PhantomPoint(0.5f, -0.5f),1500f);
			blackSprites[(int)BlackSpriteDirection.bottom].QueueMove(PhantomUtil.PhantomGetTimeMS(), new PhantomPoint(0.5f, 1.5f),1500f);
			blackSprites[(int)BlackSpriteDirection.left].QueueMove(PhantomUtil.PhantomGetTimeMS(), new PhantomPoint(-0.2f, 0.5f),3000f);
			blackSprites[(int)BlackSpriteDirection.right].QueueMove(PhantomUtil.PhantomGetTimeMS(), 
			            new PhantomPoint(1.2f, 0.5f),   3000f);
			QueueComponentMove(PhantomUtil.PhantomGetTimeMS()+1500f, 1500f, 
				new PhantomPoint(-944f, -55f), new PhantomPoint(-796f, -755f), .74f, .84f);
			textBubbleSprites[1].QueueFade(PhantomUtil.PhantomGetTimeMS()+1500f+1500f, 0f, 1f, 0f);
			narrationSprites[1].SetText("Once both Morty and the alien are in the sarcophagus, Morty pulls the lid over them both, which seals with a pressurized hiss.  Morty must have known that trapping the alien in the sarcophagus was the only way to save the world.");
			narrationSprites[1].QueueFade(PhantomUtil.PhantomGetTimeMS()+1500f+1500f, 1f, 0f);
			narrationSprites[1].Update();
			whiteSprites[1].QueueFade(PhantomUtil.PhantomGetTimeMS()+1500f+1500f, 1f, 0f);
			break;

		// There are three camera legs, each 1500 ms long: a zoom to scale 2, a pull-out to 1.3,
		// and a return to (182,142) at 0.56, the opening framing. Between 750 and 1500 ms the top
		// and right bars partly cover the screen while piece 8 fades in. They slide back out
		// during the second leg.
		case AnimationStep.TheEnd:
			QueueComponentMove(PhantomUtil.PhantomGetTimeMS(), 1500f, 
				new PhantomPoint(-1870f, -569f), 1f);
			blackSprites[(int)BlackSpriteDirection.left].QueueMove(PhantomUtil.PhantomGetTimeMS(), new PhantomPoint(-0.5f, 0.5f),750f);
			blackSprites[(int)BlackSpriteDirection.right].QueueMove(PhantomUtil.PhantomGetTimeMS(), 
			            new PhantomPoint(1.5f, 0.5f),   750f);

			blackSprites[(int)BlackSpriteDirection.top].QueueMove(PhantomUtil.PhantomGetTimeMS()+750, new PhantomPoint(0.5f, 0.3f) ,750f);
			
			blackSprites[(int)BlackSpriteDirection.right].QueueMove(
				PhantomUtil.PhantomGetTimeMS()+750f, 
				new PhantomPoint(1.5f, 0.5f),
				new PhantomPoint(1.1f, 0.5f), 750f);
			componentSprites[8].QueueFade(
				PhantomUtil.PhantomGetTimeMS()+750f, 1f, 0f);
			
			QueueComponentMove(PhantomUtil.PhantomGetTimeMS()+1500f, 1500f,
				new PhantomPoint(-1870f, -569f), new PhantomPoint(-784f, -557f), 1f, .65f);
			
			blackSprites[(int)BlackSpriteDirection.top].QueueMove(
				PhantomUtil.PhantomGetTimeMS()+1500f, 
				new PhantomPoint(0.5f, .3f),
				new PhantomPoint(0.5f, -.5f), 1500f);

			blackSprites[(int)BlackSpriteDirection.right].QueueMove(
				PhantomUtil.PhantomGetTimeMS()+1500f, 
				new PhantomPoint(1.1f, 0.5f),
				new PhantomPoint(1.5f, 0.5f),
				1500f);
			
			QueueComponentMove(PhantomUtil.PhantomGetTimeMS()+1500*2, 1500f,
				new PhantomPoint(-784f, -557f), new PhantomPoint(182f, 142f),.65f, .28f);

			// The popup becomes visible at now+4500, when the last leg ends. The flag is set
			// immediately, though, so from this click on, further clicks reach only the popup
			// rectangles.
			if(!DataAdapter.getBool(DataAdapter.Flag.emailSubmitted) && !DataAdapter.getUnlimitedSpins()) {
				CongratsPopPhantomSprite.QueueVisible(PhantomUtil.PhantomGetTimeMS()+1500*3, true);
				showingCongratsPopup = true;
			}
			break;
			
		}
	}
	
	private bool EmailIsValid() {
		// X@X.X+
		
		if(playerEmail.Length < 5) {
			return false;
		}
		
		bool foundAt = false;
		int atIndex = -1;
		// Scans the whole string, so a second '@' anywhere returns false.
		for(int i = 0; i < playerEmail.Length; i++) {
			if(playerEmail[i] == '@') {
				if(foundAt || i == 0) {
					return false;
				} else {
					foundAt = true;
					atIndex = i;
				}
			}
		}
		if(!foundAt) {
			return false;
		}
		bool foundPeriod = false;
		
		// Starts after the '@', so a period before it does not count.
		for(int i = atIndex+1; i < playerEmail.Length; i++) {
			if(playerEmail[i] == '.') {
				if(i == playerEmail.Length-1 || i == atIndex+1) {
					return false;
				} else {
					foundPeriod = true;
					break;
				}
			}
		}
		if(!foundPeriod) {
			return false;
		}
		
		return true;
	}
	/// <summary>
	/// Draws the email field only while the popup is both flagged and visible, the same condition
	/// under which the close button works in HandleInput.
	/// </summary>
	public void OnGUI() {
		if(showingCongratsPopup && CongratsPopPhantomSprite.GetVisible()) {
			GUI.SetNextControlName ("unlockCode"); 
			GUI.skin = mysteryTextGUISkin;
			// Changes the style on the shared skin asset loaded in Start, so every user of that
			// skin sees wordWrap set.
			if(GUI.skin.customStyles.Length > 0)
				GUI.skin.customStyles[0].wordWrap = true;
			// The field's rect is placed in screen-size fractions so it lines up with the popup
			// art. GUI.TextField returns the edited text, and it is written back into playerEmail
			// each frame.
			playerEmail = GUI.TextField(
				new Rect(
					0.38f*Screen.width, 
					0.59f*Screen.height, 
					0.356f*Screen.width, 0.047f*Screen.height),
				playerEmail);
		}
	}
	
	/// <summary>
	/// Its values index blackSprites. The numeric order is what matters, not the order the bars are
	/// positioned in Start.
	/// </summary>
	private enum BlackSpriteDirection {
		top = 0,
		bottom = 1,
		left = 2,
		right = 3
	}
}
