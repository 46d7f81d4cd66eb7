/*
 * Runs a tic-tac-toe minigame in which the player places gold scarabs and a computer opponent
 * answers with green ones, each side limited to five pieces shown as small scarabs in side
 * columns. loadResources builds all the sprites, the 3x3 cellStates grid and the hit rectangles.
 * handleTap, reached directly or through EndDrag, places the player's piece, runs CheckForWin and,
 * if play continues, calls FindComputerMove, which picks a cell by priority and queues a delayed
 * fade-in. While that green fade is still running, ComputerIsMoving holds off input and the
 * per-frame CheckForWin in Update. A win, loss or draw changes state, and after three seconds or
 * any tap EndView returns to the CircleRoom view, granting the emerald on a first win.
 */
using UnityEngine;

public class TicTacToeView : PuzzleGameView {
  /// <summary>
  /// Pieces per side, and also the base for indexing the counter columns: PICK_COUNT minus picks
  /// left gives the next counter to fade out.
  /// </summary>
  const int PICK_COUNT = 5;
  Texture2D assetsTex2D;
  PhantomSprite bgSprite;
  PhantomTexture pCatPop_Texture;
  PhantomSprite pCatPop_Sprite;
  PhantomTexture pGoldWinnerStripe_Texture;
  PhantomSprite pGoldWinnerStripe_Sprite;
  PhantomTexture pGrnWinnerStripe_Texture;
  PhantomSprite pGrnWinnerStripe_Sprite;
  PhantomTexture pLostPop_Texture;
  PhantomSprite pLostPop_Sprite;
  PhantomTexture pLrgGoldScarab_Texture;
  /// <summary>
  /// Large board pieces indexed [x, y]. All nine exist from the start at fade level 0 and are made
  /// visible by queued fades rather than being created when played.
  /// </summary>
  PhantomSprite[,] pLrgGoldScarab_Sprites = new PhantomSprite[3,3];
  PhantomTexture pLrgGreenScarab_Texture;
  PhantomSprite[,] pLrgGreenScarab_Sprites = new PhantomSprite[3,3];
  PhantomTexture pSmallGoldScarab_Texture;
  /// <summary>
  /// Left-column counters, one per remaining player pick; they fade out as picks are used.
  /// </summary>
  PhantomSprite[] pSmallGoldScarab_Sprites = new PhantomSprite[5];
  PhantomTexture pSmallGreenScarab_Texture;
  PhantomSprite[] pSmallGreenScarab_Sprites = new PhantomSprite[5];
  PhantomTexture pWinPop_Texture;
  PhantomSprite pWinPop_Sprite;
  PhantomSample miniGameWinSound;
  PhantomSample miniGameLoseSound;
  PhantomSample miniGameCatSound;
  PhantomSample placeAIScarabSound;
  PhantomSample placePlayerScarabSound;
  /// <summary>
  /// Millisecond timestamp taken when the game ends; Update compares it with the current time to
  /// end the view after 3000 ms.
  /// </summary>
  float timeoutTimer;
  int playerPicksLeft;
  int computerPicksLeft;
  bool dragging = false;
  State state;
  /// <summary>
  /// Board model indexed [x, y]. Each CellClass keeps its own coordinates so a cell chosen from
  /// computerMoves can find its sprites.
  /// </summary>
  CellClass[,] cellStates = new CellClass[3, 3];
  /// <summary>
  /// Tap areas built around the green sprites' centres, so moving those sprites moves the hit boxes
  /// too.
  /// </summary>
  PhantomRect[,] cellRects = new PhantomRect[3, 3];
  /// <summary>
  /// Candidate cells, rebuilt on each computer turn. A cell can be listed more than once when it
  /// lies on several qualifying lines, which raises its chance of being chosen.
  /// </summary>
  PhantomArrayList<CellClass> computerMoves = new PhantomArrayList<CellClass>();

  class CellClass {
    public CellState state;
    public int x;
    public int y;
  }

