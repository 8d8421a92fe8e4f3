/*
 * Contract for timesheet work: pay periods, a user's timesheets across several pay periods, and
 * one timesheet per pay period and user. It also covers adding and submitting timesheets, editing
 * and deleting detail lines, summaries, payroll reports, and setting status flags on many detail
 * lines at once by id. GetAllTimesheets takes and returns TimesheetDetailParameters.
 */
using HelperLibrary.Models;

namespace HelperLibrary.API.Interfaces
{
	public interface ITimesheetEndpoint
	{
		Task<List<PayPeriodModel>> GetCurrentPayPeriods();
		Task<UserModel> GetUserById(string userId);
		Task<List<TimesheetModel>> GetTimesheetList(List<PayPeriodModel> payPeriods, string userId);
		Task<List<UserModel>> GetRemovedUsers(List<int> timesheetIds);
		Task<TimesheetModel> GetTimesheet(int payPeriodId, string userId);
		Task<TimesheetModel> AddTimesheet(TimesheetModel timesheet);
		Task<bool> SubmitTimesheet(TimesheetModel timesheet);
		Task<TimesheetDetailModel> EditTimesheetDetail(TimesheetDetailModel detail);
		Task<bool> DeleteTimesheetDetail(TimesheetDetailModel detail);
		Task<List<PayPeriodModel>> GetAllPayPeriods();
		Task<List<TimesheetDetailParameters>> GetAllTimesheets(TimesheetDetailParameters parameters);
		Task<TimesheetSummaryModel> GetTimesheetSummary(TimesheetDetailParameters parameters);
		Task<TimesheetSummaryModel> GetEmployeeTimesheetSummary(TimesheetDetailParameters parameters);
		Task<List<PayrollReportModel>> GetPayrollReport(PayPeriodModel payPeriod);
		Task<List<TimesheetDetailModel>> UpdateTimesheetDetailStatus(List<int> timesheetDetailIds, bool updated, bool invoice);
	}
}
