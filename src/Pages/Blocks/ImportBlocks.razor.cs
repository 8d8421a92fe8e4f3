/*
 * Imports worksite rows for one worksite type from an uploaded CSV file and saves them by
 * replacing the type's whole list of assigned blocks. OnInitializedAsync loads the type named by
 * the route Id and copies its type and client ids onto a template model. OnInputFileChange reads
 * the file and builds a BlockModel for each usable row from that template. It merges those rows
 * into the type's existing blocks and sends the type back through the endpoint. Results go to the
 * shared MessageService before navigating to the type's edit page. The local error text covers
 * only a rejected file name.
 */
using HelperLibrary.API.Interfaces;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using JalvoDor.Services;
using CsvHelper;
using System.Globalization;
using HelperLibrary.Models;
using System.Text.RegularExpressions;

namespace JalvoDor.Pages.Blocks
{
    /// <summary>
    /// Only the Admin role may open this import page, while the single-worksite form also admits
    /// Lead.
    /// </summary>
    [Authorize(Roles = "Admin" )]

    [Route("/importblocks/{Id}")]

    public class ImportBlocks : ComponentBase
    {
        #region DataAccess
        [Parameter]
        public string Id { get; set; }

        [Inject]
        private MessageService MessageService { get; set; }

        [Inject]
        private NavigationManager NavManager { get; set; }

        [Inject]
        private IBlockTypeEndpoint BlockTypeEndpoint { get; set; }

        [Inject]
        private IClientEndpoint ClientEndpoint { get; set; }

        [Inject]
        private IBlockEndpoint BlockEndpoint { get; set; }
        #endregion

        #region Fields
        /// <summary>
        /// Shown as a red alert when not blank; it is only set for a rejected file name, because
        /// every other path navigates away.
        /// </summary>
        private string errorMessage;
        private string successMessage;
        /// <summary>
        /// Template whose Id, BlockTypeId and ClientId are copied into every imported row.
        /// </summary>
        BlockModel model = new BlockModel();
        BlockTypeModel blockType = new BlockTypeModel();
        #endregion 

        #region Layout
        /// <summary>
        /// Sequence numbers are fixed per position so the renderer can add or drop the alerts
        /// between renders without rebuilding the rest.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(0, "<h3>ImportBlocks</h3>\r\n");
            builder.AddMarkupContent(1, "<p>CSV headers must be in order of Worksite, Ha, Price. Header names are not important.</p>\r\n");
            builder.AddMarkupContent(2, "<p>Records with missing Worksite name or Ha will not be loaded. Blank prices will be loaded as 0.</p>");
            if (!string.IsNullOrWhiteSpace(errorMessage))
            {
                builder.OpenElement(3, "div");
                builder.AddAttribute(4, "class", "alert alert-danger");
                builder.AddAttribute(5, "role", "alert");
                builder.AddContent(6, errorMessage);
                builder.CloseElement();
            }
            if (!string.IsNullOrWhiteSpace(successMessage))
            {
                builder.OpenElement(7, "div");
                builder.AddAttribute(8, "class", "alert alert-success");
                builder.AddAttribute(9, "role", "alert");
                builder.AddContent(10, successMessage);
                builder.CloseElement();
            }
            builder.OpenComponent<InputFile>(11);
            builder.AddAttribute(12, "id", "FileUpload1");
            builder.AddAttribute(13, "OnChange", EventCallback.Factory.Create<InputFileChangeEventArgs>(this, OnInputFileChange));
            builder.CloseComponent();
            builder.AddMarkupContent(14, "\r\n<table @bind @dt></table>");
        }
        #endregion

