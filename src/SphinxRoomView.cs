/*
 * Builds and runs the sphinx-room puzzle screen: two hanging scales that each take three fire
 * pots, a sphinx that accepts a necklace and a mask, and two floor compartments that release a
 * scroll and a rod and scepter. loadResources must run before Update, Draw or either input
 * handler, because it creates every sprite and sound they use. It also rebuilds the scene from the
 * saved DataAdapter flags and pot counts, so a revisited room shows the state the player left it
 * in. Drops and taps read and write those same flags, then queue timed moves, fades and sounds on
 * sprites. Input is ignored while any queued action is still running. Positions are fractions of a
 * 1024 by 680 screen, with y growing downward.
 */
using System;
using UnityEngine;

public class SphinxRoomView : PuzzleGameView {
	
	/// <summary>
	/// Pixel sizes used to turn positions into fractions. x values are divided by 1024, written
	/// inline, and y values by SCREEN_HEIGHT; for example, the floor overlay's 622.5 px becomes
	/// about 0.915.
	/// </summary>
	private const float SCREEN_WIDTH = 1024.0f;
	private const float SCREEN_HEIGHT = 680.0f;

	/// <summary>
	/// How far one placed pot lowers its side of the scale: 10 px as a fraction of the height,
	/// about 0.0147. Positions add count × this value, so a side holding two pots sits about 0.0294
	/// (20 px) lower than an empty side.
	/// </summary>
	const float potWeightOffset = 10.0f / SCREEN_HEIGHT;
	
	/// <summary>
	/// Only hands the game to the base view; no sprite or sound exists until loadResources has been
	/// called.
	/// </summary>
	public SphinxRoomView(PuzzleSlotGame psg): base(psg) {}
	
	// Loaded textures
	private Texture2D assetsTex2D;
	private Texture2D fireLoopTex2D;

	//
	// Loaded sprites
	//
	
	private PhantomSprite bgSprite;
	
	// Assets texture based sprites
	private PhantomTexture pFirePot_Texture;
	private PhantomTexture pFirePotGlow_Texture;
	private PhantomTexture pFloorOverlay_Texture;
	private PhantomTexture pFloorTrapL_Texture;
	private PhantomTexture pFloorTrapR_Texture;
	private PhantomTexture pLeftRings_Texture;
	private PhantomTexture pPaper_Texture;
	private PhantomTexture pRightRings_Texture;
	private PhantomTexture pSphinxKnecklace_Texture;
	private PhantomTexture pSphinxMask_Texture;
	private PhantomTexture pWhipAndStaff_Texture;
	
	/// <summary>
	/// Indexed [side, slot]: side 0 is the left scale and side 1 the right. Slot 0 is the top pot
	/// and slot 2 the bottom one (y = 82 + 134·slot px). Pots fill from slot 2 upward, so with n
	/// pots placed the visible slots run from 2 down to 3 − n.
	/// </summary>
	private PhantomSprite[,] pFirePot_Sprites = new PhantomSprite[2,3];
	/// <summary>
	/// Uses the same indexing and positions as the pots, so each glow overlays its own pot. Glows
	/// start invisible and are only pulsed briefly when a pot lands in their slot.
	/// </summary>
	private PhantomSprite[,] pFirePotGlow_Sprites = new PhantomSprite[2,3];
	private PhantomSprite pFloorOverlay_Sprite;
	private PhantomSprite pFloorTrapL_Sprite;
	private PhantomSprite pFloorTrapR_Sprite;
	private PhantomSprite pLeftRings_Sprite;
	private PhantomSprite pPaper_Sprite;
	private PhantomSprite pRightRings_Sprite;
	private PhantomSprite pSphinxKnecklace_Sprite;
	private PhantomSprite pSphinxMask_Sprite;
	private PhantomSprite pWhipAndStaff_Sprite;
	
	// Fire texture based sprites
	private PhantomTileMap fireLoopTileMap;
	private AnimatingTileMap fireLoopAnimatingTileMap1;
	private AnimatingTileMap fireLoopAnimatingTileMap2;
	private AnimatingTileMap fireLoopAnimatingTileMap3;
	
	/// <summary>
	/// All three flames are built from the single fireLoopTileMap and are drawn behind everything
	/// except the background.
	/// </summary>
	private PhantomSprite fireLoopSprite1;
	private PhantomSprite fireLoopSprite2;
	private PhantomSprite fireLoopSprite3;
	
	//
	// Loaded sounds
	//
	private PhantomSample scalesMoveSound;
	/// <summary>
	/// Plays on every pot placement; scalesMoveSound plays only when a side reaches three pots and
	/// is raised.
	/// </summary>
	private PhantomSample shortScalesMoveSound;
	private PhantomSample sphinxVoiceSound;
	private PhantomSample placeObjectSound;
	private PhantomSample stoneActivateSound;
	/// <summary>
	/// Started as a loop together with stoneActivateSound when a floor lid opens. It is faded out
	/// over 500 ms once the lid has closed again, at the same moment stoneStopSound plays.
	/// </summary>
	private PhantomSample stoneLoopSound;
	private PhantomSample stoneStopSound;
	
	
	//
	// Loaders
	//

