/*
 * Stand-in for the TalkingData game-analytics plug-in: there is nowhere to send the data, so its
 * calls record nothing.
 */
public static class TalkingDataGA
{
    /// <summary>
    /// Ends the analytics session.
    /// </summary>
    public static void OnEnd()
    {
    }
}
