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
			return _apiHelper.Get<CertificateTypeModel>($"api/CertificateType/GetCertificateTypeById?id={id}");
		}

		public async Task<bool> EditCertificateType(CertificateTypeModel model)
		{
			try
			{
				return await _apiHelper.Post<bool>("api/CertificateType/EditCertificateType", model);
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex.Message);
				return false;
			}
		}
	}
}