  /// <summary>
  /// A draw also uses showingLost, so only showingWin leads to the reward in EndView.
  /// </summary>
  enum State
  {
    playingGame,
    showingWin,
    showingLost
  };

  /// <summary>
  /// Us is the player and Them is the computer.
  /// </summary>
  enum CellState
  {
    Us,
    Them,
    Empty
  };

  public TicTacToeView(PuzzleSlotGame psg)
    : base(psg) {
  }

  /// <summary>
  /// Resets the pick counters and state alongside building the board, so the game starts fresh
  /// whenever this method runs.
  /// </summary>
  public override void loadResources() {
    playerPicksLeft = PICK_COUNT;
    computerPicksLeft = PICK_COUNT;
    state = State.playingGame;

    assetsTex2D = (Texture2D) Resources.Load("Views/TicTacToe/Assets");

    bgSprite = new PhantomSprite(new PhantomTexture((Texture2D) Resources.Load("Views/TicTacToe/Bg")));
    bgSprite.SetPosition(0, 0);

    // Every popup, stripe and scarab texture is a region of the single assets atlas loaded above.
    pCatPop_Texture = new PhantomTexture(assetsTex2D, 0.14257812f, 0.4117647f, new PhantomRect(0.00390625f, 0.66015625f, 0.28515625f, 0.2734375f));
    pGoldWinnerStripe_Texture = new PhantomTexture(assetsTex2D, 0.05859375f, 0.9882353f, new PhantomRect(0.8515625f, 0.001953125f, 0.1171875f, 0.65625f));
    pGrnWinnerStripe_Texture = new PhantomTexture(assetsTex2D, 0.05859375f, 0.9882353f, new PhantomRect(0.73046875f, 0.001953125f, 0.1171875f, 0.65625f));
    pLostPop_Texture = new PhantomTexture(assetsTex2D, 0.36132812f, 0.21617647f, new PhantomRect(0.00390625f, 0.001953125f, 0.72265625f, 0.14355469f));
    pLrgGoldScarab_Texture = new PhantomTexture(assetsTex2D, 0.17480469f, 0.2602941f, new PhantomRect(0.29296875f, 0.32226562f, 0.34960938f, 0.17285156f));
    pLrgGreenScarab_Texture = new PhantomTexture(assetsTex2D, 0.17578125f, 0.2602941f, new PhantomRect(0.29296875f, 0.14746094f, 0.3515625f, 0.17285156f));
    pSmallGoldScarab_Texture = new PhantomTexture(assetsTex2D, 0.13476562f, 0.20441176f, new PhantomRect(0.27929688f, 0.4970703f, 0.26953125f, 0.13574219f));
    pSmallGreenScarab_Texture = new PhantomTexture(assetsTex2D, 0.13574219f, 0.20294118f, new PhantomRect(0.00390625f, 0.41503906f, 0.27148438f, 0.13476562f));
    pWinPop_Texture = new PhantomTexture(assetsTex2D, 0.13867188f, 0.4f, new PhantomRect(0.00390625f, 0.14746094f, 0.27734375f, 0.265625f));

    pCatPop_Sprite = new PhantomSprite(pCatPop_Texture);
    pCatPop_Sprite.SetRotation(-90);
    pCatPop_Sprite.SetMidPosition(0.5f, 0.46617648f);
    // Result popups start invisible and are faded in by SetToWin, SetToLost or SetToCat.
    pCatPop_Sprite.SetFadeLevel(0);

    pGoldWinnerStripe_Sprite = new PhantomSprite(pGoldWinnerStripe_Texture);
    pGrnWinnerStripe_Sprite = new PhantomSprite(pGrnWinnerStripe_Texture);
    pLostPop_Sprite = new PhantomSprite(pLostPop_Texture);
    pLostPop_Sprite.SetMidPosition(0.5f, 0.46617648f);
    pLostPop_Sprite.SetFadeLevel(0);

    pWinPop_Sprite = new PhantomSprite(pWinPop_Texture);
    pWinPop_Sprite.SetRotation(-90);
    pWinPop_Sprite.SetMidPosition(0.5f, 0.46617648f);
    pWinPop_Sprite.SetFadeLevel(0);

    // Creates both large sprites for every cell, hidden, and marks every cell Empty with its own x
    // and y.
    for (int i = 0; i < 3; ++i) {
      for (int j = 0; j < 3; ++j) {
        pLrgGoldScarab_Sprites[i, j] = new PhantomSprite(pLrgGoldScarab_Texture);
        pLrgGoldScarab_Sprites[i, j].SetRotation(-90);
        pLrgGoldScarab_Sprites[i, j].SetFadeLevel(0);

        pLrgGreenScarab_Sprites[i, j] = new PhantomSprite(pLrgGreenScarab_Texture);
        pLrgGreenScarab_Sprites[i, j].SetRotation(-90);
        pLrgGreenScarab_Sprites[i, j].SetFadeLevel(0);

        cellStates[i, j] = new CellClass();
        cellStates[i, j].state = CellState.Empty;
        cellStates[i, j].x = i;
        cellStates[i, j].y = j;
      }
    }

    // Gold and green pieces share the same centres, so each cell shows whichever of the two has
    // been faded in.
    pLrgGoldScarab_Sprites[0, 0].SetMidPosition(0.30419922f, 0.17352942f);
    pLrgGoldScarab_Sprites[1, 0].SetMidPosition(0.4975586f, 0.17352942f);
    pLrgGoldScarab_Sprites[2, 0].SetMidPosition(0.69677734f, 0.17352942f);
    pLrgGoldScarab_Sprites[0, 1].SetMidPosition(0.30419922f, 0.46617648f);
    pLrgGoldScarab_Sprites[1, 1].SetMidPosition(0.4975586f, 0.46617648f);
    pLrgGoldScarab_Sprites[2, 1].SetMidPosition(0.69677734f, 0.46617648f);
    pLrgGoldScarab_Sprites[0, 2].SetMidPosition(0.30419922f, 0.7558824f);
    pLrgGoldScarab_Sprites[1, 2].SetMidPosition(0.4975586f, 0.7558824f);
    pLrgGoldScarab_Sprites[2, 2].SetMidPosition(0.69677734f, 0.7558824f);

    pLrgGreenScarab_Sprites[0, 0].SetMidPosition(0.30419922f, 0.17352942f);
    pLrgGreenScarab_Sprites[1, 0].SetMidPosition(0.4975586f, 0.17352942f);
    pLrgGreenScarab_Sprites[2, 0].SetMidPosition(0.69677734f, 0.17352942f);
    pLrgGreenScarab_Sprites[0, 1].SetMidPosition(0.30419922f, 0.46617648f);
    pLrgGreenScarab_Sprites[1, 1].SetMidPosition(0.4975586f, 0.46617648f);
    pLrgGreenScarab_Sprites[2, 1].SetMidPosition(0.69677734f, 0.46617648f);
    pLrgGreenScarab_Sprites[0, 2].SetMidPosition(0.30419922f, 0.7558824f);
    pLrgGreenScarab_Sprites[1, 2].SetMidPosition(0.4975586f, 0.7558824f);
    pLrgGreenScarab_Sprites[2, 2].SetMidPosition(0.69677734f, 0.7558824f);

    // Each hit box is a fixed-size rectangle centred on the cell's green sprite.
    for (int i = 0; i < 3; ++i) {
      for (int j = 0; j < 3; ++j) {
        cellRects[i, j] = PhantomUtil.CreateRectFromCenterCoord(pLrgGreenScarab_Sprites[i, j].GetMidPosition().x, pLrgGreenScarab_Sprites[i, j].GetMidPosition().y, 0.18554688f, 0.27941176f);
      }
    }

    for (int i = 0; i < 5; ++i) {
      pSmallGoldScarab_Sprites[i] = new PhantomSprite(pSmallGoldScarab_Texture);
      pSmallGreenScarab_Sprites[i] = new PhantomSprite(pSmallGreenScarab_Texture);
      pSmallGreenScarab_Sprites[i].SetRotation(-90);
    }

    // Gold counters form a column at the left edge and green ones at the right, five each at
    // matching heights.
    pSmallGoldScarab_Sprites[0].SetMidPosition(0.084472656f, 0.10882353f);
    pSmallGoldScarab_Sprites[1].SetMidPosition(0.084472656f, 0.30588236f);
    pSmallGoldScarab_Sprites[2].SetMidPosition(0.084472656f, 0.5029412f);
    pSmallGoldScarab_Sprites[3].SetMidPosition(0.084472656f, 0.6985294f);
    pSmallGoldScarab_Sprites[4].SetMidPosition(0.084472656f, 0.8955882f);
    pSmallGreenScarab_Sprites[0].SetMidPosition(0.9145508f, 0.10882353f);
    pSmallGreenScarab_Sprites[1].SetMidPosition(0.9145508f, 0.30588236f);
    pSmallGreenScarab_Sprites[2].SetMidPosition(0.9145508f, 0.5029412f);
    pSmallGreenScarab_Sprites[3].SetMidPosition(0.9145508f, 0.6985294f);
    pSmallGreenScarab_Sprites[4].SetMidPosition(0.9145508f, 0.8955882f);

    // Load sounds.
    miniGameLoseSound = new PhantomSample(true);
    miniGameLoseSound.LoadSound("Sounds/MiniGameLose");
    miniGameWinSound = new PhantomSample(true);
    miniGameWinSound.LoadSound("Sounds/MiniGameWin");
    miniGameCatSound = new PhantomSample(true);
    miniGameCatSound.LoadSound("Sounds/MiniGameCat");
    placeAIScarabSound = new PhantomSample(true);
    placeAIScarabSound.LoadSound("Sounds/PlaceAIScarab");
    placePlayerScarabSound = new PhantomSample(true);
    placePlayerScarabSound.LoadSound("Sounds/PlacePlayerScarab");

    // The intro popup is shown only until its flag is set, so it appears on the first visit only.
    if (!DataAdapter.getBool(DataAdapter.Flag.ticTacToeIntroShown)) {
      PopupText.showPopup("You're not sure how old Tic Tac Toe is, but sure enough there's a fully automated and mechanical game in this tomb. Good thing you practiced this game a lot as a child with Uncle Morty.");
      DataAdapter.setBool(DataAdapter.Flag.ticTacToeIntroShown);
    }
  }

