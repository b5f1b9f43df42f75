namespace PriveLio
{
	public static class LeaderboardReporter
	{
		/// <summary>Resends every score kept while signed out.</summary>
		public static void ReportAll()
		{
			SocialInfoReporter.SyncLeaderBoard();
		}
	}
}
