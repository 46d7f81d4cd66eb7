// The table of the game's scenes: what each level holds, as its scene in the editor did.
using UnityEngine;

public static class Levels
{
	public static void Fill()
	{
		Engine.levels["Start"] = () => new GameObject("Setup").AddComponent<TapjoySetup>();
		Engine.levels["Map"] = () => {
			GameObject parent = new GameObject("ParentObject");
			parent.AddComponent<PuzzleSlotGame>();
			parent.AddComponent<GameRenderer>();
			new GameObject("Main Camera").AddComponent<ScreenShake>();
			new GameObject("Controller").AddComponent<PuzzleGameController>();
		};
		Engine.levels["Tunzamunny"] = () => {
			GameObject parent = new GameObject("ParentObject");
			parent.AddComponent<TunzamunnySlotGame>();
			parent.AddComponent<GameRenderer>();
			new GameObject("Main Camera");
			new GameObject("Controller").AddComponent<TunzamunnyPuzzleGameController>();
		};
		Engine.levels["RichesofRaSlotGame"] = () => {
			GameObject parent = new GameObject("ParentObject");
			parent.AddComponent<RichesOfRaSlotGame>();
			parent.AddComponent<GameRenderer>();
			new GameObject("Main Camera");
			new GameObject("Controller").AddComponent<RichesOfRaPuzzleGameController>();
		};
		Engine.levels["MayanClimber"] = () => {
			GameObject parent = new GameObject("ParentObject");
			parent.AddComponent<MayanClimberSlotGame>();
			parent.AddComponent<GameRenderer>();
			new GameObject("Main Camera");
			new GameObject("Controller").AddComponent<MayanClimberPuzzleGameController>();
		};
		Engine.levels["EndingSequence"] = () => {
			GameObject parent = new GameObject("ParentObject");
			parent.AddComponent<EndingSequence>();
			parent.AddComponent<GameRenderer>();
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
}
