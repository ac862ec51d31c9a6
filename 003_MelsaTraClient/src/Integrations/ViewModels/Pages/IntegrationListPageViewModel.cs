/*
 * Backs the integrations list page: it creates a header view model that holds filters and a card
 * list view model, and keeps the list's filters in step with the header's. Clicking a card runs
 * OpenDetailCommand with that card's integration, which navigates to its detail page. The list is
 * created before the subscription to the header's PropertyChanged, so the handler never finds it
 * missing.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using MelsaTra.Client.Core.MVVM.Abstraction;
using MelsaTra.Client.Core.Routes;
using MelsaTra.Client.Core.Services.Shared;
using MelsaTra.Client.Integrations.Interfaces;
using MelsaTra.Client.Integrations.ViewModels.Components;
using MelsaTra.Client.Sessions.Interfaces;
using MelsaTra.Contracts.Models.Integration;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Extensions.Localization;

namespace MelsaTra.Client.Integrations.ViewModels.Pages;

public sealed partial class IntegrationListPageViewModel : ViewModelBase
{
    private readonly INavigationManager _navigationManager;
    private readonly IModelFactory _modelFactory;

    [ObservableProperty]
    public IIntegrationListHeaderViewModel _headerViewModel;

    [ObservableProperty]
    public IIntegrationCardListViewModel _listViewModel;

    public IntegrationListPageViewModel(
        [NotNull] INavigationManager navigationManager,
        [NotNull] IModelFactory modelFactory,
        [NotNull] IStringLocalizer<IntegrationListPageViewModel> localizer)
    {
        _navigationManager = navigationManager ?? throw new ArgumentNullException(nameof(navigationManager));
        _modelFactory = modelFactory ?? throw new ArgumentNullException(nameof(modelFactory));
        Localizer = localizer ?? throw new ArgumentNullException(nameof(localizer));
    }

    public IStringLocalizer Localizer { get; }

    public override void OnInitialized()
    {
        ListViewModel = _modelFactory.Create<IIntegrationCardListViewModel, IntegrationCardListViewModel>();
        // Every card shows the same localized button label. Because OpenDetail takes an
        // IntegrationModel, the list must pass the clicked card's integration as the command
        // parameter.
        ListViewModel.CardButtonText = Localizer.GetString("Open");
        ListViewModel.ClickCommand = OpenDetailCommand;
        
        HeaderViewModel = _modelFactory.Create<IIntegrationListHeaderViewModel, IntegrationListHeaderViewModel>();
        HeaderViewModel.PropertyChanged += HeaderViewModel_PropertyChanged;
    }

    private void HeaderViewModel_PropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        // This runs on any header property change, not only Filters, and copies the filter
        // reference each time.
        ListViewModel.Filters = HeaderViewModel.Filters;
    }

    [RelayCommand]
    private void OpenDetail(IntegrationModel integration)
    {
        // Builds the detail route from the clicked integration's Id.
        _navigationManager.NavigateTo(IntegrationRoutes.DetailPage(integration.Id), false);
    }

    protected override void Dispose(bool disposing)
    {
        // Detaching from the header stops it pushing filters into a list that is being disposed.
        HeaderViewModel.PropertyChanged -= HeaderViewModel_PropertyChanged;
        // The list view model was made here, so its ModelsChanged subscription ends with the page.
        (ListViewModel as IDisposable)?.Dispose();
    }
}
