/*
 * Shows a door room with two animated fires, statues, pots and a key that can be collected once.
 * The key sprites are drawn only after bigKeyActivated is set, and they are faded out for good
 * once tunzKeyAwarded is set. Tapping the key adds it to the inventory and queues guidance popups.
 * Tapping the door area, or dropping coins on it, moves on to the Tunzamunny level, while other
 * taps show descriptive popups. loadResources also shows first-visit and key prompts based on
 * stored flags.
 */
using UnityEngine;

public class TunzDoorView : PuzzleGameView {
  /// <summary>
  /// Reference screen size used to turn the 128-pixel key art into a normalized scale: 128/1024 =
  /// 0.125 wide and 128/680 ≈ 0.188 high.
  /// </summary>
  private const float SCREEN_WIDTH = 1024.0f;
  private const float SCREEN_HEIGHT = 680.0f;

  PhantomSprite bgSprite;

  Texture2D keyTex2D;
  PhantomTexture keyTex;
  PhantomSprite keySprite;

  Texture2D keyGlowTex2D;
  PhantomSprite keyGlowSprite;
  PhantomSineAlphaModifier keyGlowSpriteModifier;

  Texture2D fireLoopTex2D;
  PhantomTileMap fireLoopTileMap;
  AnimatingTileMap fireLoopAnimatingTileMap1;
  AnimatingTileMap fireLoopAnimatingTileMap2;
  PhantomSprite fireLoopSprite1;
  PhantomSprite fireLoopSprite2;

  public TunzDoorView(PuzzleSlotGame psg)
    : base(psg) {
  }

  public override void loadResources() {
    bgSprite = new PhantomSprite(new PhantomTexture((Texture2D)Resources.Load("Views/TunzDoor/Bg")));
    bgSprite.SetPosition(0, 0);

    keyTex2D = (Texture2D)(Resources.Load("Views/TunzDoor/Key"));
    keySprite = new PhantomSprite(new PhantomTexture(keyTex2D));
    keySprite.SetXScale(128.0f / SCREEN_WIDTH);
    keySprite.SetYScale(128.0f / SCREEN_HEIGHT);
    keySprite.SetMidPosition(0.58f, 0.85f);

    // The glow copy sits exactly over the key, and Update drives its alpha each frame through
    // keyGlowSpriteModifier.
    keyGlowTex2D = (Texture2D)(Resources.Load("Views/TunzDoor/KeyBlink"));
    keyGlowSprite = new PhantomSprite(new PhantomTexture(keyGlowTex2D));
    keyGlowSprite.SetXScale(128.0f / SCREEN_WIDTH);
    keyGlowSprite.SetYScale(128.0f / SCREEN_HEIGHT);
    keyGlowSprite.SetMidPosition(0.58f, 0.85f);

    keyGlowSpriteModifier = new PhantomSineAlphaModifier(1000.0f, 1.0f, 0.0f);

    // Once the key has been taken, both sprites stay at fade level 0 on later loads.
    if (DataAdapter.getBool(DataAdapter.Flag.tunzKeyAwarded)) {
      keySprite.SetFadeLevel(0);
      keyGlowSprite.SetFadeLevel(0);
    }

    fireLoopTex2D = (Texture2D)(Resources.Load("Textures/FireLoop.000"));
    fireLoopTileMap = new PhantomTileMap(fireLoopTex2D, 64.0f / 1024.0f, 64.0f / 170.0f, 64.0f, 256.0f, 16, 3, 0, SCREEN_WIDTH, SCREEN_WIDTH);

    // Both fires share one tile map. The second starts at a different frame, runs at a slightly
    // different rate and is mirrored, so the pair does not animate in step.
    fireLoopAnimatingTileMap1 = new AnimatingTileMap(fireLoopTileMap, 0, 47, 30.0f, true);
    fireLoopSprite1 = new PhantomSprite(fireLoopAnimatingTileMap1);
    fireLoopSprite1.QueueStartAnimation(PhantomUtil.PhantomGetTimeMS());
    fireLoopSprite1.SetScale(1.4f);
    fireLoopSprite1.SetMidPosition(0.3671875f, 0.5264706f);

    fireLoopAnimatingTileMap2 = new AnimatingTileMap(fireLoopTileMap, 20, 47, 32.0f, true, 0, 0, 0); // offset by 20 frames
    fireLoopSprite2 = new PhantomSprite(fireLoopAnimatingTileMap2);
    fireLoopSprite2.QueueStartAnimation(PhantomUtil.PhantomGetTimeMS());
    fireLoopSprite2.SetScale(1.4f);
    fireLoopSprite2.SetMidPosition(0.6328125f, 0.5264706f);
    fireLoopSprite2.SetHorizontalFlip(true);

    // The exploration hint appears only before the visited flag is set, and the flag is set on
    // every load.
    if (!DataAdapter.getBool(DataAdapter.Flag.tunzamunnyRoomVisited)) {
      PopupText.showPopup("Exploring the environment is part of the adventure!  Make sure to click everywhere to learn about the tomb and collect items that might be hidden in the scenery.", 2000.0f);
    }
    DataAdapter.setBool(DataAdapter.Flag.tunzamunnyRoomVisited, true);

    // The key prompt requires the scarab-drop explanation to have been seen, and keyPickupPrompted
    // limits it to one showing.
    if (DataAdapter.getBool(DataAdapter.Flag.tunzExplainedScarabDrop) && !DataAdapter.getBool(DataAdapter.Flag.keyPickupPrompted)) {
      PopupText.showArrowRightPopup("Pick up the key.", 800, 0.32f, 0.83f);
      DataAdapter.setBool(DataAdapter.Flag.keyPickupPrompted, true);
    }
  }

