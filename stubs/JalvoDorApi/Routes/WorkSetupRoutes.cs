namespace JalvoDorApi
{
	public static class WorkSetupRoutes
	{
		public static void MapWorkSetupRoutes(this RouteGroupBuilder api, Store store)
		{
		}
	}
}
