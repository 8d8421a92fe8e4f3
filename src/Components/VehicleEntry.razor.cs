/*
 * Renders a list of vehicle-use rows for a day's crew in code rather than Razor markup. Each row
 * has a vehicle dropdown, a billing-type dropdown, and either a day-part choice or a daily
 * kilometre field. The parent supplies the row list, crew, vehicle catalogue and the UpdateVehicle
 * callback, and the component edits the rows in place so the parent sees changes through the
 * shared list. Rendering itself also gives unset rows a free crew-owned vehicle, sets default
 * billing from the vehicle's rates, and may call UpdateVehicle. New rows come from AddVehicleUse,
 * either automatically for the first row or from the Add Vehicle button.
 */
using Microsoft.AspNetCore.Components;
using JalvoDor.Models;
using HelperLibrary.Models;
using JalvoDor.Services;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Configuration;
using Blazored.LocalStorage;
using System.Collections.Generic;
using System.Globalization;
using System.Linq.Expressions;

namespace JalvoDor.Components
{
    /// <summary>
    /// Rendering both draws the rows and changes them, so any render can alter the shared list and
    /// fire the parent callback.
    /// </summary>
    [Route("/vehicleentry")]

    public class VehicleEntry : ComponentBase
    {
        [Parameter]
        public RenderFragment ChildContent { get; set; }
        [Parameter]
        public bool showVehicleSection { get; set; }
        /// <summary>
        /// Member ids are matched against vehicle owners, and the crew count caps how many rows can
        /// be added.
        /// </summary>
        [Parameter]
        public List<CrewMemberModel> DailyCrewList { get; set; }
        /// <summary>
        /// When true and there are no rows yet, rendering adds the first row itself.
        /// </summary>
        [Parameter]
        public bool selectedBlockInfo { get; set; }
        private bool showKMSection { get; set; }
        /// <summary>
        /// Must hold an integer string, because int.Parse reads it both when the first row is added
        /// and when the button adds a row.
        /// </summary>
        [Parameter]
        public string selectedVehicleId { get; set; }
        [Parameter]
        public List<VehicleModel> vehicleList { get; set; }
        [Parameter]
        public VehicleUseModel vehicleUseModel { get; set; }
        [Parameter]
        public List<VehicleUseModel> additionalVehicleList { get; set; }
        [Parameter]
        public string errorMessage { get; set; }
        [Parameter]
        public string infoMessage { get; set; }
        [Parameter]
        public string successMessage { get; set; }
        [Parameter]
        public string warningMessage { get; set; }
        /// <summary>
        /// Stops UpdateVehicle from firing on two renders in a row for the same filled last row.
        /// </summary>
        bool vehicleUpdated = false;
        /// <summary>
        /// Invoked after rendering adds the first row, and when the last row gets kilometres or a
        /// day part.
        /// </summary>
        [Parameter]
        public Action UpdateVehicle { set; get; }
        /// <summary>
        /// These are passed to AddVehicleUse by the button. dailyKm is never assigned here, and
        /// dayType and dayPart are set only by DisplayKMSection.
        /// </summary>
        private int dailyKm { set; get; }
        private string dayType { set; get; }
        private decimal dayPart { set; get; }
        [Parameter]
        public int countVehicles { set; get; }

