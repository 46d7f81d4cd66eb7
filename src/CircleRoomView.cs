/// <summary>
/// Runs one puzzle room whose progress is kept in DataAdapter: how many scarabs sit on the table,
/// whether the rats are gone and whether the secret door is open. loadResources builds every
/// sprite, animation and sound and sets the starting pose from those values, so it must run before
/// Update, Draw or either input handler touches the fields. Update advances the animated sprites
/// and shows a one-time hint, and Draw paints the layers back to front. Taps and inventory drops
/// are ignored while any queued sprite action is still running. Otherwise they are tested against
/// fixed rectangles that change stored state and queue animations, show popup text or load another
/// view.
/// </summary>
public class CircleRoomView : PuzzleGameView {

    /// <summary>
    /// Shared atlas from which the hidden room, lever, scarab and trap door textures are all cut.
    /// </summary>
    private UnityEngine.Texture2D assetsTex2D;
    private UnityEngine.Texture2D RatPile000Texture, RatPile001Texture;

    // story state items
    private PhantomSprite bgSprite;
    private PhantomTexture pHiddenRoomD_Texture, pRatLever_Texture, pTrapDoor_Texture;
    private PhantomSprite pHiddenRoomD_Sprite, pRatLever_Sprite, pTrapDoor_Sprite;

    // puzzle pieces
    private PhantomTexture[] pScarab_Textures = new PhantomTexture[5];
    /// <summary>
    /// Slot ii is shown only when the stored scarab count exceeds ii, so the table fills from index
    /// 0 upward.
    /// </summary>
    private PhantomSprite[] pScarab_Sprites = new PhantomSprite[5];
    
    private PhantomTileMap ratPileTileMap;
    private AnimatingTileMap ratPileAnimation;
    private PhantomSprite ratPileSprite;

    private UnityEngine.Texture2D fireLoopTex2D;
    private PhantomTileMap fireLoopTileMap;
    /// <summary>
    /// Both fire animations read one tile map, but each gets its own AnimatingTileMap built with
    /// different arguments, so the two fires can advance separately.
    /// </summary>
    private AnimatingTileMap fireLoopAnimatingTileMap1, fireLoopAnimatingTileMap2;
    private PhantomSprite fireLoopSprite1, fireLoopSprite2;

    private PhantomSample placeCatSound;
    private PhantomSample placeObjectSound;
    private PhantomSample stoneActivateSound;
    private PhantomSample stoneLoopSound;
    private PhantomSample stoneStopSound;
    private PhantomSample travelFootstepsSound;

    public CircleRoomView(PuzzleSlotGame psg)
        : base(psg) { }