	public override void loadResources() {

		// Background
		bgSprite = new PhantomSprite(new PhantomTexture((Texture2D)Resources.Load(@"Views/SphinxRoom/Bg")));
		bgSprite.SetPosition(0.0f, 0.0f);
		
		// Assets texture
		assetsTex2D = (Texture2D)Resources.Load(@"Views/SphinxRoom/Assets");
		
		// Each region is cut from the shared assets atlas. The PhantomRect gives x, y, width and
		// height in atlas pixels over 1024. The two values before it are half that region's pixel
		// width over 1024 and its full height over SCREEN_HEIGHT; for the fire pot, width 206
		// gives 103/1024 and height 124 gives 124/680.
		pFirePot_Texture = new PhantomTexture(assetsTex2D, 103.0f/1024.0f, 124.0f/SCREEN_HEIGHT, new PhantomRect(798.0f/1024.0f, 126/1024.0f, 206.0f/1024.0f, 124.0f/1024.0f));
		pFirePotGlow_Texture = new PhantomTexture(assetsTex2D, 103.0f/1024.0f, 124.0f/SCREEN_HEIGHT, new PhantomRect(800.0f/1024.0f, 0/1024.0f, 206.0f/1024.0f, 124.0f/1024.0f));
		pFloorOverlay_Texture = new PhantomTexture(assetsTex2D, 115f/1024.0f, 1024.0f/SCREEN_HEIGHT, new PhantomRect(0/1024.0f, 0/1024.0f, 230.0f/1024.0f, 1024.0f/1024.0f));
		pFloorTrapL_Texture = new PhantomTexture(assetsTex2D, 280.0f/1024.0f, 66.0f/SCREEN_HEIGHT, new PhantomRect(234.0f/1024.0f, 69/1024.0f, 560.0f/1024.0f, 66.0f/1024.0f));
		pFloorTrapR_Texture = new PhantomTexture(assetsTex2D, 281.0f/1024.0f, 67.0f/SCREEN_HEIGHT, new PhantomRect(234/1024.0f, 0/1024.0f, 562.0f/1024.0f, 67.0f/1024.0f));
		pLeftRings_Texture = new PhantomTexture(assetsTex2D, 124.0f/1024.0f, 501.0f/SCREEN_HEIGHT, new PhantomRect(486.0f/1024.0f, 517.0f/1024.0f, 248.0f/1024.0f, 501.0f/1024.0f));
		pPaper_Texture = new PhantomTexture(assetsTex2D, 153.0f/1024.0f, 115.0f/SCREEN_HEIGHT, new PhantomRect(234.0f/1024.0f, 256.0f/1024.0f, 306.0f/1024.0f, 115.0f/1024.0f));
		pRightRings_Texture = new PhantomTexture(assetsTex2D, 124.0f/1024.0f, 501.0f/SCREEN_HEIGHT, new PhantomRect(234.0f/1024.0f, 517.0f/1024.0f, 248.0f/1024.0f, 501.0f/1024.0f));
		pSphinxKnecklace_Texture = new PhantomTexture(assetsTex2D, 152.0f/1024.0f, 142.0f/SCREEN_HEIGHT, new PhantomRect(234.0f/1024.0f, 373f/1024.0f, 304.0f/1024.0f, 142.0f/1024.0f));
		pSphinxMask_Texture = new PhantomTexture(assetsTex2D, 167.0f/1024.0f, 159.0f/SCREEN_HEIGHT, new PhantomRect(628.0f/1024.0f, 252.0f/1024.0f, 334.0f/1024.0f, 159.0f/1024.0f));
		pWhipAndStaff_Texture = new PhantomTexture(assetsTex2D, 195.0f/1024.0f, 117.0f/SCREEN_HEIGHT, new PhantomRect(234.0f/1024.0f, 137.0f/1024.0f, 390.0f/1024.0f, 117.0f/1024.0f));
		
		// Fire pots
		for (int a = 0; a < 3; a++) {
			
			// All six pot sprites and all six glow sprites start fully transparent and rotated
			// −90°. The switches below make only the pots already placed visible, and the glows
			// stay hidden until a placement animates them.
			for (int b = 0; b < 2; b++) {
				
				pFirePot_Sprites[b,a] = new PhantomSprite(pFirePot_Texture);
				pFirePot_Sprites[b,a].SetRotation(-90.0f);
				pFirePot_Sprites[b,a].SetFadeLevel(0.0f);
				
				pFirePotGlow_Sprites[b, a] = new PhantomSprite(pFirePotGlow_Texture);
				pFirePotGlow_Sprites[b,a].SetRotation(-90.0f);
				pFirePotGlow_Sprites[b,a].SetFadeLevel(0.0f);
				
			}
			
			// Each slot's height is its base row, 82 + 134·a px, plus that side's saved pot count
			// times potWeightOffset; a side with two pots therefore loads 20 px lower. Left pots
			// sit at x 279 px and right pots at 738 px, and each glow gets exactly its pot's
			// point.
			pFirePot_Sprites[0,a].SetMidPosition(279.0f/1024.0f, (82.0f + 134.0f*a) / SCREEN_HEIGHT + potWeightOffset * DataAdapter.getInt(DataAdapter.Flag.SphinxRoomLeftPotCount));
			pFirePot_Sprites[1,a].SetMidPosition(738.0f/1024.0f, (82.0f + 134.0f*a) / SCREEN_HEIGHT + potWeightOffset * DataAdapter.getInt(DataAdapter.Flag.SphinxRoomRightPotCount));
			pFirePotGlow_Sprites[0,a].SetMidPosition(279.0f/1024.0f, (82.0f + 134.0f*a) / SCREEN_HEIGHT + potWeightOffset * DataAdapter.getInt(DataAdapter.Flag.SphinxRoomLeftPotCount));
			pFirePotGlow_Sprites[1,a].SetMidPosition(738.0f/1024.0f, (82.0f + 134.0f*a) / SCREEN_HEIGHT + potWeightOffset * DataAdapter.getInt(DataAdapter.Flag.SphinxRoomRightPotCount));
			
		}

		// Shows the pots already placed on the left. A count of 1, 2 or 3 reveals slots from the
		// bottom (slot 2) upward; 0, or any value that matches no case, leaves all three hidden.
		switch (DataAdapter.getInt(DataAdapter.Flag.SphinxRoomLeftPotCount)) {
		case 1:
			pFirePot_Sprites[0,2].SetFadeLevel(1.0f);
			break;
		case 2:
			pFirePot_Sprites[0,2].SetFadeLevel(1.0f);
			pFirePot_Sprites[0,1].SetFadeLevel(1.0f);
			break;
		case 3:
			pFirePot_Sprites[0,2].SetFadeLevel(1.0f);
			pFirePot_Sprites[0,1].SetFadeLevel(1.0f);
			pFirePot_Sprites[0,0].SetFadeLevel(1.0f);
			break;
		}



		// Same rule for the right scale, using row 1 of both arrays.
		switch (DataAdapter.getInt(DataAdapter.Flag.SphinxRoomRightPotCount)) {
		case 1:
			pFirePot_Sprites[1,2].SetFadeLevel(1.0f);
			break;
		case 2:
			pFirePot_Sprites[1,2].SetFadeLevel(1.0f);
			pFirePot_Sprites[1,1].SetFadeLevel(1.0f);
			break;
		case 3:
			pFirePot_Sprites[1,2].SetFadeLevel(1.0f);
			pFirePot_Sprites[1,1].SetFadeLevel(1.0f);
			pFirePot_Sprites[1,0].SetFadeLevel(1.0f);
			break;
		}
		
		
		// Floor overlay
		pFloorOverlay_Sprite = new PhantomSprite(pFloorOverlay_Texture);
		pFloorOverlay_Sprite.SetRotation(-90.0f);
		// The overlay is drawn last in Draw, so it lies on top of every other sprite.
		pFloorOverlay_Sprite.SetMidPosition(512.0f/1024.0f, 622.5f/SCREEN_HEIGHT);
		
		
		// Floor_Trap left
		pFloorTrapL_Sprite = new PhantomSprite(pFloorTrapL_Texture);
		// These are the closed resting points of the two compartment lids. The drop handlers read
		// them as the point a lid returns to after sliding 200 px down.
		pFloorTrapL_Sprite.SetMidPosition(317.0f/1024.0f, 598.0f/SCREEN_HEIGHT);
		
		
		// Floor_Trap right
		pFloorTrapR_Sprite = new PhantomSprite(pFloorTrapR_Texture);
		pFloorTrapR_Sprite.SetMidPosition(699.5f/1024.0f, 598.0f/SCREEN_HEIGHT);
		
		
		// Left rings
		pLeftRings_Sprite = new PhantomSprite(pLeftRings_Texture);
		// The rings hang 157.5 px down plus the same count × potWeightOffset as their pots, so
		// rings and pots move as one unit. When the side holds three pots, the block further below
		// overwrites this position.
		pLeftRings_Sprite.SetMidPosition(284.0f/1024.0f, 157.5f/SCREEN_HEIGHT + potWeightOffset * DataAdapter.getInt(DataAdapter.Flag.SphinxRoomLeftPotCount));
		
		
		// Right rings
		pRightRings_Sprite = new PhantomSprite(pRightRings_Texture);
		pRightRings_Sprite.SetMidPosition(740.0f/1024.0f, 157.5f/SCREEN_HEIGHT + potWeightOffset * DataAdapter.getInt(DataAdapter.Flag.SphinxRoomRightPotCount));
		
		
		// Paper_46
		pPaper_Sprite = new PhantomSprite(pPaper_Texture);
		// The paper is visible only while the necklace is on and the scroll has not been taken.
		// Tapping the paper in handleTap sets the taken flag and hides it again.
		pPaper_Sprite.SetMidPosition(337.5f/1024.0f, 573.5f/SCREEN_HEIGHT);
		
		// Paper hidden before the necklace is added
		if (DataAdapter.getBool(DataAdapter.Flag.SphinxRoomScrollTaken) || !DataAdapter.getBool(DataAdapter.Flag.SphinxRoomNecklaceOn))
			pPaper_Sprite.SetFadeLevel(0.0f);
		
		
		// Whip_and_staff
		pWhipAndStaff_Sprite = new PhantomSprite(pWhipAndStaff_Texture);
		// Mirrors the paper: visible only once the mask is on and before the whip and staff have
		// been taken.
		pWhipAndStaff_Sprite.SetMidPosition(682.5f/1024.0f, 573.5f/SCREEN_HEIGHT);
		
		// Whip and staff hidden before the mask is added
		if (DataAdapter.getBool(DataAdapter.Flag.SphinxRoomWhipAndStaffTaken) || !DataAdapter.getBool(DataAdapter.Flag.SphinxRoomMaskOn))
			pWhipAndStaff_Sprite.SetFadeLevel(0.0f);
		
		
		// Sphinx_necklace
		pSphinxKnecklace_Sprite = new PhantomSprite(pSphinxKnecklace_Texture);
		// The necklace and mask sprites always exist and are shown or hidden only through their
		// fade level. The drop handlers set that level to 1 when the item is given.
		pSphinxKnecklace_Sprite.SetMidPosition(513.0f/1024.0f, 358.0f/SCREEN_HEIGHT);
		
		// Necklace hidden before solved
		if (!DataAdapter.getBool(DataAdapter.Flag.SphinxRoomNecklaceOn))
			pSphinxKnecklace_Sprite.SetFadeLevel(0.0f);
		
		
		// Sphinx_mask
		pSphinxMask_Sprite = new PhantomSprite(pSphinxMask_Texture);
		pSphinxMask_Sprite.SetMidPosition(511.5f/1024.0f, 185.5f/SCREEN_HEIGHT);
		
		// Sphinx mask hidden before solved
		if (!DataAdapter.getBool(DataAdapter.Flag.SphinxRoomMaskOn))
			pSphinxMask_Sprite.SetFadeLevel(0.0f);

		
		// If there are 3 pots on the left, offset the weights
		if (DataAdapter.getInt(DataAdapter.Flag.SphinxRoomLeftPotCount) >= 3) {
			
			// On a completed left scale the pots are moved into the raised layout. Each pot keeps
			// its offset from the rings (pot y − rings y), re-anchored under rings sitting at −260
			// px. With three pots, slot 0 starts at 112 px and the rings at 187.5 px, so the pot
			// ends at 112 − 187.5 − 260 = −335.5 px. The rings must be moved only after this loop,
			// because the loop reads their old y.
			for (int i = 0; i < 3; i++) {
				pFirePot_Sprites[0,i].SetMidPosition(pFirePot_Sprites[0,i].GetMidPosition().x, pFirePot_Sprites[0,i].GetMidPosition().y-pLeftRings_Sprite.GetMidPosition().y-(260.0f/SCREEN_HEIGHT));
				pFirePotGlow_Sprites[0,i].SetMidPosition(pFirePotGlow_Sprites[0,i].GetMidPosition().x, pFirePotGlow_Sprites[0,i].GetMidPosition().y-pLeftRings_Sprite.GetMidPosition().y-(260.0f/SCREEN_HEIGHT));
			}
			
			pLeftRings_Sprite.SetMidPosition(pLeftRings_Sprite.GetMidPosition().x, -260.0f/SCREEN_HEIGHT);
		}
		
		
		// If there are 3 pots on the right, offset the weights
		if (DataAdapter.getInt(DataAdapter.Flag.SphinxRoomRightPotCount) >= 3) {
			
			for (int i = 0; i < 3; i++) {
				// The same re-anchoring for the right scale; again, the rings are moved only after
				// the loop has read their old position.
				pFirePot_Sprites[1,i].SetMidPosition(pFirePot_Sprites[1,i].GetMidPosition().x, pFirePot_Sprites[1,i].GetMidPosition().y-pRightRings_Sprite.GetMidPosition().y-(260.0f/SCREEN_HEIGHT));
				pFirePotGlow_Sprites[1,i].SetMidPosition(pFirePotGlow_Sprites[1,i].GetMidPosition().x, pFirePotGlow_Sprites[1,i].GetMidPosition().y-pRightRings_Sprite.GetMidPosition().y-(260.0f/SCREEN_HEIGHT));
			}
			
			pRightRings_Sprite.SetMidPosition(pRightRings_Sprite.GetMidPosition().x, -260.0f/SCREEN_HEIGHT);
			
		}
		
		
		// Fire Loop
		fireLoopTex2D = (Texture2D)Resources.Load (@"Textures/FireLoop.000");
		// One tile map over the fire animation sheet is passed to all three animating maps below.
		fireLoopTileMap = new PhantomTileMap(fireLoopTex2D, 
		                                     64.0f  / 1024.0f, 
		                                     (256.0f / SCREEN_HEIGHT),
		                                     64.0f, 
		                                     256.0f, 
		                                     16,
		                                     3,
		                                     0, 
		                                     SCREEN_WIDTH, 
		                                     SCREEN_WIDTH);
		
		// The three flames share the same sheet but get different second and fourth arguments (0,
		// 15, 31 and 30, 32, 28), plus different scales and flips, so they do not look identical.
		// Each one is queued to start at the current time.
		fireLoopAnimatingTileMap1 = new AnimatingTileMap(fireLoopTileMap, 0, 47, 30.0f, true);
		fireLoopSprite1 = new PhantomSprite(fireLoopAnimatingTileMap1);
		fireLoopSprite1.QueueStartAnimation(PhantomUtil.PhantomGetTimeMS());
		fireLoopSprite1.SetScale(1.0f);
		fireLoopSprite1.SetMidPosition(80/1024.0f, 214.0f/SCREEN_HEIGHT);
		
		fireLoopAnimatingTileMap2 = new AnimatingTileMap(fireLoopTileMap, 15, 47, 32.0f, true, 0.0f, 0, 0);
		fireLoopSprite2 = new PhantomSprite(fireLoopAnimatingTileMap2);
		fireLoopSprite2.QueueStartAnimation(PhantomUtil.PhantomGetTimeMS());
		fireLoopSprite2.SetScale(0.85f);
		fireLoopSprite2.SetMidPosition(182/1024.0f, 238.0f/SCREEN_HEIGHT);
		fireLoopSprite2.SetHorizontalFlip(true);
		
		fireLoopAnimatingTileMap3 = new AnimatingTileMap(fireLoopTileMap, 31 , 47, 28.0f, true, 0.0f, 0, 0);
		fireLoopSprite3 = new PhantomSprite(fireLoopAnimatingTileMap3);
		fireLoopSprite3.QueueStartAnimation(PhantomUtil.PhantomGetTimeMS());
		fireLoopSprite3.SetScale(0.85f);
		fireLoopSprite3.SetMidPosition(854/1024.0f, 238.0f/SCREEN_HEIGHT);
		fireLoopSprite3.SetHorizontalFlip(true);
		
		
		//
		// Sounds
		//
		
		scalesMoveSound = new PhantomSample(true);
		// Every sample is created with the same constructor flag and loaded by its resource path;
		// nothing is played during loading.
		scalesMoveSound.LoadSound("Sounds/ScalesMove");
		
		shortScalesMoveSound = new PhantomSample(true);
		shortScalesMoveSound.LoadSound("Sounds/ShortScalesMove");

		sphinxVoiceSound = new PhantomSample(true);
		sphinxVoiceSound.LoadSound("Sounds/SphinxVoice");
		
		placeObjectSound = new PhantomSample(true);
		placeObjectSound.LoadSound("Sounds/PlaceObject");
		
		stoneActivateSound = new PhantomSample(true);
		stoneActivateSound.LoadSound("Sounds/StoneActivate");
		
		stoneLoopSound = new PhantomSample(true);
		stoneLoopSound.LoadSound("Sounds/StoneMoveLoop");
		
		stoneStopSound = new PhantomSample(true);
		stoneStopSound.LoadSound("Sounds/StoneMoveStop");
		
		
		
	} // loadResources
	
	
	
	
	
	
	
	
	//
	// Update
	//
	
