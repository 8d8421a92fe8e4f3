namespace JalvoDorApi
{
	public static class SafetyRecordsRoutes
	{
		public static void MapSafetyRecordsRoutes(this RouteGroupBuilder api, Store store)
		{
		}
	}
}
