/*
 * Contract for listing certificate types, fetching one by id and editing one.
 */
using HelperLibrary.Models;

namespace HelperLibrary.API.Interfaces
{
	public interface ICertificateTypeEndpoint
	{
		Task<List<CertificateTypeModel>> GetAll();
		Task<CertificateTypeModel> GetCertificateTypeById(int id);
		Task<bool> EditCertificateType(CertificateTypeModel model);
	}
}
