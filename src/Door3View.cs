/*
 * Runs a door puzzle where three inventory items must be dropped onto a door before a timed
 * opening sequence plays and the game moves to the ending. Each placement is saved as a
 * DataAdapter flag and shown by making the matching sprite visible, so loadResources can rebuild
 * the scene from saved flags. When the third item lands, CheckForDoorOpen queues fades, moves and
 * clip animations and sets door3Opened. Update then waits until SomethingIsMoving reports every
 * queued action finished before loading EndingSequence. Taps and drops are ignored while anything
 * is still animating. loadResources must run first, since every sprite and sound used elsewhere is
 * created there.
 */
using UnityEngine;

public class Door3View : PuzzleGameView
{
    /// <summary>
    /// Atlas that all seven Door3Assets slices are cut from; AlignRevealTexture is a second source
    /// used whole for the alien and in part for the top rays.
    /// </summary>
    private Texture2D Door3AssetsTexture;
    private Texture2D AlignRevealTexture;
    /// <summary>
    /// The 1024:680 ratio is the one that links each Door3Assets slice's rect height to its drawn
    /// height in loadResources.
    /// </summary>
    private const float SCREEN_WIDTH = 1024f;
    private const float SCREEN_HEIGHT = 680f;

    PhantomTexture pChinPiece_Texture;
    PhantomTexture pDoor3_Texture;
    PhantomTexture pDoor3LightRays_Texture;
    PhantomTexture pDoor3Staff_Texture;
    PhantomTexture pHeadDress_Texture;
    PhantomTexture pLAnibusEyes_Texture;
    PhantomTexture pRAnibusEyes_Texture;
    PhantomTexture pAlien_Texture;
    PhantomTexture raysTopTexture;

    /// <summary>
    /// Sprites are positioned in loadResources; the door, the placed items, rays, eyes and alien
    /// also receive queued actions in CheckForDoorOpen.
    /// </summary>
    PhantomSprite pChinPiece_Sprite;
    PhantomSprite pDoor3_Sprite;
    PhantomSprite pDoor3LightRays_Sprite;
    PhantomSprite pDoor3Staff_Sprite;
    PhantomSprite pHeadDress_Sprite;
    PhantomSprite pLAnibusEyes_Sprite;
    PhantomSprite pRAnibusEyes_Sprite;
    PhantomSprite pAlien_Sprite;
    PhantomSprite bgSprite;
    PhantomSprite fgSprite;
    PhantomSprite raysTopSprite;

    /// <summary>
    /// Both samples are loaded once in loadResources; placeObjectSound plays on every accepted drop
    /// and activateRPSSound only when the door starts opening.
    /// </summary>
    PhantomSample placeObjectSound;
    PhantomSample activateRPSSound;

    public Door3View(PuzzleSlotGame psg) : base(psg) { }

