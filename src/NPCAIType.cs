/// <summary>
/// What an AI vehicle does about the player: an Enemy chases and stops to fight.
/// </summary>
public enum NPCAIType
{
	Enemy
}
