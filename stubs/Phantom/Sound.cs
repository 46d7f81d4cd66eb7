// Stand-in for the maker's framework: sounds, silent. A loop plays until stopped; a one-shot is
// over as soon as it starts.
public class PhantomSample
{
	private bool playing;

	public PhantomSample()
	{
	}

	public PhantomSample(bool flag)
	{
	}

	public static void UpdateAllSounds()
	{
	}

	public void LoadSound(string resourceName, int kind = 0)
	{
	}

	public void Play()
	{
		playing = false;
	}

	public void Loop()
	{
		playing = true;
	}

	public void Stop()
	{
		playing = false;
	}

	public bool IsPlaying()
	{
		return playing;
	}
}
