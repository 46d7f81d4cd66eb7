/*
 * Runs a first-to-five rock-paper-scissors mini game whose computer pick is shown on a spinning
 * slot reel. In the waiting state a tap on one of three cubbies records the player's pick, draws
 * the computer's pick at random and starts the reel. Update then steps a state machine (windingUp,
 * spinning, bouncingDown, bouncingUp) that stops the reel with the computer's symbol in the middle
 * row, after which showResult scores the round and animates the player's item and tally marks.
 * When those animations finish, Update either resets for another round or, once a score reaches 5,
 * fades in a win or loss banner. The next tap leaves for the MayanRoom view and grants a headdress
 * once after a player win.
 */
using System;
using UnityEngine;

public class RockPaperScissorsView : PuzzleGameView
{
    /// <summary>
    /// Every position and size is a fraction of this 1024×680 layout. Atlas source rectangles are
    /// divided by 1024 on both axes instead.
    /// </summary>
    private const float SCREEN_WIDTH = 1024f;
    private const float SCREEN_HEIGHT = 680f;

    /// <summary>
    /// A round flows waiting → windingUp → spinning → bouncingDown → bouncingUp → showingResult,
    /// then goes back to waiting or on to gameOver.
    /// </summary>
    private enum State
    {
        waiting,
        windingUp,
        spinning,
        bouncingDown,
        bouncingUp,
        showingResult,
        gameOver
    };

    private enum RPS
    {
        rock,
        paper,
        scissors
    };

    private enum Outcome
    {
        win,
        loss,
        tie
    };


    /// <summary>
    /// Reel speeds are in symbol heights per second. REEL_SPEED_WAITING is only the initial value,
    /// because the waiting state never moves the reel.
    /// </summary>
    private const float REEL_SPEED_WAITING = 0.5f;
    private const float REEL_SPEED_SPINNING = 4.5f;

    private Texture2D assetsTex2D;
    private Texture2D talliesTex2D;

    private PhantomSprite bgSprite;

    private PhantomTexture pCubbieSelectOverlay_Texture;
    private PhantomTexture pPaper_Texture;
    private PhantomTexture pPaperReel_Texture;
    private PhantomTexture pRock_Texture;
    private PhantomTexture pRockReel_Texture;
    private PhantomTexture pScissors_Texture;
    private PhantomTexture pScissorsReel_Texture;

    private PhantomSprite rockSelectSprite;
    private PhantomSprite paperSelectSprite;
    private PhantomSprite scissorsSelectSprite;

    /// <summary>
    /// The cubbie overlay of the current pick. It is set in handleTap and drawn while spinning.
    /// </summary>
    private PhantomSprite activeSelectionSprite;

    private PhantomSprite pPaper_Sprite;
    private PhantomSprite pPaperReel_Sprite;
    private PhantomSprite pRock_Sprite;
    private PhantomSprite pRockReel_Sprite;
    private PhantomSprite pScissors_Sprite;
    private PhantomSprite pScissorsReel_Sprite;

    private PhantomTexture pYouScratch1_Texture;
    private PhantomTexture pYouScratch2_Texture;
    private PhantomTexture pYouScratch3_Texture;
    private PhantomTexture pYouScratch4_Texture;
    private PhantomTexture pYouScratch5_Texture;
    private PhantomTexture pOppScratch1_Texture;
    private PhantomTexture pOppScratch2_Texture;
    private PhantomTexture pOppScratch3_Texture;
    private PhantomTexture pOppScratch4_Texture;
    private PhantomTexture pOppScratch5_Texture;

    private PhantomTexture pWinPop_Texture;
    private PhantomTexture pLostPop_Texture;