    public override void loadResources() {

        bgSprite = new PhantomSprite(new PhantomTexture((UnityEngine.Texture2D)UnityEngine.Resources.Load("Views/CircleRoom/Bg")));
        bgSprite.SetPosition(0, 0);

        // get assets texture
        assetsTex2D = (UnityEngine.Texture2D)UnityEngine.Resources.Load("Views/CircleRoom/Assets");

        // hidden room background
        pHiddenRoomD_Texture = new PhantomTexture(assetsTex2D, 0.1621093750f, 0.1647058824f, new PhantomRect(0.0078125000f, 0.0078125000f, 0.6484375000f, 0.4375000000f));

        //rat lever
        pRatLever_Texture = new PhantomTexture(assetsTex2D, 0.0693359375f, 0.2f, new PhantomRect(0.0078125f, 0.453125f, 0.27734375f, 0.53125f));

        // scarab assets
        pScarab_Textures[0] = new PhantomTexture(assetsTex2D, 0.0390625f, 0.05735294118f, new PhantomRect(0.81640625f, 0.1953125f, 0.15625f, 0.15234375f));
        pScarab_Textures[1] = new PhantomTexture(assetsTex2D, 0.046875f, 0.03970588235f, new PhantomRect(0.29296875f, 0.87890625f, 0.1875f, 0.10546875f));
        pScarab_Textures[2] = new PhantomTexture(assetsTex2D, 0.0361328125f, 0.0720588235f, new PhantomRect(0.6640625f, 0.1953125f, 0.14453125f, 0.19140625f));
        pScarab_Textures[3] = new PhantomTexture(assetsTex2D, 0.05078125f, 0.06764705882f, new PhantomRect(0.6640625f, 0.0078125f, 0.203125f, 0.1796875f));
        pScarab_Textures[4] = new PhantomTexture(assetsTex2D, 0.0517578125f, 0.03529411765f, new PhantomRect(0.48828125f, 0.87890625f, 0.20703125f, 0.09375f));

        //trap door
        pTrapDoor_Texture = new PhantomTexture(assetsTex2D, 0.142578125f, 0.1573529412f, new PhantomRect(0.29296875f, 0.453125f, 0.5703125f, 0.41796875f));

        // create sprites
        pHiddenRoomD_Sprite = new PhantomSprite(pHiddenRoomD_Texture);
        // The hidden room and the trap door get nearly the same centre, so the door sits over the
        // opening until it slides aside.
        pHiddenRoomD_Sprite.SetMidPosition(0.7548828f, 0.6514706f);

        pRatLever_Sprite = new PhantomSprite(pRatLever_Texture);
        pRatLever_Sprite.SetMidPosition(0.5019531f, 0.6897059f);

        for(int ii=0; ii<5; ii++) {
            pScarab_Sprites[ii] = new PhantomSprite(pScarab_Textures[ii]);
        }
        pScarab_Sprites[0].SetMidPosition(0.19042969f, 0.64485294f);
        // Scarabs 1, 3 and 4 are rotated before they are centred; the other two keep their texture
        // orientation.
        pScarab_Sprites[1].SetRotation(-90f);
        pScarab_Sprites[1].SetMidPosition(0.27685547f, 0.63529414f);
        pScarab_Sprites[2].SetMidPosition(0.18896484f, 0.85514706f);
        pScarab_Sprites[3].SetRotation(-90f);
        pScarab_Sprites[3].SetMidPosition(0.24121094f, 0.8147059f);
        pScarab_Sprites[4].SetRotation(-90f);
        pScarab_Sprites[4].SetMidPosition(0.27929688f, 0.8448529f);

        // This has to run after all five scarab sprites exist, because it touches every array
        // slot.
        UpdateScarabVisibility();

        pTrapDoor_Sprite = new PhantomSprite(pTrapDoor_Texture);
        pTrapDoor_Sprite.SetMidPosition(0.75f, 0.65f);
        // When the door was opened in an earlier visit, the lever and door are set straight to
        // their end pose. The 40 degree rotation and x of 0.88 match the end values that handleTap
        // animates toward, so a reloaded room looks the same as one that just finished the
        // animation.
        if(DataAdapter.getBool(DataAdapter.Flag.circleRoomSecretDoorOpen)) {
            pRatLever_Sprite.SetRotation(40f);
            pTrapDoor_Sprite.SetMidPosition(0.88f, pTrapDoor_Sprite.GetMidPosition().y);
        }

        // Resource Initialization
        RatPile000Texture = (UnityEngine.Texture2D)UnityEngine.Resources.Load("Views/CircleRoom/RatPile.000");
        RatPile001Texture = (UnityEngine.Texture2D)UnityEngine.Resources.Load("Views/CircleRoom/RatPile.001");

        // Create Rat Pile
        ratPileTileMap = new PhantomTileMap(RatPile000Texture, 0.390625f, 0.1882353f, 400f, 128f, 2, 8, 0, 1024f, 1024f);
        // Appends the second rat pile sheet to the same tile map, so the looping animation built
        // next can take frames from both textures.
        ratPileTileMap.AddTexture(RatPile001Texture, 2, 8, 1024f, 1024f);
        ratPileAnimation = new AnimatingTileMap(ratPileTileMap, 0, 31, 15f, true);
        ratPileSprite = new PhantomSprite(ratPileAnimation);
        ratPileSprite.SetMidPosition(0.5f, 0.69779414f);
        // The animation is queued to start at the current time, so the pile is moving as soon as
        // the room appears.
        ratPileSprite.QueueStartAnimation(PhantomUtil.PhantomGetTimeMS());

        if (DataAdapter.getBool(DataAdapter.Flag.circleRoomRatsGone)) {
            // Once the rats are gone the sprite is kept and still updated and drawn, but at zero
            // fade it is not visible.
            ratPileSprite.SetFadeLevel(0f);
        }

        // Create Fire
        fireLoopTex2D = (UnityEngine.Texture2D)UnityEngine.Resources.Load("Textures/FireLoop.000");
        fireLoopTileMap = new PhantomTileMap(fireLoopTex2D, 0.0625f, 0.3764706f, 64f, 256f, 16, 3, 0, 1024f, 1024f);
        fireLoopAnimatingTileMap1 = new AnimatingTileMap(fireLoopTileMap, 0, 47, 30f, true);
        fireLoopSprite1 = new PhantomSprite(fireLoopAnimatingTileMap1);
        fireLoopSprite1.QueueStartAnimation(PhantomUtil.PhantomGetTimeMS());
        fireLoopSprite1.SetScale(0.75f);
        fireLoopSprite1.SetMidPosition(0.2685547f, 0.43529412f);
        // This animation is built with a different start argument and rate from the first, and the
        // sprite is mirrored below, so the two fires do not look identical.
        fireLoopAnimatingTileMap2 = new AnimatingTileMap(fireLoopTileMap, 20, 47, 32f, true, 0f, 0, 0);
        fireLoopSprite2 = new PhantomSprite(fireLoopAnimatingTileMap2);
        fireLoopSprite2.QueueStartAnimation(PhantomUtil.PhantomGetTimeMS());
        fireLoopSprite2.SetScale(0.75f);
        fireLoopSprite2.SetMidPosition(0.7324219f, 0.43529412f);
        fireLoopSprite2.SetHorizontalFlip(true);

        // Create Sounds
        placeCatSound = new PhantomSample(true);
        placeCatSound.LoadSound("Sounds/PlaceCat");
        placeObjectSound = new PhantomSample(true);
        placeObjectSound.LoadSound("Sounds/PlaceObject");
        stoneActivateSound = new PhantomSample(true);
        stoneActivateSound.LoadSound("Sounds/StoneActivate");
        stoneLoopSound = new PhantomSample(true);
        stoneLoopSound.LoadSound("Sounds/StoneMoveLoop");
        stoneStopSound = new PhantomSample(true);
        stoneStopSound.LoadSound("Sounds/StoneMoveStop");
        travelFootstepsSound = new PhantomSample(true);
        travelFootstepsSound.LoadSound("Sounds/TravelFootsteps");
    }

