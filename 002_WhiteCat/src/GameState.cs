/// <summary>
/// Game phases and play modes, each pinned to an explicit integer value.
/// </summary>
public enum GameState
{
	Start = 0,
	RunReady = 1,
	RunEnd = 2,
	LevelMode = 3,
	EndlessMode = 4,
	TravelMode = 5,
	RewardMode = 6,
	Shop = 7,
	Wait = 8,
	GuideMode = 9,
	BossMode = 10
}
