/// <summary>
/// The game's play handler; BikeScript.Start creates one for each level.
/// </summary>
public class GameplayHandler
{
}