    public override void loadResources()
    {
        Door3AssetsTexture = (Texture2D)Resources.Load("Views/Door3/Door3Assets");
        AlignRevealTexture = (Texture2D)Resources.Load("Views/Door3/AlignReveal");

        // For each Door3Assets slice the second argument equals the rect width and the third is
        // the rect height scaled by 1024/680, e.g. 0.028320312 × 1024 / 680 ≈ 0.04264706.
        pChinPiece_Texture = new PhantomTexture(Door3AssetsTexture, 0.12500f, 0.04264706f, new PhantomRect(0.765625f, 0.17578125f, 0.125f, 0.028320312f));
        pDoor3_Texture = new PhantomTexture(Door3AssetsTexture, 0.5078125f, 0.68529412f, new PhantomRect(0f, 0.53808594f, 0.5078125f, 0.45507812f));
        pDoor3LightRays_Texture = new PhantomTexture(Door3AssetsTexture, 0.47851562f, 0.80735296f, new PhantomRect(0f, 0f, 0.47851562f, 0.5361328f));
        pDoor3Staff_Texture = new PhantomTexture(Door3AssetsTexture, 0.23046875f, 0.2617647f, new PhantomRect(0.765625f, 0f, 0.23046875f, 0.17382812f));
        pHeadDress_Texture = new PhantomTexture(Door3AssetsTexture, 0.25390625f, 0.28529412f, new PhantomRect(0.5097656f, 0f, 0.25390625f, 0.18945312f));
        pLAnibusEyes_Texture = new PhantomTexture(Door3AssetsTexture, 0.0703125f, 0.064705886f, new PhantomRect(0.5097656f, 0.19140625f, 0.0703125f, 0.04296875f));
        pRAnibusEyes_Texture = new PhantomTexture(Door3AssetsTexture, 0.072265625f, 0.066176474f, new PhantomRect(0.8925781f, 0.17578125f, 0.072265625f, 0.043945312f));
        pAlien_Texture = new PhantomTexture(AlignRevealTexture);
        raysTopTexture = new PhantomTexture(AlignRevealTexture, 1f, 0.1502357f, new PhantomRect(0f, 0f, 1f, 0.1502357f));

        // Background and foreground are full textures centred at (0.5, 0.5).
        bgSprite = new PhantomSprite(new PhantomTexture((Texture2D)Resources.Load("Views/Door3/Door3FrtWalls")));
        bgSprite.SetMidPosition(0.5f, 0.5f);

        fgSprite = new PhantomSprite(new PhantomTexture((Texture2D)Resources.Load("Views/Door3/Fg")));
        fgSprite.SetMidPosition(0.5f, 0.5f);

        pChinPiece_Sprite = new PhantomSprite(pChinPiece_Texture);
        // The chin piece and headdress are rotated -90 degrees when drawn.
        pChinPiece_Sprite.SetRotation(-90f);
        pChinPiece_Sprite.SetMidPosition(0.49560547f, 0.5264706f);
        // Visibility follows the saved flags, so an item placed on an earlier visit is already
        // shown when the view is rebuilt.
        if (!DataAdapter.getBool(DataAdapter.Flag.door3DwAwrPlaced))
        {
            pChinPiece_Sprite.SetVisible(false);
        }
        pDoor3_Sprite = new PhantomSprite(pDoor3_Texture);
        pDoor3_Sprite.SetMidPosition(0.5f, 0.48529412f);
        pDoor3LightRays_Sprite = new PhantomSprite(pDoor3LightRays_Texture);
        pDoor3LightRays_Sprite.SetMidPosition(0.4921875f, 0.48308823f);
        // Light rays, both eyes, the alien and the top rays start at fade level 0 and stay
        // invisible until CheckForDoorOpen fades them in.
        pDoor3LightRays_Sprite.SetFadeLevel(0f);
        pDoor3Staff_Sprite = new PhantomSprite(pDoor3Staff_Texture);
        pDoor3Staff_Sprite.SetMidPosition(0.48046875f, 0.6691176f);
        if (!DataAdapter.getBool(DataAdapter.Flag.door3StaffPlaced))
        {
            pDoor3Staff_Sprite.SetVisible(false);
        }
        pHeadDress_Sprite = new PhantomSprite(pHeadDress_Texture);
        pHeadDress_Sprite.SetRotation(-90f);
        pHeadDress_Sprite.SetMidPosition(0.49121094f, 0.40882352f);
        if (!DataAdapter.getBool(DataAdapter.Flag.door3HeadDressPlaced))
        {
            pHeadDress_Sprite.SetVisible(false);
        }
        pLAnibusEyes_Sprite = new PhantomSprite(pLAnibusEyes_Texture);
        pLAnibusEyes_Sprite.SetMidPosition(0.20019531f, 0.07647059f);
        pLAnibusEyes_Sprite.SetFadeLevel(0f);
        pRAnibusEyes_Sprite = new PhantomSprite(pRAnibusEyes_Texture);
        pRAnibusEyes_Sprite.SetMidPosition(0.7998047f, 0.07573529f);
        pRAnibusEyes_Sprite.SetFadeLevel(0f);
        pAlien_Sprite = new PhantomSprite(pAlien_Texture);
        pAlien_Sprite.SetMidPosition(0.5f, 0.5f);
        pAlien_Sprite.SetFadeLevel(0f);
        raysTopSprite = new PhantomSprite(raysTopTexture);
        raysTopSprite.SetMidPosition(0.5f, 0.75609237f);
        raysTopSprite.SetFadeLevel(0f);

        placeObjectSound = new PhantomSample(true);
        placeObjectSound.LoadSound("Sounds/PlaceObject");
        activateRPSSound = new PhantomSample(true);
        activateRPSSound.LoadSound("Sounds/ActivateRPS");
    }

