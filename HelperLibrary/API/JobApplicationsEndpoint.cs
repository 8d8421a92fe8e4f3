using HelperLibrary.API.Interfaces;
using HelperLibrary.Models;

namespace HelperLibrary.API
{
	public class JobApplicationsEndpoint : IJobApplicationsEndpoint
	{
		private readonly IAPIHelper _apiHelper;

		public JobApplicationsEndpoint(IAPIHelper apiHelper)
		{
			_apiHelper = apiHelper;
		}

		public async Task<List<CampSiteJobApplication>> GetAll()
		{
			try
			{
				return await _apiHelper.Get<List<CampSiteJobApplication>>("api/JobApplications/GetAll");
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex.Message);
				return null;
			}
		}

		public async Task<CampSiteJobApplication> GetById(int id)
		{
			try
			{
				return await _apiHelper.Get<CampSiteJobApplication>($"api/JobApplications/GetById?id={id}");
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex.Message);
				return null;
			}
		}

		public async Task<byte[]> DownloadFiles(int id, string fileType)
		{
			try
			{
				return await _apiHelper.Get<byte[]>($"api/JobApplications/DownloadFiles?id={id}&fileType={Uri.EscapeDataString(fileType ?? "")}");
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex.Message);
				return null;
			}
		}
	}
}
