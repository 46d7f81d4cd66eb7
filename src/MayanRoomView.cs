/*
 * Runs one puzzle room. loadResources cuts sprites from a shared atlas and places them according
 * to progress flags read from DataAdapter, Update scrolls a looping reel strip and ticks the
 * animated sprites, and Draw paints everything back to front. handleTap maps normalized tap
 * coordinates to hit boxes that show hints or open other views. onItemDragDropped consumes
 * inventory items, records progress flags and queues timed moves, fades and sounds. Three chains
 * build on each other: rock, paper and scissors unlock a mini game, three coin drops lower a floor
 * scale and open a wall, and four scroll pieces then reveal a slot machine.
 */
using UnityEngine;

public class MayanRoomView : PuzzleGameView
{
	/// <summary>
	/// Coins taken from the stack on each accepted floor drop; the check before the removal asks
	/// for at least 25000 in the stack.
	/// </summary>
	const int COINS_PER_DROP = 15000;

	/// <summary>
	/// Reference resolution used to turn pixel values into normalized 0–1 positions, e.g. 914/1024
	/// ≈ 0.893 for the end x of the door moves.
	/// </summary>
	const float SCREEN_WIDTH = 1024f;
	const float SCREEN_HEIGHT = 680f;

	PhantomSprite bgSprite;

	Texture2D assetsTex2D;
	Texture2D coinsTex2D;

	PhantomTexture pCubPaper_Texture;
	PhantomTexture pCubRock_Texture;
	PhantomTexture pCubScissors_Texture;
	PhantomTexture pFloorOverlay_Texture;
	PhantomTexture pFloorRoom_Texture;
	PhantomTexture pFloorScale_Texture;
	PhantomTexture pGameCover_Texture;
	PhantomTexture pGameCoverGlow_Texture;
	PhantomTexture pGameReels_Texture;
	PhantomTexture pHideAway_Texture;
	PhantomTexture pHideAwayDoor_Texture;
	PhantomTexture pMayanClimberSlot_Texture;
	PhantomTexture pScrollPiece1_Texture;
	PhantomTexture pScrollPiece2_Texture;
	PhantomTexture pScrollPiece3_Texture;
	PhantomTexture pScrollPiece4_Texture;
	PhantomTexture pScrollSymbolDoor_Texture;
	
	PhantomSprite pCubPaper_Sprite;
	PhantomSprite pCubRock_Sprite;
	PhantomSprite pCubScissors_Sprite;
	PhantomSprite pFloorOverlay_Sprite;
	PhantomSprite pFloorRoom_Sprite;
	PhantomSprite pFloorScale_Sprite;
	PhantomSprite pGameCover_Sprite;
	PhantomSprite pGameCoverGlow_Sprite;
	/// <summary>
	/// Two copies of the same reel image kept 270 px apart, so Update can scroll them as an endless
	/// strip.
	/// </summary>
	PhantomSprite pGameReels_Sprite1;
	PhantomSprite pGameReels_Sprite2;
	PhantomSprite pHideAway_Sprite;
	PhantomSprite pHideAwayDoor_Sprite;
	PhantomSprite pMayanClimberSlot_Sprite;
	PhantomSprite pScrollPiece1_Sprite;
	PhantomSprite pScrollPiece2_Sprite;
	PhantomSprite pScrollPiece3_Sprite;
	PhantomSprite pScrollPiece4_Sprite;
	PhantomSprite pScrollSymbolDoor_Sprite;

	PhantomTileMap coinsTileMap;
	AnimatingTileMap coinsAnimatingTileMap1, coinsAnimatingTileMap2, coinsAnimatingTileMap3;
	PhantomSprite coinsSprite1, coinsSprite2, coinsSprite3;
	/// <summary>
	/// Points at the pile matching the coin drop count (one to three), or is null when none are
	/// placed; Draw and loadResources check for null.
	/// </summary>
	PhantomSprite coinsSprite;

	PhantomSample activateRPSSound;
	PhantomSample placeCoinsSound;
	PhantomSample placeObjectSound;
	PhantomSample stoneActivateSound;
	PhantomSample stoneLoopSound;
	PhantomSample stoneStopSound;

	/// <summary>
	/// Reel scroll phase in [0, 1], advanced at 0.2 per second, so one full cycle takes five
	/// seconds.
	/// </summary>
	float reelPosition;
	/// <summary>
	/// Set when the mini game unlocks; Update opens the RockPaperScissors view once Time.time, in
	/// seconds, passes autoStartRpsTime. The queued actions use the millisecond clock instead.
	/// </summary>
	bool autoStartRps;
	float autoStartRpsTime;
	
	public MayanRoomView (PuzzleSlotGame psg) : base (psg)
	{

	}
	
