/*
 * Static counters and progress values kept in Unity PlayerPrefs, one key per property. Every
 * getter reads straight from PlayerPrefs and every setter writes straight to it, with no caching.
 * Values are therefore shared by all callers, and an increment such as prop++ is a separate read
 * and write. A missing key reads as 0, except dailyTwo through dailyFour, which default to 1, 2
 * and 3. The progress values are floats.
 */
using UnityEngine;

public class TmpSaveData {
	/// <summary>
	/// These strings are the stored PlayerPrefs names; renaming one leaves old data under the old
	/// name, and the property then reads its default.
	/// </summary>
	const string key_runOverMeter = "key_runOverMeter";
	const string key_getCoin = "key_getCoin";
	const string key_getDiamond = "key_getDiamond";
	const string key_getPoints = "key_getPoints";
	const string key_revive = "key_revive";

	const string key_collectPetchip = "key_collectPetchip";
	const string key_collectUnbeatableProps = "key_collectUnbeatableProps";
	const string key_collectChangeCoinProps = "key_collectChangeCoinProps";
	const string key_collectFlyProps = "key_collectFlyProps";
	const string key_collectMagneticProps = "key_collectMagneticProps";

	const string key_wipeFlybomb = "key_wipeFlybomb";
	const string key_wipeCrab = "key_wipeCrab";
	const string key_wipeSmallMonster = "key_wipeSmallMonster";

	const string key_finishDailyOne = "key_finishDailyOne";
	const string key_finishDailyTwo = "key_finishDailyTwo";
	const string key_finishDailyThree = "key_finishDailyThree";
	const string key_finishDailyFour = "key_finishDailyFour";
	const string key_finishTime = "key_finishTime";
	const string key_currentTimeNum = "key_currentTimeNum";

	const string key_doubleJumpTimes = "key_doubleJumpTimes";
	const string key_jumpTimes = "key_jumpTimes";
	const string key_slumpTimes = "key_slumpTimes";
	const string key_intoTravelMode = "key_intoTravelMode";
	const string key_intoSuperMode = "key_intoSuperMode";
	const string key_playGameTimes = "key_playGameTimes";
	const string key_glideTime = "key_glideTime";
	const string key_wipeBricks = "key_wipeBricks";
	const string key_settlementPoint = "key_settlementPoint";

	const string key_dailyOne = "key_dailyOne";
	const string key_dailyTwo = "key_dailyTwo";
	const string key_dailyThree = "key_dailyThree";
	const string key_dailyFour = "key_dailyFour";
	const string key_time = "key_time";
	const string key_buyRandomProp = "key_buyRandomProp";

	const string key_useStartSprint = "key_useStartSprint";
	const string key_useRelayProp = "key_useRelayProp";

	/// <summary>
	/// Adding to a property reads and then writes; for example, runOverMeter += 50 turns a stored
	/// 120 into 170.
	/// </summary>
	public static int runOverMeter {
		get{ return PlayerPrefs.GetInt (key_runOverMeter, 0);}
		// SetInt only updates PlayerPrefs in memory; Unity writes it to disk on PlayerPrefs.Save
		// or on a normal quit.
		set{ PlayerPrefs.SetInt (key_runOverMeter, value);}
	}
	public static int getCoin {
		get{ return PlayerPrefs.GetInt (key_getCoin, 0);}
		set{ PlayerPrefs.SetInt (key_getCoin, value);}
	}
	public static int getDiamond {
		get{ return PlayerPrefs.GetInt (key_getDiamond, 0);}
		set{ PlayerPrefs.SetInt (key_getDiamond, value);}
	}
	public static int getPoints {
		get{ return PlayerPrefs.GetInt (key_getPoints, 0);}
		set{ PlayerPrefs.SetInt (key_getPoints, value);}
	}
	public static int revive {
		get{ return PlayerPrefs.GetInt (key_revive, 0);}
		set{ PlayerPrefs.SetInt (key_revive, value);}
	}

