namespace JalvoDorApi
{
	public static class TimesheetsRoutes
	{
		public static void MapTimesheetsRoutes(this RouteGroupBuilder api, Store store)
		{
		}
	}
}
