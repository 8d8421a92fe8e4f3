/*
 * Fetches report data through the shared helper. Every call is a GET that throws on refusal,
 * except the detailed payroll report, which is a POST that returns null on failure.
 */
using HelperLibrary.API.Interfaces;
using HelperLibrary.Models;

namespace HelperLibrary.API
{
	public class ReportEndpoint : IReportEndpoint
	{
		private readonly IAPIHelper _apiHelper;

		public ReportEndpoint(IAPIHelper apiHelper)
		{
			_apiHelper = apiHelper;
		}

		public Task<List<ClientModel>> GetActiveClients()
		{
			return _apiHelper.Get<List<ClientModel>>("api/Report/GetActiveClients");
		}

		public Task<List<ClientTaskReportModel>> GetClientTaskList(int clientId, DateTime startDate, DateTime endDate)
		{
			// Dates use the "s" format, yyyy-MM-ddTHH:mm:ss with no offset.
			return _apiHelper.Get<List<ClientTaskReportModel>>($"api/Report/GetClientTaskList?clientId={clientId}&startDate={startDate:s}&endDate={endDate:s}");
		}

		public Task<Dictionary<int, DateTime>> GetClientDates(int clientId)
		{
			// System.Text.Json parses the JSON object's string keys back into int keys.
			return _apiHelper.Get<Dictionary<int, DateTime>>($"api/Report/GetClientDates?clientId={clientId}");
		}

		public Task<List<DetailedPayrollReportModel>> GetDetailedPayrollReport(PayPeriodModel payPeriod)
		{
			return _apiHelper.PostOrDefault<List<DetailedPayrollReportModel>>("api/Report/GetDetailedPayrollReport", payPeriod);
		}

		public Task<List<BlockReportModel>> GetSummaryByClient(int clientId, string clientName)
		{
			// Names are escaped so that spaces or an & in a client name do not split the query. A
			// null name is sent empty.
			return _apiHelper.Get<List<BlockReportModel>>($"api/Report/GetSummaryByClient?clientId={clientId}&clientName={Uri.EscapeDataString(clientName ?? "")}");
		}

		public Task<List<BlockReportModel>> GetSummaryByWorksiteType(int clientId, string clientName, int blockTypeId, string blockTypeName)
		{
			return _apiHelper.Get<List<BlockReportModel>>($"api/Report/GetSummaryByWorksiteType?clientId={clientId}&clientName={Uri.EscapeDataString(clientName ?? "")}&blockTypeId={blockTypeId}&blockTypeName={Uri.EscapeDataString(blockTypeName ?? "")}");
		}
	}
}
