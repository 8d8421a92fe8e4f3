/*
 * Builds the environment for one test: the JalvoDorApi web app on a free loopback port, and a
 * bUnit context whose services follow the app's registrations, with the API's base address
 * supplied through in-memory configuration. Start must be used to create a host, because the
 * constructor reads the server's bound address, which exists only after StartAsync. Store reads
 * the API's in-memory data from the API's own service provider, so tests can both inspect and seed
 * what the endpoints work on. Sign-in state lives in the LocalStorage dictionary, which two JS
 * interop handlers read and write, and DisposeAsync tears down the bUnit context before stopping
 * the API.
 */
using Blazored.LocalStorage;
using Bunit;
using HelperLibrary.API;
using HelperLibrary.API.APIModels;
using HelperLibrary.API.Interfaces;
using JalvoDor.Authentication;
using JalvoDor.Models;
using JalvoDor.Services;
using JalvoDorApi;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace JalvoDor.Tests
{
	/// <summary>
	/// Starts the stand-in API on a loopback port and a bUnit context with the app's services,
	/// registered as Program.cs registers them, with APIHelper pointed at that API.
	/// </summary>
	public sealed class TestHost : IAsyncDisposable
	{
		/// <summary>
		/// Credentials of the seeded admin, used by SignIn when no others are given.
		/// </summary>
		public const string AdminEmail = "admin@jalvodor.test";
		public const string AdminPassword = "Admin#2026";

		/// <summary>
		/// The running API, kept so its Store can be read and so it can be stopped on dispose.
		/// </summary>
		private readonly WebApplication api;
		public BunitContext Context { get; } = new();
		/// <summary>
		/// Resolved from the API's own service provider on each read, not from the bUnit context's
		/// services.
		/// </summary>
		public Store Store => api.Services.GetRequiredService<Store>();
		/// <summary>
		/// Key and value pairs of the page's localStorage for this host; empty until a sign-in
		/// stores a token.
		/// </summary>
		public Dictionary<string, string> LocalStorage { get; } = new();

		private TestHost(WebApplication api)
		{
			this.api = api;
			var services = Context.Services;
			services.AddSingleton<IConfiguration>(new ConfigurationBuilder()
				.AddInMemoryCollection(new Dictionary<string, string> { ["api"] = api.Urls.First() + "/" }).Build());
			services.AddScoped<IAuthenticationService, AuthenticationService>();
			services.AddBlazoredLocalStorage();
			services.AddAuthorizationCore();
			// bUnit registers a placeholder first; the app's role checks need the real one.
			services.AddTransient<IAuthorizationService, DefaultAuthorizationService>();
			services.AddCascadingAuthenticationState();
			services.AddScoped<AuthenticationStateProvider, AuthStateProvider>();
			services.AddSingleton<IAPIHelper, APIHelper>();
			services.AddSingleton<ILoggedInUserModel, LoggedInUserModel>();
			services.AddTransient<IUserEndpoint, UserEndpoint>();
			services.AddTransient<IWorkTaskEndpoint, WorkTaskEndpoint>();
			services.AddTransient<IClientEndpoint, ClientEndpoint>();
			services.AddTransient<IBlockTypeEndpoint, BlockTypeEndpoint>();
			services.AddTransient<IBlockEndpoint, BlockEndpoint>();
			services.AddTransient<IWorkItemEndpoint, WorkItemEndpoint>();
			services.AddTransient<IItemEndpoint, ItemEndpoint>();
			services.AddTransient<IItemTypeEndpoint, ItemTypeEndpoint>();
			services.AddTransient<IHerbicideEndpoint, HerbicideEndpoint>();
			services.AddTransient<IPestEndpoint, PestEndpoint>();
			services.AddTransient<IMethodEndpoint, MethodEndpoint>();
			services.AddTransient<IOpsRecordEndpoint, OpsRecordEndpoint>();
			services.AddTransient<IPurposeEndpoint, PurposeEndpoint>();
			services.AddTransient<ICertificateEndpoint, CertificateEndpoint>();
			services.AddTransient<ICertificateTypeEndpoint, CertificateTypeEndpoint>();
			services.AddTransient<IVehicleEndpoint, VehicleEndpoint>();
			services.AddSingleton<MessageService>();
			services.AddTransient<ICheckfrontEndpoint, CheckfrontEndpoint>();
			services.AddTransient<IVehicleUseEndpoint, VehicleUseEndpoint>();
			services.AddTransient<ICrewListEndpoint, CrewListEndpoint>();
			services.AddTransient<ITimesheetEndpoint, TimesheetEndpoint>();
			services.AddSingleton<TimesheetDetailService>();
			services.AddTransient<IJobEmployeeSafetySignOff, JobEmployeeSafetySignOffEndpoint>();
			services.AddTransient<ISafetyOrientationEndpoint, SafetyOrientationEndpoint>();
			services.AddTransient<IMeetingMinutes, MeetingMinutesEndpoint>();
			services.AddTransient<IReportEndpoint, ReportEndpoint>();
			services.AddTransient<IJobApplicationsEndpoint, JobApplicationsEndpoint>();
			services.AddSingleton<IComponentRefresh, ComponentRefresh>();
			services.AddTransient<IVehicleCheckListEndpoint, VehicleCheckListEndpoint>();
			services.AddSingleton<PageHistoryState>();

			// The browser's localStorage, which Blazored.LocalStorage reaches through JS interop.
			Context.JSInterop.Mode = JSRuntimeMode.Loose;
			// getItem returns null for an absent key, which the app sees as no stored token.
			Context.JSInterop.AddInvocationHandler(new LocalStorageGet(LocalStorage));
			Context.JSInterop.AddInvocationHandler(new LocalStorageWrite(LocalStorage));
		}

		public static async Task<TestHost> Start()
		{
			// The pages wait on the stub; a loaded machine needs more than bUnit's one second.
			BunitContext.DefaultWaitTimeout = TimeSpan.FromSeconds(10);
			// Port 0 lets the operating system pick a free port, so hosts started at the same time
			// do not collide.
			var api = JalvoDorApi.Program.Create(new[] { "--urls", "http://127.0.0.1:0" });
			await api.StartAsync();
			return new TestHost(api);
		}

		/// <summary>
		/// Resolves from the bUnit context's services and throws if the type is not registered.
		/// </summary>
		public T Get<T>() => Context.Services.GetRequiredService<T>();

		/// <summary>
		/// Signs in through the app's AuthenticationService; null when the API refuses.
		/// </summary>
		public Task<AuthenticatedUserModel> SignIn(string email = AdminEmail, string password = AdminPassword)
			=> Get<IAuthenticationService>().Login(new AuthenticationUserModel { Email = email, Password = password });

		/// <summary>
		/// Waits until the page has stopped rendering, so its loads from the API are done before a test acts on it.
		/// </summary>
		public static void Settle<T>(IRenderedComponent<T> page) where T : Microsoft.AspNetCore.Components.IComponent
		{
			// Polls every 300 ms until the render count stays the same across one sleep, so the
			// method takes at least 300 ms, and a page that keeps rendering keeps it looping.
			int count;
			do
			{
				count = page.RenderCount;
				Thread.Sleep(300);
			}
			while (page.RenderCount != count);
		}

		/// <summary>
		/// The context and the pages' services are disposed before the API they call is stopped and
		/// disposed.
		/// </summary>
		public async ValueTask DisposeAsync()
		{
			await Context.DisposeAsync();
			await api.StopAsync();
			await api.DisposeAsync();
		}

		/// <summary>
		/// Answers localStorage.getItem with the string stored under the key in argument 0, or null
		/// when there is none; the false passed to the base makes it answer only matching calls.
		/// </summary>
		private sealed class LocalStorageGet : JSRuntimeInvocationHandlerBase<string>
		{
			private readonly Dictionary<string, string> storage;
			public LocalStorageGet(Dictionary<string, string> storage) : base(i => i.Identifier == "localStorage.getItem", false) => this.storage = storage;
			protected override Task<string> HandleAsync(JSRuntimeInvocation invocation)
				=> Task.FromResult(storage.GetValueOrDefault((string)invocation.Arguments[0]));
		}

		/// <summary>
		/// Handles setItem and removeItem, which return nothing, hence IsVoidResultHandler; setItem
		/// stores argument 1 under argument 0, while removeItem deletes the key and does nothing if
		/// it is absent.
		/// </summary>
		private sealed class LocalStorageWrite : JSRuntimeInvocationHandlerBase<Microsoft.JSInterop.Infrastructure.IJSVoidResult>
		{
			private readonly Dictionary<string, string> storage;
			public LocalStorageWrite(Dictionary<string, string> storage) : base(i => i.Identifier is "localStorage.setItem" or "localStorage.removeItem", false) => this.storage = storage;
			public override bool IsVoidResultHandler => true;
			protected override Task<Microsoft.JSInterop.Infrastructure.IJSVoidResult> HandleAsync(JSRuntimeInvocation invocation)
			{
				string key = (string)invocation.Arguments[0];
				if (invocation.Identifier == "localStorage.setItem")
					storage[key] = (string)invocation.Arguments[1];
				else
					storage.Remove(key);
				// A null result completes the void call.
				return Task.FromResult<Microsoft.JSInterop.Infrastructure.IJSVoidResult>(null);
			}
		}
	}
}
