/*
 * Draws the sarcophagus end of the room and runs its one puzzle. Dropping the ankh on the lid
 * queues a timed animation with sounds that opens the sarcophagus, after which a tap can take the
 * chin piece. loadResources builds the sprites and sounds and uses saved flags to place the ankh
 * and lid either at their starting spots or where the opening animation leaves them. handleTap and
 * onItemDragDropped both ignore input while any overlay has queued actions, which covers the whole
 * opening sequence. The open flag is written when the animation is queued, not when it ends.
 */
using UnityEngine;

public class SarcophagusRoomBView : PuzzleGameView
{
		Texture2D AssetsTexture;
		PhantomSprite bgSprite;
		PhantomTexture pChinThing_Texture;
		PhantomTexture pSarcophAnhk_Texture;
		PhantomTexture pSarcophAnhkGlow_Texture;
		PhantomTexture pSarcophLid_Texture;
		PhantomSprite pChinThing_Sprite;
		PhantomSprite pSarcophAnhk_Sprite;
		PhantomSprite pSarcophAnhkGlow_Sprite;
		PhantomSprite pSarcophLid_Sprite; 

        /// <summary>
        /// Sound samples created in loadResources; the last three are only played through actions
        /// queued on the lid sprite.
        /// </summary>
        PhantomSample placeObjectSound;
        PhantomSample stoneActivateSound;
        PhantomSample stoneLoopSound;
        PhantomSample stoneStopSound;

		public SarcophagusRoomBView (PuzzleSlotGame psg) : base (psg)
		{
		}

		public override void loadResources()
		{
				AssetsTexture = (Texture2D)Resources.Load("Views/SarcophagusRoomB/Assets");
				bgSprite = new PhantomSprite (new PhantomTexture((Texture2D)Resources.Load ("Views/SarcophagusRoomB/Bg")));
				bgSprite.SetPosition (0f, 0f);


				pChinThing_Texture = new PhantomTexture(AssetsTexture, 37f / 1024f, 0.14411765f, new PhantomRect(2f / 1024f, 800f / 1024f, 37f / 1024f, 196f / 1024f));
				// The ankh and glow textures have the same 148 by 282 size at the same atlas x, so
				// the glow lines up exactly over the ankh.
				pSarcophAnhk_Texture = new PhantomTexture(AssetsTexture, 148f / 1024f, 0.20735294f, new PhantomRect(374f / 1024f, 290f / 1024f, 148f / 1024f, 282f / 1024f));
				pSarcophAnhkGlow_Texture = new PhantomTexture(AssetsTexture, 148f / 1024f, 0.20735294f, new PhantomRect(374f / 1024f, 4f / 1024f, 148f / 1024f, 282f / 1024f));
				pSarcophLid_Texture = new PhantomTexture(AssetsTexture, 370f / 1024f, 0.58235294f, new PhantomRect(2f / 1024f, 4f / 1024f, 370f / 1024f, 792f / 1024f));

				pChinThing_Sprite = new PhantomSprite (pChinThing_Texture);

				pSarcophAnhk_Sprite = new PhantomSprite (pSarcophAnhk_Texture);
				pSarcophAnhkGlow_Sprite = new PhantomSprite (pSarcophAnhkGlow_Texture);
				pSarcophLid_Sprite = new PhantomSprite (pSarcophLid_Texture);
				pChinThing_Sprite.SetMidPosition (0.4038086f, 0.6191176f);

				pSarcophAnhk_Sprite.SetMidPosition (0.40820312f, 0.6257353f);
				// The ankh and glow start fully faded out. The ankh only appears once placed,
				// either below from the open flag or in onItemDragDropped.
				pSarcophAnhk_Sprite.SetFadeLevel (0f);

				pSarcophAnhkGlow_Sprite.SetMidPosition (0.40820312f, 0.6257353f);
				pSarcophAnhkGlow_Sprite.SetFadeLevel (0f);

				pSarcophLid_Sprite.SetMidPosition (0.49609375f, 0.6911765f);

				// A taken chin piece is hidden by fading it to 0, the same way handleTap hides it
				// on pickup.
				if(DataAdapter.getBool(DataAdapter.Flag.sarcophagusRoomDwAwrTaken))
						pChinThing_Sprite.SetFadeLevel (0f);

				// These positions equal the QueueMove targets in onItemDragDropped, so reloading
				// after opening shows the animation's end state without playing it.
				if (DataAdapter.getBool(DataAdapter.Flag.sarcophagusRoomSarcophagusOpen))
				{
						pSarcophAnhk_Sprite.SetFadeLevel (1f);
						pSarcophAnhk_Sprite.SetMidPosition(560f/1024f, 832f/1024f);
						pSarcophLid_Sprite.SetMidPosition(650f/1024f, 0.8779412f);
				}

                // Samples are loaded once here and reused by every queued sound action.
                placeObjectSound = new PhantomSample(true);
                placeObjectSound.LoadSound("Sounds/PlaceObject");

                stoneActivateSound = new PhantomSample(true);
                stoneActivateSound.LoadSound("Sounds/StoneActivate");

                stoneLoopSound = new PhantomSample(true);
                stoneLoopSound.LoadSound("Sounds/StoneMoveLoop");

                stoneStopSound = new PhantomSample(true);
                stoneStopSound.LoadSound("Sounds/StoneMoveStop");
		}

