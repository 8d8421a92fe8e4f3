namespace JalvoDorApi
{
	public static class EmployeesRoutes
	{
		public static void MapEmployeesRoutes(this RouteGroupBuilder api, Store store)
		{
		}
	}
}