	/// <summary>
	/// Builds every texture and sprite, then restores the room to the state saved in DataAdapter
	/// flags, so reveals already earned appear finished instead of replaying their animations.
	/// </summary>
	public override void loadResources()
	{
		// Cleared so a reload never carries a pending automatic launch.
		autoStartRps = false;
		
		bgSprite = new PhantomSprite(new PhantomTexture((Texture2D)Resources.Load("Views/MayanRoom/Bg")));
		bgSprite.SetPosition(0,0);
		
		assetsTex2D = (Texture2D)Resources.Load("Views/MayanRoom/Assets");
		coinsTex2D = (Texture2D)Resources.Load("Views/MayanRoom/CoinSparkles.000");
		
		// In each texture the two size values are the atlas rect's width and height rescaled by
		// 1024/680 in height: for paper, 0.0859375 × 1024 / 680 = 0.1294.
		pCubPaper_Texture = new PhantomTexture(assetsTex2D, 0.0703125f, 0.12941177f, new PhantomRect(0.39941406f, 0.19238281f, 0.0703125f, 0.0859375f));
		pCubRock_Texture = new PhantomTexture(assetsTex2D, 0.076171875f, 0.105882354f, new PhantomRect(0.38867188f, 0.28027344f, 0.076171875f, 0.0703125f));
		pCubScissors_Texture = new PhantomTexture(assetsTex2D, 0.07128906f, 0.11176471f, new PhantomRect(0.39941406f, 0.11621094f, 0.07128906f, 0.07421875f));
		pFloorOverlay_Texture = new PhantomTexture(assetsTex2D, 0.4248047f, 0.15441176f, new PhantomRect(0.47460938f, 0.111328125f, 0.4248047f, 0.10253906f));
		pFloorRoom_Texture = new PhantomTexture(assetsTex2D, 0.47070312f, 0.16911764f, new PhantomRect(0.001953125f, 0.001953125f, 0.47070312f, 0.11230469f));
		pFloorScale_Texture = new PhantomTexture(assetsTex2D, 0.46289062f, 0.16176471f, new PhantomRect(0.47460938f, 0.001953125f, 0.46289062f, 0.107421875f));
		pGameCover_Texture = new PhantomTexture(assetsTex2D, 0.17773438f, 0.2382353f, new PhantomRect(0.16210938f, 0.33203125f, 0.17773438f, 0.15820312f));
		pGameCoverGlow_Texture = new PhantomTexture(assetsTex2D, 0.15820312f, 0.26764706f, new PhantomRect(0.001953125f, 0.35253906f, 0.15820312f, 0.17773438f));
		pGameReels_Texture = new PhantomTexture(assetsTex2D, 0.22851562f, 0.3970588f, new PhantomRect(0.001953125f, 0.61621094f, 0.22851562f, 0.26367188f));
		pHideAway_Texture = new PhantomTexture(assetsTex2D, 0.3955078f, 0.16617647f, new PhantomRect(0.001953125f, 0.11621094f, 0.3955078f, 0.11035156f));
		pHideAwayDoor_Texture = new PhantomTexture(assetsTex2D, 0.38476562f, 0.15294118f, new PhantomRect(0.4716797f, 0.21582031f, 0.38476562f, 0.1015625f));
		pMayanClimberSlot_Texture = new PhantomTexture(assetsTex2D, 0.13574219f, 0.55735296f, new PhantomRect(0.85839844f, 0.24414062f, 0.13574219f, 0.3701172f));
		pScrollPiece1_Texture = new PhantomTexture(assetsTex2D, 0.06640625f, 0.17205882f, new PhantomRect(0.001953125f, 0.88183594f, 0.06640625f, 0.11425781f));
		pScrollPiece2_Texture = new PhantomTexture(assetsTex2D, 0.09472656f, 0.125f, new PhantomRect(0.9013672f, 0.15917969f, 0.09472656f, 0.08300781f));
		pScrollPiece3_Texture = new PhantomTexture(assetsTex2D, 0.06542969f, 0.105882354f, new PhantomRect(0.0703125f, 0.88183594f, 0.06542969f, 0.0703125f));
		pScrollPiece4_Texture = new PhantomTexture(assetsTex2D, 0.048828125f, 0.23382352f, new PhantomRect(0.9394531f, 0.001953125f, 0.048828125f, 0.15527344f));
		pScrollSymbolDoor_Texture = new PhantomTexture(assetsTex2D, 0.38476562f, 0.15294118f, new PhantomRect(0.001953125f, 0.22851562f, 0.38476562f, 0.1015625f));
		
		pCubPaper_Sprite = new PhantomSprite(pCubPaper_Texture);
		pCubPaper_Sprite.SetRotation(-90f);
		pCubPaper_Sprite.SetMidPosition(0.10253906f, 0.61470586f);
		pCubRock_Sprite = new PhantomSprite(pCubRock_Texture);
		pCubRock_Sprite.SetMidPosition(0.21289062f, 0.60882354f);
		pCubScissors_Sprite = new PhantomSprite(pCubScissors_Texture);
		pCubScissors_Sprite.SetMidPosition(0.31591797f, 0.60294116f);

		pFloorOverlay_Sprite = new PhantomSprite(pFloorOverlay_Texture);
		pFloorOverlay_Sprite.SetMidPosition(0.6225586f, 0.9227941f);
		pFloorRoom_Sprite = new PhantomSprite(pFloorRoom_Texture);
		pFloorRoom_Sprite.SetMidPosition(0.5986328f, 0.82279414f);
		pFloorScale_Sprite = new PhantomSprite(pFloorScale_Texture);
		// The scale starts 11 px (0.0162) lower for each drop already made: 0.8265, 0.8426,
		// 0.8588, 0.875. Any count outside 1–3 uses the top position. These are the end points
		// animateScaleDropping moves to.
		switch (DataAdapter.getInt(DataAdapter.Flag.mayanRoomGoldPlaced))
		{
			case 1:
				pFloorScale_Sprite.SetMidPosition(0.5986328f, 0.8426471f);
				break;
			case 2:
				pFloorScale_Sprite.SetMidPosition(0.5986328f, 0.85882354f);
				break;
			case 3:
				pFloorScale_Sprite.SetMidPosition(0.5986328f, 0.875f);
				break;
			default:
				pFloorScale_Sprite.SetMidPosition(0.5986328f, 0.8264706f);
				break;
		}
		
		pGameCover_Sprite = new PhantomSprite(pGameCover_Texture);
		pGameCover_Sprite.SetRotation(-90f);
		pGameCover_Sprite.SetMidPosition(0.21191406f, 0.3632353f);
		pGameCoverGlow_Sprite = new PhantomSprite(pGameCoverGlow_Texture);
		pGameCoverGlow_Sprite.SetMidPosition(0.21191406f, 0.3632353f);
		// The glow starts faint at 0.1 and is faded up as the first step of the mini game reveal.
		pGameCoverGlow_Sprite.SetFadeLevel(0.1f);
		
		pGameReels_Sprite1 = new PhantomSprite(pGameReels_Texture);
		pGameReels_Sprite2 = new PhantomSprite(pGameReels_Texture);
		
		pHideAway_Sprite = new PhantomSprite(pHideAway_Texture);
		pHideAway_Sprite.SetRotation(-90f);
		pHideAway_Sprite.SetMidPosition(0.78466797f, 0.4492647f);
		pHideAwayDoor_Sprite = new PhantomSprite(pHideAwayDoor_Texture);
		pHideAwayDoor_Sprite.SetRotation(-90f);
		pHideAwayDoor_Sprite.SetMidPosition(0.78515625f, 0.45882353f);
		// At three drops the door has already slid away, so on reload it is hidden outright
		// instead.
		if (DataAdapter.getInt(DataAdapter.Flag.mayanRoomGoldPlaced) >= 3)
		{
			pHideAwayDoor_Sprite.SetFadeLevel(0f);
		}
		
		pMayanClimberSlot_Sprite = new PhantomSprite(pMayanClimberSlot_Texture);
		pMayanClimberSlot_Sprite.SetMidPosition(0.7973633f, 0.47279412f);
		
		// The slot sits at x 0.8706 until unlocked; the unlock animation and the block below both
		// move it to 0.7974.
		pMayanClimberSlot_Sprite.SetMidPosition(0.87060547f, 0.47279412f);

		
		pScrollPiece1_Sprite = new PhantomSprite(pScrollPiece1_Texture);
		pScrollPiece1_Sprite.SetMidPosition(0.765625f, 0.38161764f);
		pScrollPiece2_Sprite = new PhantomSprite(pScrollPiece2_Texture);
		pScrollPiece2_Sprite.SetMidPosition(0.77978516f, 0.3007353f);
		pScrollPiece3_Sprite = new PhantomSprite(pScrollPiece3_Texture);
		pScrollPiece3_Sprite.SetMidPosition(0.7651367f, 0.48235294f);
		pScrollPiece4_Sprite = new PhantomSprite(pScrollPiece4_Texture);
		pScrollPiece4_Sprite.SetMidPosition(0.8027344f, 0.41985294f);
		pScrollSymbolDoor_Sprite = new PhantomSprite(pScrollSymbolDoor_Texture);
		pScrollSymbolDoor_Sprite.SetRotation(-90f);
		pScrollSymbolDoor_Sprite.SetMidPosition(0.78515625f, 0.45882353f);
		// Once unlocked, the door and all four pieces are hidden and the slot machine sits at its
		// revealed spot, matching the end state of the scroll reveal in onItemDragDropped.
		if (DataAdapter.getBool(DataAdapter.Flag.mayanClimberUnlocked))
		{
			pScrollSymbolDoor_Sprite.SetFadeLevel(0f);
			pScrollPiece1_Sprite.SetFadeLevel(0f);
			pScrollPiece2_Sprite.SetFadeLevel(0f);
			pScrollPiece3_Sprite.SetFadeLevel(0f);
			pScrollPiece4_Sprite.SetFadeLevel(0f);
			pMayanClimberSlot_Sprite.SetMidPosition(0.7973633f, 0.47279412f);
		}
		
		// The cover and its glow stay hidden once the mini game is active.
		if (DataAdapter.getBool(DataAdapter.Flag.mayanRoomMiniGameActivated))
		{
			pGameCover_Sprite.SetFadeLevel(0f);
			pGameCoverGlow_Sprite.SetFadeLevel(0f);
		}
		
		//tileMapping:
		//0.232421875 0.163235286 238 111
		coinsTileMap = new PhantomTileMap(coinsTex2D, 0.23242188f, 0.16323529f, 238f, 111f, 4, 4, 0, SCREEN_WIDTH, 512f);
		// Each pile animates its own five-frame range of the same sheet (0–4, 5–9 and 10–14),
		// starting at load time.
		coinsAnimatingTileMap1 = new AnimatingTileMap(coinsTileMap, 0, 4, 4f, true);
		coinsAnimatingTileMap2 = new AnimatingTileMap(coinsTileMap, 5, 9, 4f, true);
		coinsAnimatingTileMap3 = new AnimatingTileMap(coinsTileMap, 10, 14, 4f, true);
		
		coinsSprite1 = new PhantomSprite(coinsAnimatingTileMap1);
		// Pile start heights step by 11/680 ≈ 0.0162, so each pile starts where the previous one
		// ends after animateScaleDropping.
		coinsSprite1.SetMidPosition(0.55371094f, 0.7889706f);
		coinsSprite1.QueueStartAnimation(PhantomUtil.PhantomGetTimeMS());
		coinsSprite2 = new PhantomSprite(coinsAnimatingTileMap2);
		coinsSprite2.SetMidPosition(0.55371094f, 0.80514705f);
		coinsSprite2.QueueStartAnimation(PhantomUtil.PhantomGetTimeMS());
		coinsSprite3 = new PhantomSprite(coinsAnimatingTileMap3);
		coinsSprite3.SetMidPosition(0.55371094f, 0.8213235f);
		coinsSprite3.QueueStartAnimation(PhantomUtil.PhantomGetTimeMS());
		
		//Load Sources
		activateRPSSound = new PhantomSample(true);
		activateRPSSound.LoadSound("Sounds/ActivateRPS");
		placeCoinsSound = new PhantomSample(true);
		placeCoinsSound.LoadSound("Sounds/PlaceCoins");
		placeObjectSound = new PhantomSample(true);
		placeObjectSound.LoadSound("Sounds/PlaceObject");
		stoneActivateSound = new PhantomSample(true);
		stoneActivateSound.LoadSound("Sounds/StoneActivate");
		stoneLoopSound = new PhantomSample(true);
		stoneLoopSound.LoadSound("Sounds/StoneMoveLoop");
		stoneStopSound = new PhantomSample(true);
		stoneStopSound.LoadSound("Sounds/StoneMoveStop");
		
		// Picks the pile for the saved count before the reload offset below is applied to it.
		updateCoinsSprite();
		// On reload that pile sits one step (11 of 680 px) lower, where animateScaleDropping left it.
		if (coinsSprite != null)
			coinsSprite.SetMidPosition(0.55371094f, coinsSprite.GetMidPosition().y + 11f/SCREEN_HEIGHT);
	}
	
