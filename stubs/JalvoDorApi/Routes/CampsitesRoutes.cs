namespace JalvoDorApi
{
	public static class CampsitesRoutes
	{
		public static void MapCampsitesRoutes(this RouteGroupBuilder api, Store store)
		{
		}
	}
}
