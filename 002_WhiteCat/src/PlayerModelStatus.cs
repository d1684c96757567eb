/*
 * GameFlow.LocalPlayerStatus: which model the player wears.
 */
public enum PlayerModelStatus
{
    Normal = 0
}
