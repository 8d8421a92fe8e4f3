using System;
namespace JalvoDor.Services
{
	/// <summary>
	/// Lets one component ask the others that listen to rerender.
	/// </summary>
	public interface IComponentRefresh
	{
		event Action RefreshRequested;
		void CallRequestRefresh();
	}
}
