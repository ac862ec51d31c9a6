/*
 * Drives an integration's detail page: it loads the integration for a given id, hands it to a
 * header view model, and maps the current route to the header's active tab. Giving IntegrationId a
 * new value raises PropertyChanged, which calls LoadIntegration, and the model events'
 * ModelsChanged also triggers a reload. A failed or empty load sends the user back to the
 * integrations list. OnInitialized must run before Integration or PageRoute change, since both
 * change hooks write to the header it creates.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using MelsaTra.Client.Core.Api;
using MelsaTra.Client.Core.Api.Abstraction;
using MelsaTra.Client.Core.MVVM.Abstraction;
using MelsaTra.Client.Core.Services.Shared;
using MelsaTra.Client.Integrations.Enums;
using MelsaTra.Client.Integrations.Interfaces;
using MelsaTra.Client.Integrations.ViewModels.Components;
using MelsaTra.Contracts.Models.Integration;
using CommunityToolkit.Mvvm.ComponentModel;
using Microsoft.Extensions.Localization;

namespace MelsaTra.Client.Integrations.ViewModels.Pages;

public partial class IntegrationDetailPageViewModel : ViewModelBase, IDisposable
{
    private readonly IIntegrationApiService _integrationApiService;
    private readonly IModelEvents<IntegrationModel> _events;
    private readonly INavigationManager _navigationManager;
    private readonly IModelFactory _modelFactory;

    [ObservableProperty]
    private Guid _integrationId;

    [ObservableProperty]
    private IntegrationModel _integration;

    [ObservableProperty]
    private string _pageRoute;

    [ObservableProperty]
    private IIntegrationDetailHeaderViewModel _headerViewModel;

    /// <summary>
    /// A new dictionary is built on every read, so tab components always receive the current
    /// IntegrationId.
    /// </summary>
    public IDictionary<string, object?> TabParameters => new Dictionary<string, object?>
    {
        [nameof(IntegrationId)] = IntegrationId
    };

    public IntegrationDetailPageViewModel(
        [NotNull] IIntegrationApiService integrationApiService,
        [NotNull] IStringLocalizer<IntegrationDetailPageViewModel> localizer,
        [NotNull] INavigationManager navigationManager,
        [NotNull] IModelFactory modelFactory,
        [NotNull] IModelEvents<IntegrationModel> events)
    {
        _integrationApiService = integrationApiService ?? throw new ArgumentNullException(nameof(integrationApiService));
        Localizer = localizer ?? throw new ArgumentNullException(nameof(localizer));
        _events = events ?? throw new ArgumentNullException(nameof(events));
        _navigationManager = navigationManager ?? throw new ArgumentNullException(nameof(navigationManager));
        _modelFactory = modelFactory ?? throw new ArgumentNullException(nameof(modelFactory));

        _events.ModelsChanged += LoadIntegration;
        PropertyChanged += IntegrationDetailPageViewModel_PropertyChanged;
    }

    public IStringLocalizer<IntegrationDetailPageViewModel> Localizer { get; }


    public override void OnInitialized()
    {
        HeaderViewModel = _modelFactory.Create<IIntegrationDetailHeaderViewModel, IntegrationDetailHeaderViewModel>();
    }

    private async void IntegrationDetailPageViewModel_PropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        // The toolkit's generated setter raises the event only when the value actually differs, so
        // assigning the same id again does not reload.
        if (e.PropertyName is nameof(IntegrationId))
        {
            await LoadIntegration();
        }
    }

    partial void OnIntegrationChanged(IntegrationModel value)
    {
        // Keeps the header showing whatever integration was last loaded.
        HeaderViewModel.Integration = Integration;
    }

    partial void OnPageRouteChanged(string value)
    {
        // Parsing ignores case; a route that matches no tab name, or is null, falls back to the
        // enum's default value.
        HeaderViewModel.ActiveTab = Enum.TryParse<IntegrationDetailTabs>(PageRoute, true, out var tab) ? tab : default;
    }

    private async Task LoadIntegration()
    {
        var result = await _integrationApiService.GetById(IntegrationId);

        // A failed call and a successful call with no data are both treated as not found, and
        // Integration keeps its previous value.
        if (!result.Succeeded || result.Data is null)
        {
            _navigationManager.NavigateTo("Integrations", false);
            return;
        }

        Integration = result.Data;
    }

    protected override void Dispose(bool disposing)
    {
        _events.ModelsChanged -= LoadIntegration;
        PropertyChanged -= IntegrationDetailPageViewModel_PropertyChanged;
    }
}
