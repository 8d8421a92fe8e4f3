// Stand-in for the JalvoDor web API server, which is not part of this code. It serves the routes that
// the HelperLibrary endpoints call, on data held in memory and seeded from seed.json, and signs users
// in with JWTs that carry their email, id and roles.
using System.Security.Claims;
using System.Text;
using System.Text.Json;
using HelperLibrary.API.APIModels;
using Microsoft.AspNetCore.Authentication.JwtBearer;
using Microsoft.IdentityModel.JsonWebTokens;
using Microsoft.IdentityModel.Tokens;

namespace JalvoDorApi
{
	public class Program
	{
		public static void Main(string[] args)
		{
			Create(args).Run();
		}

		/// <summary>
		/// Builds the API on a fresh store loaded from seed.json; tests start it in-process.
		/// </summary>
		public static WebApplication Create(string[] args)
		{
			var builder = WebApplication.CreateBuilder(new WebApplicationOptions { Args = args, ContentRootPath = AppContext.BaseDirectory });
			var store = JsonSerializer.Deserialize<Store>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "seed.json")),
				new JsonSerializerOptions { PropertyNamingPolicy = JsonNamingPolicy.CamelCase });
			builder.Services.AddSingleton(store);
			var key = new SymmetricSecurityKey(Encoding.UTF8.GetBytes(builder.Configuration["JwtKey"]));
			builder.Services.AddAuthentication(JwtBearerDefaults.AuthenticationScheme).AddJwtBearer(options =>
			{
				options.MapInboundClaims = false;
				options.TokenValidationParameters = new TokenValidationParameters
				{
					ValidateIssuer = false,
					ValidateAudience = false,
					IssuerSigningKey = key
				};
			});
			builder.Services.AddAuthorization();
			builder.Services.AddCors(options => options.AddDefaultPolicy(policy =>
				policy.SetIsOriginAllowed(origin => new Uri(origin).IsLoopback).AllowAnyHeader().AllowAnyMethod()));
			builder.Services.ConfigureHttpJsonOptions(options => options.SerializerOptions.PropertyNamingPolicy = null);

			var app = builder.Build();
			app.UseCors();
			app.UseAuthentication();
			app.UseAuthorization();

			app.MapPost("/token", (HttpRequest request) =>
			{
				var form = request.Form;
				var user = store.Users.FirstOrDefault(u => string.Equals(u.EmailAddress, form["username"], StringComparison.OrdinalIgnoreCase) && !u.Archived);
				if (user is null || !store.Passwords.TryGetValue(user.Id, out var password) || password != form["password"])
					return Results.BadRequest("The email or password is not right.");

				var claims = new List<Claim> { new(ClaimTypes.Name, user.EmailAddress), new(ClaimTypes.NameIdentifier, user.Id) };
				claims.AddRange(user.Roles.Values.Select(role => new Claim(ClaimTypes.Role, role)));
				string token = new JsonWebTokenHandler().CreateToken(new SecurityTokenDescriptor
				{
					Subject = new ClaimsIdentity(claims),
					Expires = DateTime.UtcNow.AddDays(1),
					SigningCredentials = new SigningCredentials(key, SecurityAlgorithms.HmacSha256)
				});
				return Results.Ok(new { Access_Token = token, UserName = user.EmailAddress });
			});

			var api = app.MapGroup("/api").RequireAuthorization();
			api.MapGet("User/GetLoggedInUser", (ClaimsPrincipal principal) =>
			{
				lock (store)
				{
					var user = store.Users.First(u => u.Id == principal.FindFirstValue(ClaimTypes.NameIdentifier));
					return new LoggedInUserModel { Id = user.Id, EmailAddress = user.EmailAddress, FirstName = user.FirstName, LastName = user.LastName };
				}
			});
			api.MapEmployeesRoutes(store);
			api.MapWorkSetupRoutes(store);
			api.MapHerbicidesRoutes(store);
			api.MapTimesheetsRoutes(store);
			api.MapReportsRoutes(store);
			api.MapVehiclesRoutes(store);
			api.MapSafetyRecordsRoutes(store);
			api.MapCampsitesRoutes(store);
			return app;
		}
	}
}