    private PhantomSprite pOppScratch1_Sprite;
    private PhantomSprite pOppScratch2_Sprite;
    private PhantomSprite pOppScratch3_Sprite;
    private PhantomSprite pOppScratch4_Sprite;
    private PhantomSprite pOppScratch5_Sprite;
    private PhantomSprite pYouScratch1_Sprite;
    private PhantomSprite pYouScratch2_Sprite;
    private PhantomSprite pYouScratch3_Sprite;
    private PhantomSprite pYouScratch4_Sprite;
    private PhantomSprite pYouScratch5_Sprite;
    private PhantomSprite pLostPop_Sprite;
    private PhantomSprite pWinPop_Sprite;

    private PhantomSample miniGameWinSound;
    private PhantomSample miniGameLoseSound;
    private PhantomSample spinRPSLoopSound;
    private PhantomSample spinRPSStopSound;
    private PhantomSample buttonPressSound;

    /// <summary>
    /// For a score s, the sprite at index s−1 is the one faded in. Each side keeps exactly one
    /// tally image visible at a time.
    /// </summary>
    private PhantomSprite[] youScratches = new PhantomSprite[5];
    private PhantomSprite[] opponentScratches = new PhantomSprite[5];
    private int youScore;
    private int opponentScore;

    private State state;

    private float reelSpeed = REEL_SPEED_WAITING;
    /// <summary>
    /// A Time.time deadline that ends the current timed state.
    /// </summary>
    private float spinEndTime;
    /// <summary>
    /// Reel offset in symbol heights, kept within ±0.5 by the wrap at the end of Update. A value of
    /// 0 puts symbols[1] exactly on the middle row.
    /// </summary>
    private float reelPosition;
    private RPS playerChoice;
    private RPS computerChoice;

    /// <summary>
    /// The reel sprite that matches computerChoice. Spinning may stop only once this sprite sits in
    /// symbols[1].
    /// </summary>
    private PhantomSprite computerChoiceSprite;

    /// <summary>
    /// Reel sprites in top-to-bottom row order. Update rotates this array as the reel wraps.
    /// </summary>
    private PhantomSprite[] symbols = new PhantomSprite[3];

    public RockPaperScissorsView(PuzzleSlotGame psg) : base(psg)
    {
    }