    /// <summary>
    /// Example: a stored count of 3 shows slots 0, 1 and 2 and hides 3 and 4; 0 hides all; any
    /// count of 5 or more shows all five.
    /// </summary>
    protected void UpdateScarabVisibility()
    {
        for (int ii = 0; ii < 5; ii++) {
            if (DataAdapter.getInt(DataAdapter.Flag.circleRoomScarabCount) > ii) {
                pScarab_Sprites[ii].SetVisible(true);
            } else {
                pScarab_Sprites[ii].SetVisible(false);
            }
        }
    }

    public override void Update() {
        ratPileSprite.Update();
        pTrapDoor_Sprite.Update();
        pRatLever_Sprite.Update();
        fireLoopSprite1.Update();
        fireLoopSprite2.Update();

        // The flag is stored right after the popup, so the hint appears only on the first Update
        // that finds it unset.
        if (!DataAdapter.getBool(DataAdapter.Flag.circleRoomScarabExplained)) {
            PopupText.showPopup("Find a place in this room to use a scarab.", 3500f);
            DataAdapter.setBool(DataAdapter.Flag.circleRoomScarabExplained, true);
        }
    }

    /// <summary>
    /// The hidden room and the trap door are drawn before the background, so the background and
    /// every later sprite paint over them; the fires come last and sit on top.
    /// </summary>
    public override void Draw() {
        pHiddenRoomD_Sprite.Draw();
        pTrapDoor_Sprite.Draw();
        bgSprite.Draw();
        pRatLever_Sprite.Draw();
        ratPileSprite.Draw();
        for (int ii = 0; ii < 5; ii++) {
            pScarab_Sprites[ii].Draw();
        }

        fireLoopSprite1.Draw();
        fireLoopSprite2.Draw();
    }

