/*
 * Shows a sealed door scene that opens when an emerald is dropped into its indentation, and
 * afterwards serves as the entrance to the RichesofRaSlotGame level. loadResources builds the
 * sprites and restores the open layout when the persisted RaDoorOpen flag is set. Update and Draw
 * run each frame. handleTap answers taps with hint popups or the level change, and
 * onItemDragDropped reacts to dropped inventory items. Both input handlers first check
 * SomethingIsMoving, so nothing reacts while the door is sliding, and the RaDoorOpen flag decides
 * which hit boxes are live.
 */
using UnityEngine;

public class RaDoorView : PuzzleGameView
{
    /// <summary>
    /// Set only when the emerald is placed during this session. Draw shows the emerald only while
    /// this is true, so after a reload with the door already open the emerald stays hidden.
    /// </summary>
    private bool emeraldIn = false;

    private Texture2D assetsTex2D;
    private PhantomTexture pEmerald_Texture;
    private PhantomTexture pGemDoor_Texture;

    private PhantomSprite pEmerald_Sprite;
    private PhantomSprite pGemDoor_Sprite;
    private PhantomSprite bgSprite;
    private PhantomSprite fgSprite;

    Texture2D fireLoopTex2D;
    PhantomTileMap fireLoopTileMap;
    AnimatingTileMap fireLoopAnimatingTileMap1;
    AnimatingTileMap fireLoopAnimatingTileMap2;
    PhantomSprite fireLoopSprite1;
    PhantomSprite fireLoopSprite2;

    PhantomSample placeObjectSound;

    public RaDoorView(PuzzleSlotGame psg) : base(psg)
    {

    }
    
    /**
     * loads any needed art assets or other assets for the view
     */
    public override void loadResources()
    {

        assetsTex2D = (Texture2D)Resources.Load("Views/RaDoor/Assets");
        
        // The two size values are divided by the 1024×680 screen, while the source rectangle in
        // the atlas is divided by 1024 on both axes.
        pEmerald_Texture = new PhantomTexture(assetsTex2D, 40f / 1024f, 41f / 680f, new PhantomRect(536f / 1024f, 4f / 1024f, 40 / 1024f, 82f / 1024f));
        pGemDoor_Texture = new PhantomTexture(assetsTex2D, 532f / 1024f, 475f / 680f, new PhantomRect(2f / 1024f, 4f / 1024f, 532f / 1024f, 950f / 1024f));

        pEmerald_Sprite = new PhantomSprite(pEmerald_Texture);
        // 521.5/680 ≈ 0.767 lies inside the indentation hit box (y 0.71 to 0.795) that handleTap
        // and onItemDragDropped use.
        pEmerald_Sprite.SetMidPosition(0.5f, 521.5f / 680f);
        
        pGemDoor_Sprite = new PhantomSprite(pGemDoor_Texture);
        pGemDoor_Sprite.SetMidPosition(0.5f, 0.5f);

        bgSprite = new PhantomSprite(new PhantomTexture((Texture2D)Resources.Load("Views/RaDoor/Bg")));
        bgSprite.SetPosition(0, 0);

        fgSprite = new PhantomSprite(new PhantomTexture((Texture2D)Resources.Load("Views/RaDoor/Fg")));
        fgSprite.SetPosition(0, 0);

        // Restores the open layout from the persisted flag. 1.152 is the same door target that the
        // emerald drop slides it to.
        if (DataAdapter.getBool(DataAdapter.Flag.RaDoorOpen))
        {
            pGemDoor_Sprite.SetMidPosition(0.5f, 1.152f);
            pEmerald_Sprite.SetFadeLevel(0f);
        }

        fireLoopTex2D = (Texture2D)Resources.Load("Textures/FireLoop.000");
        fireLoopTileMap = new PhantomTileMap(fireLoopTex2D, 64f / 1024f, 256f / 680f, 64f, 256f, 16, 3, 0, 1024f, 1024f);

        // Both flames share one tile map but start at different frames (0 and 20) and run at 30
        // and 32, so they don't flicker in step.
        fireLoopAnimatingTileMap1 = new AnimatingTileMap(fireLoopTileMap, 0, 47, 30f, true);
        fireLoopSprite1 = new PhantomSprite(fireLoopAnimatingTileMap1);
        fireLoopSprite1.QueueStartAnimation(PhantomUtil.PhantomGetTimeMS());
        fireLoopSprite1.SetScale(1.4f);
        fireLoopSprite1.SetMidPosition(162f / 1024f, 260f / 680f);

        fireLoopAnimatingTileMap2 = new AnimatingTileMap(fireLoopTileMap, 20, 47, 32f, true, 0f, 0, 0);
        fireLoopSprite2 = new PhantomSprite(fireLoopAnimatingTileMap2);
        fireLoopSprite2.QueueStartAnimation(PhantomUtil.PhantomGetTimeMS());
        fireLoopSprite2.SetScale(1.4f);
        fireLoopSprite2.SetMidPosition(862f / 1024f, 260f / 680f);
        // Mirrored so the right flame faces the left one. 162/1024 ≈ 0.158 and 862/1024 ≈ 0.842
        // fall inside the two torch tap boxes.
        fireLoopSprite2.SetHorizontalFlip(true);

        placeObjectSound = new PhantomSample(true);
        placeObjectSound.LoadSound("Sounds/PlaceObject");

    }