    /**
     * loads any needed art assets or other assets for the view
     */
    public override void loadResources()
    {

        assetsTex2D = (Texture2D)Resources.Load("Views/RockPaperScissors/Assets");
        talliesTex2D = (Texture2D)Resources.Load("Views/RockPaperScissors/Tallies");

        bgSprite = new PhantomSprite(new PhantomTexture((Texture2D)Resources.Load("Views/RockPaperScissors/Bg")));
        bgSprite.SetPosition(0, 0);

        pCubbieSelectOverlay_Texture = new PhantomTexture(assetsTex2D, 246f / SCREEN_WIDTH, 193f / SCREEN_HEIGHT, new PhantomRect(515f / SCREEN_WIDTH, 1f / 1024f, 246f / SCREEN_WIDTH, 193f / 1024f));
        pPaper_Texture = new PhantomTexture(assetsTex2D, 225f / SCREEN_WIDTH, 162f / SCREEN_HEIGHT, new PhantomRect(763f / SCREEN_WIDTH, 1f / 1024f, 225f / SCREEN_WIDTH, 162f / 1024f));
        pPaperReel_Texture = new PhantomTexture(assetsTex2D, 512f / SCREEN_WIDTH, 196f / SCREEN_HEIGHT, new PhantomRect(1f / SCREEN_WIDTH, 397f / 1024f, 512f / SCREEN_WIDTH, 196f / 1024f));
        pRock_Texture = new PhantomTexture(assetsTex2D, 190f / SCREEN_WIDTH, 161f / SCREEN_HEIGHT, new PhantomRect(763f / SCREEN_WIDTH, 165f / 1024f, 190f / SCREEN_WIDTH, 161f / 1024f));
        pRockReel_Texture = new PhantomTexture(assetsTex2D, 512f / SCREEN_WIDTH, 196f / SCREEN_HEIGHT, new PhantomRect(1f / SCREEN_WIDTH, 199f / 1024f, 512f / SCREEN_WIDTH, 196f / 1024f));
        pScissors_Texture = new PhantomTexture(assetsTex2D, 184f / SCREEN_WIDTH, 163f / SCREEN_HEIGHT, new PhantomRect(515f / SCREEN_WIDTH, 196f / 1024f, 184f / SCREEN_WIDTH, 163f / 1024f));
        pScissorsReel_Texture = new PhantomTexture(assetsTex2D, 512f / SCREEN_WIDTH, 196f / SCREEN_HEIGHT, new PhantomRect(1f / SCREEN_WIDTH, 1f / 1024f, 512f / SCREEN_WIDTH, 196f / 1024f));

        pWinPop_Texture = new PhantomTexture(assetsTex2D, 275f / SCREEN_WIDTH, 146f / SCREEN_HEIGHT, new PhantomRect(28f / SCREEN_WIDTH, 784f / 1024f, 275f / SCREEN_WIDTH, 146f / 1024f));
        pLostPop_Texture = new PhantomTexture(assetsTex2D, 372f / SCREEN_WIDTH, 144f / SCREEN_HEIGHT, new PhantomRect(24f / SCREEN_WIDTH, 626f / 1024f, 372f / SCREEN_WIDTH, 144f / 1024f));

        rockSelectSprite = new PhantomSprite(pCubbieSelectOverlay_Texture);
        // On screen the cubbies run paper (left), rock (middle), scissors (right), which matches
        // the tap boxes in handleTap.
        rockSelectSprite.SetMidPosition(513f / SCREEN_WIDTH, 561.5f / SCREEN_HEIGHT);

        paperSelectSprite = new PhantomSprite(pCubbieSelectOverlay_Texture);
        paperSelectSprite.SetMidPosition(189f / SCREEN_WIDTH, 561.5f / SCREEN_HEIGHT);

        scissorsSelectSprite = new PhantomSprite(pCubbieSelectOverlay_Texture);
        scissorsSelectSprite.SetMidPosition(836f / SCREEN_WIDTH, 561.5f / SCREEN_HEIGHT);

        pPaper_Sprite = new PhantomSprite(pPaper_Texture);
        pRock_Sprite = new PhantomSprite(pRock_Texture);
        pScissors_Sprite = new PhantomSprite(pScissors_Texture);
        resetItemPositions();

        pRockReel_Sprite = new PhantomSprite(pRockReel_Texture);
        // Reel rows sit 196 apart (31, 227, 423), the same step Update uses. The middle row at 227
        // is where showResult moves the player's item.
        pRockReel_Sprite.SetMidPosition(512f / SCREEN_WIDTH, 31f / SCREEN_HEIGHT);

        pPaperReel_Sprite = new PhantomSprite(pPaperReel_Texture);
        pPaperReel_Sprite.SetMidPosition(512f / SCREEN_WIDTH, 227f / SCREEN_HEIGHT);

        pScissorsReel_Sprite = new PhantomSprite(pScissorsReel_Texture);
        pScissorsReel_Sprite.SetMidPosition(512f / SCREEN_WIDTH, 423f / SCREEN_HEIGHT);

        pYouScratch1_Texture = new PhantomTexture(talliesTex2D, 157f / SCREEN_WIDTH, 377f / SCREEN_HEIGHT, new PhantomRect(320f / SCREEN_WIDTH, 2f / 1024f, 157f / SCREEN_WIDTH, 377f / 1024f));
        pYouScratch2_Texture = new PhantomTexture(talliesTex2D, 157f / SCREEN_WIDTH, 377f / SCREEN_HEIGHT, new PhantomRect(161f / SCREEN_WIDTH, 381f / 1024f, 157f / SCREEN_WIDTH, 377f / 1024f));
        pYouScratch3_Texture = new PhantomTexture(talliesTex2D, 157f / SCREEN_WIDTH, 377f / SCREEN_HEIGHT, new PhantomRect(161f / SCREEN_WIDTH, 2f / 1024f, 157f / SCREEN_WIDTH, 377f / 1024f));
        pYouScratch4_Texture = new PhantomTexture(talliesTex2D, 157f / SCREEN_WIDTH, 377f / SCREEN_HEIGHT, new PhantomRect(2f / SCREEN_WIDTH, 381f / 1024f, 157f / SCREEN_WIDTH, 377f / 1024f));
        pYouScratch5_Texture = new PhantomTexture(talliesTex2D, 157f / SCREEN_WIDTH, 377f / SCREEN_HEIGHT, new PhantomRect(2f / SCREEN_WIDTH, 2f / 1024f, 157f / SCREEN_WIDTH, 377f / 1024f));

        pOppScratch1_Texture = new PhantomTexture(talliesTex2D, 157f / SCREEN_WIDTH, 376f / SCREEN_HEIGHT, new PhantomRect(479f / SCREEN_WIDTH, 380f / 1024f, 157f / SCREEN_WIDTH, 376f / 1024f));
        pOppScratch2_Texture = new PhantomTexture(talliesTex2D, 157f / SCREEN_WIDTH, 376f / SCREEN_HEIGHT, new PhantomRect(797f / SCREEN_WIDTH, 2f / 1024f, 157f / SCREEN_WIDTH, 376f / 1024f));
        pOppScratch3_Texture = new PhantomTexture(talliesTex2D, 157f / SCREEN_WIDTH, 376f / SCREEN_HEIGHT, new PhantomRect(638f / SCREEN_WIDTH, 2f / 1024f, 157f / SCREEN_WIDTH, 376f / 1024f));
        pOppScratch4_Texture = new PhantomTexture(talliesTex2D, 157f / SCREEN_WIDTH, 376f / SCREEN_HEIGHT, new PhantomRect(479f / SCREEN_WIDTH, 2f / 1024f, 157f / SCREEN_WIDTH, 376f / 1024f));
        pOppScratch5_Texture = new PhantomTexture(talliesTex2D, 157f / SCREEN_WIDTH, 376f / SCREEN_HEIGHT, new PhantomRect(320f / SCREEN_WIDTH, 381f / 1024f, 157f / SCREEN_WIDTH, 376f / 1024f));

        opponentScratches[0] = new PhantomSprite(pOppScratch1_Texture);
        opponentScratches[1] = new PhantomSprite(pOppScratch2_Texture);
        opponentScratches[2] = new PhantomSprite(pOppScratch3_Texture);
        opponentScratches[3] = new PhantomSprite(pOppScratch4_Texture);
        opponentScratches[4] = new PhantomSprite(pOppScratch5_Texture);
        youScratches[0] = new PhantomSprite(pYouScratch1_Texture);
        youScratches[1] = new PhantomSprite(pYouScratch2_Texture);
        youScratches[2] = new PhantomSprite(pYouScratch3_Texture);
        youScratches[3] = new PhantomSprite(pYouScratch4_Texture);
        youScratches[4] = new PhantomSprite(pYouScratch5_Texture);

        // All tallies on a side share one position and start invisible. Showing a new score means
        // fading its image in and the previous one out.
        for (int ix = 0; ix < 5; ix++)
        {
            youScratches[ix].SetMidPosition(125.5f / SCREEN_WIDTH, 226.5f / SCREEN_HEIGHT);
            youScratches[ix].SetFadeLevel(0);
            opponentScratches[ix].SetMidPosition(898.5f / SCREEN_WIDTH, 226f / SCREEN_HEIGHT);
            opponentScratches[ix].SetFadeLevel(0);
        }

        youScore = 0;
        opponentScore = 0;

        pLostPop_Sprite = new PhantomSprite(pLostPop_Texture);
        pLostPop_Sprite.SetFadeLevel(0);
        pLostPop_Sprite.SetMidPosition(512f / SCREEN_WIDTH, 317f / SCREEN_HEIGHT);

        pWinPop_Sprite = new PhantomSprite(pWinPop_Texture);
        pWinPop_Sprite.SetFadeLevel(0);
        pWinPop_Sprite.SetMidPosition(512f / SCREEN_WIDTH, 317f / SCREEN_HEIGHT);

        miniGameLoseSound = new PhantomSample(true);
        miniGameLoseSound.LoadSound("Sounds/MiniGameLose");

        miniGameWinSound = new PhantomSample(true);
        miniGameWinSound.LoadSound("Sounds/MiniGameWin");

        spinRPSLoopSound = new PhantomSample(true);
        spinRPSLoopSound.LoadSound("Sounds/SpinRPSLoop");

        spinRPSStopSound = new PhantomSample(true);
        spinRPSStopSound.LoadSound("Sounds/SpinRPSStop");

        buttonPressSound = new PhantomSample(true);
        buttonPressSound.LoadSound("Sounds/ButtonPress");

        // Starting order from the top is rock, paper, scissors. Later only the array is rotated.
        symbols[0] = pRockReel_Sprite;
        symbols[1] = pPaperReel_Sprite;
        symbols[2] = pScissorsReel_Sprite;

        // The intro popup appears once, guarded by the persisted rpsIntroShown flag.
        if (!DataAdapter.getBool(DataAdapter.Flag.rpsIntroShown))
        {
            PopupText.showPopup("As a child you played this game with Uncle Morty. " +
                                "Is it possible he was setting the groundwork all those years ago for what is happening now? " +
                                "There must be something larger going on.");
            DataAdapter.setBool(DataAdapter.Flag.rpsIntroShown);
        }
        
        state = State.waiting;
    }