  /// <summary>
  /// During play, Update checks for a result once the computer's queued fade has finished, which is
  /// how a computer win gets detected. After a result, it waits 3000 ms and then ends the view.
  /// Sprites are updated every frame in all states so queued fades keep advancing.
  /// </summary>
  public override void Update() {
    switch (state) {
      case State.playingGame:
        if (!ComputerIsMoving()) {
          CheckForWin();
        }
        break;
      case State.showingWin:
      case State.showingLost:
        // Example: a result stamped at 10000 ms keeps the screen up until the clock reaches 13000
        // ms, unless a tap ends it sooner.
        if (PhantomUtil.PhantomGetTimeMS() - timeoutTimer >= 3000) {
          EndView();
        }
        break;
    }

    for (int i = 0; i < 3; ++i) {
      for (int j = 0; j < 3; ++j) {
        pLrgGoldScarab_Sprites[i, j].Update();
        pLrgGreenScarab_Sprites[i, j].Update();
      }
    }

    for (int i = 0; i < 5; ++i) {
      pSmallGoldScarab_Sprites[i].Update();
      pSmallGreenScarab_Sprites[i].Update();
    }

    pLostPop_Sprite.Update();
    pWinPop_Sprite.Update();
    pCatPop_Sprite.Update();
  }

  /// <summary>
  /// Draw order is background, board, counters, then the dragged piece and the result popups on
  /// top, so the popups cover the board.
  /// </summary>
  public override void Draw() {
    bgSprite.Draw();

    for (int i = 0; i < 3; ++i) {
      for (int j = 0; j < 3; ++j) {
        pLrgGoldScarab_Sprites[i, j].Draw();
        pLrgGreenScarab_Sprites[i, j].Draw();
      }
    }

    for (int i = 0; i < 5; ++i) {
      pSmallGoldScarab_Sprites[i].Draw();
      pSmallGreenScarab_Sprites[i].Draw();
    }

    // While a drag from the left column is active, a small gold scarab follows the pointer; the
    // drop itself is handled by EndDrag.
    if (dragging) {
      pSmallGoldScarab_Texture.DrawMid(PhantomUtil.GetCurrentMouseCoord(), null);
    }

    pLostPop_Sprite.Draw();
    pWinPop_Sprite.Draw();
    pCatPop_Sprite.Draw();
  }