	public override void Update () {
		
		// The rendering loop because not everything is with the tile maps
		pFloorTrapR_Sprite.Update();
		// Advances every sprite that can carry queued moves, fades or sounds, plus the three
		// animated flames, once per frame. The background and the floor overlay are drawn but not
		// updated here.
		pWhipAndStaff_Sprite.Update();
		pFloorTrapL_Sprite.Update();
		pPaper_Sprite.Update();
		pLeftRings_Sprite.Update();
		pRightRings_Sprite.Update();
		
		for (int a = 0; a < 2; a++)
			for (int b = 0; b < 3; b++) {
				// Covers the whole [side, slot] grid, hidden pots and glows included, so their
				// queued fades and moves still advance.
				pFirePot_Sprites[a,b].Update();
				pFirePotGlow_Sprites[a,b].Update();
			}
		
		pSphinxKnecklace_Sprite.Update();
		pSphinxMask_Sprite.Update();
		
		fireLoopSprite1.Update();
		fireLoopSprite2.Update();
		fireLoopSprite3.Update();
	}
	
	//
	// Draw
	//
	
	public override void Draw() {
		
		// Painter's order, back to front: background, flames, compartment lids, the two reward
		// items, rings, pots with their glows, then necklace, mask and the floor overlay. The
		// paper and the whip and staff are drawn after the lids, so they appear over them as they
		// rise.
		bgSprite.Draw();
		fireLoopSprite1.Draw();
		fireLoopSprite2.Draw();
		fireLoopSprite3.Draw();
		
		pFloorTrapL_Sprite.Draw();
		pFloorTrapR_Sprite.Draw();
		pWhipAndStaff_Sprite.Draw();
		pPaper_Sprite.Draw();
		pLeftRings_Sprite.Draw();
		pRightRings_Sprite.Draw();
		
		for (int a = 0; a < 2; a++)
			for (int b = 0; b < 3; b++) {
				pFirePot_Sprites[a,b].Draw();
				// Each glow is drawn right after its own pot, so it lands on top of that pot.
				pFirePotGlow_Sprites[a,b].Draw();
			}
		
		pSphinxKnecklace_Sprite.Draw();
		pSphinxMask_Sprite.Draw();
		pFloorOverlay_Sprite.Draw();
		
	}
	
	
	
	
	
