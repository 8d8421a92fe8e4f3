/*
 * Contract for listing herbicides and products and for creating, fetching and editing products.
 */
using HelperLibrary.Models;

namespace HelperLibrary.API.Interfaces
{
	public interface IHerbicideEndpoint
	{
		Task<List<HerbicideModel>> GetAll();
		Task<List<ProductModel>> GetAllProducts();
		Task<ProductModel> GetProductById(int id);
		Task<bool> CreateProduct(ProductModel model);
		Task<bool> EditProduct(ProductModel model);
	}
}
