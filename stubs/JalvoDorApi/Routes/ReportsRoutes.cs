namespace JalvoDorApi
{
	public static class ReportsRoutes
	{
		public static void MapReportsRoutes(this RouteGroupBuilder api, Store store)
		{
		}
	}
}