	/// <summary>
	/// The collect counters share the same pattern: an int under their own key, defaulting to 0.
	/// </summary>
	public static int collectPetchip {
		get{ return PlayerPrefs.GetInt (key_collectPetchip, 0);}
		set{ PlayerPrefs.SetInt (key_collectPetchip, value);}
	}
	public static int collectUnbeatableProps {
		get{ return PlayerPrefs.GetInt (key_collectUnbeatableProps, 0);}
		set{ PlayerPrefs.SetInt (key_collectUnbeatableProps, value);}
	}
	public static int collectChangeCoinProps {
		get{ return PlayerPrefs.GetInt (key_collectChangeCoinProps, 0);}
		set{ PlayerPrefs.SetInt (key_collectChangeCoinProps, value);}
	}
	public static int collectFlyProps {
		get{ return PlayerPrefs.GetInt (key_collectFlyProps, 0);}
		set{ PlayerPrefs.SetInt (key_collectFlyProps, value);}
	}
	public static int collectMagneticProps {
		get{ return PlayerPrefs.GetInt (key_collectMagneticProps, 0);}
		set{ PlayerPrefs.SetInt (key_collectMagneticProps, value);}
	}

	/// <summary>
	/// The wipe counters also default to 0 until first written.
	/// </summary>
	public static int wipeFlybomb {
		get{ return PlayerPrefs.GetInt(key_wipeFlybomb, 0);}
		set{ PlayerPrefs.SetInt (key_wipeFlybomb, value);}
	}
	public static int wipeCrab {
		get{ return PlayerPrefs.GetInt(key_wipeCrab, 0);}
		set{ PlayerPrefs.SetInt (key_wipeCrab, value);}
	}
	public static int wipeSmallMonster {
		get{ return PlayerPrefs.GetInt(key_wipeSmallMonster, 0);}
		set{ PlayerPrefs.SetInt (key_wipeSmallMonster, value);}
	}

	/// <summary>
	/// Progress values use float storage under keys named finish, so dailyOneProgress lives under
	/// key_finishDailyOne rather than under its own name.
	/// </summary>
	public static float dailyOneProgress {
		get{ return PlayerPrefs.GetFloat (key_finishDailyOne, 0);}
		set{ PlayerPrefs.SetFloat (key_finishDailyOne, value);}
	}
	/// <summary>
	/// Like the other progress values, this reads 0 when never set.
	/// </summary>
	public static float dailyTwoProgress {
		get{ return PlayerPrefs.GetFloat (key_finishDailyTwo, 0);}
		set{ PlayerPrefs.SetFloat (key_finishDailyTwo, value);}
	}
	public static float dailyThreeProgress {
		get{ return PlayerPrefs.GetFloat (key_finishDailyThree, 0);}
		set{ PlayerPrefs.SetFloat (key_finishDailyThree, value);}
	}
	public static float dailyFourProgress {
		get{ return PlayerPrefs.GetFloat (key_finishDailyFour, 0);}
		set{ PlayerPrefs.SetFloat (key_finishDailyFour, value);}
	}

