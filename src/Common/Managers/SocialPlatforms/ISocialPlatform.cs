/*
 * Social platform contract built on Unity's IScore. It covers initialization, login state, score
 * loads delivered through the OnScoreLoaded callback, saving scores, reporting achievement
 * progress and showing rankings.
 */
using UnityEngine.SocialPlatforms;

namespace Common.Managers.SocialPlatforms
{

	public delegate void OnScoreLoaded(IScore score); 

	public interface ISocialPlatform
	{
		void Init();
		
		bool isLoggedIn{ get; }
		void LoadPlayerScore(string rankingId, OnScoreLoaded onPlayerScoreLoaded);
		void LoadBestFriendScore(string rankingId, OnScoreLoaded onBestFriendScoreLoaded);
		void LoadBestScore (string rankingId, OnScoreLoaded onBestScoreLoaded);
		void SaveScore(string rankingId, long score);

		void ReportProgress(string achievementId, double progress);
		
		void ShowRankings();
		void ShowRanking(string rankingId);		
	}

}