  /// <summary>
  /// Loads CircleRoom before checking state. Only a win grants the emerald and its popups, and only
  /// the first time, guarded by the ticTacToeWon flag.
  /// </summary>
  private void EndView() {
    mainGame.loadView("CircleRoom");

    if (state == State.showingWin) {
      if (!DataAdapter.getBool(DataAdapter.Flag.ticTacToeWon)) {
        DataAdapter.setBool(DataAdapter.Flag.ticTacToeWon, true);
        PopupText.showPopup("After defeating whatever mysterious presence was your opponent at Tic Tac Toe, you were rewarded with a beautiful turquoise gemstone.", Inventory.InventoryFactory(Inventory.ItemID.emerald, 1).icon, true);
        PopupText.showPopup("The stone looks like it belongs somewhere, and based on what you've seen so far you imagine it belongs somewhere down here.");
        PopupText.showPopup("Who or what would go to all this trouble to create such elaborate steps needed to progress through a tomb?");
        Inventory.AddItem(Inventory.ItemID.emerald);
      }
    }
  }

  /// <summary>
  /// Returns true when the tap was used. After a result any tap ends the view, and during the
  /// computer's fade taps are ignored. A tap inside a cell places a piece only if the player has
  /// picks left and the cell is empty, yet any tap inside a cell is reported as handled.
  /// </summary>
  public override bool handleTap(float x, float y) {
    // Any tap moves to the next scene.
    if (state != State.playingGame) {
      EndView();
      return true;
    }

    if (ComputerIsMoving()) {
      return false;
    }

    for (int i = 0; i < 3; ++i) {
      for (int j = 0; j < 3; ++j) {
        if (cellRects[i, j].Contains(new PhantomPoint(x, y))) {
          if (playerPicksLeft > 0 && cellStates[i, j].state == CellState.Empty) {
            // First pick: 5 - 5 = 0 fades the top counter; the fifth pick fades index 4.
            pSmallGoldScarab_Sprites[PICK_COUNT - playerPicksLeft].QueueFade(PhantomUtil.PhantomGetTimeMS(), 0.0f, 500.0f);
            playerPicksLeft--;
            cellStates[i, j].state = CellState.Us;
            pLrgGoldScarab_Sprites[i, j].QueueFade(PhantomUtil.PhantomGetTimeMS(), 1.0f, 500.0f);
            placePlayerScarabSound.Play();
            // The result is checked before the computer answers, so a winning or board-filling
            // move ends play without a reply.
            CheckForWin();
            // The player moves first, so after the player's k-th move (k up to 4) 2k - 1 cells are
            // filled. The board fills only on the fifth player move, where CheckForWin ends play.
            // FindComputerMove is therefore only reached with at least two empty cells.
            if (state == State.playingGame) {
              FindComputerMove();
            }
          }

          return true;
        }
      }
    }

    return false;
  }

