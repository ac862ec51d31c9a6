using MelsaTra.Client.Components.Shared.Interfaces;
using MelsaTra.Client.Core.Api;
using MelsaTra.Client.Core.MVVM.Abstraction;
using MelsaTra.Client.Core.Services.Shared;
using MelsaTra.Client.Integrations.Interfaces;
using MelsaTra.Client.Integrations.ViewModels.Components;
using MelsaTra.Client.Settings.ViewModels.Components;
using MelsaTra.Contracts.Enums;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Options;
using MudBlazor;

// ReSharper disable UseCollectionExpression

namespace MelsaTra.Client.Integrations.ViewModels.Dialogs;
/// <summary>
/// Represents a view model for adding an integration through a dialog interface, supporting property change notifications, command execution, selection management, and optional type filtering.
/// </summary>
/// <param name="snackbar">The snackbar service used to display notifications to the user.</param>
/// <param name="localizer">The string localizer for resource-based localization.</param>
/// <param name="apiService">The service used for integration API operations.</param>
/// <param name="options">The snapshot of integration form options.</param>
/// <param name="modelFactory">The factory for creating model instances.</param>
public sealed partial class AddIntegrationDialogViewModel : ViewModelBase
{
	/// <summary>
	/// A null value and an empty list are different states, so code reading Filters must handle
	/// both.
	/// </summary>
	[ObservableProperty] private List<string?>? _filters;
	/// <summary>
	/// Gets or sets a value indicating whether the component is currently loading data or performing an asynchronous operation.
	/// This property is used to provide visual feedback to the user (e.g., displaying a spinner or progress indicator),
	/// and can help prevent user actions while a background task is in progress.
	/// </summary>
	[ObservableProperty] private bool _isLoading;
	/// <summary>
	/// Gets or sets a value indicating whether the dialog has completed loading its initial data.
	/// </summary>
	[ObservableProperty] private bool _dataLoaded;
	/// <summary>
	/// Provides localized string resources for UI elements and controls based on the current culture.
	/// </summary>
	public IStringLocalizer Localizer => _localizer;

	/// <summary>
	/// Invoked when a new integration is added through the dialog.
	/// Subscribers can use this event to be notified and receive the unique identifier (<see cref="Guid"/>) of the newly created integration.
	/// </summary>
	public event Action<Guid>? OnNewIntegrationAdded;
}
