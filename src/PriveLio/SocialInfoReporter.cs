using UnityEngine;
using System;
using PriveLio;
using PriveLio.Diagnostics;

namespace PriveLio
{
	/// <summary>
	/// Unsent scores and progress are kept in PlayerPrefs under "sync_lb_" or "sync_ac_" plus the
	/// id. There is one value per id, so a newer unsent value replaces an older one, even a higher
	/// score.
	/// </summary>
	public class SocialInfoReporter
	{
		/// <summary>
		/// Reports the score.
		/// 리더보드 제출시에 사용자 계정이 연결되지 않고 제출하였을 경우
		/// 이를 저장하였다가 계정이 연결되었을 때 집계하는 함수.
		/// 리더보드에 점수를 입력하는 건이 인게임에서 잘 이루어지기 때문에
        /// 오프라인에서 입력이 안되는 부분이 있습니다.
		/// 이를 손쉽게 구현하기 위해 셋팅하여 SyncLeaderBoard를 LoadSocialInfo()에서 호출합니다.
		/// </summary>
		/// <param name="score">Score.</param>
		/// <param name="key">Key.</param>
		/// <param name="callback">Callback.</param>
		static public void ReportScore (long score, string key, System.Action<bool> callback = null)
		{
			Debugger.Assert(!String.IsNullOrEmpty(key), "SocialInfoReporter.ReportScore key not set");
			string prefixKey = "sync_lb_" + key;

			if (! Social.localUser.authenticated)
			{
				PlayerPrefs.SetString(prefixKey, score.ToString());
				PlayerPrefs.Save();

				// The false result arrives on a later frame, so callers always get it
				// asynchronously, as from Social.ReportScore.
				TaskManager.DoNextFrame(() => 
				{
					Platform.SafeCallback(callback, false);
				}, 1);
				return;
			}

			Social.ReportScore(score, key, delegate (bool success) 
			{
				if (success)
				{
					// The pending copy is removed only once the platform accepts it. A failure
					// writes it back.
					if (PlayerPrefs.HasKey(prefixKey))
						PlayerPrefs.DeleteKey(prefixKey);
				}
				else
				{
					PlayerPrefs.SetString(prefixKey, score.ToString());
					PlayerPrefs.Save();
				}

				Platform.SafeCallback(callback, success);
			});
		}

		/// <summary>
		/// Syncs the leader board.
		/// LocalPlayerPrefs에 재시도해야하는 "sync_lb_"로 시작하는 값이 있는지 검사, 있다면 서버와 동기화함
		/// </summary>
		static public void SyncLeaderBoard ()
		{
			Debugger.Assert(Social.localUser.authenticated, 
			"SocialInfoReporter.SyncLeaderBoard fail : not authenticated");

			// Only ids listed on the registered SocialPlatformContext are checked. Pending values
			// under other ids are never resent.
			for (int i = 0; i < Context.SocialPlatformBase.leaderboards.Length; i++)
			{
				string key = Context.SocialPlatformBase.leaderboards[i].id;
				string prefixKey = "sync_lb_" + key;

				if (PlayerPrefs.HasKey(prefixKey))
				{
					long score = long.Parse(PlayerPrefs.GetString(prefixKey));

					// This goes through ReportScore, so an entry that fails again stays for the
					// next sync.
					ReportScore(score, key, delegate(bool success) 
					{
						if (success)
							Debug.Log("LeaderBoard Report " + prefixKey + " Success.");
						else
							Debug.Log("LeaderBoard Report " + prefixKey + " Fail.");
					});
				}
			}
		}

		/// <summary>
		/// Reports the achievement.
		/// 업적 제출시에 사용자 계정이 연결되지 않고 제출하였을 경우
		/// 이를 저장하였다가 계정이 연결되었을 때 집계하는 함수.
		/// SyncAchievements를 LoadSocialInfo()에서 호출하여 LocalPlayerPrefs에 저장된 점수를
		/// 계산합니다.
		/// </summary>
		/// <param name="progress">Progress.</param>
		/// <param name="id">Identifier.</param>
		static public void ReportProgress (float progress, string id, System.Action<bool> callback = null)
		{
			Debugger.Assert(!String.IsNullOrEmpty(id), "SocialInfoReporter.ReportProgress id not set");
			string prefixKey = "sync_ac_" + id;

			if (! Social.localUser.authenticated)
			{
				PlayerPrefs.SetFloat(prefixKey, progress);
				PlayerPrefs.Save();

				TaskManager.DoNextFrame(() => 
				{
					Platform.SafeCallback(callback, false);
				}, 1);

				return;
			}
			Social.ReportProgress(id, progress, delegate (bool success) 
			{
				if (success)
				{
					if (PlayerPrefs.HasKey(prefixKey))
						PlayerPrefs.DeleteKey(prefixKey);
				}
				else
				{
					PlayerPrefs.SetFloat(prefixKey, progress);
					PlayerPrefs.Save();
				}

				Platform.SafeCallback(callback, success);
			});
		}

		/// <summary>
		/// Syncs the achievements.
		/// LocalPlayerPrefs에 재시도해야하는 "sync_ac_"로 시작하는 값이 있는지 검사, 있다면 서버와 동기화함
		/// </summary>
		static public void SyncAchievements ()
		{
			Debugger.Assert(Social.localUser.authenticated, 
			"SocialInfoReporter.SyncAchievements fail : not authenticated");

			for (int i = 0; i < Context.SocialPlatformBase.achievements.Length; i++)
			{
				string key = Context.SocialPlatformBase.achievements[i].id;
				string prefixKey = "sync_ac_" + key;

				if (PlayerPrefs.HasKey(prefixKey))
				{
					// Progress is resent as stored, and a failed resend keeps it pending as in
					// SyncLeaderBoard.
					float progress = PlayerPrefs.GetFloat(prefixKey);

					ReportProgress(progress, key, delegate(bool success) 
					{
						if (success)
							Debug.Log("Achievement Progress " + prefixKey + " Success.");
						else
							Debug.Log("Achievement Progress " + prefixKey + " Fail.");
					});
				}
			}
		}
	}
}
