/*
 * Creates, edits and fetches certificates through the shared helper. Create and edit return false
 * on any failure, network errors included, while GetCertificateById throws with the API's message.
 */
using HelperLibrary.API.Interfaces;
using HelperLibrary.Models;

namespace HelperLibrary.API
{
	public class CertificateEndpoint : ICertificateEndpoint
	{
		private readonly IAPIHelper _apiHelper;

		public CertificateEndpoint(IAPIHelper apiHelper)
		{
			_apiHelper = apiHelper;
		}

		public Task<bool> CreateCertificate(CertificateModel model)
		{
			return _apiHelper.PostOrDefault<bool>("api/Certificate/CreateCertificate", model);
		}

		public Task<bool> EditCertificate(CertificateModel model)
		{
			return _apiHelper.PostOrDefault<bool>("api/Certificate/EditCertificate", model);
		}

		public Task<CertificateModel> GetCertificateById(int id)
		{
			// A refused id surfaces as an exception whose message is the API's error text.
			return _apiHelper.Get<CertificateModel>($"api/Certificate/GetCertificateById?id={id}");
		}
	}
}
