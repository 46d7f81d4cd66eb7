/*
 * Shows a locked hallway door that, once opened with the key, gives access to several other views.
 * Before tutorialDoorOpen is set, taps on the door give hints and dropping the key on it slides
 * the door up, saves the flag and queues story popups. After that, taps on hallway regions play
 * footsteps and load other views. The door sprite is drawn between a back hallway texture and the
 * front walls, so the walls frame it. Input is ignored while the door is still moving.
 */
using UnityEngine;

public class Door4View : PuzzleGameView
{
    /// <summary>
    /// Three source textures: the door atlas, the hallway drawn behind the door, and the front
    /// walls drawn over it.
    /// </summary>
    protected Texture2D Door4AssetsTexture;
    protected Texture2D Door4BackHallwayTexture;
    protected Texture2D Door4FrontWallsTexture;

    private const int SCREEN_WIDTH = 1024;
    private const int SCREEN_HEIGHT = 680;

    protected PhantomTexture foregroundTexture;
    protected PhantomTexture backgroundTexture;
    protected PhantomTexture doorTexture;

    protected PhantomSprite doorSprite;

    protected PhantomSample keySound;
    protected PhantomSample travelFootstepsSound;

    public Door4View(PuzzleSlotGame psg) : base(psg) { }

    public override void loadResources()
    {
        // load textures and textureslices
        Door4AssetsTexture = (Texture2D)Resources.Load("Views/Door4/Door4Assets");
        Door4BackHallwayTexture = (Texture2D)Resources.Load("Views/Door4/Door4BackHallway");
        Door4FrontWallsTexture = (Texture2D)Resources.Load("Views/Door4/Door4FrontWalls");

        foregroundTexture = new PhantomTexture(Door4FrontWallsTexture);
        backgroundTexture = new PhantomTexture(Door4BackHallwayTexture);
        // The door slice is cut from near the atlas's top-left corner and drawn at 0.5078125 by
        // 0.68529412.
        doorTexture = new PhantomTexture(Door4AssetsTexture, 
                                         0.5078125f, 0.68529412f, 
                                         new PhantomRect(
                                            0.001953125f,
                                            0.003906250f,
                                            0.5078125f,
                                            0.91015625f));

        doorSprite = new PhantomSprite(doorTexture);
        // When the door is already open, it is placed at x 1.5, outside the 0–1 range the other
        // positions use, so it is not seen.
        if (DataAdapter.getBool(DataAdapter.Flag.tutorialDoorOpen))
        {
            doorSprite.SetMidPosition(1.5f, 0.5f);
        }
        else
        {
            doorSprite.SetMidPosition(0.5f, 0.5f);
        }

        keySound = new PhantomSample(true);
        keySound.LoadSound("Sounds/UseKey");
        travelFootstepsSound = new PhantomSample(true);
        travelFootstepsSound.LoadSound("Sounds/TravelFootsteps");
    }

    public override void releaseResources()
    {

    }


    public override void Update()
    {
        doorSprite.Update();
    }

    /// <summary>
    /// Background first, then the door, then the front walls, so the walls cover the door's edges.
    /// </summary>
    public override void Draw()
    {
        backgroundTexture.DrawMid(0.5f, 0.5f, null);
       
        doorSprite.Draw();

        foregroundTexture.DrawMid(0.5f, 0.5f, null);
    }

    /// <summary>
    /// Only the door sprite gets queued actions in this view.
    /// </summary>
    private bool SomethingIsMoving()
    {
        if (!doorSprite.ActionsComplete()) return true;
        return false;
    }

