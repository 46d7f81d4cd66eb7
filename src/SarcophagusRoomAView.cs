/*
 * Draws one room from a background and an atlas of overlay sprites, and turns taps into an item
 * pickup or descriptive popups. loadResources must run first. It builds every texture and sprite,
 * then reads saved flags so the rock and the one visible sarcophagus sprite match progress. Update
 * and Draw then pass through to those sprites, and handleTap ignores input while any overlay still
 * has queued actions. Taking the rock writes its flag, so a later loadResources keeps the rock
 * hidden.
 */
using UnityEngine;

public class SarcophagusRoomAView : PuzzleGameView
{
		/// <summary>
		/// Atlas shared by all overlay textures; each PhantomTexture below cuts a region out of it.
		/// </summary>
		Texture2D AssetsTexture;
		PhantomSprite bgSprite;
		PhantomTexture pRock_Texture;
		PhantomTexture pSarClosedHideClosed_Texture;
		PhantomTexture pSarClosedHideOpen_Texture;
		PhantomTexture pSarOpenHideOpen_Texture;
		PhantomSprite pRock_Sprite;
		PhantomSprite pSarClosedHideClosed_Sprite;
		PhantomSprite pSarClosedHideOpen_Sprite;
		PhantomSprite pSarOpenHideOpen_Sprite;

		public SarcophagusRoomAView (PuzzleSlotGame psg) : base (psg)
		{
		}

		public override void loadResources()
		{
				AssetsTexture = (Texture2D)Resources.Load("Views/SarcophagusRoomA/Assets");
				bgSprite = new PhantomSprite (new PhantomTexture((Texture2D)Resources.Load ("Views/SarcophagusRoomA/Bg")));
				bgSprite.SetPosition (0f, 0f);

            
				// Atlas rectangles are pixel values divided by 1024; for example, the rock's
				// rectangle is (2, 654, 102, 224) over 1024.
				pRock_Texture = new PhantomTexture(AssetsTexture, 102f / 1024f, 0.16470589f, new PhantomRect(2f / 1024f, 654f / 1024f, 102f / 1024f, 224f / 1024f));
                               
				// The three sarcophagus textures have the same size and sit side by side in the
				// atlas at x = 2, 254 and 506, each 250 wide.
				pSarClosedHideClosed_Texture = new PhantomTexture(AssetsTexture, 250f / 1024f, 0.475f, new PhantomRect(506f / 1024f, 4f / 1024f, 250f / 1024f, 646f / 1024f));
				pSarClosedHideOpen_Texture = new PhantomTexture(AssetsTexture, 250f / 1024f, 0.475f, new PhantomRect(254f / 1024f, 4f / 1024f, 250f / 1024f, 646f / 1024f));
				pSarOpenHideOpen_Texture = new PhantomTexture(AssetsTexture, 250f / 1024f, 0.475f, new PhantomRect(2f / 1024f, 4f / 1024f, 250f / 1024f, 646f / 1024f));

				pRock_Sprite = new PhantomSprite (pRock_Texture);
				pRock_Sprite.SetRotation (-90f);
				pRock_Sprite.SetMidPosition (714f / 1024f, 0.8235294f);

				if (DataAdapter.getBool(DataAdapter.Flag.sarcophagusRoomRockTaken))
						pRock_Sprite.SetVisible (false);

				// All three sarcophagus sprites share one mid position, so whichever one is
				// visible appears in the same spot.
				pSarClosedHideClosed_Sprite = new PhantomSprite (pSarClosedHideClosed_Texture);
				pSarClosedHideClosed_Sprite.SetMidPosition (0.53515625f, 0.56544117647059f);

				pSarClosedHideOpen_Sprite = new PhantomSprite (pSarClosedHideOpen_Texture);
				pSarClosedHideOpen_Sprite.SetMidPosition (0.53515625f, 0.56544117647059f);

				pSarOpenHideOpen_Sprite = new PhantomSprite (pSarOpenHideOpen_Texture);
				pSarOpenHideOpen_Sprite.SetMidPosition (0.53515625f, 0.56544117647059f);

				// Exactly one sarcophagus sprite ends up visible. sarcophagusRoomSarcophagusOpen
				// wins over circleRoomSecretDoorOpen when both are set, and with neither set the
				// first sprite shows.
				if (DataAdapter.getBool(DataAdapter.Flag.sarcophagusRoomSarcophagusOpen))
				{
						pSarClosedHideClosed_Sprite.SetVisible (false);
						pSarClosedHideOpen_Sprite.SetVisible (false);
						pSarOpenHideOpen_Sprite.SetVisible (true);
				}
				else if (DataAdapter.getBool(DataAdapter.Flag.circleRoomSecretDoorOpen))
				{
						pSarClosedHideClosed_Sprite.SetVisible (false);
						pSarClosedHideOpen_Sprite.SetVisible (true);
						pSarOpenHideOpen_Sprite.SetVisible (false);
				}
				else
				{
						pSarClosedHideClosed_Sprite.SetVisible (true);
						pSarClosedHideOpen_Sprite.SetVisible (false);
						pSarOpenHideOpen_Sprite.SetVisible (false);
				}
		}