    /// <summary>
    /// Shared guard for both input handlers. The rat pile is tested with ActionsQueueEmpty instead
    /// of ActionsComplete, so only its pending queue counts, such as the fade started by a cat
    /// drop.
    /// </summary>
    private bool SomethingIsMoving() {
        if (!pHiddenRoomD_Sprite.ActionsComplete()) { return true; }
        if (!pRatLever_Sprite.ActionsComplete()) { return true; }
        for (int ii = 0; ii < 5; ii++) {
            if (!pScarab_Sprites[ii].ActionsComplete()) { return true; }
        }
        if (!pTrapDoor_Sprite.ActionsComplete()) { return true; }
        if (!ratPileSprite.ActionsQueueEmpty()) { return true; }

        return false; /* default, allow sprite tap */
    }

    public override bool handleTap(float x, float y) {

		// A blocked tap returns false, which is the same result as a tap that hits nothing.
		if(SomethingIsMoving()) { return false; }

        // hit detection
        // trap door
        if (DataAdapter.getBool(DataAdapter.Flag.circleRoomRatsGone) && !DataAdapter.getBool(DataAdapter.Flag.circleRoomSecretDoorOpen)
            && x > 0.4620321f && y > 0.5855705f && x < 0.5422460f && y < 0.7164429f) {
            // Timeline from tap time t: the lever turns from 0 to 40 degrees over 1000 ms. At
            // t+1500 the door starts moving to x 0.88 at speed 0.25 and the stone loop starts.
            // QueueMoveAtSpeed returns the move duration, so if it were 600 the loop fades over
            // 500 ms from t+2100 and the stop sound plays then.
            stoneActivateSound.Play();
            pRatLever_Sprite.QueueRotation(PhantomUtil.PhantomGetTimeMS(), 1000f, 0f, 40f);
            float moveTime = pTrapDoor_Sprite.QueueMoveAtSpeed(PhantomUtil.PhantomGetTimeMS() + 1500f,
                new PhantomPoint(0.88f, pTrapDoor_Sprite.GetMidPosition().y), 0.25f);
            pTrapDoor_Sprite.QueuePlaySound(PhantomUtil.PhantomGetTimeMS() + 1500f, stoneLoopSound, true);
            pTrapDoor_Sprite.QueueFadeOutSound(PhantomUtil.PhantomGetTimeMS() + 1500f + moveTime, 500f, stoneLoopSound, false);
            pTrapDoor_Sprite.QueuePlaySound(PhantomUtil.PhantomGetTimeMS() + 1500f + moveTime, stoneStopSound);

            // The flag is stored at once, before the animation ends, so a reload mid-animation
            // still gets the end pose from loadResources.
            DataAdapter.setBool(DataAdapter.Flag.circleRoomSecretDoorOpen, true);
            return true;
        }

        // rat pile
        if (x > 0.3369175f && y > 0.6210191f && x < 0.6854839f && y < 0.7675159f && !DataAdapter.getBool(DataAdapter.Flag.circleRoomRatsGone)) {
            PopupText.showPopup("Gross! I bet the left behind food supplies attracted the rats.");
            return true;
        }
		
		// scarab table
		if (x > 0.117f && y > 0.50f && x < 0.313f && y < 0.912f) {
            if (DataAdapter.getInt(DataAdapter.Flag.circleRoomScarabCount) > 4) {
                mainGame.loadView("TicTacToe");
                return true;
            } else {
                PopupText.showPopup("What an interesting table. It looks like some kind of ancient game board. But somethings seems to be missing...");
                return true;
            }
        }

        // secret doorway
        if (DataAdapter.getBool(DataAdapter.Flag.circleRoomSecretDoorOpen) && x > 0.672f && y > 0.57f && x < 0.804f && y < 0.725f) {
            travelFootstepsSound.Play();
            mainGame.loadView("SarcophagusRoomB", false);
            return true;
        }

        // mummies on the wall
        if (x > 0.105f && y > 0.245f && x < 0.175f && y < 0.465f
            || x > 0.472f && y > 0.352f && x < 0.530f && y < 0.514f
            || x > 0.609f && y > 0.296f && x < 0.691f && y < 0.523f) {
            PopupText.showPopup("There are mummies... on the wall");
            return true;
        }

        // hidden limestone lip
        if (x > 0.320f && y > 0.865f && x < 0.402f && y < 0.985f || x > 0.662f && y > 0.802f && x < 0.769f && y < 0.957f) {
            PopupText.showPopup("Signs of disturbance. You aren't the only person to be in this tomb recently.");
            return true;
        }
	
		// food supplies
        if (x > 0.762f && y > 0.725f && x < 0.861f && y < 0.850f) {
            PopupText.showPopup("Bags of old, rotting supplies. Whoever was here must have given up and just left in a hurry to leave their food supplies behind.");
            return true;
        }

        // No rectangle matched, so the tap is reported as not handled.
        return false;
    }

