/*
 * Reads herbicides and products, and creates or edits products, through the shared helper. GetAll
 * and GetAllProducts each read their own route.
 */
using HelperLibrary.API.Interfaces;
using HelperLibrary.Models;

namespace HelperLibrary.API
{
	public class HerbicideEndpoint : IHerbicideEndpoint
	{
		private readonly IAPIHelper _apiHelper;

		public HerbicideEndpoint(IAPIHelper apiHelper)
		{
			_apiHelper = apiHelper;
		}

		public Task<List<HerbicideModel>> GetAll()
		{
			return _apiHelper.Get<List<HerbicideModel>>("api/Herbicide/GetAll");
		}

		public Task<List<ProductModel>> GetAllProducts()
		{
			return _apiHelper.Get<List<ProductModel>>("api/Herbicide/GetAllProducts");
		}

		public Task<ProductModel> GetProductById(int id)
		{
			// Throws with the API's message when the id is refused.
			return _apiHelper.Get<ProductModel>($"api/Herbicide/GetProductById?id={id}");
		}

		public Task<bool> CreateProduct(ProductModel model)
		{
			// Create and edit both report any failure as false, while the GETs throw instead.
			return _apiHelper.PostOrDefault<bool>("api/Herbicide/CreateProduct", model);
		}

		public Task<bool> EditProduct(ProductModel model)
		{
			return _apiHelper.PostOrDefault<bool>("api/Herbicide/EditProduct", model);
		}
	}
}
