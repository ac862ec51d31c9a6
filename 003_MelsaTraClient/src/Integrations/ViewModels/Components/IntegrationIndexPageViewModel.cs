using MelsaTra.Client.Components.Shared.Interfaces;
using MelsaTra.Client.Core.Api;
using MelsaTra.Client.Core.MVVM.Abstraction;
using MelsaTra.Client.Core.Services.Shared;
using MelsaTra.Client.Integrations.Interfaces;
using MelsaTra.Client.Sessions.Interfaces;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Extensions.Localization;
using MudBlazor;

namespace MelsaTra.Client.Integrations.ViewModels.Components;
/// <summary>
/// Represents the view model for the integration data grid, providing data fetching, filtering, and state management capabilities for integration items.
/// </summary>
/// <param name="apiService">The API service for retrieving and managing integration data.</param>
/// <param name="componentTextService">Service for localized component text retrieval based on the current language.</param>
/// <param name="componentTextParamBuilder">Builder for localized component text parameters, supporting dynamic context keys.</param>
/// <param name="viewStateService">Service for managing UI state and route transitions.</param>
/// <param name="snackbar">The snackbar service used to display notifications to the user.</param>
/// <param name="dialogService">Service for displaying dialogs and modal forms within the application.</param>
/// <param name="modelFactory">Factory for creating model instances with dependency injection.</param>
/// <param name="localizer">The string localizer for resource-based localization.</param>
/// <param name="headerViewModelFactory">Factory for creating header view model instances.</param>
public sealed partial class IntegrationIndexPageViewModel : ViewModelBase
{
	/// <summary>
	/// Provides services for managing and interacting with integration-related operations, such as fetching, updating, and managing integration data through the API.
	/// </summary>
	private readonly IIntegrationApiService _apiService;
	/// <summary>
	/// Provides services for displaying transient notification messages (snackbars) to the user within the application's UI.
	/// </summary>
	private readonly ISnackbar _snackbar;
	/// <summary>
	/// Provides localized strings and translations for UI components and messages.
	/// </summary>
	private readonly IStringLocalizer<IntegrationIndexPageViewModel> _localizer;

	/// <summary>
	/// Gets or sets the current header view model, which encapsulates the state and behavior for the header section of the view.
	/// </summary>
	[ObservableProperty] private IIntegrationListHeaderViewModel _headerViewModel = null!;
	/// <summary>
	/// Gets or sets the list view model instance used for displaying and managing a collection of items in the integration page.
	/// </summary>
	[ObservableProperty] private IIntegrationCardListViewModel? _listViewModel;

	/// <summary>
	/// Null until a route is assigned.
	/// </summary>
	[ObservableProperty] private string? _pageRoute;

	/// <summary>
	/// Guid.Empty means no integration is selected.
	/// </summary>
	[ObservableProperty] private Guid _integrationId = Guid.Empty;

	/// <summary>
	/// Handles route changes for this page.
	/// </summary>
	private readonly INavigationManager _navigationManager;
}