    // Handle Inventory Drop
    public override void onItemDragDropped(InventoryItem item, float x, float y) {
		// No movement when something else is moving
		if(SomethingIsMoving()) { return; }
		// scarab table
		if (x > 0.117f && y > 0.50f && x < 0.313f && y < 0.912f && item.name == "scarab") {
            // Each scarab drop adds one to the stored count, takes one scarab out of the inventory
            // and redraws the table. Example: with four placed, the fifth drop makes the count 5
            // and loads TicTacToe.
            placeObjectSound.Play();
            DataAdapter.setInt(DataAdapter.Flag.circleRoomScarabCount, DataAdapter.getInt(DataAdapter.Flag.circleRoomScarabCount) + 1);
            Inventory.RemoveItem(Inventory.ItemID.scarab);
            UpdateScarabVisibility();
            if(DataAdapter.getInt(DataAdapter.Flag.circleRoomScarabCount) == 5) {
                mainGame.loadView("TicTacToe");
            }
            // Only the first placed scarab shows these two popups, one after the other.
            if (DataAdapter.getInt(DataAdapter.Flag.circleRoomScarabCount) == 1) {
                PopupText.showPopup("The scarab fits perfectly on this table. You can move the scarab into a grid etched in the top. " + 
                    "Why would a scarab fit perfectly into what looks like an ancient game board?");
                PopupText.showPopup("Looks like you need more scarabs. Return to the slot machine and spin for more.\n\nGood luck!");
            }
        } else if (x > 0.3369175f && y > 0.6210191f && x < 0.6854839f && y < 0.7675159f && item.name == "cat" && !DataAdapter.getBool(DataAdapter.Flag.circleRoomRatsGone)) {
            // The cat removes the rats: the pile fades to zero over 500 ms, the flag is stored and
            // the cat leaves the inventory, after which the trap door tap becomes live.
            placeCatSound.Play();
            ratPileSprite.QueueFade(PhantomUtil.PhantomGetTimeMS(), 0f, 500f);
            DataAdapter.setBool(DataAdapter.Flag.circleRoomRatsGone, true);
            Inventory.RemoveItem(Inventory.ItemID.cat);
        } else {
            // Any drop that fits neither target, such as a scarab outside the table or a cat after
            // the rats are gone, shows the item's own rejection text.
            if(item != null) {
                PopupText.showPopup(item.rejectionText);
            }
        }
    }
}
