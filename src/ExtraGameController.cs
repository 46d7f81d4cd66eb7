public class ExtraGameController : SlotGameController
{
	// Use this for initialization
	public override void Awake ()
	{
		// Runs the base setup first, then forces a 4:3 aspect ratio for this game.
		base.Awake ();
		DrawUtils.SetAspectRatio (AspectRatios.AR_4X3);
	}

}
