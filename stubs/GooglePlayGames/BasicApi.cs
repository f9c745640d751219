// Stand-in for the Play Games plug-in's client configuration and leaderboard types, with the
// members that src/ calls; the other types that src/ names are bare declarations.
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
    public struct PlayGamesClientConfiguration
    {
        public bool requestIdToken;

        public class Builder
        {
            bool idToken;
            public Builder RequestIdToken() { idToken = true; return this; }
            public PlayGamesClientConfiguration Build() { return new PlayGamesClientConfiguration { requestIdToken = idToken }; }
        }
    }

    public enum LeaderboardStart { TopScores = 1, PlayerCentered = 2 }

    public enum LeaderboardTimeSpan { Daily = 1, Weekly = 2, AllTime = 3 }

    public class LeaderboardScoreData
    {
        /// <summary>Null when the player has no score on the board.</summary>
        public IScore PlayerScore { get; internal set; }
    }

    public enum CommonStatusCodes { Success = 0 }

    public class PlayerStats { }
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
    public class Invitation { }
}

namespace GooglePlayGames.Native.PInvoke
{
    public class PlatformConfiguration { }
}

namespace GooglePlayGames
{
    public class TokenClient { }
}

namespace Com.Google.Android.Gms.Common.Api
{
    public class Status { }
    public class GoogleApiClient { }
    public class PendingResult<R> { }
}

namespace Com.Google.Android.Gms.Games.Stats
{
    public class PlayerStats { }
    public class Stats_LoadPlayerStatsResultObject { }
}