		/// <summary>
		/// Only the four overlays are updated here; the background is drawn but never updated.
		/// </summary>
		public override void Update ()
		{
				pRock_Sprite.Update ();
				pSarClosedHideClosed_Sprite.Update ();
				pSarClosedHideOpen_Sprite.Update ();
				pSarOpenHideOpen_Sprite.Update ();
		}

		public override void Draw ()
		{
				// The background goes first so every overlay is painted over it.
				bgSprite.Draw ();
				pRock_Sprite.Draw ();
				pSarClosedHideClosed_Sprite.Draw ();
				pSarClosedHideOpen_Sprite.Draw ();
				pSarOpenHideOpen_Sprite.Draw ();
		}

		/// <summary>
		/// True while any of the four overlay sprites still has unfinished queued actions; the
		/// background is not checked.
		/// </summary>
		private bool SomethingIsMoving()
		{
				if (!pRock_Sprite.ActionsComplete())
						return true;

				if (!pSarClosedHideClosed_Sprite.ActionsComplete())
						return true;
				if (!pSarClosedHideOpen_Sprite.ActionsComplete())
						return true;
				if (!pSarOpenHideOpen_Sprite.ActionsComplete())
						return true;

				return false;
		}

		public override bool handleTap (float x, float y)
		{
				// Returning false while sprites move drops the tap instead of holding it for
				// later.
				if (SomethingIsMoving())
						return false;

				// Region checks run in order and the first match returns true, so earlier boxes
				// win where they overlap. The rock box (x 0.646–0.742, y 0.729–0.884) surrounds
				// the sprite's mid point at 714/1024 ≈ 0.697, 0.824. It stops matching once the
				// flag is set.
				if (x > 0.6460573476703f && y > 0.72929936305732f && x < 0.7419354838709f && y < 0.88375796178344f && !DataAdapter.getBool(DataAdapter.Flag.sarcophagusRoomRockTaken))
				{
						pRock_Sprite.SetVisible(false);
						// Setting the flag as well as hiding the sprite keeps the rock gone when
						// loadResources runs again.
						DataAdapter.setBool(DataAdapter.Flag.sarcophagusRoomRockTaken, true);
						Inventory.AddItem(Inventory.ItemID.rock);
            PopupText.showPopup("What an interesting rock. Maybe you should keep it.", Inventory.InventoryFactory(Inventory.ItemID.rock, 1).icon, true);
						return true;
				}

				// This box overlaps the wall box below, for instance at (0.5, 0.5). Because it is
				// checked first, the rubble message is the one shown there.
				if(x > 0.485f && y > 0.462f && x < 0.659f && y < 0.663f)
				{
						PopupText.showPopup("There's something big and shiny back there. It might hold " +
						"more clues to finding Uncle Morty, but your path is blocked by all this rubble. " +
						"You can't reach it.");
						return true;
				}


				if (x > 0.208f && y > 0.672f && x < 0.580f && y < 0.781f || x > 0.558f && y > 0.672f && x < 0.848f && y < 0.818f)
				{
						PopupText.showPopup("Hmm... these pillars have blocked off the rest of the room.");
						return true;
				}


				if (x > 0.123f && y > 0.832f && x < 0.900f && y < 0.980f)
				{
						PopupText.showPopup("It almost looks like there was a scuffle here with all of the broken pottery lying around.");
						return true;
				}


				// Only answers once the secret door flag is set. Where it overlaps the rubble box
				// (x above 0.485, y above 0.462), the rubble message wins.
				if (x > 0.417f && y > 0.347f && x < 0.554f && y < 0.663f && DataAdapter.getBool(DataAdapter.Flag.circleRoomSecretDoorOpen))
				{
						PopupText.showPopup("The other end of a secret passage you opened in the circular chamber.");
						return true;
				}

				// The broad wall box is checked last, as a catch-all for the upper part of the
				// scene.
				if (x > 0.104f && y > 0.088f && x < 0.837f && y < 0.670f)
				{
							PopupText.showPopup("Ancient Egyptians were amazing artists, and their wall paintings all had meaning. The walls themselves tell a story.");
						return true;
				}

				// Returns false when no box matched.
				return false;
		}

		public override void onItemDragDropped (InventoryItem item, float x, float y)
		{
            // Every non-null item gets its own rejection text; no item is accepted in this room.
            if (item != null)
            {
                PopupText.showPopup(item.rejectionText);
            }
		}
}