    /// <summary>
    /// Advances every sprite's queued actions each frame, then checks whether the opening sequence
    /// has finished.
    /// </summary>
    public override void Update()
    {
        
        bgSprite.Update();
        pDoor3_Sprite.Update();
        fgSprite.Update();
        pChinPiece_Sprite.Update();
        pDoor3LightRays_Sprite.Update();
        pDoor3Staff_Sprite.Update();
        pHeadDress_Sprite.Update();
        pLAnibusEyes_Sprite.Update();
        pRAnibusEyes_Sprite.Update();
        pAlien_Sprite.Update();
        raysTopSprite.Update();

        // door3Opened is set at the start of the sequence, so the level change waits here until
        // all queued moves and fades are complete.
        if (DataAdapter.getBool(DataAdapter.Flag.door3Opened) && !SomethingIsMoving())
        {
            DataAdapter.setInt(DataAdapter.Flag.lastArea, 0);
            mainGame.SetNextLevel("EndingSequence");
        }
    }

    /// <summary>
    /// Draw order is back to front: placed items go under fgSprite, while the light rays, eyes and
    /// alien are drawn over it.
    /// </summary>
    public override void Draw()
    {
        bgSprite.Draw();
        pDoor3_Sprite.Draw();
        pChinPiece_Sprite.Draw();
        pDoor3Staff_Sprite.Draw();
        pHeadDress_Sprite.Draw();
        fgSprite.Draw();
        pDoor3LightRays_Sprite.Draw();
        raysTopSprite.Draw();
        pLAnibusEyes_Sprite.Draw();
        pRAnibusEyes_Sprite.Draw();
        pAlien_Sprite.Draw();
    }

    /// <summary>
    /// True while any of the nine animated sprites still has unfinished queued actions; bgSprite
    /// and fgSprite are not checked because nothing is queued on them.
    /// </summary>
    private bool SomethingIsMoving()
    {
        if (!pDoor3_Sprite.ActionsComplete()) return true;
        if (!pChinPiece_Sprite.ActionsComplete()) return true;
        if (!pDoor3Staff_Sprite.ActionsComplete()) return true;
        if (!pHeadDress_Sprite.ActionsComplete()) return true;
        if (!pDoor3LightRays_Sprite.ActionsComplete()) return true;
        if (!raysTopSprite.ActionsComplete()) return true;
        if (!pLAnibusEyes_Sprite.ActionsComplete()) return true;
        if (!pRAnibusEyes_Sprite.ActionsComplete()) return true;
        if (!pAlien_Sprite.ActionsComplete()) return true;

        return false;
    }

    /// <summary>
    /// Shows flavour text for hotspots and returns true when a tap was handled, false when
    /// something is moving or no hotspot matched.
    /// </summary>
    public override bool handleTap(float x, float y)
    {
        if (SomethingIsMoving()) { return false; }

        // Clicked ankh on left
        if (x > 0.086f && y > 0.500f && x < 0.163f && y < 0.701f)
        {
            // The ankh box lies inside the left statue box, so it must be tested first; a tap at
            // (0.12, 0.6) falls in both and shows this text.
            PopupText.showPopup("The ankh is an Egyptian symbol of course, but " +
                                "it seems to have special meaning in this tomb under the pyramid.");
            return true;
        }
        else if ((x > 0.098f && y > 0.005f && x < 0.283f && y < 0.931f) ||
            (x > 0.709f && y > 0.005f && x < 0.874f && y < 0.931f))
        {
            PopupText.showPopup("Those are some big statues. Jackal headed creatures play a " +
                                "prominent role in much of Egypt's mythology.");
            return true;
        }
        else if (x > 0.317f && y > 0.179f && x < 0.684f && y < 0.804f &&
                (!DataAdapter.getBool(DataAdapter.Flag.door3StaffPlaced)) &&
                (!DataAdapter.getBool(DataAdapter.Flag.door3DwAwrPlaced)) &&
                (!DataAdapter.getBool(DataAdapter.Flag.door3HeadDressPlaced)))
        {
            // The door hint is only offered while none of the three items has been placed.
            PopupText.showPopup("There's something about this door that gives you an uncomfortable, eerie feeling... very ominous.");
            return true;
        }

        return false;
    }