  /// <summary>
  /// Returns true only when a drag began. That requires the press to be in the left strip where the
  /// gold counters sit and the computer not to be moving.
  /// </summary>
  public override bool StartDrag(float x, float y) {
    if (!ComputerIsMoving()) {
      // In pick area
      if (x < 0.1660693f) {
        dragging = true;
        return true;
      }
    }

    return false;
  }

  /// <summary>
  /// A drop is treated as a tap at the release point, so the placement rules in handleTap apply.
  /// dragging is cleared only if the computer is not moving at release.
  /// </summary>
  public override void EndDrag(float x, float y) {
    if (!ComputerIsMoving()) {
      if (dragging) {
        handleTap(x, y);
        dragging = false;
      }
    }
  }

  /// <summary>
  /// Reports true while any large green piece still has queued actions. Its fade is queued to start
  /// 500 ms after the computer's move and to last 500 ms, so this covers about one second after the
  /// player's move.
  /// </summary>
  private bool ComputerIsMoving() {
    for (int i = 0; i < 3; ++i) {
      for (int j = 0; j < 3; ++j) {
        if (!pLrgGreenScarab_Sprites[i, j].ActionsComplete()) {
          return true;
        }
      }
    }

    for (int i = 0; i < 5; ++i) {
      if (!pSmallGreenScarab_Sprites[i].ActionsComplete()) {
        return false;
      }
    }

    return false;
  }

