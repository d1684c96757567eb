/*
 * Holds the player state ids the travel mode enters by these names: DropDown is the travel ride
 * (P_TravelTimeState), Run the normal run.
 */
public class InteractiveBase
{
    public static class StateId
    {
        public const long Run = (long)PlayerState.eRun;
        public const long DropDown = (long)PlayerState.eTimetravel;
    }
}
