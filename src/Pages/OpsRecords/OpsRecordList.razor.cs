/*
 * Loads the ops records a user may see and exports the unarchived ones as a CSV download.
 * OnInitializedAsync reads the user's id and name from the authentication state, fetches that user
 * and every ops record, then keeps only the user's own records unless their roles include "Admin".
 * ExportOpsCsv works from the same opsrecords field. It maps each record to a flat export row,
 * writes the sorted rows to a local file, reads the text back, and hands the file name and text to
 * a JavaScript function for saving.
 */
using Blazored.LocalStorage;
using CsvHelper;
using CsvHelper.Configuration;
using HelperLibrary.API.Interfaces;
using HelperLibrary.Models;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using JalvoDor.Services;
using System.Data;
using System.Globalization;
using System.Security.Claims;
using System.Text;
using System.IO;
using System;

namespace JalvoDor.Pages.OpsRecords
{
    /*
     * Ops Record List displays a list of all stored ops records for the current user
     */
    [Authorize(Roles = "Admin")]
    [Route("/opsrecordlist")]
    public partial class OpsRecordList
    {
        [Inject] private IJSRuntime JSRuntime { get; set; }
        [Inject] private TimesheetDetailService TimesheetDetailService { get; set; }

        [CascadingParameter]
        public Task<AuthenticationState> AuthState { get; set; }

        [Inject] private IUserEndpoint UserEndpoint { get; set; }
        [Inject] private IBlockEndpoint BlockEndpoint { get; set; }
        [Inject] private IClientEndpoint ClientEndpoint { get; set; }
        [Inject] private IOpsRecordEndpoint OpsRecordEndPoint { get; set; }

        [Parameter] //This will store the query string
        public string queryString { get; set; }

        // Variable Declaration
        private ClientModel clientModel = new ClientModel();
        private BlockModel blockModel = new BlockModel();
        private UserModel userModel = new UserModel();
        private OpsRecordModel opsModel = new OpsRecordModel();
        /// <summary>
        /// Shared state between initialisation and export; it starts empty, so anything reading it
        /// before OnInitializedAsync finishes sees no records.
        /// </summary>
        private List<OpsRecordModel> opsrecords = new();

        private bool isAuthenticated = false;
        private string userId;
        private string userName;

        protected override async Task OnInitializedAsync()
        {
            var authState = await AuthState;

            if (authState.User.Identity.IsAuthenticated)
            {
                isAuthenticated = true;
                // The NameIdentifier claim becomes the key for both the user lookup below and the
                // UserId filter on records.
                userId = authState.User.FindFirst(ClaimTypes.NameIdentifier).Value;
                userName = authState.User.FindFirst(ClaimTypes.Name).Value;
            }

            // This call sits outside the authentication check, so an unauthenticated user reaches
            // it with userId still null.
            userModel = await UserEndpoint.GetUserById(userId);

            // Every record is fetched, and narrowing to one user happens here in memory rather
            // than at the endpoint.
            opsrecords = await OpsRecordEndPoint.GetAll();

            // If the current user is not an admin, only get ops records with their Id
            if (userModel.Roles.Select(x => x.Value).Contains("Admin") != true)
            {
                opsrecords = opsrecords.Where(x => x.UserId == userId).ToList();
            }
        }

       public async void ExportOpsCsv()
        {
            var csvOpsExport = new List<OpsRecordExportModel>();

            // Archived records never reach the export, even though they stay in opsrecords.
            foreach (var opsrecord in opsrecords.Where(x => x.Archived == false))
            {
                // Pest names are joined with ", ", so pests "Aphid" and "Mite" give "Aphid, Mite"
                // and a record with no pests gives an empty string.
                var record = new OpsRecordExportModel()
                {
                    Date = opsrecord.Date.ToShortDateString(),
                    Applicator_Certificate = opsrecord.UserName,
                    Client_Name = opsrecord.ClientName,
                    Block_Name = opsrecord.BlockName,
                    Area_Treated = opsrecord.AreaTreated,
                    Product_Name_PCP = opsrecord.ProductName,
                    Product_Litres = opsrecord.ProductLitres,
                    Adjuvant_Name_PCP = opsrecord.AdjuvantName,
                    Adjuvant_Litres = opsrecord.AdjuvantLitres,
                    Application_Rate = opsrecord.Rate,
                    Method_Name = opsrecord.MethodName,
                    Purpose_Name = opsrecord.PurposeName,
                    Pests_Controlled = String.Join(", ", opsrecord.SelectedPests.Select(x => x.Pest.PestName)),
                    Humidity_Am = opsrecord.HumAm,
                    Wind_Speed_Am = opsrecord.WindSpeedAm,
                    Wind_Direction_Am = opsrecord.WindDirAm,
                    Temp_Pm = opsrecord.TempPm,
                    Humidity_Pm = opsrecord.HumPm,
                    Wind_Speed_Pm = opsrecord.WindSpeedPm,
                    Wind_Direction_Pm = opsrecord.WindDirPm,
                    Notes = opsrecord.Notes,
                };

                csvOpsExport.Add(record);
            }

            // The timestamp uses hh, a 12-hour clock with no AM/PM marker, to make each file name
            // distinct per second.
            string fileName = "Ops_Record_Data_" + DateTime.Now.ToString("yyyy-MM-dd_hh-mm-ss") + ".csv";

            FileStream stream = null;

            try
            {
                // A relative name, so the file lands in the process's current working directory.
                stream = new FileStream(fileName, FileMode.OpenOrCreate);
                using (StreamWriter writer = new StreamWriter(stream, Encoding.UTF8))  //Exports without index
                using (var csv = new CsvWriter(writer, CultureInfo.InvariantCulture, false))
                {
                    // Rows sort by client, block, applicator, date and product in turn. Date is
                    // compared as its short-date text, so "12/…" sorts before "2/…".
                    csv.WriteRecords(csvOpsExport.OrderBy(x => x.Client_Name)
                        .ThenBy(x => x.Block_Name)
                        .ThenBy(x => x.Applicator_Certificate)
                        .ThenBy(x => x.Date)
                        .ThenBy(x => x.Product_Name_PCP)
                    );
                }            
            }
            finally //Dispose of stream when it's done
            {
                // Runs whether or not writing threw, so the file handle is released before the
                // file is read back below.
                if (stream != null)
                {
                    stream.Dispose();
                }
            }

            //Show the csv export - in console
            string readText = File.ReadAllText(fileName);
            // The text read back from the file is echoed to the console and then passed with the
            // file name to the page's FileSaveAs JavaScript function.
            Console.WriteLine(readText);

            //Run js function to save csv - in wwwroot.index.html
            await JSRuntime.InvokeAsync<object>(
                "FileSaveAs",
                new object[] { fileName, readText });
        }
    }
}
