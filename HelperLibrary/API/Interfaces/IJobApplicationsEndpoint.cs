/*
 * Contract for listing and fetching job applications and for downloading one application's files
 * by type.
 */
using HelperLibrary.Models;

namespace HelperLibrary.API.Interfaces
{
	public interface IJobApplicationsEndpoint
	{
		Task<List<CampSiteJobApplication>> GetAll();
		Task<CampSiteJobApplication> GetById(int id);
		Task<byte[]> DownloadFiles(int id, string fileType);
	}
}