	/// <summary>
	/// Runs each frame. It scrolls the reel strip, ticks the sprites that the reveal code queues
	/// moves, fades, scales or sounds on, and fires the delayed mini game launch.
	/// </summary>
	public override void Update()
	{
		reelPosition += Time.deltaTime * 0.2f;
		// Subtracting 1 keeps the strip seamless: at 1.02 the phase becomes 0.02, and sprite1
		// lands at 248 + 5.4 = 253.4 px, exactly where sprite2 was just before the wrap.
		if (reelPosition > 1f)
		{
			reelPosition -= 1f;
		}
		// Sprite2 is always 270 px above sprite1, which is the reel image height (0.397 × 680). At
		// phase 0.5 they sit at 383 px and 113 px.
		pGameReels_Sprite1.SetMidPosition(0.21191406f, (248f + (reelPosition * 270f)) / SCREEN_HEIGHT);
		pGameReels_Sprite2.SetMidPosition(0.21191406f, (248f + ((reelPosition-1f) * 270f)) / SCREEN_HEIGHT);
		
		pGameCoverGlow_Sprite.Update();
		pGameCover_Sprite.Update();
		coinsSprite1.Update();
		coinsSprite2.Update();
		coinsSprite3.Update();
		pFloorScale_Sprite.Update();
		pHideAwayDoor_Sprite.Update();
		
		pScrollSymbolDoor_Sprite.Update();
		pScrollPiece1_Sprite.Update();
		pScrollPiece2_Sprite.Update();
		pScrollPiece3_Sprite.Update();
		pScrollPiece4_Sprite.Update();
		pMayanClimberSlot_Sprite.Update();
		
		// The flag is cleared before loading so the launch happens once.
		if (autoStartRps && Time.time > autoStartRpsTime)
		{
			autoStartRps = false;
			mainGame.loadView("RockPaperScissors", false);
		}
	}
	
