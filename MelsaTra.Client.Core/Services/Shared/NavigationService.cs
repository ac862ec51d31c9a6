/*
 * Forwards to Blazor's NavigationManager, where forceLoad true makes a full page load instead of
 * client-side routing.
 */
using Microsoft.AspNetCore.Components;

namespace MelsaTra.Client.Core.Services.Shared;

public class NavigationService(NavigationManager navigationManager) : INavigationManager
{
    public void NavigateTo(string uri, bool forceLoad = false) => navigationManager.NavigateTo(uri, forceLoad);
}