	//
	// Input handlers
	//
	
	private bool SomethingIsMoving () {
		
		// Returns true as soon as any sprite that takes queued actions in this view still has one
		// pending; the flames and the background are not consulted. Both input handlers stop on
		// true, so nothing new can be placed or picked up mid-animation.
		for (int a = 0; a < 2; a++)
			for (int b = 0; b < 3; b++) {
				if (!pFirePot_Sprites[a,b].ActionsComplete()) return true;
				if (!pFirePotGlow_Sprites[a,b].ActionsComplete()) return true;
			}

		if (!pFloorOverlay_Sprite.ActionsComplete()) return true;
		if (!pFloorTrapL_Sprite.ActionsComplete()) return true;
		if (!pFloorTrapR_Sprite.ActionsComplete()) return true;
		if (!pLeftRings_Sprite.ActionsComplete()) return true;
		if (!pPaper_Sprite.ActionsComplete()) return true;
		if (!pRightRings_Sprite.ActionsComplete()) return true;
		if (!pSphinxKnecklace_Sprite.ActionsComplete()) return true;
		if (!pSphinxMask_Sprite.ActionsComplete()) return true;
		if (!pWhipAndStaff_Sprite.ActionsComplete()) return true;

		return false;
		
	} // SomethingIsMoving
	
	
	/// <summary>
	/// Picks a reaction from the item and its normalized drop point, testing branches in order:
	/// mask on the sphinx, necklace on the sphinx, fire pot on the left scale, fire pot on the
	/// right scale, otherwise a rejection popup. The first matching branch wins, so the two almost
	/// identical sphinx regions are told apart only by the item.
	/// </summary>
	public override void onItemDragDropped(InventoryItem item, float x, float y) {
		
		// A drop made during any running animation is ignored entirely, and the item is not
		// removed from the inventory.
		if (SomethingIsMoving()) return;
		
		// If they put the mask on the sphinx, OPEN SESEMA ~
		if ((x > 0.416f)
		    && (y > 0.134f)
		    && (x < 0.586f) 
		    && (y < 0.654f) 
		    && (item.name.Equals("mask"))) {

			// The mask only works once both scales hold three pots and the mask is not already on.
			// Otherwise the else branch tells the player nothing happens, and the mask is kept.
			if (!DataAdapter.getBool(DataAdapter.Flag.SphinxRoomMaskOn) && DataAdapter.getInt(DataAdapter.Flag.SphinxRoomLeftPotCount) >= 3 && DataAdapter.getInt(DataAdapter.Flag.SphinxRoomRightPotCount) >= 3) {
				
				placeObjectSound.Play();
				
				// The flag is set before the animations are queued. loadResources reads it to show
				// the mask and the whip and staff when the room is rebuilt.
				DataAdapter.setBool(DataAdapter.Flag.SphinxRoomMaskOn);
								
				Inventory.RemoveItem(Inventory.ItemID.mask);
				PopupText.showPopup("The sphinx purred appreciatively when you offered the mask to it, "
				                    + "and immediately after that a secret compartment opened up "
				                    + "at the base of the sphinx's stairs to reveal a golden Rod and Scepter.",
				                    3000.0f);

				pSphinxMask_Sprite.SetFadeLevel(1.0f);
				
				// QueueMoveAtSpeed returns how long its move will take. openTime (lid sliding 200
				// px down) and closeTime (lid returning to its rest point) then schedule the
				// sounds and the reward item, so a change of speed keeps them in step.
				float openTime = pFloorTrapR_Sprite.QueueMoveAtSpeed(PhantomUtil.PhantomGetTimeMS(), new PhantomPoint(pFloorTrapR_Sprite.GetMidPosition().x, pFloorTrapR_Sprite.GetMidPosition().y + (200.0f/SCREEN_HEIGHT)), 0.25f);
				float closeTime = pFloorTrapR_Sprite.QueueMoveAtSpeed(PhantomUtil.PhantomGetTimeMS() + openTime, new PhantomPoint(pFloorTrapR_Sprite.GetMidPosition().x, pFloorTrapR_Sprite.GetMidPosition().y + (200.0f/SCREEN_HEIGHT)), pFloorTrapR_Sprite.GetMidPosition(), 0.25f);
				
				// FloorTrapRight
				pFloorTrapR_Sprite.QueuePlaySound(PhantomUtil.PhantomGetTimeMS(), stoneActivateSound);
				// The activation sound and the grinding loop both start now. At openTime +
				// closeTime the loop fades over 500 ms while the stop sound plays.
				pFloorTrapR_Sprite.QueuePlaySound(PhantomUtil.PhantomGetTimeMS(), stoneLoopSound, true);
				pFloorTrapR_Sprite.QueueFadeOutSound(PhantomUtil.PhantomGetTimeMS() + openTime + closeTime, 500.0f, stoneLoopSound, false);
				pFloorTrapR_Sprite.QueuePlaySound(PhantomUtil.PhantomGetTimeMS() + openTime + closeTime, stoneStopSound);
				
				
				// Whip_and_staff
				pWhipAndStaff_Sprite.QueueFade(PhantomUtil.PhantomGetTimeMS() + openTime, 1.0f, 0.0f);
				// When the lid is fully open, a fade is queued on the whip and staff, and they
				// rise from 200 px below to their resting point while the lid closes.
				pWhipAndStaff_Sprite.QueueMoveAtSpeed(PhantomUtil.PhantomGetTimeMS() + openTime, new PhantomPoint(pWhipAndStaff_Sprite.GetMidPosition().x, pWhipAndStaff_Sprite.GetMidPosition().y + (200.0f/SCREEN_HEIGHT)), pWhipAndStaff_Sprite.GetMidPosition(), 0.25f);
				
				
			} else {
				PopupText.showPopup("The mask seems to fit here, but nothing happens. Something isn't right.");
			}
			
			
		}
		// Similarly, if we put the necklace on the sphinx, magic happens...
		else if ((x > 0.418f) 
		         && (y > 0.134f) 
		         && (x < 0.587f) 
		         && (y < 0.644f) 
		         && (item.itemId == Inventory.ItemID.necklace)) {
			
			// Unlike the mask, the necklace has no pot-count check and no already-on check. It
			// opens the left compartment and raises the paper with the same lid timing as the mask
			// branch.
			placeObjectSound.Play();
			DataAdapter.setBool(DataAdapter.Flag.SphinxRoomNecklaceOn);
			
			Inventory.RemoveItem(Inventory.ItemID.necklace);
			PopupText.showPopup("The necklace looks great on the statue. Some pumps would go nice with it.\n\nWait! Something is happening! A secret compartment has been revealed.", 3000.0f);
			
			pSphinxKnecklace_Sprite.SetFadeLevel(1.0f);
			
			// The same open-then-close motion as the mask branch, applied to the left lid;
			// openTime and closeTime again schedule the sounds and the paper.
			float openTime = pFloorTrapL_Sprite.QueueMoveAtSpeed(PhantomUtil.PhantomGetTimeMS(), new PhantomPoint(pFloorTrapL_Sprite.GetMidPosition().x, pFloorTrapL_Sprite.GetMidPosition().y + (200.0f/SCREEN_HEIGHT)), 0.25f);
			float closeTime = pFloorTrapL_Sprite.QueueMoveAtSpeed(PhantomUtil.PhantomGetTimeMS() + openTime, new PhantomPoint(pFloorTrapL_Sprite.GetMidPosition().x, pFloorTrapL_Sprite.GetMidPosition().y + (200.0f/SCREEN_HEIGHT)), pFloorTrapL_Sprite.GetMidPosition(), 0.25f);
			
			
			// FloorTrapLeft
			pFloorTrapL_Sprite.QueuePlaySound(PhantomUtil.PhantomGetTimeMS(), stoneActivateSound);
			pFloorTrapL_Sprite.QueuePlaySound(PhantomUtil.PhantomGetTimeMS(), stoneLoopSound, true);
			pFloorTrapL_Sprite.QueueFadeOutSound(PhantomUtil.PhantomGetTimeMS() + openTime + closeTime, 500.0f, stoneLoopSound, false);
			pFloorTrapL_Sprite.QueuePlaySound(PhantomUtil.PhantomGetTimeMS() + openTime + closeTime, stoneStopSound);
			
			
			// Paper_47
			pPaper_Sprite.QueueFade(PhantomUtil.PhantomGetTimeMS() + openTime, 1.0f, 0.0f);
			// The paper rises from 200 px below its resting point once the left lid is fully open.
			pPaper_Sprite.QueueMoveAtSpeed(PhantomUtil.PhantomGetTimeMS() + openTime, new PhantomPoint(pPaper_Sprite.GetMidPosition().x, pPaper_Sprite.GetMidPosition().y + (200.0f/SCREEN_HEIGHT)), pPaper_Sprite.GetMidPosition(), 0.25f);
			
			
		}
		else if ((x >= 0.2105735f)
		         && (y >= 0.0f)
		         && (x < 0.3387097f)
		         && (y < 0.6480892f)
		         && (item.itemId == Inventory.ItemID.firePot)
		         && (DataAdapter.getInt(DataAdapter.Flag.SphinxRoomLeftPotCount) < 3)) {
			
			// The region spans the left rings' column from the top of the screen downward. This
			// branch runs only while fewer than three pots are on that side, so a fourth pot falls
			// through to the rejection popup.
			placeObjectSound.Play();
			
			// The slot index 2 − count is read before the count is incremented: with 0 pots the
			// new pot fills slot 2 (bottom), with 1 pot slot 1, with 2 pots slot 0. Its glow fades
			// in over 500 ms, then back out over the next 500 ms.
			pFirePot_Sprites[0,2 - DataAdapter.getInt(DataAdapter.Flag.SphinxRoomLeftPotCount)].SetFadeLevel(1.0f);
			pFirePotGlow_Sprites[0,2 - DataAdapter.getInt(DataAdapter.Flag.SphinxRoomLeftPotCount)].QueueFade(PhantomUtil.PhantomGetTimeMS(), 0.0f, 1.0f, 500.0f);
			pFirePotGlow_Sprites[0,2 - DataAdapter.getInt(DataAdapter.Flag.SphinxRoomLeftPotCount)].QueueFade(PhantomUtil.PhantomGetTimeMS()+500.0f, 1.0f, 0.0f, 500.0f);
			
			// Move the pots down
			for (int a = 0; a < 3; a++) {
				// Every pot on the side, visible or not, and then the rings drop by one
				// potWeightOffset over 500 ms. This matches the count × offset layout that
				// loadResources builds from the saved count.
				pFirePot_Sprites[0,a].QueueMove(PhantomUtil.PhantomGetTimeMS(), 
				                                new PhantomPoint(pFirePot_Sprites[0,a].GetMidPosition().x, pFirePot_Sprites[0,a].GetMidPosition().y + potWeightOffset), 
				                                500.0f);
				
				pFirePotGlow_Sprites[0,a].QueueMove(PhantomUtil.PhantomGetTimeMS(), 
				                                    new PhantomPoint(pFirePotGlow_Sprites[0,a].GetMidPosition().x, pFirePotGlow_Sprites[0,a].GetMidPosition().y + potWeightOffset), 
				                                    500.0f);
				
			}
			
			pLeftRings_Sprite.QueueMove(PhantomUtil.PhantomGetTimeMS(), 
			                            new PhantomPoint(pLeftRings_Sprite.GetMidPosition().x, pLeftRings_Sprite.GetMidPosition().y + potWeightOffset), 
			                            500.0f);
			
			shortScalesMoveSound.Play();
			
			// The count is saved only after its old value has been used for the slot index, and
			// before the three-pot check below, which needs the new value.
			DataAdapter.setInt(DataAdapter.Flag.SphinxRoomLeftPotCount, DataAdapter.getInt(DataAdapter.Flag.SphinxRoomLeftPotCount) + 1);
			
			Inventory.RemoveItem(Inventory.ItemID.firePot);
			
			// If we brought the left side of the scales to where it needs to be,
			// raise up the rings and the pots
			if (DataAdapter.getInt(DataAdapter.Flag.SphinxRoomLeftPotCount) >= 3) {
				
				// The raise starts 1000 ms from now, after the 500 ms drop and the 1000 ms glow
				// pulse. Its start point is the current y plus potWeightOffset, where the drop
				// leaves the rings, and its end is the same −260 px used on reload.
				pLeftRings_Sprite.QueueMove(PhantomUtil.PhantomGetTimeMS()+1000.0f, 
				                            new PhantomPoint(pLeftRings_Sprite.GetMidPosition().x, pLeftRings_Sprite.GetMidPosition().y + potWeightOffset),
				                            new PhantomPoint(pLeftRings_Sprite.GetMidPosition().x, -260.0f/SCREEN_HEIGHT),
				                            1500.0f);
				
				pLeftRings_Sprite.QueuePlaySound(PhantomUtil.PhantomGetTimeMS()+1000.0f, scalesMoveSound);
				
				for (int a = 0; a < 3; a++) {
					// The pots rise with the rings over 1500 ms to the positions loadResources
					// computes (pot y − rings y − 260 px). Both y values are read at the same
					// moment, so their difference does not depend on whether the drop has already
					// been applied.
					pFirePot_Sprites[0,a].QueueMove(PhantomUtil.PhantomGetTimeMS()+1000.0f, 
					                                new PhantomPoint(pFirePot_Sprites[0,a].GetMidPosition().x, 
					                                                 pFirePot_Sprites[0,a].GetMidPosition().y + potWeightOffset),
					                                new PhantomPoint(pFirePot_Sprites[0,a].GetMidPosition().x, 
					                                                 pFirePot_Sprites[0,a].GetMidPosition().y - pLeftRings_Sprite.GetMidPosition().y -(260.0f/SCREEN_HEIGHT)),
					                                1500.0f);
					
					pFirePotGlow_Sprites[0,a].QueueMove(PhantomUtil.PhantomGetTimeMS()+1000.0f, 
					                                    new PhantomPoint(pFirePotGlow_Sprites[0,a].GetMidPosition().x, pFirePotGlow_Sprites[0,a].GetMidPosition().y + potWeightOffset),
					                                    new PhantomPoint(pFirePotGlow_Sprites[0,a].GetMidPosition().x, pFirePotGlow_Sprites[0,a].GetMidPosition().y - pLeftRings_Sprite.GetMidPosition().y -(260.0f/SCREEN_HEIGHT)),
					                                    1500.0f);

					
				}
				
				// The sphinx has come to life!
				if (DataAdapter.getInt(DataAdapter.Flag.SphinxRoomRightPotCount) >= 3) {
					
					// This runs when the left scale is the second one filled; the right-pot branch
					// repeats it for the other order, so the sphinx speaks whichever side
					// completes last.
					sphinxVoiceSound.Play();
					PopupText.showPopup("The Sphinx has awakened...\n\nand speaks!", 2000.0f);
					PopupText.showPopup("I require an item.\nSolve this riddle by bringing me the item I require. Then receive your reward.", 1000.0f);
					PopupText.showPopup("Used to hide, to play or steal,\n One man from one more conceal,\n What makes a man another man,\n Until removed his face reveal?");

				}
				
			}
			
		}
		else if ((x >= 0.6541219f)
		         && (y >= 0.0f)
		         && (x < 0.780466f)
		         && (y < 0.6480892f)
		         && (item.itemId == Inventory.ItemID.firePot)
		         && (DataAdapter.getInt(DataAdapter.Flag.SphinxRoomRightPotCount) < 3)) {

			// Mirror of the left-pot branch, using row 1 of the arrays, the right rings and
			// SphinxRoomRightPotCount, over x from about 0.654 to 0.780.
			placeObjectSound.Play();
			
			// As on the left, the slot 2 − count is read before the right count is incremented.
			pFirePot_Sprites[1,2 - DataAdapter.getInt(DataAdapter.Flag.SphinxRoomRightPotCount)].SetFadeLevel(1.0f);
			pFirePotGlow_Sprites[1,2 - DataAdapter.getInt(DataAdapter.Flag.SphinxRoomRightPotCount)].QueueFade(PhantomUtil.PhantomGetTimeMS(), 0.0f, 1.0f, 500.0f);
			pFirePotGlow_Sprites[1,2 - DataAdapter.getInt(DataAdapter.Flag.SphinxRoomRightPotCount)].QueueFade(PhantomUtil.PhantomGetTimeMS()+500.0f, 1.0f, 0.0f, 500.0f);
			
			// Right side weight to middle
			for (int a = 0; a < 3; a++) {
				pFirePot_Sprites[1,a].QueueMove(PhantomUtil.PhantomGetTimeMS(), 
				                                new PhantomPoint(pFirePot_Sprites[1,a].GetMidPosition().x, pFirePot_Sprites[1,a].GetMidPosition().y + potWeightOffset), 500.0f);
				
				
				pFirePotGlow_Sprites[1,a].QueueMove(PhantomUtil.PhantomGetTimeMS(), 
				                                    new PhantomPoint(pFirePotGlow_Sprites[1,a].GetMidPosition().x, pFirePotGlow_Sprites[1,a].GetMidPosition().y + potWeightOffset), 500.0f);
			}
			
			pRightRings_Sprite.QueueMove(PhantomUtil.PhantomGetTimeMS(), 
			                             new PhantomPoint(pRightRings_Sprite.GetMidPosition().x, pRightRings_Sprite.GetMidPosition().y + potWeightOffset), 500.0f);
			
			shortScalesMoveSound.Play();
			
			// The count is saved before the three-pot check below, which must see the new value.
			DataAdapter.setInt(DataAdapter.Flag.SphinxRoomRightPotCount, DataAdapter.getInt(DataAdapter.Flag.SphinxRoomRightPotCount) + 1);
			
			Inventory.RemoveItem(Inventory.ItemID.firePot);
			
			
			if (DataAdapter.getInt(DataAdapter.Flag.SphinxRoomRightPotCount) >= 3) {
				
				// The same 1000 ms delayed, 1500 ms raise as on the left, ending at −260 px.
				pRightRings_Sprite.QueueMove(PhantomUtil.PhantomGetTimeMS()+1000.0f, 
				                             new PhantomPoint(pRightRings_Sprite.GetMidPosition().x, pRightRings_Sprite.GetMidPosition().y + potWeightOffset),
				                             new PhantomPoint(pRightRings_Sprite.GetMidPosition().x, -260.0f/SCREEN_HEIGHT),
				                             1500.0f);
				
				pRightRings_Sprite.QueuePlaySound(PhantomUtil.PhantomGetTimeMS()+1000.0f, scalesMoveSound);
				
				for (int a = 0; a < 3; a++) {
					pFirePot_Sprites[1,a].QueueMove(PhantomUtil.PhantomGetTimeMS()+1000.0f, 
					                                new PhantomPoint(pFirePot_Sprites[1,a].GetMidPosition().x, 
					                                                 pFirePot_Sprites[1,a].GetMidPosition().y + potWeightOffset),
					                                new PhantomPoint(pFirePot_Sprites[1,a].GetMidPosition().x, 
					                                                 pFirePot_Sprites[1,a].GetMidPosition().y - pRightRings_Sprite.GetMidPosition().y -(260.0f/SCREEN_HEIGHT)),
					                                1500.0f);
					
					pFirePotGlow_Sprites[1,a].QueueMove(PhantomUtil.PhantomGetTimeMS()+1000.0f, 
					                                    new PhantomPoint(pFirePotGlow_Sprites[1,a].GetMidPosition().x, pFirePotGlow_Sprites[1,a].GetMidPosition().y + potWeightOffset),
					                                    new PhantomPoint(pFirePotGlow_Sprites[1,a].GetMidPosition().x, pFirePotGlow_Sprites[1,a].GetMidPosition().y - pRightRings_Sprite.GetMidPosition().y -(260.0f/SCREEN_HEIGHT)),
					                                    1500.0f);
				}
				
				// The sphinx wakes just the same when the right scale is the last one filled.
				if (DataAdapter.getInt(DataAdapter.Flag.SphinxRoomLeftPotCount) >= 3) {
					sphinxVoiceSound.Play();
					PopupText.showPopup("The Sphinx has awakened...\n\nand speaks!", 2000.0f);
					PopupText.showPopup("I require an item.\nSolve this riddle by bringing me the item I require. Then receive your reward.", 1000.0f);
					PopupText.showPopup("Used to hide, to play or steal,\n One man from one more conceal,\n What makes a man another man,\n Until removed his face reveal?");
				}
				
			}
			
		}
		else {
			// Any other drop shows that item's own rejection text, including a pot on a full scale
			// or an item outside every region; a null item shows nothing.
			if (item != null)
				PopupText.showPopup(item.rejectionText);
		}
		
	} // onItemDragDropped
	
