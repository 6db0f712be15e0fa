// Stand-in for iTween: the game starts no iTween tweens (its own tweenManager moves the buttons), so Stop has none to stop.
public static class iTween
{
	public static void Stop() { }
}
