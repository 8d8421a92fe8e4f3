/*
 * Lists, fetches and edits certificate types. The reads throw on a refused call, while
 * EditCertificateType catches failures and returns false.
 */
using HelperLibrary.API.Interfaces;
using HelperLibrary.Models;

namespace HelperLibrary.API
{
	public class CertificateTypeEndpoint : ICertificateTypeEndpoint
	{
		private readonly IAPIHelper _apiHelper;

		public CertificateTypeEndpoint(IAPIHelper apiHelper)
		{
			_apiHelper = apiHelper;
		}

		public Task<List<CertificateTypeModel>> GetAll()
		{
			return _apiHelper.Get<List<CertificateTypeModel>>("api/CertificateType/GetAll");
		}

		public Task<CertificateTypeModel> GetCertificateTypeById(int id)
		{
			// The id is an int, so it needs no escaping in the query.
			return _apiHelper.Get<CertificateTypeModel>($"api/CertificateType/GetCertificateTypeById?id={id}");
		}

		public Task<bool> EditCertificateType(CertificateTypeModel model)
		{
			return _apiHelper.PostOrDefault<bool>("api/CertificateType/EditCertificateType", model);
		}
	}
}
