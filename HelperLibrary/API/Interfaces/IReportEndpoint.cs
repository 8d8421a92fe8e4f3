/*
 * Contract for report data: active clients, a client's tasks in a date range, client dates keyed
 * by int, payroll detail for a pay period, and block summaries per client or per worksite type.
 */
using HelperLibrary.Models;

namespace HelperLibrary.API.Interfaces
{
	public interface IReportEndpoint
	{
		Task<List<ClientModel>> GetActiveClients();
		Task<List<ClientTaskReportModel>> GetClientTaskList(int clientId, DateTime startDate, DateTime endDate);
		Task<Dictionary<int, DateTime>> GetClientDates(int clientId);
		Task<List<DetailedPayrollReportModel>> GetDetailedPayrollReport(PayPeriodModel payPeriod);
		Task<List<BlockReportModel>> GetSummaryByClient(int clientId, string clientName);
		Task<List<BlockReportModel>> GetSummaryByWorksiteType(int clientId, string clientName, int blockTypeId, string blockTypeName);
	}
}