		/// <summary>
		/// Advancing all four overlays is what lets the queued moves, fades and sounds run to
		/// completion.
		/// </summary>
		public override void Update ()
		{
				pChinThing_Sprite.Update ();
				pSarcophAnhk_Sprite.Update ();
				pSarcophAnhkGlow_Sprite.Update ();
				pSarcophLid_Sprite.Update ();
		}

		public override void Draw ()
		{
				bgSprite.Draw ();
				pChinThing_Sprite.Draw ();
				// The lid is drawn before the ankh so the ankh appears on top of it, and the glow
				// is drawn last so it lies over the ankh.
				pSarcophLid_Sprite.Draw ();
				pSarcophAnhk_Sprite.Draw ();
				pSarcophAnhkGlow_Sprite.Draw ();
		}

		/// <summary>
		/// During the opening sequence this stays true until the last queued lid action completes,
		/// around 2000 ms after the drop.
		/// </summary>
		private bool SomethingIsMoving()
		{
				if (!pChinThing_Sprite.ActionsComplete())
						return true;

				if (!pSarcophAnhk_Sprite.ActionsComplete())
						return true;

				if (!pSarcophAnhkGlow_Sprite.ActionsComplete())
						return true;

				if (!pSarcophLid_Sprite.ActionsComplete())
						return true;

				return false;
		}

		public override bool handleTap (float x, float y)
		{
				if (SomethingIsMoving())
						return false;

				// The chin piece can be taken only after the sarcophagus is open, and only once.
				// Its box is the only one in this method that returns true.
				if (x > 0.3718637992832f && y > 0.54140127388535f && x < 0.4318996415771f && y < 0.69904458598726f && !DataAdapter.getBool(DataAdapter.Flag.sarcophagusRoomDwAwrTaken) && DataAdapter.getBool(DataAdapter.Flag.sarcophagusRoomSarcophagusOpen))
				{
						DataAdapter.setBool(DataAdapter.Flag.sarcophagusRoomDwAwrTaken, true);
						pChinThing_Sprite.SetFadeLevel(0f);
						Inventory.AddItem(Inventory.ItemID.chinPiece);
            PopupText.showPopup("You have found a false beard!", Inventory.InventoryFactory(Inventory.ItemID.chinPiece, 1).icon, true);
						return true;
				}

				// The sarcophagus is covered by three overlapping boxes joined with OR; the same
				// three are reused for the ankh drop test.
				if (x > 0.316f && y > 0.402f && x < 0.467f && y < 0.7f ||
						x > 0.415f && y > 0.59f && x < 0.558f && y < 0.83f ||
					x > 0.488f && y > 0.696f && x < 0.669f && y < 0.991f)
				{
						// Unlike the pickup, these branches do not return. Later boxes are still
						// tested, and the method ends by returning false.
						if (DataAdapter.getBool(DataAdapter.Flag.sarcophagusRoomSarcophagusOpen))
								PopupText.showPopup("A 5000 year-old dead Pharaoh...  gross.");
						else
								PopupText.showPopup("This sarcophagus lid won't budge. It looks like there's a slot for something on the lid though.");

				}

				if (x > 0.641f && y > 0.32f && x < 0.713f && y < 0.682f)
				{
							PopupText.showPopup("There's the door you used to get to the other side of this room.");
				}

				// Two separate floor boxes share one message.
				if (x > 0.135f && y > 0.76f && x < 0.438f && y < 0.984f ||
						x > 0.683f && y > 0.786f && x < 0.9f && y < 0.991f)
				{
						PopupText.showPopup("More signs of a struggle. What happened here?");
				}

				return false;
		}