  public override void Update() {
    fireLoopSprite1.Update();
    fireLoopSprite2.Update();
    keySprite.Update();
    keyGlowSprite.Update();
    keyGlowSpriteModifier.Update(keyGlowSprite);
  }

  public override void Draw() {
    bgSprite.Draw();
    fireLoopSprite1.Draw();
    fireLoopSprite2.Draw();

    // Key and glow are drawn only after bigKeyActivated is set; after pickup they are still drawn,
    // but at fade level 0.
    if (DataAdapter.getBool(DataAdapter.Flag.bigKeyActivated)) {
      keySprite.Draw();
      keyGlowSprite.Draw();
    }
  }

  /// <summary>
  /// Regions are normalized screen fractions. The door is checked first, and the key needs
  /// bigKeyActivated with no prior award, so it can be taken once. Only door and key taps return
  /// true; statue and pot taps show text and return false.
  /// </summary>
  public override bool handleTap(float x, float y) {
    if (x > 0.432f && y > 0.251f && x < 0.550f && y < 0.72f) {
      mainGame.SetNextLevel("Tunzamunny");
      return true;
    }
    else if (x > 0.523f && y > 0.781f && x < 0.644f && y < 0.911f && DataAdapter.getBool(DataAdapter.Flag.bigKeyActivated) && !DataAdapter.getBool(DataAdapter.Flag.tunzKeyAwarded)) {
      keySprite.SetFadeLevel(0);
      keyGlowSprite.SetFadeLevel(0);
      Inventory.AddItem(Inventory.ItemID.key);
      DataAdapter.setBool(DataAdapter.Flag.tunzKeyAwarded);
      DataAdapter.setBool(DataAdapter.Flag.promptDoorClick, true);
      PhantomSprite keyIcon = Inventory.InventoryFactory(Inventory.ItemID.key, 1).icon;
      PopupText.showPopup("You picked up a key!\n\nIt has been added to your inventory on the right.", keyIcon, true);
      PopupText.showPopup("What can this key be used for?\n\nPerhaps it opens something.", keyIcon, false);
      PopupText.showPopup("Once items are in your inventory, you can click on them to learn more about them, and you can click and drag them to other places in the environment to solve puzzles.");
      PopupText.showArrowLeftDownPopup("Click to view the map.", 600f, 0.28f, 0.73f);
      return true;
    }
    else if ((x > 0.326f && y > 0.315f && x < 0.404f && y < 0.700f)
          || (x > 0.594f && y > 0.315f && x < 0.658f && y < 0.700f)) {
      PopupText.showPopup("Pretty statues!");
    }

    // Checked independently of the chain above, so a tap in the area shared with the left statue
    // box (x 0.326–0.343, y 0.492–0.700) shows both popups.
    if ((x > 0.171f && y > 0.492f && x < 0.343f && y < 0.867f)
          || (x > 0.672f && y > 0.511f && x < 0.831f && y < 0.890f)) {
      PopupText.showPopup("Some of these pots appear to be canopic jars, others seem nothing more than decoration. You're sure they aren't important.");
    }

    return false;
  }

  /// <summary>
  /// Uses the same rectangle as the door tap. Any other item or drop point shows the item's
  /// rejection text.
  /// </summary>
  public override void onItemDragDropped(InventoryItem item, float x, float y) {
    if (item.itemId == Inventory.ItemID.coins &&
        x > 0.432f && y > 0.251f && x < 0.550f && y < 0.72f) {
      mainGame.SetNextLevel("Tunzamunny");
    }
    else if(item != null) {
      PopupText.showPopup(item.rejectionText);
    }
  }
}
