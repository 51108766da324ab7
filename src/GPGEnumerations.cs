/// <summary>
/// Integer constants for leaderboard time scope, quest states and toast placement; time scope skips
/// 0, so ThisWeek is 2 and its default value 0 names no member.
/// </summary>
public enum GPGLeaderboardTimeScope
{
	Unknown = -1,
	Today = 1,
	ThisWeek,
	AllTime
}
public enum GPGQuestMilestoneState
{
	NotCompleted,
	CompletedNotClaimed,
	Claimed
}
public enum GPGQuestState
{
	Upcoming,
	Open,
	Accepted,
	Completed,
	Expired,
	Failed
}
public enum GPGToastPlacement
{
	Top,
	Bottom,
	Center
}