    /// <summary>
    /// Item, banner and tally sprites advance every frame. The reel moves only through reelPosition
    /// in the states below, and its layout is recomputed at the end in every state.
    /// </summary>
    public override void Update()
    {
        pPaper_Sprite.Update();
        pRock_Sprite.Update();
        pScissors_Sprite.Update();
        pLostPop_Sprite.Update();
        pWinPop_Sprite.Update();

        for (int i = 0; i < 5; i++)
        {
            youScratches[i].Update();
            opponentScratches[i].Update();
        }

        switch (state)
        {

            case State.waiting:
                // Pulses the three cubbie overlays between fade 0 and 1 with a period of 2π/5 ≈
                // 1.26 s.
                float f = 0.5f + 0.5f * Mathf.Cos(5f * Time.time);
                rockSelectSprite.SetFadeLevel(f);
                paperSelectSprite.SetFadeLevel(f);
                scissorsSelectSprite.SetFadeLevel(f);
                break;


            case State.windingUp:
                // The wind-up runs the reel backward for 0.125 s: 0.125 × 4.5 ≈ 0.56 symbol,
                // enough to cross −0.5 and wrap once.
                reelPosition -= Time.deltaTime * reelSpeed;
                if (Time.time > spinEndTime)
                {
                    // Then 1.5 s of forward spin at 4.5 covers about 6.75 symbol heights before a
                    // stop is allowed.
                    spinEndTime = Time.time + 1.5f;
                    state = State.spinning;
                }
                break;

            case State.spinning:
                reelPosition += Time.deltaTime * reelSpeed;
                if (Time.time > spinEndTime)
                {
                    // After the minimum spin the reel keeps turning until the computer's symbol is
                    // in the middle slot and the offset is at or past 0. It then snaps to 0, which
                    // centres that symbol on row 227.
                    if ((symbols[1] == computerChoiceSprite) && (reelPosition >= 0))
                    {
                        reelPosition = 0;
                        state = State.bouncingDown;
                        spinEndTime = Time.time + 0.075f;
                        spinRPSLoopSound.Stop();
                        spinRPSStopSound.Play();
                    }
                }
                break;

            case State.bouncingDown:
                // The bounce runs 0.075 s forward and then 0.075 s back at a third of 4.5 (1.5 per
                // second). That is about 0.11 symbol each way, so the reel settles near 0.
                reelPosition += Time.deltaTime * reelSpeed / 3f;
                if (Time.time > spinEndTime)
                {
                    state = State.bouncingUp;
                    spinEndTime = Time.time + 0.075f;
                }
                break;

            case State.bouncingUp:
                reelPosition -= Time.deltaTime * reelSpeed / 3f;
                if (Time.time > spinEndTime)
                {
                    // showResult switches to showingResult and sets reelSpeed to 0, which ends the
                    // reel motion.
                    showResult();
                }
                break;

            case State.showingResult:

                // Waits until every item sprite has finished the moves and fades that showResult
                // queued before ending the round.
                if (pRock_Sprite.ActionsComplete() && pPaper_Sprite.ActionsComplete() && pScissors_Sprite.ActionsComplete())
                {
                    // The win is checked first. Each round raises at most one score, so both
                    // scores can't reach 5 together.
                    if (youScore >= 5)
                    {
                        state = State.gameOver;
                        pWinPop_Sprite.QueueFade(PhantomUtil.PhantomGetTimeMS(), 0f, 1f, 500f);
                        miniGameWinSound.Play();
                    }
                    else if (opponentScore >= 5)
                    {
                        state = State.gameOver;
                        pLostPop_Sprite.QueueFade(PhantomUtil.PhantomGetTimeMS(), 0f, 1f, 500f);
                        miniGameLoseSound.Play();
                    }
                    else
                    {
                        // The game isn't over yet, so the items go back and the view waits for the
                        // next pick.
                        resetItemPositions();
                        state = State.waiting;
                    }
                }

                break;
        }

        // Wrap: past +0.5 the bottom symbol moves to the top and the offset drops by 1. For
        // example, 0.6 becomes −0.4, and the old index 0 becomes index 1 and stays at 31 + 0.6×196
        // = 148.6, while the old index 2 jumps to the top row.
        if (reelPosition > 0.5f)
        {
            reelPosition--;
            PhantomSprite t = symbols[2];
            symbols[2] = symbols[1];
            symbols[1] = symbols[0];
            symbols[0] = t;
        }
        else if (reelPosition < -0.5f)
        {
            // The mirror case for backward motion: the top symbol moves to the bottom and the
            // offset rises by 1.
            reelPosition++;
            PhantomSprite t = symbols[1];
            symbols[1] = symbols[2];
            symbols[2] = symbols[0];
            symbols[0] = t;
        }

        for (int i = 0; i < 3; i++)
        {
            // Row i is centred at 31 + (reelPosition + i) × 196 layout pixels, converted to a
            // fraction of the screen height.
            symbols[i].SetMidPosition(0.5f, (31f + (reelPosition + i) * 196f) / SCREEN_HEIGHT);
        }
    }

