// The table of the game's scenes: what each level holds, as its scene in the editor did.
using UnityEngine;

public static class Levels
{
	public static void Fill()
	{
		Engine.levels["Start"] = () => new GameObject("Setup").AddComponent<TapjoySetup>();
		Engine.levels["Map"] = () => {
			Parent<PuzzleSlotGame>();
			new GameObject("Main Camera").AddComponent<ScreenShake>();
			new GameObject("Controller").AddComponent<PuzzleGameController>();
		};
		Engine.levels["Tunzamunny"] = Slot<TunzamunnySlotGame, TunzamunnyPuzzleGameController>;
		Engine.levels["RichesofRaSlotGame"] = Slot<RichesOfRaSlotGame, RichesOfRaPuzzleGameController>;
		Engine.levels["MayanClimber"] = Slot<MayanClimberSlotGame, MayanClimberPuzzleGameController>;
		Engine.levels["EndingSequence"] = () => {
			Parent<EndingSequence>();
			new GameObject("Controller").AddComponent<PuzzleGameController>();
		};
		Engine.levels["Activation"] = () => new GameObject("Activation").AddComponent<SlotMysteryActivation>(a => {
			a.bCheckForActivation = true;
			a.iGamePin = "0000";
		});
		Engine.levels["Review"] = () => {
			GameObject camera = new GameObject("Main Camera");
			camera.AddComponent<Camera>();
			camera.AddComponent<ReviewScript>(r => r.reviewSkin = (GUISkin)Resources.Load("ReviewSkin"));
		};
	}

	// "ParentObject" holds the level's game and the renderer, where the controller looks for them.
	private static void Parent<TGame>() where TGame : PhantomGame, new()
	{
		GameObject parent = new GameObject("ParentObject");
		parent.AddComponent<TGame>();
		parent.AddComponent<GameRenderer>();
	}

	// A slot machine level: its game, the camera and its controller.
	private static void Slot<TGame, TController>() where TGame : PhantomGame, new() where TController : GameController, new()
	{
		Parent<TGame>();
		new GameObject("Main Camera");
		new GameObject("Controller").AddComponent<TController>();
	}
}
