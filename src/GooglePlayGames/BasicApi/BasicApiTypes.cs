/*
 * Declares shared option types: a choice of data source, popup gravity flags, leaderboard
 * collection kinds, and the delegate that receives an invitation.
 */
namespace GooglePlayGames.BasicApi {

	public enum DataSource {
		ReadCacheOrNetwork = 0,
		ReadNetworkOnly = 1,
	}

	public enum Gravity {
		TOP = 48,
		BOTTOM = 80,
		LEFT = 3,
		RIGHT = 5,
		CENTER_HORIZONTAL = 1,
	}

	public delegate void InvitationReceivedDelegate(GooglePlayGames.BasicApi.Multiplayer.Invitation invitation, bool shouldAutoAccept);

	public enum LeaderboardCollection {
		Public = 1,
		Social = 2,
	}
}
