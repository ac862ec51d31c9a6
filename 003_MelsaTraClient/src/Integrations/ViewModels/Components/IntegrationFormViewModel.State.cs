using MelsaTra.Client.Components.Shared.Interfaces;
using MelsaTra.Client.Core.Api;
using MelsaTra.Client.Core.MVVM.Abstraction;
using MelsaTra.Client.Core.Services.Shared;
using MelsaTra.Client.Integrations.Interfaces;
using MelsaTra.Contracts.Enums;
using MelsaTra.Contracts.Models.Integration;
using MelsaTra.Contracts.Services.Wrapper;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Options;
using MudBlazor;

namespace MelsaTra.Client.Integrations.ViewModels.Components;
/// <summary>
/// Provides a ViewModel for integration forms, enabling creation, validation, and submission of integration data
/// with support for dynamic settings, property grids, and localization.
/// </summary>
/// <param name="apiService">The API service used for managing integrations and backend communication.</param>
/// <param name="snackbar">The snackbar service used to display user notifications.</param>
/// <param name="localizer">The localization service for UI text resources.</param>
/// <param name="validationGrid">The validation UI component for displaying form errors.</param>
public sealed partial class IntegrationFormViewModel : ViewModelBase, IIntegrationFormViewModel
{
	/// <summary>
	/// Service used for API interactions related to integrations.
	/// </summary>
	private readonly IIntegrationApiService _apiService;
	/// <summary>
	/// Provides an instance of <see cref="ISnackbar"/> used for displaying notifications or brief messages to the user.
	/// </summary>
	private readonly ISnackbar         _snackbar;
	/// <summary>
  /// Provides localized string resources for the current instance of <see cref="IntegrationFormViewModel"/>.
  /// </summary>
	private IStringLocalizer<IntegrationFormViewModel>? _localizer;
	/// <summary>
	/// Tailwind-style and MudBlazor utility classes for the file drop zone; DragClass starts from
	/// this value and can be reset back to it.
	/// </summary>
	private const string DefaultDragClass = "relative rounded-lg border-2 border-dashed pa-4 mt-4 mud-width-full mud-height-full z-10";

	 /// <summary>
	 /// Defaults to the literal "Edit", which is not run through the localizer, so it shows
	 /// untranslated until something assigns a localized value.
	 /// </summary>
	 [ObservableProperty] private string _cardButtonText = "Edit";
	 [ObservableProperty] private string? _searchString;
	 /// <summary>
	 /// Defaults to Guid.Empty until a status is chosen, so code reading it must treat Guid.Empty
	 /// as "no status".
	 /// </summary>
	 [ObservableProperty] private Guid _statusId;
	 /// <summary>
	 /// IsLoading and IsProcessing are separate flags, so the view can tell data loading apart from
	 /// a submit in progress.
	 /// </summary>
	 [ObservableProperty] private bool _isLoading;
	 [ObservableProperty] private bool _isProcessing;
	 /// <summary>
	 /// Starts from the default class so the drop zone looks right before any drag event changes
	 /// it.
	 /// </summary>
	 [ObservableProperty] private string _dragClass = DefaultDragClass;
	/// <summary>
	/// Gets the event that is raised when an integration operation is complete, providing the resulting GUID.
	/// </summary>
	public event Action<Guid>? OnComplete;
}