        /// <summary>
        /// Produces no output when showVehicleSection is false; otherwise builds one row element
        /// per entry, then possibly an Add Vehicle button.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            if (showVehicleSection)
            {
                string buttonText = "";
                if (additionalVehicleList.Count == 0)
                {
                    // With an empty list, the first row is added and the parent notified during
                    // rendering. The row is not drawn until the next render, when Count is 1 and
                    // the loop below takes over.
                    if (selectedBlockInfo)
                    {
                        AddVehicleUse(int.Parse(selectedVehicleId), dailyKm, dayPart);
                        UpdateVehicle.Invoke();
                    }
                    buttonText = "Add Vehicle";
                }
                else
                {
                    buttonText = "Add Vehicle";
                    // Each item is paired with its index so the event handlers below write back to
                    // the list slot they were built for.
                    foreach (var item in additionalVehicleList.Select((e, i) => new { Item = e, Index = i }))
                    {
                        VehicleUseModel myItem = additionalVehicleList[item.Index];
                        // A null DayType marks a row that is not yet set up, so a vehicle is
                        // picked for it automatically.
                        if (myItem.DayType == null)
                        {
                            // These are the ids of crew members who own a vehicle. Intersect
                            // yields distinct ids, so the dictionary adds below never meet a
                            // duplicate key.
                            List<string> crewWithVehicles = DailyCrewList.Select(y => y.crewMember.Id).ToList()
                                .Intersect(vehicleList.Select(x => x.User).ToList()).ToList();
                            if (crewWithVehicles != null && crewWithVehicles.Count() > 0)
                            {
                                Dictionary<string, VehicleModel> crewVehicles = new Dictionary<string, VehicleModel>();
                                foreach (string id in crewWithVehicles)
                                {
                                    crewVehicles.Add(id, vehicleList.Where(x => x.User == id).FirstOrDefault());
                                }
                                // Takes the first crew-owned vehicle whose id is in no row yet.
                                // For example, with crew A owning vehicle 5 and crew B owning 7,
                                // and 5 already used, it yields 7. If no vehicle is free, the
                                // default pair has a null Value.
                                KeyValuePair<string, VehicleModel> freeVehicle = crewVehicles
                                    .Where(x => !additionalVehicleList.Select(y => y.VehicleId).Contains(x.Value.Id))
                                    .FirstOrDefault();
                                if (freeVehicle.Value != null)
                                {
                                    // This runs before vehicleSelected is computed, so an
                                    // auto-picked vehicle gets its billing fields in this same
                                    // render.
                                    additionalVehicleList[item.Index].VehicleId = freeVehicle.Value.Id;
                                }
                            }
                        }
                        bool vehicleSelected = false;
                        // Id 0 is the No Vehicle option, which shows only the dropdown.
                        if (myItem.VehicleId != 0)
                        {
                            vehicleSelected = true;
                        }

                        builder.OpenElement(0, "div");
                        builder.AddAttribute(1, "class", "row");
                        builder.OpenElement(2, "div");
                        builder.AddAttribute(3, "class", "col-lg-3 mb-3");
                        builder.AddMarkupContent(4, "<label>Vehicle Selection:</label>\r\n");
                        builder.OpenComponent<InputSelect<int>>(5);
                        builder.AddAttribute(6, "class", "form-select");
                        builder.AddAttribute(7, "id", "Truck");
                        builder.AddAttribute(8, "name", "truck");
                        builder.AddAttribute(9, "ValueExpression", (Expression<Func<int>>)(() => myItem.VehicleId));
                        builder.AddAttribute(10, "Value", myItem.VehicleId);
                        // Choosing a vehicle resets DayType to "0", so the next render copies that
                        // vehicle's rates and picks a default billing type again.
                        builder.AddAttribute(11, "ValueChanged", EventCallback.Factory.Create<int>(this, new Action<int>(e =>
                        {
                            additionalVehicleList[item.Index].VehicleId = e;
                            myItem.DayType = "0";
                        })));
                        builder.AddAttribute(12, "ChildContent", (RenderFragment)(optionBuilder =>
                        {
                            optionBuilder.AddMarkupContent(13, "<option value=\"0\">No Vehicle</option>");
                            foreach (VehicleModel vehicle in vehicleList)
                            {
                                optionBuilder.OpenElement(14, "option");
                                optionBuilder.AddAttribute(15, "value", vehicle.Id);
                                optionBuilder.AddContent(16, vehicle.UnitNumber);
                                optionBuilder.CloseElement();
                            }
                        }));
                        builder.CloseComponent();
                        builder.CloseElement();

                        if (vehicleSelected)
                        {
                            // Defaults apply only to rows that are unset or were just reset by a
                            // vehicle change, so a user's later billing choice survives
                            // re-renders.
                            if (myItem.DayType == null || myItem.DayType == "0")
                            {
                                // A positive KmRate selects km billing with no day part; otherwise
                                // the row gets day billing with a full day and no kilometres. For
                                // example, KmRate 0.65 gives kmRate and DayPart 0.00.
                                VehicleModel selectedVehicle = vehicleList.Where(x => x.Id == myItem.VehicleId).FirstOrDefault();
                                myItem.DayRate = selectedVehicle.DayRate;
                                myItem.KmRate = selectedVehicle.KmRate;
                                if (myItem.KmRate > 0)
                                {
                                    myItem.DayType = "kmRate";
                                    myItem.DayPart = 0.00m;
                                }
                                else
                                {
                                    myItem.DayType = "dayRate";
                                    myItem.DayPart = 1.00m;
                                    myItem.DailyKm = 0;
                                }
                            }

                            builder.OpenElement(17, "div");
                            builder.AddAttribute(18, "class", "col-lg-2 mb-3");
                            builder.AddMarkupContent(19, "<label for=\"dayRate\">Billing Type:</label>\r\n");
                            builder.OpenElement(20, "select");
                            builder.AddAttribute(21, "id", "dayRate");
                            builder.AddAttribute(22, "class", "form-select");
                            // Both onchange and the oninput binder write DayType, and
                            // SetUpdatesAttributeName marks value as kept in sync by this binding.
                            builder.AddAttribute(23, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, new Action<ChangeEventArgs>(e =>
                                additionalVehicleList[item.Index].DayType = e.Value.ToString())));
                            builder.AddAttribute(24, "value", BindConverter.FormatValue(additionalVehicleList[item.Index].DayType, (CultureInfo)null));
                            builder.AddAttribute(25, "oninput", EventCallback.Factory.CreateBinder(this, new Action<string>(value =>
                                additionalVehicleList[item.Index].DayType = value), additionalVehicleList[item.Index].DayType, (CultureInfo)null));
                            builder.SetUpdatesAttributeName("value");
                            builder.OpenElement(26, "option");
                            builder.AddAttribute(27, "value", "0");
                            builder.AddContent(28, "Select Billing Type");
                            builder.CloseElement();
                            builder.OpenElement(30, "option");
                            builder.AddAttribute(31, "value", "dayRate");
                            builder.AddContent(32, "Day Rate");
                            builder.CloseElement();
                            builder.OpenElement(34, "option");
                            builder.AddAttribute(35, "value", "kmRate");
                            builder.AddContent(36, "Km Rate");
                            builder.CloseElement();
                            builder.CloseElement();
                            builder.CloseElement();

                            // Day-rate rows ask for a day part; any other DayType, including
                            // kmRate and "0", shows the kilometre input.
                            if (additionalVehicleList[item.Index].DayType == "dayRate")
                            {
                                builder.OpenElement(37, "div");
                                builder.AddAttribute(38, "class", "col-lg-2 mb-3");
                                builder.AddMarkupContent(39, "<label for=\"dayPart\">Day Part:</label>\r\n");
                                builder.OpenElement(40, "select");
                                builder.AddAttribute(41, "type", "number");
                                builder.AddAttribute(42, "id", "dayPart");
                                builder.AddAttribute(43, "class", "form-select");
                                // Picking a day part zeroes DailyKm, so a row carries either a day
                                // part or kilometres. Option values are parsed with the invariant
                                // culture, so "0.50" becomes 0.5.
                                builder.AddAttribute(44, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, new Action<ChangeEventArgs>(e =>
                                {
                                    myItem.DayPart = decimal.Parse(e.Value.ToString(), CultureInfo.InvariantCulture);
                                    myItem.DailyKm = 0;
                                })));
                                builder.AddAttribute(45, "value", BindConverter.FormatValue(additionalVehicleList[item.Index].DayPart, (CultureInfo)null));
                                builder.AddAttribute(46, "oninput", EventCallback.Factory.CreateBinder(this, new Action<decimal>(value =>
                                    additionalVehicleList[item.Index].DayPart = value), additionalVehicleList[item.Index].DayPart, (CultureInfo)null));
                                builder.SetUpdatesAttributeName("value");
                                builder.OpenElement(47, "option");
                                builder.AddAttribute(48, "value", "1.00");
                                builder.AddContent(49, "1");
                                builder.CloseElement();
                                builder.OpenElement(51, "option");
                                builder.AddAttribute(52, "value", "0.50");
                                builder.AddContent(53, "0.5");
                                builder.CloseElement();
                                builder.OpenElement(55, "option");
                                builder.AddAttribute(56, "value", "0.00");
                                builder.AddContent(57, "0");
                                builder.CloseElement();
                                builder.CloseElement();
                                builder.CloseElement();
                            }
                            else
                            {
                                builder.OpenElement(58, "div");
                                builder.AddAttribute(59, "class", "col-lg-2 mb-3");
                                builder.AddMarkupContent(60, "<label for=\"totalKM\">Daily KM:</label>\r\n");
                                builder.OpenElement(61, "input");
                                builder.AddAttribute(62, "type", "number");
                                builder.AddAttribute(63, "id", "totalKM");
                                builder.AddAttribute(64, "class", "form-control");
                                // Input that is not an integer fails TryParse and leaves the row
                                // unchanged. A valid number sets DailyKm and zeroes DayPart,
                                // mirroring the day-part handler.
                                builder.AddAttribute(65, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, new Action<ChangeEventArgs>(e =>
                                {
                                    if (int.TryParse(e.Value?.ToString(), NumberStyles.Integer, CultureInfo.InvariantCulture, out int km))
                                    {
                                        myItem.DailyKm = km;
                                        myItem.DayPart = 0;
                                    }
                                })));
                                builder.AddAttribute(66, "value", BindConverter.FormatValue(additionalVehicleList[item.Index].DailyKm, CultureInfo.InvariantCulture));
                                builder.AddAttribute(67, "oninput", EventCallback.Factory.CreateBinder(this, new Action<int>(value =>
                                    additionalVehicleList[item.Index].DailyKm = value), additionalVehicleList[item.Index].DailyKm, CultureInfo.InvariantCulture));
                                builder.SetUpdatesAttributeName("value");
                                builder.CloseElement();
                                builder.CloseElement();
                            }
                        }
                        builder.CloseElement();
                    }
                }

                // Fires UpdateVehicle when the last row has kilometres or a day part. The flag
                // then makes the next render skip and reset it, so while that row stays filled the
                // callback runs on every other render.
                if (additionalVehicleList.Count > 0
                    && (additionalVehicleList[additionalVehicleList.Count - 1].DailyKm > 0 || additionalVehicleList[additionalVehicleList.Count - 1].DayPart > 0)
                    && !vehicleUpdated)
                {
                    UpdateVehicle.Invoke();
                    vehicleUpdated = true;
                }
                else
                {
                    vehicleUpdated = false;
                }

                // Allows at most one row per crew member: with 3 crew and 2 rows the button shows,
                // and with 3 rows it disappears.
                if (additionalVehicleList.Count < DailyCrewList.Count)
                {
                    builder.OpenElement(68, "div");
                    builder.AddAttribute(69, "class", "col-lg-2 mb-3");
                    builder.AddMarkupContent(70, "<label for=\"addTruck\"></label>\r\n");
                    builder.OpenElement(71, "button");
                    builder.AddAttribute(72, "id", "addTruck");
                    builder.AddAttribute(73, "class", "btn btn-outline-primary");
                    // Passes selectedVehicleId and the private dailyKm and dayPart values, not the
                    // values of any row.
                    builder.AddAttribute(74, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, new Func<Task>(() =>
                        AddVehicleUse(int.Parse(selectedVehicleId), dailyKm, dayPart))));
                    builder.AddContent(75, buttonText);
                    builder.CloseElement();
                    builder.CloseElement();
                }
            }
        }

        /// <summary>
        /// Stores the chosen value as selectedVehicleId; a value that is not an integer string
        /// makes int.Parse throw. For a positive id it sets vehicleUseModel.VehicleId, shows the km
        /// section, and picks dayRate with a full day when the vehicle's DayRate is positive, else
        /// kmRate. A zero or negative id hides the section.
        /// </summary>
        private void DisplayKMSection(ChangeEventArgs e)
        {
            int selectedVehicle = int.Parse(e.Value.ToString());
            selectedVehicleId = e.Value.ToString();

            if (selectedVehicle > 0)
            {
                vehicleUseModel.VehicleId = selectedVehicle;
                showKMSection = true;
                if (vehicleList.Where(x => x.Id == selectedVehicle).FirstOrDefault().DayRate > 0)
                {
                    dayType = "dayRate";
                    dayPart = 1;
                }
                else
                {
                    dayType = "kmRate";
                }
            }
            else
            {
                showKMSection = false;
            }
        }


        /// <summary>
        /// Refuses to add while any row still has VehicleId 0, setting an error message and
        /// returning the list unchanged. Otherwise it appends a row built from selectedVehicleId
        /// and the given kilometres and day part.
        /// </summary>
        private async Task<List<VehicleUseModel>> AddVehicleUse(int vehicleId, int dailyKm, decimal dayPart)
        {
            errorMessage = "";
            if (additionalVehicleList.Count > 0 && additionalVehicleList.Any(x => x.VehicleId == 0))
            {
                errorMessage = "Select a vehicle before adding another, or leave unselected if no vehicle used.";
                return additionalVehicleList;
            }
            // The vehicleId argument is overwritten by the parsed selectedVehicleId.
            vehicleId = int.Parse(selectedVehicleId);
            // DayType is not set here. If it stays null, the next render treats the row as unset
            // and may replace its VehicleId with a free crew vehicle.
            vehicleUseModel = new VehicleUseModel
            {
                VehicleId = vehicleId,
                DailyKm = dailyKm,
                DayPart = dayPart
            };

            additionalVehicleList.Add(vehicleUseModel);
            // Adds the list's new length: going from one row to two raises countVehicles by 2.
            countVehicles += additionalVehicleList.Count;

            return additionalVehicleList;
        }
    }
}