		public override void onItemDragDropped (InventoryItem item, float x, float y)
		{
				// Drops during an animation are ignored entirely, so no rejection text is shown
				// either.
				if (SomethingIsMoving())
						return;

				if (item.itemId == Inventory.ItemID.ankh)
				{	
						// An ankh dropped after opening, or outside the three boxes, falls through
						// to the rejection text below.
						if (!DataAdapter.getBool(DataAdapter.Flag.sarcophagusRoomSarcophagusOpen))
						{
								if (x > 0.316f && y > 0.402f && x < 0.467f && y < 0.7f ||
						x > 0.415f && y > 0.59f && x < 0.558f && y < 0.83f ||
						x > 0.488f && y > 0.696f && x < 0.669f && y < 0.991f)
								{
										//start animation to open sarcophagus
                                        placeObjectSound.Play();

										// The ankh is made fully visible at once. Timeline from
										// now, in ms: the glow fades 0→1 over 0–500 and back to 0
										// over 500–1000, then the ankh and lid both move from 1000
										// to 2000.
										pSarcophAnhk_Sprite.SetFadeLevel (1f);
                                        pSarcophAnhk_Sprite.QueueMove(PhantomUtil.PhantomGetTimeMS() + 1000f, new PhantomPoint(560f / 1024f, 832f / 1024f), 1000f);
                                        pSarcophAnhkGlow_Sprite.QueueFade(PhantomUtil.PhantomGetTimeMS(), 0f, 1f, 500f);
                                        pSarcophAnhkGlow_Sprite.QueueFade(PhantomUtil.PhantomGetTimeMS() + 500f, 1f, 0f, 500f);
                                        pSarcophLid_Sprite.QueueMove(PhantomUtil.PhantomGetTimeMS() + 1000f, new PhantomPoint(650f / 1024f, 0.8779412f), 1000f);

                                        // Lid-tied sounds: the activate sound and the looping move
                                        // sound start at 1000. At 2000, when the lid move ends,
                                        // the loop fades out over 500 ms while the stop sound
                                        // plays.
                                        pSarcophLid_Sprite.QueuePlaySound(PhantomUtil.PhantomGetTimeMS() + 1000f, stoneActivateSound);
                                        pSarcophLid_Sprite.QueuePlaySound(PhantomUtil.PhantomGetTimeMS() + 1000f, stoneLoopSound, true);
                                        pSarcophLid_Sprite.QueueFadeOutSound(PhantomUtil.PhantomGetTimeMS() + 1000f + 1000f, 500f, stoneLoopSound, false);
                                        pSarcophLid_Sprite.QueuePlaySound(PhantomUtil.PhantomGetTimeMS() + 1000f + 1000f, stoneStopSound);

										// The flag is saved immediately; the movement guard blocks
										// further taps and drops until the queued actions finish.
										DataAdapter.setBool(DataAdapter.Flag.sarcophagusRoomSarcophagusOpen, true);
										// Consumes the ankh; returning here skips the rejection
										// popup.
										Inventory.RemoveItem(Inventory.ItemID.ankh);
										return;
								}
						}	
				}

                // Any other item, or an ankh not handled above, gets its own rejection text.
                if (item != null)
                {
                    PopupText.showPopup(item.rejectionText);
                }
		}
}
