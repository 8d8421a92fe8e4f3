/*
 * Holds a timesheet with the client, task, vehicle, block type, block and block report lists used
 * alongside it, as plain settable state.
 */
using HelperLibrary.Models;

namespace JalvoDor.Services
{
    public class TimesheetDetailService
    {
        public TimesheetModel TimesheetModel { get; set; }
        public List<ClientModel> ClientList { get; set; }
        public List<ClientWorkTaskModel> TaskList { get; set; }
        public List<WorkTaskModel> allWorkTasks { get; set; }
        /// <summary>
        /// allVehicles and vehicleList are separate lists of the same type, and nothing here links
        /// them.
        /// </summary>
        public List<VehicleModel> allVehicles { get; set; }
        public List<VehicleModel> vehicleList { get; set; }
        public List<BlockTypeModel> blockTypeList { get; set; }
        public List<BlockModel> blockList { get; set; }
        public List<BlockReportModel> blockReportList { get; set; }
    }
}