	/// <summary>
	/// Paints back to front, so later calls cover earlier ones. The background is drawn after the
	/// floor, reels, doors and cover, so those layers show only where the background leaves them
	/// visible. The three cubby objects are drawn on top of it.
	/// </summary>
	public override void Draw()
	{
		pFloorRoom_Sprite.Draw();
		pFloorScale_Sprite.Draw();
		// Null when no coins are placed.
		if (coinsSprite != null)
		{
			coinsSprite.Draw();
		}
		pFloorOverlay_Sprite.Draw();
		
		pGameReels_Sprite1.Draw();
		pGameReels_Sprite2.Draw();
		pHideAway_Sprite.Draw();
		pMayanClimberSlot_Sprite.Draw();
		pScrollSymbolDoor_Sprite.Draw();

		// Placed scroll pieces draw over the scroll door, and the hideaway door drawn next lies
		// over both until it slides away after the third coin drop.
		if (DataAdapter.getBool(DataAdapter.Flag.mayanRoomScroll1))
		{
			pScrollPiece1_Sprite.Draw();
		}
		if (DataAdapter.getBool(DataAdapter.Flag.mayanRoomScroll2))
		{
			pScrollPiece2_Sprite.Draw();
		}
		if (DataAdapter.getBool(DataAdapter.Flag.mayanRoomScroll3))
		{
			pScrollPiece3_Sprite.Draw();
		}
		if (DataAdapter.getBool(DataAdapter.Flag.mayanRoomScroll4))
		{
			pScrollPiece4_Sprite.Draw();
		}
		
		pHideAwayDoor_Sprite.Draw();
		pGameCover_Sprite.Draw();
		pGameCoverGlow_Sprite.Draw();
		
		bgSprite.Draw();
		
		// Each cubby object is drawn only once placed, above the background.
		if (DataAdapter.getBool(DataAdapter.Flag.mayanRoomPaper))
		{
			pCubPaper_Sprite.Draw();
		}
		if (DataAdapter.getBool(DataAdapter.Flag.mayanRoomRock))
		{
			pCubRock_Sprite.Draw();
		}
		if (DataAdapter.getBool(DataAdapter.Flag.mayanRoomScissors))
		{
			pCubScissors_Sprite.Draw();
		}
	}
	