    public override void Draw()
    {
        //  Draw the reels
        for (int i = 0; i < 3; i++)
        {
            symbols[i].Draw();
        }

        // The background is drawn after the reels, so it covers them and they show only where the
        // background lets them through.
        bgSprite.Draw();

        for (int i = 0; i < 5; i++)
        {
            youScratches[i].Draw();
            opponentScratches[i].Draw();
        }

        pRock_Sprite.Draw();
        pPaper_Sprite.Draw();
        pScissors_Sprite.Draw();


        // Cubbie overlays pulse while waiting, and only the chosen one is drawn while spinning. In
        // other states none is drawn.
        if (state == State.waiting)
        {
            paperSelectSprite.Draw();
            rockSelectSprite.Draw();
            scissorsSelectSprite.Draw();
        }
        else if (state == State.spinning)
        {
            activeSelectionSprite.Draw();
            activeSelectionSprite.Draw();
        }

        pLostPop_Sprite.Draw();
        pWinPop_Sprite.Draw();
    }

    /**
     * handles the user tapping on the view
     * a tip bubble will be displayed that has a description of what was tapped (gentle reminders)
     */
    public override bool handleTap(float x, float y)
    {
        // The three boxes don't overlap, so one tap starts at most one spin. Every tap returns
        // true, even one outside the boxes.
        if (state == State.waiting)
        {
            if (x > 0.058f && y > 0.677f && x < 0.308f && y < 0.976f)
            {
                buttonPressSound.Play();
                activeSelectionSprite = paperSelectSprite;
                activeSelectionSprite.SetFadeLevel(1);
                playerChoice = RPS.paper;
                startSpin();
            }

            if (x > 0.375f && y > 0.677f && x < 0.623f && y < 0.976f)
            {
                buttonPressSound.Play();
                activeSelectionSprite = rockSelectSprite;
                activeSelectionSprite.SetFadeLevel(1);
                playerChoice = RPS.rock;
                startSpin();
            }

            if (x > 0.692f && y > 0.677f && x < 0.941f && y < 0.976f)
            {
                buttonPressSound.Play();
                activeSelectionSprite = scissorsSelectSprite;
                activeSelectionSprite.SetFadeLevel(1);
                playerChoice = RPS.scissors;
                startSpin();
            }
        }
        else if(state == State.gameOver)
        {
            // Any tap after game over leaves for MayanRoom. The headdress is granted only for a
            // player win and only once, guarded by the persisted rockPaperScissorsWon flag.
            mainGame.loadView("MayanRoom");

            if (youScore >= 5 && !DataAdapter.getBool(DataAdapter.Flag.rockPaperScissorsWon))
            {
                DataAdapter.setBool(DataAdapter.Flag.rockPaperScissorsWon, true);
                PopupText.showPopup("You win a headdress.", Inventory.InventoryFactory(Inventory.ItemID.headdress, 1).icon, true);
                Inventory.AddItem(Inventory.ItemID.headdress);
            }
        }
        
        return true;
    }