    /// <summary>
    /// Accepts one of three items, each only inside its own drop box and only if not already
    /// placed; a repeated or wrong item, or a drop outside its box, falls through to the item's
    /// rejection text.
    /// </summary>
    public override void onItemDragDropped(InventoryItem item, float x, float y)
	{
        if (SomethingIsMoving()) { return; }

        // Cane and Whip
        if( x >= 0.3715651f && y >= 0.5302548f && x < 0.5961768f && y < 0.8025478f && 
            item.itemId == Inventory.ItemID.whipAndStaff && !DataAdapter.getBool(DataAdapter.Flag.door3StaffPlaced) )
        {
            placeObjectSound.Play();
            // The flag is set before CheckForDoorOpen so the check counts this placement.
            DataAdapter.setBool(DataAdapter.Flag.door3StaffPlaced, true);
            Inventory.RemoveItem(Inventory.ItemID.whipAndStaff);
            pDoor3Staff_Sprite.SetVisible(true);
            // The hint popups are skipped when this placement completed the set and the door
            // sequence started.
            if (!CheckForDoorOpen())
            {
                PopupText.showPopup("The chamber behind this statue must be important, " +
                            "perhaps Uncle Morty is in it.");
                PopupText.showPopup("It was quite a challenge to find the Rod and Scepter, " +
                            "and it appears you need even more items. " +
                            "You'd better hurry, something awful could be happening.");
            }
        }
        else if (x >= 0.4731183f && y >= 0.4347134f && x < 0.5137395f && y < 0.6210191f &&
            item.itemId == Inventory.ItemID.chinPiece && !DataAdapter.getBool(DataAdapter.Flag.door3DwAwrPlaced))
        {
            placeObjectSound.Play();
            // The chin-piece box overlaps both other boxes; the item id decides which branch
            // applies.
            DataAdapter.setBool(DataAdapter.Flag.door3DwAwrPlaced, true);
            Inventory.RemoveItem(Inventory.ItemID.chinPiece);
            pChinPiece_Sprite.SetVisible(true);
            if (!CheckForDoorOpen())
            {
                PopupText.showPopup("You slide the false beard into place as you wonder about Uncle Morty. " +
                    "Will you ever find him? ");
            }
        }
        // Golden Headdress
        else if (x >= 0.390681f && y >= 0.2308917f && x < 0.5830346f && y < 0.6050956f &&
            item.itemId == Inventory.ItemID.headdress && !DataAdapter.getBool(DataAdapter.Flag.door3HeadDressPlaced))
        {
            placeObjectSound.Play();
            // Same order as the other branches: flag, inventory removal, visibility, then the
            // completion check.
            DataAdapter.setBool(DataAdapter.Flag.door3HeadDressPlaced, true);
            Inventory.RemoveItem(Inventory.ItemID.headdress);
            pHeadDress_Sprite.SetVisible(true);
            if (!CheckForDoorOpen())
            {
                PopupText.showPopup("The Golden Headdress is obviously priceless, but instead of being treasure " +
                    "it appears that it is used as part of a complicated locking mechanism for this door.");
            }
        }
        // No item, or incorrect item was dropped here, give rejection
        else if (item != null)
        {
            // Reached for an already-placed item as well as for a wrong item or a drop outside
            // every box.
            PopupText.showPopup(item.rejectionText);
        }
     
	}