	/// <summary>
	/// Reports whether any of the eighteen room sprites checked below still has queued actions
	/// pending. handleTap and onItemDragDropped ignore input while it is true, so a reveal plays
	/// out before the next input. The coin pile sprites are not among those checked.
	/// </summary>
	private bool SomethingIsMoving()
	{
		if (!pCubPaper_Sprite.ActionsComplete())
		{
			return true;
		}
		if (!pCubRock_Sprite.ActionsComplete())
		{
			return true;
		}
		if (!pCubScissors_Sprite.ActionsComplete())
		{
			return true;
		}
		if (!pFloorOverlay_Sprite.ActionsComplete())
		{
			return true;
		}
		if (!pFloorRoom_Sprite.ActionsComplete())
		{
			return true;
		}
		if (!pFloorScale_Sprite.ActionsComplete())
		{
			return true;
		}
		if (!pGameCover_Sprite.ActionsComplete())
		{
			return true;
		}
		if (!pGameCoverGlow_Sprite.ActionsComplete())
		{
			return true;
		}
		if (!pGameReels_Sprite1.ActionsComplete())
		{
			return true;
		}
		if (!pGameReels_Sprite2.ActionsComplete())
		{
			return true;
		}
		if (!pHideAway_Sprite.ActionsComplete())
		{
			return true;
		}
		if (!pHideAwayDoor_Sprite.ActionsComplete())
		{
			return true;
		}
		if (!pMayanClimberSlot_Sprite.ActionsComplete())
		{
			return true;
		}
		if (!pScrollPiece1_Sprite.ActionsComplete())
		{
			return true;
		}
		if (!pScrollPiece2_Sprite.ActionsComplete())
		{
			return true;
		}
		if (!pScrollPiece3_Sprite.ActionsComplete())
		{
			return true;
		}
		if (!pScrollPiece4_Sprite.ActionsComplete())
		{
			return true;
		}
		if (!pScrollSymbolDoor_Sprite.ActionsComplete())
		{
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Tests normalized hit boxes in order and acts on the first that contains the tap, returning
	/// true when a box handled it. Order matters where boxes overlap: the slot machine box lies
	/// inside the climber back wall box, and the mini game box lies inside the wall hiding slots
	/// box, so the smaller box has to come first.
	/// </summary>
	public override bool handleTap (float x, float y)
	{
		// Taps during an animation are reported as not handled.
		if (SomethingIsMoving())
		{
			return false;
		}
		
		//Rock Paper Scissors
		if (x > 0.128f && y > 0.214f && x < 0.296f && y < 0.5f && DataAdapter.getBool(DataAdapter.Flag.mayanRoomMiniGameActivated))
		{
			mainGame.loadView("RockPaperScissors", false);
			return true;
		}

		//Slot Machine
		if (x > 0.737f && y > 0.231f && x < 0.831f && y < 0.734f && DataAdapter.getBool(DataAdapter.Flag.mayanClimberUnlocked))
		{
			mainGame.SetNextLevel("MayanClimber");
			return true;
		}
		
		//Climber Back Wall
		if (x > 0.724f && y > 0.206f && x < 0.839f && y < 0.749f)
		{
			PopupText.showPopup("The intricate heiroglyphics make this section of wall seem important. But how?");
			return true;
		}
		
		//Main Wall
		if (x > 0.399f && y > 0.169 && x < 0.696f && y < 0.673f)
		{
			PopupText.showPopup("What a beautiful ancient wall painting.");
			return true;
		}
		
		//Floor
		if (x > 0.383f && y > 0.706f && x < 0.767f && y < 0.884f)
		{
			// The hint follows progress: no drops, one or two drops, or three.
			if (DataAdapter.getInt(DataAdapter.Flag.mayanRoomGoldPlaced) == 0)
			{
				PopupText.showPopup("The dust around this section of floor has been disturbed. Is this more than just part of the floor?");
			}
			else if (DataAdapter.getInt(DataAdapter.Flag.mayanRoomGoldPlaced) < 3)
			{
				PopupText.showPopup("Look at all that loot! Looks like you'll need more though.");
			}
			else
			{
				PopupText.showPopup("Wow, that's a lot of gold!");
			}
			return true;
		}
		
		//Wall Hiding Slots
		if (x > 0.039f && y > 0.176f && x < 0.369f && y < 0.511f)
		{
			PopupText.showPopup("Based on the recessed areas it looks like parts of the wall here can move.");
			return true;
		}
		
		// Shelf strip just below the hiding-slot box; it opens the mini game once active and gives
		// a hint otherwise.
		if (x > 0.039f && y > 0.511f && x < 0.361f && y < 0.671f)
		{
			if (DataAdapter.getBool(DataAdapter.Flag.mayanRoomMiniGameActivated))
			{
				mainGame.loadView("RockPaperScissors", false);
				return true;
			}
			PopupText.showPopup("Those almost look like shelves built into the wall. Maybe something fits into those spots.");
			return true;
		}

		return false;
	}
	
	/// <summary>
	/// Handles an inventory item dropped at normalized (x, y) by testing drop zones in order.
	/// showRejection is set true whenever an item is consumed, and a true value suppresses the
	/// item's rejection popup at the end. The floor branch always returns by itself.
	/// </summary>
	public override void onItemDragDropped (InventoryItem item, float x, float y)
	{
		if (SomethingIsMoving())
		{
			return;
		}
		
		bool showRejection = false;
		
		//Wall Hiding Slots
		if (x > 0.061f && y > 0.511f && x < 0.361f && y < 0.671f)
		{
			if (item.itemId == Inventory.ItemID.rock)
			{
				placeObjectSound.Play();
				Inventory.RemoveItem(Inventory.ItemID.rock);
				DataAdapter.setBool(DataAdapter.Flag.mayanRoomRock);
				showRejection = true;
			}
			else if (item.itemId == Inventory.ItemID.scissors)
			{
				placeObjectSound.Play();
				Inventory.RemoveItem(Inventory.ItemID.scissors);
				DataAdapter.setBool(DataAdapter.Flag.mayanRoomScissors);
				showRejection = true;
			}
			else if (item.itemId == Inventory.ItemID.paper)
			{
				placeObjectSound.Play();
				Inventory.RemoveItem(Inventory.ItemID.paper);
				DataAdapter.setBool(DataAdapter.Flag.mayanRoomPaper);
				showRejection = true;
			}
			
			//Unlock further with all objects placed
			if (!DataAdapter.getBool(DataAdapter.Flag.mayanRoomMiniGameActivated)
			    && DataAdapter.getBool(DataAdapter.Flag.mayanRoomPaper) 
			    && DataAdapter.getBool(DataAdapter.Flag.mayanRoomRock) 
			    && DataAdapter.getBool(DataAdapter.Flag.mayanRoomScissors))
			{
				DataAdapter.setBool(DataAdapter.Flag.mayanRoomMiniGameActivated);
				pGameCoverGlow_Sprite.QueueFade(PhantomUtil.PhantomGetTimeMS(), 1f, 2000f);
				pGameCover_Sprite.QueueFade(PhantomUtil.PhantomGetTimeMS() + 2000f, 1f, 0f, 1f);
				pGameCoverGlow_Sprite.QueueMove(PhantomUtil.PhantomGetTimeMS() + 2000f + 1000f, 
					new PhantomPoint(pGameCoverGlow_Sprite.GetMidPosition().x, pGameCoverGlow_Sprite.GetMidPosition().y-0.24f), 2000f);
				pGameCoverGlow_Sprite.QueuePlaySound(PhantomUtil.PhantomGetTimeMS() + 2000f + 1000f, stoneActivateSound);
				pGameCoverGlow_Sprite.QueuePlaySound(PhantomUtil.PhantomGetTimeMS() + 2000f + 1000f, stoneLoopSound, true);
				pGameCoverGlow_Sprite.QueueFadeOutSound(PhantomUtil.PhantomGetTimeMS() + 2000f + 1000f + 2000f, 500f, stoneLoopSound, false);
				pGameCoverGlow_Sprite.QueuePlaySound(PhantomUtil.PhantomGetTimeMS() + 2000f + 1000f + 2000f, stoneStopSound);
				activateRPSSound.Play();
				// The automatic launch eight seconds later comes after the five-second reveal has
				// ended.
				autoStartRps = true;
				autoStartRpsTime = Time.time + 8f;
			}
		}
		
		//Floor
		if (x > 0.383f && y > 0.706f && x < 0.767f && y < 0.884f && item.itemId == Inventory.ItemID.coins)
		{
			if (DataAdapter.getInt(DataAdapter.Flag.mayanRoomGoldPlaced) < 3)
			{
				// A drop needs at least 25000 coins in the stack and takes COINS_PER_DROP of them.
				if (item.qty >= 25000)
				{
					placeCoinsSound.Play();
					Inventory.RemoveItem(Inventory.ItemID.coins, COINS_PER_DROP);
					// The count is raised before updateCoinsSprite and animateScaleDropping, which
					// both read the new value. After the first drop both see 1, show pile one and
					// lower the scale to 0.8426.
					DataAdapter.setInt(DataAdapter.Flag.mayanRoomGoldPlaced, DataAdapter.getInt(DataAdapter.Flag.mayanRoomGoldPlaced)+1);
					updateCoinsSprite();
					animateScaleDropping();
					// The third drop opens the hideaway. Starting 2500 ms from now, after the
					// scale's 500 + 1500 ms drop has finished, the door slides to (914, 302) px
					// and grows to 1.2 over 6000 ms, and the stone loop is faded out when it
					// stops.
					if (DataAdapter.getInt(DataAdapter.Flag.mayanRoomGoldPlaced) == 3)
					{
						pHideAwayDoor_Sprite.QueueMove(PhantomUtil.PhantomGetTimeMS() + 2500f, 
							new PhantomPoint(914f/SCREEN_WIDTH, 302f/SCREEN_HEIGHT), 6000f);
						pHideAwayDoor_Sprite.QueueScale(PhantomUtil.PhantomGetTimeMS() + 2500f, 1f, 1.2f, 6000f);
						pHideAwayDoor_Sprite.QueuePlaySound(PhantomUtil.PhantomGetTimeMS() + 2500f, stoneActivateSound);
						pHideAwayDoor_Sprite.QueuePlaySound(PhantomUtil.PhantomGetTimeMS() + 2500f, stoneLoopSound, true);
						pHideAwayDoor_Sprite.QueueFadeOutSound(PhantomUtil.PhantomGetTimeMS() + 2500f + 6000f, 500f, stoneLoopSound, false);
						pHideAwayDoor_Sprite.QueuePlaySound(PhantomUtil.PhantomGetTimeMS() + 2500f + 6000f, stoneStopSound);
						PopupText.showPopup("The plate in the floor groaned once you'd placed enough money on it. " + 
						                    "It dropped into place, causing a stone slab on the wall to reveal another plate of " + 
						                    "markings. It just can't be easy down here, can it?", 
						                    7000f);
						PopupText.showPopup("Strangely enough, those markings don't look like normal Egyptian hieroglyphs. What did Uncle Morty stumble upon?");
					}
					return;
				}
				else
				{
					PopupText.showPopup("Maybe you should get some more coins before you go putting them on the floor.");
					return;
				}
			}
			else
			{
				PopupText.showPopup("You've already put a lot of money here.");
				return;
			}
		}
		
		//Slot machine
		if (x > 0.730f && y > 0.268f && x < 0.833f && y < 0.540f && DataAdapter.getInt(DataAdapter.Flag.mayanRoomGoldPlaced) >= 3)
		{
			// Written as separate ifs rather than else branches; only one can match a given item.
			if (item.itemId == Inventory.ItemID.scroll1)
			{
				placeObjectSound.Play();
				DataAdapter.setBool(DataAdapter.Flag.mayanRoomScroll1);
				Inventory.RemoveItem(Inventory.ItemID.scroll1);
				showRejection = true;
			}
			if (item.itemId == Inventory.ItemID.scroll2)
			{
				placeObjectSound.Play();
				DataAdapter.setBool(DataAdapter.Flag.mayanRoomScroll2);
				Inventory.RemoveItem(Inventory.ItemID.scroll2);
				showRejection = true;
			}
			if (item.itemId == Inventory.ItemID.scroll3)
			{
				placeObjectSound.Play();
				DataAdapter.setBool(DataAdapter.Flag.mayanRoomScroll3);
				Inventory.RemoveItem(Inventory.ItemID.scroll3);
				showRejection = true;
			}
			if (item.itemId == Inventory.ItemID.scroll4)
			{
				placeObjectSound.Play();
				DataAdapter.setBool(DataAdapter.Flag.mayanRoomScroll4);
				Inventory.RemoveItem(Inventory.ItemID.scroll4);
				showRejection = true;
			}
			
			//Unlock further with all carvings placed
			if (!DataAdapter.getBool(DataAdapter.Flag.mayanClimberUnlocked) &&
			    DataAdapter.getBool(DataAdapter.Flag.mayanRoomScroll1) 
			    && DataAdapter.getBool(DataAdapter.Flag.mayanRoomScroll2) 
			    && DataAdapter.getBool(DataAdapter.Flag.mayanRoomScroll3) 
			    && DataAdapter.getBool(DataAdapter.Flag.mayanRoomScroll4))
			{
				stoneActivateSound.Play();
				DataAdapter.setBool(DataAdapter.Flag.mayanClimberUnlocked);
				pScrollSymbolDoor_Sprite.QueueMove(PhantomUtil.PhantomGetTimeMS() + 500f, 
					new PhantomPoint(914f/SCREEN_WIDTH, 302f/SCREEN_HEIGHT), 2500f);
				pScrollSymbolDoor_Sprite.QueueScale(PhantomUtil.PhantomGetTimeMS() + 500f, 1f, 1.2f, 2500f);
				pScrollSymbolDoor_Sprite.QueuePlaySound(PhantomUtil.PhantomGetTimeMS() + 500f, stoneLoopSound, true);
				pScrollSymbolDoor_Sprite.QueueFadeOutSound(PhantomUtil.PhantomGetTimeMS() + 500f + 2500f, 500f, stoneLoopSound, false);
				pScrollSymbolDoor_Sprite.QueuePlaySound(PhantomUtil.PhantomGetTimeMS() + 500f + 2500f, stoneStopSound);
				
				pScrollPiece1_Sprite.QueueMove(PhantomUtil.PhantomGetTimeMS() + 500f, 
					new PhantomPoint(0.875f, 0.35220587f), 2500f);
				pScrollPiece1_Sprite.QueueScale(PhantomUtil.PhantomGetTimeMS() + 500f, 1f, 1.2f, 2500f);
				pScrollPiece2_Sprite.QueueMove(PhantomUtil.PhantomGetTimeMS() + 500f, 
					new PhantomPoint(0.8911133f, 0.25661764f), 2500f);
				pScrollPiece2_Sprite.QueueScale(PhantomUtil.PhantomGetTimeMS() + 500f, 1f, 1.2f, 2500f);
				pScrollPiece3_Sprite.QueueMove(PhantomUtil.PhantomGetTimeMS() + 500f, 
					new PhantomPoint(0.8745117f, 0.4735294f), 2500f);
				pScrollPiece3_Sprite.QueueScale(PhantomUtil.PhantomGetTimeMS() + 500f, 1f, 1.2f, 2500f);
				pScrollPiece4_Sprite.QueueMove(PhantomUtil.PhantomGetTimeMS() + 500f, 
					new PhantomPoint(0.91845703f, 0.39779413f), 2500f);
				pScrollPiece4_Sprite.QueueScale(PhantomUtil.PhantomGetTimeMS() + 500f, 1f, 1.2f, 2500f);

				pMayanClimberSlot_Sprite.QueueMove(PhantomUtil.PhantomGetTimeMS() + 500f + 2500f - 800f, 
				                                   new PhantomPoint(0.7973633f, 0.47279412f), 1500f);
				PopupText.showPopup("As soon as you placed the scroll carving in its slot, the wall pulled away to reveal a slot machine called " +
					"Mayan Climber. Before the wall slid away, you were able to see some of the imagery.", 4000f);
				PopupText.showPopup("There was a pyramid with an eye at its peak that had light streaming down on it from above. Is it possible " +
					"that you're dealing with a conspiracy that is bigger than the Egyptians?");
				PopupText.showPopup("There are Mayan pyramids in Central and South America, could they be connected with the Egyptian pyramids " +
					"somehow? What ancient conspiracy spans more than one continent?");
				PopupText.showPopup("All you can think of are aliens, and that seems pretty far out there even for Uncle Morty.");
			}
			else if (showRejection)
			{
				PopupText.showPopup("Aha!  The pieces of the scroll carving fit on what appears to be a secret door!  If you can get all of the pieces of scroll you're sure the door will open.");
			}
		}
		
		if (showRejection)
		{
			//Don't show rejection if we did something
			return;
		}
		
		// Dropping coins on the unlocked slot machine starts that level, the same as tapping it.
		if (item.itemId == Inventory.ItemID.coins && x > 0.737f && y > 0.231f && x < 0.831f && y < 0.734f && DataAdapter.getBool(DataAdapter.Flag.mayanClimberUnlocked))
		{
			mainGame.SetNextLevel("MayanClimber");
			return;
		}
		
		// Any other drop shows the item's own rejection text.
		if (item != null)
		{
			PopupText.showPopup(item.rejectionText);
		}
	}
	
	/// <summary>
	/// Points coinsSprite at the pile for the saved drop count: 1, 2 or 3 pick pile one, two or
	/// three. Any other value, including 0, leaves no pile to draw.
	/// </summary>
	private void updateCoinsSprite()
	{
		switch (DataAdapter.getInt(DataAdapter.Flag.mayanRoomGoldPlaced))
		{
			case 1:
				coinsSprite = coinsSprite1;
				break;
			case 2:
				coinsSprite = coinsSprite2;
				break;
			case 3:
				coinsSprite = coinsSprite3;
				break;
			default:
				coinsSprite = null;
				break;
		}
	}
	
	/// <summary>
	/// Queues the drop for the count just reached, starting 500 ms from now and lasting 1500 ms.
	/// The new pile and the scale each move down 11/680 ≈ 0.0162; for example, count 2 moves pile
	/// two from 0.8051 to 0.8213 and the scale from 0.8426 to 0.8588. These end points match what
	/// loadResources restores on reload. Other counts queue nothing.
	/// </summary>
	private void animateScaleDropping()
	{
		switch (DataAdapter.getInt(DataAdapter.Flag.mayanRoomGoldPlaced))
		{
			case 1:
				coinsSprite1.QueueMove(PhantomUtil.PhantomGetTimeMS() + 500f, 
					new PhantomPoint(0.55371094f, 0.80514705f), 1500f);
				pFloorScale_Sprite.QueueMove(PhantomUtil.PhantomGetTimeMS() + 500f, 
					new PhantomPoint(0.5986328f, 0.8426471f), 1500f);
				break;
			case 2:
				coinsSprite2.QueueMove(PhantomUtil.PhantomGetTimeMS() + 500f, 
					new PhantomPoint(0.55371094f, 0.8213235f), 1500f);
				pFloorScale_Sprite.QueueMove(PhantomUtil.PhantomGetTimeMS() + 500f, 
					new PhantomPoint(0.5986328f, 0.85882354f), 1500f);
				break;
			case 3:
				coinsSprite3.QueueMove(PhantomUtil.PhantomGetTimeMS() + 500f, 
					new PhantomPoint(0.55371094f, 0.8375f), 1500f);
				pFloorScale_Sprite.QueueMove(PhantomUtil.PhantomGetTimeMS() + 500f, 
					new PhantomPoint(0.5986328f, 0.875f), 1500f);
				break;
			default:
				break;
		}
	}
}