	/// <summary>
	/// Gameplay counters; each setter replaces the stored value rather than adding to it, so
	/// callers add before writing.
	/// </summary>
	public static int doubleJumpTimes {
		get{ return PlayerPrefs.GetInt (key_doubleJumpTimes, 0);}
		set{ PlayerPrefs.SetInt (key_doubleJumpTimes, value);}
	}
	public static int slumpTimes {
		get{ return PlayerPrefs.GetInt (key_slumpTimes, 0);}
		set{ PlayerPrefs.SetInt (key_slumpTimes, value);}
	}
	public static int intoTravelMode {
		get{ return PlayerPrefs.GetInt (key_intoTravelMode, 0);}
		set{ PlayerPrefs.SetInt (key_intoTravelMode, value);}
	}
	public static int intoSuperMode {
		get{ return PlayerPrefs.GetInt (key_intoSuperMode, 0);}
		set{ PlayerPrefs.SetInt (key_intoSuperMode, value);}
	}
	public static int playGameTimes {
		get{ return PlayerPrefs.GetInt (key_playGameTimes, 0);}
		set{ PlayerPrefs.SetInt (key_playGameTimes, value);}
	}
	/// <summary>
	/// This is stored as an int, so any fraction is lost when a caller writes a float value here.
	/// </summary>
	public static int glideTime {
		get{ return PlayerPrefs.GetInt (key_glideTime, 0);}
		set{ PlayerPrefs.SetInt (key_glideTime, value);}
	}
	public static int jumpTimes {
		get{ return PlayerPrefs.GetInt (key_jumpTimes, 0);}
		set{ PlayerPrefs.SetInt (key_jumpTimes, value);}
	}
	public static int wipeBricks {
		get {return PlayerPrefs.GetInt (key_wipeBricks, 0);}
		set {PlayerPrefs.SetInt (key_wipeBricks, value);}
	}

	/// <summary>
	/// dailyOne through dailyFour default to 0, 1, 2 and 3, so the four slots hold distinct values
	/// before anything is stored.
	/// </summary>
	public static int dailyOne {
		get{ return PlayerPrefs.GetInt (key_dailyOne, 0);}
		set{ PlayerPrefs.SetInt (key_dailyOne, value);}
	}
	public static int dailyTwo {
		// The non-zero default means a never-written dailyTwo reads 1, not 0.
		get{ return PlayerPrefs.GetInt (key_dailyTwo, 1);}
		set{ PlayerPrefs.SetInt (key_dailyTwo, value);}
	}
	public static int dailyThree {
		get{ return PlayerPrefs.GetInt (key_dailyThree, 2);}
		set{ PlayerPrefs.SetInt (key_dailyThree, value);}
	}
	public static int dailyFour {
		get{ return PlayerPrefs.GetInt (key_dailyFour, 3);}
		set{ PlayerPrefs.SetInt (key_dailyFour, value);}
	}
	/// <summary>
	/// An int under key_time, separate from timeProgress, which is a float under key_finishTime.
	/// </summary>
	public static int time {
		get{ return PlayerPrefs.GetInt (key_time, 0);}
		set{ PlayerPrefs.SetInt (key_time, value);}
	}

	/// <summary>
	/// The key is named finishTime even though the property is timeProgress; callers must use the
	/// property, not guess the key.
	/// </summary>
	public static float timeProgress {
		get{ return PlayerPrefs.GetFloat (key_finishTime, 0);}
		set{ PlayerPrefs.SetFloat (key_finishTime, value);}
	}
	/// <summary>
	/// Defaults to 0 until a value is written.
	/// </summary>
	public static int settlementPoint {
		get { return PlayerPrefs.GetInt (key_settlementPoint, 0);}
		set { PlayerPrefs.SetInt (key_settlementPoint, value);}
	}
	/// <summary>
	/// An int under its own key, defaulting to 0.
	/// </summary>
	public static int currentTimeNum {
		get{ return PlayerPrefs.GetInt (key_currentTimeNum, 0);}
		set{ PlayerPrefs.SetInt (key_currentTimeNum, value);}
	}
	/// <summary>
	/// Same read-through pattern; a missing key reads 0.
	/// </summary>
	public static int buyRandomProp {
		get{ return PlayerPrefs.GetInt (key_buyRandomProp, 0);}
		set{ PlayerPrefs.SetInt (key_buyRandomProp, value);}
	}

	/// <summary>
	/// The use counters follow the same pattern as the others.
	/// </summary>
	public static int useRelayProp {
		get{ return PlayerPrefs.GetInt (key_useRelayProp, 0);}
		set{ PlayerPrefs.SetInt (key_useRelayProp, value);}
	}
	public static int useStartSprint {
		get{ return PlayerPrefs.GetInt (key_useStartSprint, 0);}
		set{ PlayerPrefs.SetInt (key_useStartSprint, value);}
	}

}
