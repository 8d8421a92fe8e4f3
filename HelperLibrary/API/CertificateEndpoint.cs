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

		public async Task<bool> CreateCertificate(CertificateModel model)
		{
			try
			{
				return await _apiHelper.Post<bool>("api/Certificate/CreateCertificate", model);
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex.Message);
				return false;
			}
		}

		public async Task<bool> EditCertificate(CertificateModel model)
		{
			try
			{
				return await _apiHelper.Post<bool>("api/Certificate/EditCertificate", model);
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex.Message);
				return false;
			}
		}

		public Task<CertificateModel> GetCertificateById(int id)
		{
			return _apiHelper.Get<CertificateModel>($"api/Certificate/GetCertificateById?id={id}");
		}
	}
}
