/// <summary>
/// Four challenge states numbered 0 to 3, so Invalid is the default value.
/// </summary>
public enum GameCenterChallengeState
{
	Invalid,
	Pending,
	Completed,
	Declined
}
