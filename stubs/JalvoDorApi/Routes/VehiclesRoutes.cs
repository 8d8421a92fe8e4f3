namespace JalvoDorApi
{
	public static class VehiclesRoutes
	{
		public static void MapVehiclesRoutes(this RouteGroupBuilder api, Store store)
		{
		}
	}
}
