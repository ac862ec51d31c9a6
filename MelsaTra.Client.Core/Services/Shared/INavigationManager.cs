/*
 * Navigation behind an interface; NavigationService passes each call to Blazor's
 * NavigationManager.
 */
namespace MelsaTra.Client.Core.Services.Shared;

public interface INavigationManager
{
    void NavigateTo(string uri, bool forceLoad = false);
}
