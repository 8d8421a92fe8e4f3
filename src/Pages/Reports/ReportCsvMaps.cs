using CsvHelper.Configuration;
using HelperLibrary.Models;

namespace JalvoDor.Pages.Reports
{
    /// <summary>
    /// Columns of the Detailed Payroll export, in this order.
    /// </summary>
    public sealed class DetailedPayrollCSVMap : ClassMap<DetailedPayrollCSVExportModel>
    {
        public DetailedPayrollCSVMap()
        {
            Map(m => m.FirstName);
            Map(m => m.LastName);
            Map(m => m.TaskName);
            Map(m => m.TotalHours);
            Map(m => m.RegularHours);
            Map(m => m.Ha);
            Map(m => m.HaPrice);
            Map(m => m.ItemType);
            Map(m => m.ItemPrice);
            Map(m => m.ItemHours);
            Map(m => m.ItemHourRate);
            Map(m => m.TotalKMs);
            Map(m => m.TotalRental);
            Map(m => m.TotalGST);
            Map(m => m.Total);
            Map(m => m.TotalReimbursement);
            Map(m => m.Notes);
        }
    }

    /// <summary>
    /// Columns of the employee's own timesheet export: the crew member, map and invoice columns,
    /// which that page does not fill, are left out.
    /// </summary>
    public sealed class EmployeeCsvExportMap : ClassMap<CsvExportModel>
    {
        public EmployeeCsvExportMap()
        {
            Map(m => m.Date);
            Map(m => m.CrewLead);
            Map(m => m.Client);
            Map(m => m.Worksite);
            Map(m => m.Task);
            Map(m => m.DailyHa);
            Map(m => m.HaPrice);
            Map(m => m.DailyHours);
            Map(m => m.ItemDescription);
            Map(m => m.ItemCount);
            Map(m => m.ItemHourRate);
            Map(m => m.ItemPrice);
            Map(m => m.VehicleUnit);
            Map(m => m.VehicleDays);
            Map(m => m.DayRate);
            Map(m => m.VehicleKm);
            Map(m => m.KmRate);
            Map(m => m.Reimbursement);
            Map(m => m.Notes);
        }
    }
}
