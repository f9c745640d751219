/*
 * Declares the platform hooks the client relies on: building a platform configuration and a token
 * client, fetching player stats through a callback, and placing popups, plus a delegate for
 * reporting progress.
 */
using System;

namespace GooglePlayGames {

	internal interface IClientImpl {
		GooglePlayGames.Native.PInvoke.PlatformConfiguration CreatePlatformConfiguration(GooglePlayGames.BasicApi.PlayGamesClientConfiguration clientConfig);
		TokenClient CreateTokenClient(bool reset);
		void GetPlayerStats(IntPtr apiClientPtr, Action<GooglePlayGames.BasicApi.CommonStatusCodes, GooglePlayGames.BasicApi.PlayerStats> callback);
		void SetGravityForPopups(IntPtr apiClient, GooglePlayGames.BasicApi.Gravity gravity);
	}

	internal delegate void ReportProgress(string id, double progress, Action<bool> callback);
}