  /// <summary>
  /// Updates the model at once but queues the visuals: the counter fade, the piece fade-in and the
  /// placement sound all start 500 ms later. Because cell.state changes immediately, Update's
  /// CheckForWin waits only for the animation, not for the model.
  /// </summary>
  private void MakeComputerMove(CellClass cell) {
    pSmallGreenScarab_Sprites[PICK_COUNT - computerPicksLeft].QueueFade(PhantomUtil.PhantomGetTimeMS() + 500, 0.0f, 500.0f);
    computerPicksLeft--;
    cell.state = CellState.Them;
    pLrgGreenScarab_Sprites[cell.x, cell.y].QueueFade(PhantomUtil.PhantomGetTimeMS() + 500, 1.0f, 500.0f);
    pLrgGreenScarab_Sprites[cell.x, cell.y].QueuePlaySound(PhantomUtil.PhantomGetTimeMS() + 500, placeAIScarabSound);
  }

  /// <summary>
  /// Chooses by priority: complete a computer line, else block a player line, else take a cell on a
  /// line with at least two empties, else take any empty cell. Within a tier the pick is random
  /// over computerMoves, since Random.Range with int arguments excludes its upper bound.
  /// </summary>
  private void FindComputerMove() {
    // Cleared only here, so each later tier runs only when the earlier tiers added nothing and the
    // list is still empty.
    computerMoves.Clear();

    // Scans the three lines with a fixed second index, the three with a fixed first index, then
    // both diagonals: the same eight lines CheckForWin uses.
    for (int i = 0; i < 3; ++i) {
      ComputerShouldWinAtCell(cellStates[0, i], cellStates[1, i], cellStates[2, i]);
      ComputerShouldWinAtCell(cellStates[i, 0], cellStates[i, 1], cellStates[i, 2]);
    }

    ComputerShouldWinAtCell(cellStates[0, 0], cellStates[1, 1], cellStates[2, 2]);
    ComputerShouldWinAtCell(cellStates[2, 0], cellStates[1, 1], cellStates[0, 2]);

    if (computerMoves.Size() > 0) {
      MakeComputerMove(computerMoves[Random.Range(0, computerMoves.Size())]);
      return;
    }

    for (int i = 0; i < 3; ++i) {
      ComputerShouldBlockAtCell(cellStates[0, i], cellStates[1, i], cellStates[2, i]);
      ComputerShouldBlockAtCell(cellStates[i, 0], cellStates[i, 1], cellStates[i, 2]);
    }

    ComputerShouldBlockAtCell(cellStates[0, 0], cellStates[1, 1], cellStates[2, 2]);
    ComputerShouldBlockAtCell(cellStates[2, 0], cellStates[1, 1], cellStates[0, 2]);

    if (computerMoves.Size() > 0) {
      MakeComputerMove(computerMoves[Random.Range(0, computerMoves.Size())]);
      return;
    }

    for (int i = 0; i < 3; ++i) {
      ComputerShouldBenefitAtCell(cellStates[0, i], cellStates[1, i], cellStates[2, i]);
      ComputerShouldBenefitAtCell(cellStates[i, 0], cellStates[i, 1], cellStates[i, 2]);
    }

    ComputerShouldBenefitAtCell(cellStates[0, 0], cellStates[1, 1], cellStates[2, 2]);
    ComputerShouldBenefitAtCell(cellStates[2, 0], cellStates[1, 1], cellStates[0, 2]);

    if (computerMoves.Size() > 0) {
      MakeComputerMove(computerMoves[Random.Range(0, computerMoves.Size())]);
      return;
    }

    // Fallback: every empty cell becomes a candidate.
    for (int i = 0; i < 3; ++i) {
      for (int j = 0; j < 3; ++j) {
        if (cellStates[i, j].state == CellState.Empty) {
          computerMoves.PushBack(cellStates[i, j]);
        }
      }
    }

    MakeComputerMove(computerMoves[Random.Range(0, computerMoves.Size())]);
  }