    /// <summary>
    /// Returns false and changes nothing unless all three flags are set; otherwise queues the whole
    /// opening timeline relative to the current time, marks the door opened and returns true.
    /// </summary>
    protected bool CheckForDoorOpen()
    {
        if (DataAdapter.getBool(DataAdapter.Flag.door3StaffPlaced) &&
            DataAdapter.getBool(DataAdapter.Flag.door3DwAwrPlaced) &&
            DataAdapter.getBool(DataAdapter.Flag.door3HeadDressPlaced))
        {
            // Timeline from now: rays and eyes fade in over 0–500 ms and out over 1000–1500 ms,
            // the alien and top rays fade in at 1750–2000 ms, and the door and items start rising
            // at 2000 ms.
            activateRPSSound.Play();

            // Flash Rays
            pDoor3LightRays_Sprite.QueueFade(PhantomUtil.PhantomGetTimeMS(), 0.0f, 1.0f, 500f);
            pLAnibusEyes_Sprite.QueueFade(PhantomUtil.PhantomGetTimeMS(), 0.0f, 1.0f, 500f);
            pRAnibusEyes_Sprite.QueueFade(PhantomUtil.PhantomGetTimeMS(), 0.0f, 1.0f, 500f);
            // These fade-outs are queued behind the fade-ins on the same sprites, starting 1000 ms
            // after them.
            pDoor3LightRays_Sprite.QueueFade(PhantomUtil.PhantomGetTimeMS() + 1000f, 1.0f, 0.0f, 500f);
            pLAnibusEyes_Sprite.QueueFade(PhantomUtil.PhantomGetTimeMS() + 1000f, 1.0f, 0.0f, 500f);
            pRAnibusEyes_Sprite.QueueFade(PhantomUtil.PhantomGetTimeMS() + 1000f, 1.0f, 0.0f, 500f);

            // Door moves up
            float whenstop = pDoor3_Sprite.QueueMoveAtSpeed(
                PhantomUtil.PhantomGetTimeMS() + 2000f,
                new PhantomPoint(0.5f, -0.1882353f), 0.5f);

            // The door rises from y 0.48529412 to -0.1882353, a distance of 0.6735294; the
            // whenstop value returned by that move is passed to the dust particle and the second
            // alien clip so both are tied to the door's movement.
            mainGame.QueueDustParticle(PhantomUtil.PhantomGetTimeMS() + 2000f, whenstop);

            // Objects up
            pChinPiece_Sprite.QueueMoveAtSpeed(PhantomUtil.PhantomGetTimeMS() + 2000f, new PhantomPoint(pChinPiece_Sprite.GetMidPosition().x, pChinPiece_Sprite.GetMidPosition().y - 0.6735294f), 0.5f);
            // Each item moves up by 0.6735294 from where it sits, the same distance, start time
            // and speed as the door, so the items stay on it.
            pDoor3Staff_Sprite.QueueMoveAtSpeed(PhantomUtil.PhantomGetTimeMS() + 2000f, new PhantomPoint(pDoor3Staff_Sprite.GetMidPosition().x, pDoor3Staff_Sprite.GetMidPosition().y - 0.6735294f), 0.5f);
            pHeadDress_Sprite.QueueMoveAtSpeed(PhantomUtil.PhantomGetTimeMS() + 2000f, new PhantomPoint(pHeadDress_Sprite.GetMidPosition().x, pHeadDress_Sprite.GetMidPosition().y - 0.6735294f), 0.5f);

            // pAlien fades in, clips will expand up, inside and revealed, slide
            pAlien_Sprite.QueueFade(PhantomUtil.PhantomGetTimeMS() + 1750f, 0.0f, 1.0f, 250f);
            // Only the second clip component changes: it holds at 0.8312102 for the first 250 ms,
            // then goes to 0.1502357, the same fraction as the raysTop slice height.
            pAlien_Sprite.QueueAnimatedClip(PhantomUtil.PhantomGetTimeMS() + 1750f, new PhantomRect(0f, 0.8312102f, 0f, 0f), new PhantomRect(0f, 0.8312102f, 0f, 0f), 250f);
            pAlien_Sprite.QueueAnimatedClip(PhantomUtil.PhantomGetTimeMS() + 2000f, new PhantomRect(0f, 0.8312102f, 0f, 0f), new PhantomRect(0f, 0.1502357f, 0f, 0f), whenstop);

            raysTopSprite.QueueFade(PhantomUtil.PhantomGetTimeMS() + 1750f, 0.0f, 1.0f, 250f);
            // The top rays move from y 0.75609237 to 0.07511785, starting at the same moment and
            // speed as the door.
            raysTopSprite.QueueMoveAtSpeed(PhantomUtil.PhantomGetTimeMS() + 2000f, new PhantomPoint(0.5f, 0.07511785f), 0.5f);

            // Saved here, so Update switches to the ending once SomethingIsMoving returns false.
            DataAdapter.setBool(DataAdapter.Flag.door3Opened, true);

            return true;
        }

        return false;
    }

     
}
