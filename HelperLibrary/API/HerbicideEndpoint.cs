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
			return _apiHelper.Get<ProductModel>($"api/Herbicide/GetProductById?id={id}");
		}

		public async Task<bool> CreateProduct(ProductModel model)
		{
			try
			{
				return await _apiHelper.Post<bool>("api/Herbicide/CreateProduct", model);
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex.Message);
				return false;
			}
		}

		public async Task<bool> EditProduct(ProductModel model)
		{
			try
			{
				return await _apiHelper.Post<bool>("api/Herbicide/EditProduct", model);
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex.Message);
				return false;
			}
		}
	}
}
