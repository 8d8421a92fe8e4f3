/*
 * Starts the Blazor WebAssembly client. It creates the host builder, mounts the App component, and
 * registers authentication, browser local storage, the API helper, the endpoint classes and UI
 * helper services in the dependency injection container. It then builds and runs the host. Every
 * registration has to come before Build, because the container is fixed after that point.
 * Components receive these services by injection.
 */
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.WebAssembly.Hosting;
using JalvoDor;
using JalvoDor.Authentication;
using Blazored.LocalStorage;
using HelperLibrary.API;
using HelperLibrary.API.Interfaces;
using HelperLibrary.Models;
using HelperLibrary.API.APIModels;
using JalvoDor.Services;

namespace JalvoDor
{
    public class Program
    {
        public static async Task Main(string[] args)
        {
            var builder = WebAssemblyHostBuilder.CreateDefault(args);
            // The selector must match an element in the host page, or App has nowhere to render.
            builder.RootComponents.Add<App>("#app");
            builder.Services.AddScoped<IAuthenticationService, AuthenticationService>();
            builder.Services.AddBlazoredLocalStorage();
            // This provides the authorization services that the authorization components need to
            // evaluate the state supplied by AuthStateProvider.
            builder.Services.AddAuthorizationCore();
            // In WebAssembly a scoped service lives for the whole app session, so there is one
            // AuthStateProvider per browser tab.
            builder.Services.AddScoped<AuthenticationStateProvider, AuthStateProvider>();
            // Singletons give one shared instance, so the API helper and the logged-in user model
            // are the same object for every consumer.
            builder.Services.AddSingleton<IAPIHelper, APIHelper>();
            builder.Services.AddSingleton<ILoggedInUserModel, LoggedInUserModel>();
            // Transient registrations create a new endpoint object for each injection.
            builder.Services.AddTransient<IUserEndpoint, UserEndpoint>();
            builder.Services.AddTransient<IWorkTaskEndpoint, WorkTaskEndpoint>();
            builder.Services.AddTransient<IClientEndpoint, ClientEndpoint>();
            builder.Services.AddTransient<IBlockTypeEndpoint, BlockTypeEndpoint>();
            builder.Services.AddTransient<IBlockEndpoint, BlockEndpoint>();
            builder.Services.AddTransient<IWorkItemEndpoint, WorkItemEndpoint>();
            builder.Services.AddTransient<IItemEndpoint, ItemEndpoint>();
            builder.Services.AddTransient<IItemTypeEndpoint, ItemTypeEndpoint>();
            builder.Services.AddTransient<IHerbicideEndpoint, HerbicideEndpoint>();
            builder.Services.AddTransient<IPestEndpoint, PestEndpoint>();
            builder.Services.AddTransient<IMethodEndpoint, MethodEndpoint>();
            builder.Services.AddTransient<IOpsRecordEndpoint, OpsRecordEndpoint>();
            builder.Services.AddTransient<IPurposeEndpoint, PurposeEndpoint>();
            builder.Services.AddTransient<ICertificateEndpoint, CertificateEndpoint>();
            builder.Services.AddTransient<ICertificateTypeEndpoint, CertificateTypeEndpoint>();
            builder.Services.AddTransient<IVehicleEndpoint, VehicleEndpoint>();
            builder.Services.AddSingleton<MessageService>();
            builder.Services.AddTransient<ICheckfrontEndpoint, CheckfrontEndpoint>();
            builder.Services.AddTransient<IVehicleUseEndpoint, VehicleUseEndpoint>();
            builder.Services.AddTransient<ICrewListEndpoint, CrewListEndpoint>();
            builder.Services.AddTransient<ITimesheetEndpoint, TimesheetEndpoint>();
            builder.Services.AddSingleton<TimesheetDetailService>();
            builder.Services.AddTransient<IJobEmployeeSafetySignOff, JobEmployeeSafetySignOffEndpoint>();
            builder.Services.AddTransient<ISafetyOrientationEndpoint, SafetyOrientationEndpoint>();
            builder.Services.AddTransient<IMeetingMinutes, MeetingMinutesEndpoint>();
            builder.Services.AddTransient<IReportEndpoint, ReportEndpoint>();
            builder.Services.AddTransient<IJobApplicationsEndpoint, JobApplicationsEndpoint>();
            builder.Services.AddSingleton<IComponentRefresh, ComponentRefresh>();
            builder.Services.AddTransient<IVehicleCheckListEndpoint, VehicleCheckListEndpoint>();
            builder.Services.AddSingleton<Models.PageHistoryState>();
            // Relative request paths on this client resolve against the app's own base address.
            builder.Services.AddScoped(sp => new HttpClient { BaseAddress = new Uri(builder.HostEnvironment.BaseAddress) });
            // Build fixes the container, and RunAsync keeps the app running until the page is
            // closed.
            await builder.Build().RunAsync();
        }

    }
}
