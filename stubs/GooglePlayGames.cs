// Stand-in for Google Play Games, with no network: each call answers through its callback and writes a line.
// While a test sets Offline, every call fails.
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames {
	public class PlayGamesPlatform : ISocialPlatform, ILocalUser {
		public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();
		public static bool Offline;
		public static void Activate() => Social.Active = Instance;
		public ILocalUser localUser => this;

		public void Authenticate(Action<bool> callback) => Answer("sign-in", callback);
		public void ReportScore(long score, string board, Action<bool> callback) => Answer("score " + score + " to " + board, callback);
		public void ReportProgress(string achievement, double progress, Action<bool> callback) => Answer("achievement " + achievement, callback);
		public void ShowLeaderboardUI() => Console.WriteLine("Play Games: all leaderboards shown");
		public void ShowLeaderboardUI(string board) => Console.WriteLine("Play Games: leaderboard " + board + " shown");

		static void Answer(string call, Action<bool> callback) {
			Console.WriteLine("Play Games: " + call + (Offline ? " failed" : " ok"));
			callback(!Offline);
		}
	}
}
