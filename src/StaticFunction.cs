/// <summary>
/// Static fields shared across scripts, holding the level's timer, score, star counts and flags.
/// </summary>
public class StaticFunction
{
	public static int StarCounter;
	
	public static bool IsGamePlay;
	
	public static bool SoundEffects;

	public static float Time;

	public static int score;

	public static float LCtime;

	public static int LCScore;

	public static int StarCollection;
}
