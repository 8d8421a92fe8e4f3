/*
 * Relays refresh requests to RefreshRequested subscribers; with no subscribers nothing happens.
 */
using System;
namespace JalvoDor.Services
{
	public class ComponentRefresh : IComponentRefresh
    {
        public event Action RefreshRequested;
        public void CallRequestRefresh() => RefreshRequested?.Invoke();
    }
}