    public override void Update()
    {
        fireLoopSprite1.Update();
        fireLoopSprite2.Update();

        pGemDoor_Sprite.Update();
        pEmerald_Sprite.Update();
    }

    /// <summary>
    /// Layer order is background, door, emerald, then the foreground over them, with the flames
    /// drawn last on top.
    /// </summary>
    public override void Draw()
    {
        bgSprite.Draw();
        pGemDoor_Sprite.Draw();
        if (emeraldIn)
        {
            pEmerald_Sprite.Draw();
        }
        fgSprite.Draw();

        fireLoopSprite1.Draw();
        fireLoopSprite2.Draw();
    }

    /// <summary>
    /// True while the door or the emerald still has queued actions. This keeps taps and drops from
    /// firing again during the slide.
    /// </summary>
    private bool SomethingIsMoving()
    {
        if (!pGemDoor_Sprite.ActionsComplete())
        {
            return true;
        }
        if (!pEmerald_Sprite.ActionsComplete())
        {
            return true;
        }
        return false;
    }

    /**
     * handles the user tapping on the view
     * a tip bubble will be displayed that has a description of what was tapped (gentle reminders)
     */
    public override bool handleTap(float x, float y)
    {
        // Returning false leaves the tap unhandled while the door moves.
        if (SomethingIsMoving())
        {
            return false;
        }

        if ( DataAdapter.getBool(DataAdapter.Flag.RaDoorOpen))
        {
            if ( x > 0.432f && y > 0.26f && x < 0.564f && y < 0.724f)
            {
                mainGame.SetNextLevel("RichesofRaSlotGame");
                return true;
            } 
        }
        else
        {
            // Checks run from the smallest box to the largest. The whole-door box contains the
            // indentation, eye and jackal boxes, so checking it earlier would hide their messages.
            if ( x > 0.47f && y > 0.71f && x < 0.526f && y < 0.795f)
            {
                PopupText.showPopup("That's a curiously shaped indentation.");
                return true;
            }
            else if (x > 0.415f && y > 0.213f && x < 0.577f && y < 0.393f)
            {
                PopupText.showPopup("The Eye of Ra was an ancient Egyptian symbol of protection, health, and royal power. Many pharaohs used this symbol.");
                return true;
            }
            else if (((x > 0.297f && y > 0.257f && x < 0.424f && y < 0.747f) || ( x > 0.583f && y > 0.257f && x < 0.699f && y < 0.747f)))
            {
                PopupText.showPopup("These jackal-headed men look like the Egyptian god Anubis.");
                return true;
            }
            else if ( x > 0.251f && y > 0.181f && x < 0.74f && y < 0.857f)
            {
                PopupText.showPopup("This is quite an elaborate door. It's so elaborate, as a matter of fact, that you aren't sure how to open it.");
                return true;
            }
        }

        // Torch boxes are checked in both door states. The title banner below reacts only while
        // the door is closed.
        if ( (x > 0.122f && y > 0.141f && x < 0.208f && y < 0.908f ) || (x > 0.807f && y > 0.141f && x < 0.886f && y < 0.908f) )
        {
            PopupText.showPopup("These aren't normal torches, these are full on stand lamps. Somebody wanted this area lit very well.");
            return true;
        }
       
        if (x > 0.279f && y > 0.017f && x < 0.733f && y < 0.139f && !DataAdapter.getBool(DataAdapter.Flag.RaDoorOpen))
        {
            PopupText.showPopup("The Riches of Ra! Perhaps there's treasure beyond this door!");
            return true;
        }

        return false;
    }

    public override void onItemDragDropped(InventoryItem item, float x, float y)
    {
        if ( SomethingIsMoving())
        {
            return;
        }

        // With the door open, dropping coins on the same doorway box that handleTap uses enters
        // the slot level.
        if ( DataAdapter.getBool(DataAdapter.Flag.RaDoorOpen) && item.itemId == Inventory.ItemID.coins && x > 0.432f && y > 0.26f && x < 0.564f && y < 0.724f)
        {
            mainGame.SetNextLevel("RichesofRaSlotGame");
            return;
        }
        else if (!DataAdapter.getBool(DataAdapter.Flag.RaDoorOpen) && x > 0.47f && y > 0.71f && x < 0.526f && y < 0.795f && item.itemId == Inventory.ItemID.emerald)
        {
            
            placeObjectSound.Play();
            // Door and emerald shift by about the same amount (0.5→1.152 and 0.767→1.418, roughly
            // +0.65) at the same speed, so the emerald rides along with the door. endTime from the
            // door move sets when the dust effect ends.
            float endTime = pGemDoor_Sprite.QueueMoveAtSpeed(PhantomUtil.PhantomGetTimeMS(), new PhantomPoint(0.5f, 1.152f), 0.25f);
            pEmerald_Sprite.QueueMoveAtSpeed(PhantomUtil.PhantomGetTimeMS(), new PhantomPoint(0.5f, 1.4181f), 0.25f);
            mainGame.QueueDustParticle(PhantomUtil.PhantomGetTimeMS(), endTime);
            // Persisting the flag makes later loads start with the door open and switches
            // handleTap to its open-door box.
            DataAdapter.setBool(DataAdapter.Flag.RaDoorOpen);
            emeraldIn = true;
            Inventory.RemoveItem(Inventory.ItemID.emerald);
            return;

        }
        
        
        // Fail case if the statement was never triggered:
        if (item != null)
        {
			// Any other drop shows the item's own rejection text.
			PopupText.showPopup(item.rejectionText);
        }
    }

}