        #region Setup and Validate
        /// <summary>
        /// If Id is not an integer or the lookup fails, the exception is only written to the
        /// console and the fields keep their defaults.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            try
            {
                blockType = await BlockTypeEndpoint.GetBlockTypeById(int.Parse(Id));
                model.BlockTypeId = int.Parse(Id);
                model.ClientId = blockType.ClientId;
                // Clears messages left in the shared service by an earlier page.
                MessageService.InfoMessage = $"";
                MessageService.ErrorMessage = $"";
                errorMessage = "";
                successMessage = "";
            }
            catch (Exception ex)
            {

                Console.WriteLine(ex.Message);
            }
        }
        #endregion
        #region CSV File Loading
        private async Task OnInputFileChange(InputFileChangeEventArgs e)
        {

            errorMessage = "";

            var singleFile = e.File; 
            // Only the file name is checked here; whether the content is really CSV is left to the
            // parser below.
            Regex regex = new Regex(@".+\.csv", RegexOptions.Compiled);
			if (!regex.IsMatch(singleFile.Name) )
			{
                errorMessage = "File must end in .csv";
                return;
            }
            // Reading more than 512000 bytes makes the copy below throw, and this handler does not
            // catch it.
            var stream = singleFile.OpenReadStream(maxAllowedSize: 512000);

            using MemoryStream ms = new MemoryStream();
            await stream.CopyToAsync(ms);
            // CopyToAsync leaves the position at the end; without rewinding, the reader would see
            // nothing and the file would be reported as blank.
            ms.Seek(0, SeekOrigin.Begin);
            StreamReader reader = new StreamReader(ms);
            stream.Close();
            // leaveOpen is false, so disposing the CSV reader also disposes the StreamReader.
            using var csv = new CsvReader(reader, CultureInfo.InvariantCulture,false);

            List<BlockModel> records = new List<BlockModel>();

            // Starting from the existing blocks makes the import additive: the saved list is the
            // old blocks plus the new names.
            records.AddRange(blockType.AssignedBlocks);

            // On an empty file the first Read fails, ReadHeader is never called and HeaderRecord
            // stays null. The first line is always taken as the header and never imported.
            if (csv.Read()) csv.ReadHeader();
            if (csv.HeaderRecord == null)
            {
                // Neither this branch nor the next saves anything, so the type keeps its previous
                // blocks.
                MessageService.ErrorMessage = "CSV is blank. Loading previous records...";
                NavManager.NavigateTo("/editblocktypes/" + model.BlockTypeId , false);
            }
            else if (csv.HeaderRecord.Length != 3)
            {
                MessageService.ErrorMessage = "Data does not match the required number of columns. Ensure data is comma delimited. Loading previous records...";
                NavManager.NavigateTo("/editblocktypes/" + model.BlockTypeId , false);
            }
            else
            {
                string[] headers = csv.HeaderRecord;
                // count is the 1-based number of the data row just read, header excluded;
                // countLines collects the numbers of rows that were not loaded.
                int count = 0;
                List<int> countLines = new List<int>();
                while (csv.Read())
                {
                    try
                    {
                        // Every row must reach field 2. A row with fewer than three fields throws
                        // here and is counted below as an invalid record.
                        var test = csv.GetField(0) + csv.GetField(1).ToString() + csv.GetField(2).ToString();
                        // Rows with a blank name or Ha are listed as skipped before any number is
                        // parsed.
                        if (string.IsNullOrEmpty(csv.GetField(0)) || string.IsNullOrEmpty(csv.GetField(1)))
                        { count += 1; countLines.Add(count); continue; }

                        // A blank price becomes 0; a non-numeric price or Ha throws inside
                        // GetField<decimal> and is caught below as an invalid row.
                        var price = string.IsNullOrEmpty(csv.GetField(2)) ?  0 : csv.GetField<decimal>(2);
                        // RemainingHa starts equal to BlockHa, and ActiveYear is stamped with
                        // today's date. A row whose name matches an existing block or an earlier
                        // row is dropped silently and is not listed as invalid.
                        var record = new BlockModel
                        {
                            Id = model.Id,
                            BlockTypeId = model.BlockTypeId,
                            ClientId = model.ClientId,
                            BlockName = csv.GetField(0),
                            BlockHa = csv.GetField<decimal>(1),
                            BlockPrice = price,
                            RemainingHa = csv.GetField<decimal>(1),
                            Complete = false,
                            Map = false,
                            Invoiced = false,
                            Archived = false,
                            ActiveYear = DateTime.Today
                        }; if (!records.Any(x => x.BlockName == record.BlockName)){
                            records.Add(record);
                        }
                        // Counted whether the row was added or dropped as a duplicate, so later
                        // numbers still match the file's data rows.
                        count += 1;
                    }
                    catch (Exception ex)
                    {
                        count += 1;
                        countLines.Add(count);
                        Console.WriteLine(ex.Message);
                    }
                } 
                blockType.AssignedBlocks = records;
                // The whole merged list goes out in one call; a false result only sets the error
                // text, and navigation still follows.
                bool result = await BlockTypeEndpoint.EditBlockType(blockType);
                if (!result) { MessageService.ErrorMessage = "Headers do not match. Loading previous records..."; }
                if (countLines.Count > 0) {
                    // Example: if data rows 2 and 5 fail, the text reads "2 blank or invalid
                    // records were not loaded" and lists "2, 5".
                    string missingRecords = string.Join(", ", countLines.ToArray());
                    string plural = "";
                    if (countLines.Count > 1) { plural = "s"; }
                    else { plural = ""; }
                    MessageService.InfoMessage = $"Loading Records...{countLines.Count} blank or invalid record{plural} were not loaded.\n\rRecord{plural} {missingRecords} had missing or invalid data.";
                }
                NavManager.NavigateTo("/editblocktypes/" + model.BlockTypeId, false);
                
            }
        }
        #endregion
    }
}