	/// <summary>
	/// Returns true when the tap was consumed. Regions are tested in order, so an earlier region
	/// takes priority over a later one it overlaps, such as the sphinx neck before the whole
	/// sphinx. While anything is animating, the method returns false at once.
	/// </summary>
	public override bool handleTap(float x, float y) {

		if (SomethingIsMoving())
			return false;
		
		// Scroll
		if (x > 0.268f
		    && y > 0.753f
		    && x < 0.401f
		    && y < 0.906f
		    && DataAdapter.getBool(DataAdapter.Flag.SphinxRoomNecklaceOn) 
		    && !DataAdapter.getBool(DataAdapter.Flag.SphinxRoomScrollTaken)) {
			
			// Picking up the scroll needs the necklace on and the scroll not yet taken. It adds
			// the paper to the inventory, saves the taken flag so loadResources keeps the paper
			// hidden, and hides the sprite immediately.
			PopupText.showPopup("You've gained an ornate piece of papyrus, Egyptian paper.", Inventory.InventoryFactory(Inventory.ItemID.paper).icon, true);
			Inventory.AddItem(Inventory.ItemID.paper);
			DataAdapter.setBool(DataAdapter.Flag.SphinxRoomScrollTaken, true);
			pPaper_Sprite.SetFadeLevel(0.0f);
			
			return true;  // Return true because we handled the input.
			
		}
		// Whip & Staff
		else if (x > 0.564f
		         && y > 0.755f
		         && x < 0.773f
		         && y < 0.926f
		         && DataAdapter.getBool(DataAdapter.Flag.SphinxRoomMaskOn) 
		         && !DataAdapter.getBool(DataAdapter.Flag.SphinxRoomWhipAndStaffTaken)) {
			
			// Same pattern for the reward released by the mask: the mask must be on and the item
			// not yet taken, and the flag is saved before the sprite is hidden.
			PopupText.showPopup("You pick up the rod and scepter. It is heavy and solid in your hands. What a feeling of power.", Inventory.InventoryFactory(Inventory.ItemID.whipAndStaff).icon, true);
			Inventory.AddItem(Inventory.ItemID.whipAndStaff);
			DataAdapter.setBool(DataAdapter.Flag.SphinxRoomWhipAndStaffTaken, true);
			pWhipAndStaff_Sprite.SetFadeLevel(0.0f);
			
			return true;
		}
		// Pillars
		else if ((x > 0.0f)
		         && (y > 0.0f)
		         && (x < 0.194f)
		         && (y < 0.548f)) {
			
			// This left-edge region is tested before the urns, so the strip where the two
			// rectangles meet (y 0.543 to 0.548) gets the pillar text.
			PopupText.showPopup("Nothing fancy here, just some pillars with wall sconces. " + 
			                    "Luckily they're providing light; otherwise you wouldn't be able to see.");
			
			return true;
		}
		// Urns
		else if (((x > 0.0449f)
		          && (y > 0.543f)
		          && (x < 0.144f)
		          && (y < 0.765f))
		         || ((x > 0.747f)
		             && (y > 0.593f)
		             && (x < 0.892f)
		             && (y < 0.8f))) {
			
			PopupText.showPopup("These look like some urns, nothing about them seems important.");
			
			return true;
		}
		else if ((x > 0.0f)
		         && (y > 0.75f)
		         && (x < 0.184f)
		         && (y < 0.998f)) {
			
			// The lower-left corner below the pillars.
			PopupText.showPopup("Nothing to see here, move along.");
			
			return true;
		}
		// Fire references
		else if ((x > 0.299f)
		         && (y > 0.41f)
		         && (x < 0.369f)
		         && (y < 0.596f)
		         || ((x > 0.604f)
		             && (y > 0.41f)
		             && (x < 0.676f)
		             && (y < 0.596f))) {
			
			// Because && binds tighter than ||, the first four comparisons form the left rectangle
			// and the parenthesized group the right one.
			PopupText.showPopup("Ooooh! Pretty!");
			
			return true;
		}
		// Also add a message for a missing firepot
		else if ((x >= 0.2105735f)
		    && (y >= 0.0f)
		    && (x < 0.3387097f)
		    && (y < 0.6480892f)
		    && (DataAdapter.getInt(DataAdapter.Flag.SphinxRoomLeftPotCount) < 3)) {
			// The two ring messages appear only while that side still lacks pots. Unlike the
			// branches above, they do not return, so the method ends with false.
			PopupText.showPopup("A set of beautifully crafted metal rings hanging down from the ceiling.");
		}
		else if ((x >= 0.6541219f)
		    && (y >= 0.0f)
		    && (x < 0.780466f)
		    && (y < 0.6480892f)
		    && (DataAdapter.getInt(DataAdapter.Flag.SphinxRoomRightPotCount) < 3)) {
			PopupText.showPopup("A set of beautifully crafted metal rings hanging down from the ceiling.");
		}
		
		// Sphinx Non-mask-Neck
		else if ((x >= (0.4563319f)) 
		         && (y >= 0.4788462f)
		         && (x < 0.5524017f)
		         && (y < 0.6192307f)
		         && !DataAdapter.getBool(DataAdapter.Flag.SphinxRoomNecklaceOn)) {
			// Checked before the wider sphinx region, so until the necklace is on, taps on the
			// neck area give this hint instead of the sphinx text.
			PopupText.showPopup("Something's missing. The sphinx would be so pretty if only he had some jewelry.");
			
			return true;
		}
		// Sphinx-Mask
		// Hot Spot #2
		else if ((x >= 0.42f) 
		         && (y >= 0.164f) 
		         && (x < 0.594f) 
		         && (y < 0.627f)) {		
			
			// The sphinx has come to life!
			if (DataAdapter.getInt(DataAdapter.Flag.SphinxRoomLeftPotCount) >= 3 
			    && DataAdapter.getInt(DataAdapter.Flag.SphinxRoomRightPotCount) >= 3 
			    && (!DataAdapter.getBool(DataAdapter.Flag.SphinxRoomMaskOn))
			    && (!DataAdapter.getBool(DataAdapter.Flag.SphinxRoomWhipAndStaffTaken)
			    || !DataAdapter.getBool(DataAdapter.Flag.SphinxRoomScrollTaken))) {
				// The riddle is repeated on tap once both scales are full, the mask is not yet on,
				// and at least one reward is still untaken; otherwise the general description is
				// shown. Either way this branch also ends at the final return false.
				sphinxVoiceSound.Play();
				PopupText.showPopup("The Sphinx has awakened...\n\nand speaks!");
				PopupText.showPopup("I require an item.\nSolve this riddle by bringing me the item I require. Then receive your reward.");
				PopupText.showPopup("Used to hide, to play or steal,\n One man from one more conceal,\n What makes a man another man,\n Until removed his face reveal?");
			} else {
				PopupText.showPopup("You find this massive, shimmering sphinx intriguing. The eyes mask intelligence.");
			}
		}
		
		// Reached by every branch that did not return earlier, including ones that showed a popup.
		return false;

	} // handleTap
	
} // SphinxRoomView
