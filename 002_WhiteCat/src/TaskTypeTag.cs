/// <summary>
/// String tags for the four task categories: Main, Daily, Time and Advance.
/// </summary>
public class TaskTypeTag {
	public const string Main = "Main";
	public const string Daily = "Daily";
	public const string Time = "Time";
	public const string Advance = "Advance";
}
