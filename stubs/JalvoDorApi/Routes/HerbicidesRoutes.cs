namespace JalvoDorApi
{
	public static class HerbicidesRoutes
	{
		public static void MapHerbicidesRoutes(this RouteGroupBuilder api, Store store)
		{
		}
	}
}
