/*
 * Loads integrations from the API and exposes them as card view models. It reloads whenever
 * Filters changes or the model events report that the models changed. Each load raises IsLoading
 * for the duration of the call and, on success, replaces Integrations with new cards. Each card
 * copies the current CardButtonText and ClickCommand when it is built, so changing them later
 * leaves existing cards as they are until the next load. Dispose detaches both handlers that the
 * constructor subscribes.
 */
using MelsaTra.Client.Core.Api;
using MelsaTra.Client.Core.MVVM.Abstraction;
using MelsaTra.Client.Core.Services.Shared;
using MelsaTra.Client.Integrations.Interfaces;
using CommunityToolkit.Mvvm.ComponentModel;
using Microsoft.Extensions.Localization;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using MelsaTra.Client.Core.Api.Abstraction;
using MelsaTra.Contracts.Models.Integration;

namespace MelsaTra.Client.Integrations.ViewModels.Components;

public sealed partial class IntegrationCardListViewModel : ViewModelBase, IIntegrationCardListViewModel
{
    private readonly IIntegrationApiService _integrationApiService;
    private readonly IModelFactory _modelFactory;
    private readonly IModelEvents<IntegrationModel> _modelEvents;

    [ObservableProperty]
    private IEnumerable<IIntegrationCardViewModel> _integrations = new List<IIntegrationCardViewModel>();

    [ObservableProperty]
    private IRelayCommand<IntegrationModel> _clickCommand;

    [ObservableProperty]
    private string _cardButtonText;

    [ObservableProperty]
    private IDictionary<string, string> _filters = new Dictionary<string, string>();

    [ObservableProperty]
    private bool _isLoading = true;

    public IStringLocalizer Localizer { get; }

    public IntegrationCardListViewModel(
        [NotNull] IModelFactory modelFactory,
        [NotNull] IStringLocalizer<IntegrationCardListViewModel> localizer,
        [NotNull] IIntegrationApiService integrationApiService,
        [NotNull] IModelEvents<IntegrationModel> modelEvents)
    {
        _integrationApiService = integrationApiService ?? throw new ArgumentNullException(nameof(integrationApiService));
        _modelFactory = modelFactory ?? throw new ArgumentNullException(nameof(modelFactory));
        _modelEvents = modelEvents ?? throw new ArgumentNullException(nameof(modelEvents));
        Localizer = localizer ?? throw new ArgumentNullException(nameof(localizer));

        _modelEvents.ModelsChanged += LoadIntegrations;
        PropertyChanged += OnPropertyChangedAsync;
    }

    /// <summary>
    /// True only after a load has finished with no items; while a load runs it stays false, so an
    /// empty list is not reported too early.
    /// </summary>
    public bool HasNoData => !_isLoading && !_integrations.Any();

    public override async Task OnInitializedAsync() => await LoadIntegrations();

    private async void OnPropertyChangedAsync(object sender, PropertyChangedEventArgs e)
    {
        // Setting IsLoading and Integrations during a load also raises PropertyChanged, so
        // reacting to anything but Filters would make each load start another, without end.
        if (e.PropertyName != nameof(Filters))
        {
            return;
        }

        await LoadIntegrations();
    }

    private async Task LoadIntegrations()
    {
        IsLoading = true;
        // The current Filters dictionary is sent as given. A failed result leaves the previous
        // Integrations in place, and IsLoading is still cleared below.
        var list = await _integrationApiService.GetList(Filters);

        if (list.Succeeded)
        {
            // ToList builds the cards once, so the view can enumerate Integrations repeatedly
            // without calling the factory again.
            Integrations = list.Data.Select(CreateCardViewModel).ToList();
        }

        IsLoading = false;
    }

    private IIntegrationCardViewModel CreateCardViewModel(IntegrationModel integration)
    {
        // A fresh card is created for every integration, so cards from earlier loads are not
        // reused.
        var model = _modelFactory.Create<IIntegrationCardViewModel, IntegrationCardViewModel>();
        model.ButtonText = CardButtonText;
        model.Integration = integration;
        model.ClickCommand = ClickCommand;

        return model;
    }

    protected override void Dispose(bool disposing)
    {
        PropertyChanged -= OnPropertyChangedAsync;
        _modelEvents.ModelsChanged -= LoadIntegrations;
    }
}
