/*
 * Contract for creating, editing and fetching certificates by integer id.
 */
using HelperLibrary.Models;

namespace HelperLibrary.API.Interfaces
{
	public interface ICertificateEndpoint
	{
		Task<bool> CreateCertificate(CertificateModel model);
		Task<bool> EditCertificate(CertificateModel model);
		Task<CertificateModel> GetCertificateById(int id);
	}
}
