/*
 * Reads job applications and their files. Every call here uses GetOrDefault, so failures come back
 * as null instead of exceptions.
 */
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

		public Task<List<CampSiteJobApplication>> GetAll()
		{
			return _apiHelper.GetOrDefault<List<CampSiteJobApplication>>("api/JobApplications/GetAll");
		}

		public Task<CampSiteJobApplication> GetById(int id)
		{
			return _apiHelper.GetOrDefault<CampSiteJobApplication>($"api/JobApplications/GetById?id={id}");
		}

		public Task<byte[]> DownloadFiles(int id, string fileType)
		{
			// The API must answer with a JSON base64 string, which System.Text.Json decodes into
			// the byte array. fileType is escaped, and a null fileType is sent as empty.
			return _apiHelper.GetOrDefault<byte[]>($"api/JobApplications/DownloadFiles?id={id}&fileType={Uri.EscapeDataString(fileType ?? "")}");
		}
	}
}