    public override bool ShowMapTab()
    {
        // Returning false means no map tab is offered for this view.
        return false;
    }

    private void startSpin()
    {
        // Sets up the wind-up: a 0.125 s deadline and full spin speed.
        spinEndTime = Time.time + 0.125f;
        state = State.windingUp;
        reelSpeed = REEL_SPEED_SPINNING;

        RPS[] rpsValues = { RPS.rock, RPS.paper, RPS.scissors };
        // Random.Range with int bounds excludes the maximum, so each of the three picks is equally
        // likely.
        computerChoice = rpsValues[UnityEngine.Random.Range(0, rpsValues.Length)];

        if (computerChoice == RPS.rock)
        {
            computerChoiceSprite = pRockReel_Sprite;
        }
        if (computerChoice == RPS.paper)
        {
            computerChoiceSprite = pPaperReel_Sprite;
        }
        if (computerChoice == RPS.scissors)
        {
            computerChoiceSprite = pScissorsReel_Sprite;
        }

        // The loop sound is stopped in Update when the spin ends.
        spinRPSLoopSound.Loop();
    }

    private void showResult()
    {
        state = State.showingResult;
        reelSpeed = 0;

        // From the player's side, rock beats scissors, paper beats rock and scissors beats paper.
        // Equal picks stay a tie.
        Outcome roundOutcome = Outcome.tie;

        if (playerChoice == RPS.rock)
        {
            if (computerChoice == RPS.paper)
            {
                roundOutcome = Outcome.loss;
            }
            else if (computerChoice == RPS.scissors)
            {
                roundOutcome = Outcome.win;
            }
            else if (computerChoice == RPS.rock)
            {
                roundOutcome = Outcome.tie;
            }
        }
        else if (playerChoice == RPS.paper)
        {
            if (computerChoice == RPS.scissors)
            {
                roundOutcome = Outcome.loss;
            }
            else if (computerChoice == RPS.rock)
            {
                roundOutcome = Outcome.win;
            }
            else if (computerChoice == RPS.paper)
            {
                roundOutcome = Outcome.tie;
            }
        }
        else if (playerChoice == RPS.scissors)
        {
            if (computerChoice == RPS.rock)
            {
                roundOutcome = Outcome.loss;
            }
            else if (computerChoice == RPS.paper)
            {
                roundOutcome = Outcome.win;
            }
            else if (computerChoice == RPS.scissors)
            {
                roundOutcome = Outcome.tie;
            }
        }

        PhantomSprite youSelection;

        switch (playerChoice)
        {
            // The default case shares the paper branch. All three enum values are listed anyway.
            default:
            case RPS.paper:
                youSelection = pPaper_Sprite;
                break;
            case RPS.rock:
                youSelection = pRock_Sprite;
                break;
            case RPS.scissors:
                youSelection = pScissors_Sprite;
                break;
        }

        // In every outcome the player's item first slides up to the middle reel row (227/680) over
        // 1000 ms, beside the computer's symbol.
        youSelection.QueueMove(PhantomUtil.PhantomGetTimeMS(), new PhantomPoint(0.5f, 227f / SCREEN_HEIGHT), 1000);

        if (roundOutcome == Outcome.win) // youWin
        {
            // A win fades in tally youScore−1 and fades out the previous one at +2.5 s. For
            // example, going from 2 to 3 fades in index 2 and out index 1. Play ends at 5, so the
            // index stays within 0–4.
            youScore++;
            youScratches[youScore - 1].QueueFade(PhantomUtil.PhantomGetTimeMS() + 2500, 0, 1f, 1000);
            if (youScore >= 2)
            {
                youScratches[youScore - 2].QueueFade(PhantomUtil.PhantomGetTimeMS() + 2500, 1f, 0, 1000);
            }
            // At +1.5 s the item slides to x 0.1, toward the player's tally at 125.5/1024 ≈ 0.12,
            // and it fades out from +2.5 s.
            youSelection.QueueMove(PhantomUtil.PhantomGetTimeMS() + 1500, new PhantomPoint(0.5f, 227f / SCREEN_HEIGHT), new PhantomPoint(0.1f, 227f / SCREEN_HEIGHT), 1000);
            youSelection.QueueFade(PhantomUtil.PhantomGetTimeMS() + 2500, 1f, 0, 1000);
        }
        else if (roundOutcome == Outcome.loss) // youLose
        {
            // A loss updates the opponent tally the same way but at +1 s, and the item simply
            // fades.
            opponentScore++;
            opponentScratches[opponentScore - 1].QueueFade(PhantomUtil.PhantomGetTimeMS() + 1000, 0, 1f, 1000);
            if (opponentScore >= 2)
            {
                opponentScratches[opponentScore - 2].QueueFade(PhantomUtil.PhantomGetTimeMS() + 1000, 1f, 0, 1000);
            }
            youSelection.QueueFade(PhantomUtil.PhantomGetTimeMS() + 1000, 1f, 0, 1000);
        }
        else
        {
            // A tie changes no score, and the item only fades out.
            youSelection.QueueFade(PhantomUtil.PhantomGetTimeMS() + 1000, 1f, 0, 1000);
        }
    }

    /// <summary>
    /// Puts the three items back under their cubbies and queues a fade back in, which undoes the
    /// fade-out queued in showResult. It also runs at load.
    /// </summary>
    private void resetItemPositions()
    {
        pPaper_Sprite.SetMidPosition(192f / SCREEN_WIDTH, 569f / SCREEN_HEIGHT);
        pRock_Sprite.SetMidPosition(516f / SCREEN_WIDTH, 565.5f / SCREEN_HEIGHT);
        pScissors_Sprite.SetMidPosition(835f / SCREEN_WIDTH, 571.5f / SCREEN_HEIGHT);

        pPaper_Sprite.QueueFade(PhantomUtil.PhantomGetTimeMS(), 1f, 500f);
        pRock_Sprite.QueueFade(PhantomUtil.PhantomGetTimeMS(), 1f, 500f);
        pScissors_Sprite.QueueFade(PhantomUtil.PhantomGetTimeMS(), 1f, 500f);
    }
}