    public override bool handleTap(float x, float y)
    {
        if (SomethingIsMoving()) { return false; }

        // With the door open, each of the five hallway regions plays footsteps and loads a
        // different view; the regions are tested in order and the first match wins.
        if (DataAdapter.getBool(DataAdapter.Flag.tutorialDoorOpen))
        {
            if (x > 0.440f && y > 0.404f &&
                x < 0.555f && y < 0.565f)
            {
                travelFootstepsSound.Play();
                mainGame.loadView("RaDoor", false);
                return true;
            }
            else if(x > 0.354f && y > 0.375f &&
                x < 0.402f && y < 0.637f)
            {
                travelFootstepsSound.Play();
                mainGame.loadView("MayanRoom", false);
                return true;
            }
            else if(x > 0.402f && y > 0.419f &&
                x < 0.439f && y < 0.587f)
            {
                travelFootstepsSound.Play();
                mainGame.loadView("SphinxRoom", false);
                return true;
            }
            else if (x > 0.563f && y > 0.412f &&
                x < 0.597f && y < 0.609f)
            {
                travelFootstepsSound.Play();
                mainGame.loadView("CircleRoom", false);
                return true;
            }
            else if (x > 0.626f && y > 0.385f &&
                x < 0.672f && y < 0.689f)
            {
                travelFootstepsSound.Play();
                mainGame.loadView("SarcophagusRoomA", false);
                return true;
            }
        }
        else
        {
            // Click on the door's keyhole...
            if (x > 0.475f && y > 0.571f &&
                x < 0.525f && y < 0.721f)
            {
                // The keyhole box lies inside the symbol box, which lies inside the wall box, so
                // the smallest matching region wins; a tap at (0.5, 0.6) is in all three and shows
                // the keyhole text.
                PopupText.showPopup("That's the largest keyhole you've ever seen!");
                return true;
            }
            // Click on symbol of door
            else if (x > 0.380f && y > 0.241f &&
                     x < 0.603f && y < 0.749f)
            {
                PopupText.showPopup("It seems like that ankh symbol is everywhere down here.");
                return true;
            }
            // Click on right wall
            else if (x > 0.253f && y > 0.156f &&
                     x < 0.742f && y < 0.841f)
            {
                PopupText.showPopup("This door is locked, there must be some way to get the key for it.");
                return true;
            }
        }

        return false;
    }
    
    /// <summary>
    /// Opens the door only when it is still closed, the dropped item is named "key" and the drop
    /// falls inside the door area; any other non-null drop shows the item's rejection text.
    /// </summary>
    public override void onItemDragDropped(InventoryItem item, float x, float y)
	{
        if (SomethingIsMoving()) { return; }

        if (!DataAdapter.getBool(DataAdapter.Flag.tutorialDoorOpen) &&
            item.name == "key" &&
            x > 0.253f && y > 0.159f &&
            x < 0.742f && y < 0.843f)
        {
            keySound.Play();

            // The door slides to y -0.3 at speed 0.25 starting now, and the returned value sets
            // the dust particle's timing.
            float whoosh = doorSprite.QueueMoveAtSpeed(PhantomUtil.PhantomGetTimeMS(),
                new PhantomPoint(0.5f, -0.3f), 0.25f);
            mainGame.QueueDustParticle(PhantomUtil.PhantomGetTimeMS(), whoosh);

            // Saving the flag switches handleTap to the hallway navigation regions and makes
            // loadResources place the door off screen on later visits.
            DataAdapter.setBool(DataAdapter.Flag.tutorialDoorOpen);
            Inventory.RemoveItem(Inventory.ItemID.key);

            // The popups are shown in call order; the first also receives 3500f.
            PopupText.showPopup("The Huge Key obviously fit into " +
                "the Huge Keyhole on the locked door that blocked off the rest " +
                "of the tomb.  After a difficult key-turning, the lock's tumblers " +
                "groaned and vibrated the entire time, the door swung open.", 3500f);

            PopupText.showPopup("You initially expected just another tomb chamber, but what was revealed " +
                "was a long corridor with several more exits in it and " +
                "a large door with glittering gemstones and " +
                "jackal-headed men engraved on it.");

            PopupText.showPopup("Uncle Morty has to be down here somewhere.");

            DataAdapter.setBool(DataAdapter.Flag.promptCircleRoomClick);
            // promptCircleRoomClick is saved before the arrow popup that points toward the map.
            PopupText.showArrowLeftDownPopup(
                "View the map again.", 600f, 0.28f, 0.73f);
        }
        // No item, or incorrect item was dropped here, give rejection
        else if (item != null)
        {
            // Also reached when the key is dropped outside the door area or after the door is
            // already open.
            PopupText.showPopup(item.rejectionText);
        }
     
	}
}
