/*
 * Sends timesheet and pay-period requests to the API's Timesheet routes. The calls differ in
 * failure handling: plain Get and Post throw with the API's message, while GetTimesheet and the
 * OrDefault writes return null or false. Callers therefore need to know which kind each method
 * uses.
 */
using HelperLibrary.API.Interfaces;
using HelperLibrary.Models;

namespace HelperLibrary.API
{
	public class TimesheetEndpoint : ITimesheetEndpoint
	{
		private readonly IAPIHelper _apiHelper;

		public TimesheetEndpoint(IAPIHelper apiHelper)
		{
			_apiHelper = apiHelper;
		}

		public Task<List<PayPeriodModel>> GetCurrentPayPeriods()
		{
			return _apiHelper.Get<List<PayPeriodModel>>("api/Timesheet/GetCurrentPayPeriods");
		}

		public Task<UserModel> GetUserById(string userId)
		{
			return _apiHelper.Get<UserModel>($"api/Timesheet/GetUserById?userId={Uri.EscapeDataString(userId ?? "")}");
		}

		public Task<List<TimesheetModel>> GetTimesheetList(List<PayPeriodModel> payPeriods, string userId)
		{
			// Only each pay period's Id is sent, as repeated payPeriodIds pairs, so periods 3 and
			// 4 give ?payPeriodIds=3&payPeriodIds=4&userId=....
			return _apiHelper.Get<List<TimesheetModel>>($"api/Timesheet/GetTimesheetList?{string.Join("&", payPeriods.Select(x => $"payPeriodIds={x.Id}"))}&userId={Uri.EscapeDataString(userId ?? "")}");
		}

		public Task<List<UserModel>> GetRemovedUsers(List<int> timesheetIds)
		{
			return _apiHelper.Get<List<UserModel>>($"api/Timesheet/GetRemovedUsers?{string.Join("&", timesheetIds.Select(x => $"timesheetIds={x}"))}");
		}

		public Task<TimesheetModel> GetTimesheet(int payPeriodId, string userId)
		{
			// A refused or missing timesheet yields null rather than an exception.
			return _apiHelper.GetOrDefault<TimesheetModel>($"api/Timesheet/GetTimesheet?payPeriodId={payPeriodId}&userId={Uri.EscapeDataString(userId ?? "")}");
		}

		public Task<TimesheetModel> AddTimesheet(TimesheetModel timesheet)
		{
			// Returns the added timesheet as the API sends it back, or null on failure.
			return _apiHelper.PostOrDefault<TimesheetModel>("api/Timesheet/AddTimesheet", timesheet);
		}

		public Task<bool> SubmitTimesheet(TimesheetModel timesheet)
		{
			return _apiHelper.PostOrDefault<bool>("api/Timesheet/SubmitTimesheet", timesheet);
		}

		public Task<TimesheetDetailModel> EditTimesheetDetail(TimesheetDetailModel detail)
		{
			// Returns the saved detail from the API, or null when the edit fails.
			return _apiHelper.PostOrDefault<TimesheetDetailModel>("api/Timesheet/EditTimesheetDetail", detail);
		}

		public Task<bool> DeleteTimesheetDetail(TimesheetDetailModel detail)
		{
			return _apiHelper.PostOrDefault<bool>("api/Timesheet/DeleteTimesheetDetail", detail);
		}

		public Task<List<PayPeriodModel>> GetAllPayPeriods()
		{
			return _apiHelper.Get<List<PayPeriodModel>>("api/Timesheet/GetAllPayPeriods");
		}

		public Task<List<TimesheetDetailParameters>> GetAllTimesheets(TimesheetDetailParameters parameters)
		{
			// These queries are POSTs with the parameter object as the body, and unlike the writes
			// they throw on refusal.
			return _apiHelper.Post<List<TimesheetDetailParameters>>("api/Timesheet/GetAllTimesheets", parameters);
		}

		public Task<TimesheetSummaryModel> GetTimesheetSummary(TimesheetDetailParameters parameters)
		{
			return _apiHelper.Post<TimesheetSummaryModel>("api/Timesheet/GetTimesheetSummary", parameters);
		}

		public Task<TimesheetSummaryModel> GetEmployeeTimesheetSummary(TimesheetDetailParameters parameters)
		{
			return _apiHelper.Post<TimesheetSummaryModel>("api/Timesheet/GetEmployeeTimesheetSummary", parameters);
		}

		public Task<List<PayrollReportModel>> GetPayrollReport(PayPeriodModel payPeriod)
		{
			// Posts the pay period and returns the report rows, or null on failure.
			return _apiHelper.PostOrDefault<List<PayrollReportModel>>("api/Timesheet/GetPayrollReport", payPeriod);
		}

		public Task<List<TimesheetDetailModel>> UpdateTimesheetDetailStatus(List<int> timesheetDetailIds, bool updated, bool invoice)
		{
			// The detail ids go as a JSON array in the body and the flags go in the query, so
			// true, false gives ?updated=True&invoice=False.
			return _apiHelper.Post<List<TimesheetDetailModel>>($"api/Timesheet/UpdateTimesheetDetailStatus?updated={updated}&invoice={invoice}", timesheetDetailIds);
		}
	}
}