  /// <summary>
  /// Each ending plays its sound, fades in its popup over 500 ms, sets state and stamps
  /// timeoutTimer for Update's 3000 ms wait.
  /// </summary>
  private void SetToLost() {
    miniGameLoseSound.Play();
    pLostPop_Sprite.QueueFade(PhantomUtil.PhantomGetTimeMS(), 1.0f, 500.0f);
    state = State.showingLost;
    timeoutTimer = PhantomUtil.PhantomGetTimeMS();
  }

  private void SetToWin() {
    miniGameWinSound.Play();
    pWinPop_Sprite.QueueFade(PhantomUtil.PhantomGetTimeMS(), 1.0f, 500.0f);
    state = State.showingWin;
    timeoutTimer = PhantomUtil.PhantomGetTimeMS();
  }

  /// <summary>
  /// A draw shows the cat popup but uses the showingLost state, so EndView treats it like a loss.
  /// </summary>
  private void SetToCat() {
    miniGameCatSound.Play();
    pCatPop_Sprite.QueueFade(PhantomUtil.PhantomGetTimeMS(), 1.0f, 500.0f);
    state = State.showingLost;
    timeoutTimer = PhantomUtil.PhantomGetTimeMS();
  }

  /// <summary>
  /// Computer lines are checked before player lines. Each matching line calls its setter and later
  /// calls overwrite state, so the last matching check decides the final state.
  /// </summary>
  private void CheckForWin() {
    for (int i = 0; i < 3; ++i) {
      if (ComputerHasWonWithCells(cellStates[0, i], cellStates[1, i], cellStates[2, i])) {
        SetToLost();
      }

      if (ComputerHasWonWithCells(cellStates[i, 0], cellStates[i, 1], cellStates[i, 2])) {
        SetToLost();
      }
    }

    if (ComputerHasWonWithCells(cellStates[0, 0], cellStates[1, 1], cellStates[2, 2])) {
      SetToLost();
    }

    if (ComputerHasWonWithCells(cellStates[2, 0], cellStates[1, 1], cellStates[0, 2])) {
      SetToLost();
    }

    for (int i = 0; i < 3; ++i) {
      if (PlayerHasWonWithCells(cellStates[0, i], cellStates[1, i], cellStates[2, i])) {
        SetToWin();
      }

      if (PlayerHasWonWithCells(cellStates[i, 0], cellStates[i, 1], cellStates[i, 2])) {
        SetToWin();
      }
    }

    if (PlayerHasWonWithCells(cellStates[0, 0], cellStates[1, 1], cellStates[2, 2])) {
      SetToWin();
    }

    if (PlayerHasWonWithCells(cellStates[2, 0], cellStates[1, 1], cellStates[0, 2])) {
      SetToWin();
    }

    // Stops once a result is set, so a full board containing a winning line is not also reported
    // as a draw.
    if (state != State.playingGame) {
      return;
    }

    // Any empty cell means play continues; only a full board with no completed line reaches
    // SetToCat.
    for (int i = 0; i < 3; ++i) {
      for (int j = 0; j < 3; ++j) {
        if (cellStates[i, j].state == CellState.Empty) {
          return;
        }
      }
    }

    SetToCat();
  }

  /// <summary>
  /// True only when all three cells belong to the computer; PlayerHasWonWithCells runs the same
  /// test for the player.
  /// </summary>
  private bool ComputerHasWonWithCells(CellClass cell1, CellClass cell2, CellClass cell3) {
    if (cell1.state == CellState.Them && cell2.state == CellState.Them && cell3.state == CellState.Them) {
      return true;
    }

    return false;
  }

  private bool PlayerHasWonWithCells(CellClass cell1, CellClass cell2, CellClass cell3) {
    if (cell1.state == CellState.Us && cell2.state == CellState.Us && cell3.state == CellState.Us) {
      return true;
    }

    return false;
  }

  /// <summary>
  /// Adds the empty cells of a line holding at most one piece of either side. Example: (Empty, Us,
  /// Empty) adds the first and third cells, (Empty, Empty, Empty) adds all three, and (Them, Us,
  /// Empty) adds nothing.
  /// </summary>
  private void ComputerShouldBenefitAtCell(CellClass cell1, CellClass cell2, CellClass cell3) {
    int count = 0;

    if (cell1.state == CellState.Empty) {
      count++;
    }

    if (cell2.state == CellState.Empty) {
      count++;
    }

    if (cell3.state == CellState.Empty) {
      count++;
    }

    if (count >= 2) {
      if (cell1.state == CellState.Empty) {
        computerMoves.PushBack(cell1);
      }

      if (cell2.state == CellState.Empty) {
        computerMoves.PushBack(cell2);
      }

      if (cell3.state == CellState.Empty) {
        computerMoves.PushBack(cell3);
      }
    }
  }

  /// <summary>
  /// Adds the empty cell of a line with two computer pieces. Example: (Them, Empty, Them) adds the
  /// middle cell; (Them, Us, Them) also counts 2 but adds nothing.
  /// </summary>
  private void ComputerShouldWinAtCell(CellClass cell1, CellClass cell2, CellClass cell3) {
    int count = 0;

    if (cell1.state == CellState.Them) {
      count++;
    }

    if (cell2.state == CellState.Them) {
      count++;
    }

    if (cell3.state == CellState.Them) {
      count++;
    }

    if (count == 2) {
      if (cell1.state == CellState.Empty) {
        computerMoves.PushBack(cell1);
      }

      if (cell2.state == CellState.Empty) {
        computerMoves.PushBack(cell2);
      }

      if (cell3.state == CellState.Empty) {
        computerMoves.PushBack(cell3);
      }
    }
  }

  /// <summary>
  /// Runs the same test for two player pieces, yielding the cell that stops the player's line.
  /// </summary>
  private void ComputerShouldBlockAtCell(CellClass cell1, CellClass cell2, CellClass cell3) {
    int count = 0;

    if (cell1.state == CellState.Us) {
      count++;
    }

    if (cell2.state == CellState.Us) {
      count++;
    }

    if (cell3.state == CellState.Us) {
      count++;
    }

    if (count == 2) {
      if (cell1.state == CellState.Empty) {
        computerMoves.PushBack(cell1);
      }

      if (cell2.state == CellState.Empty) {
        computerMoves.PushBack(cell2);
      }

      if (cell3.state == CellState.Empty) {
        computerMoves.PushBack(cell3);
      }
    }
  }

  public override bool ShowMapTab() {
    return false;
  }
}
