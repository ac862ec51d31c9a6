/*
 * Drives a list of action items that can be filtered and searched: a change to the search text or
 * the selected filter reloads the items through the overridable LoadItems, which does nothing
 * here, so subclasses supply the data. The constructor subscribes to its own PropertyChanged and
 * Dispose unsubscribes. The first load comes from OnInitializedAsync.
 */
using MelsaTra.Client.Components.Action.Interfaces;
using MelsaTra.Client.Core.MVVM.Abstraction;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Extensions.Localization;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;

namespace MelsaTra.Client.Components.Action.ViewModels;

public partial class ActionListViewModel : ViewModelBase, IActionListViewModel
{
    [ObservableProperty]
    private string _selectedFilter;

    [ObservableProperty]
    private IEnumerable<string> _filters = new List<string>();

    [ObservableProperty]
    private string _searchString = string.Empty;

    [ObservableProperty]
    private bool _isLoading = true;

    [ObservableProperty]
    private bool _disableSearch;

    [ObservableProperty]
    private IEnumerable<ActionItemViewModel> _actionItems = new List<ActionItemViewModel>();

    public IStringLocalizer Localizer { get; }
    /// <summary>
    /// True only once loading has finished with no items, so the empty message stays hidden while
    /// loading; it reads the backing fields directly.
    /// </summary>
    public bool HasNoData => !_isLoading && !_actionItems.Any();
    public bool HasFilters => _filters.Any();

    public ActionListViewModel([NotNull] IStringLocalizer localizer)
    {
        Localizer = localizer ?? throw new ArgumentNullException(nameof(localizer));
        PropertyChanged += OnPropertyChangedAsync;
    }

    public override async Task OnInitializedAsync()
    {
        await LoadItems();
    }

    /// <summary>
    /// The handler is async void because event handlers must return void; other property changes
    /// are ignored.
    /// </summary>
    private async void OnPropertyChangedAsync(object sender, PropertyChangedEventArgs e)
    {
        if (e.PropertyName == nameof(SearchString) || e.PropertyName == nameof(SelectedFilter))
        {
            await LoadItems();
        }
    }

    [RelayCommand]
    private void OnFilterSelect(string selectedFilter)
    {
        // Picking the selected filter again clears it, e.g. "Workflows" then "Workflows" gives an
        // empty string, and the change fires a reload.
        SelectedFilter = selectedFilter == SelectedFilter ? string.Empty : selectedFilter;
    }

    protected virtual Task LoadItems() => Task.CompletedTask;

    protected override void Dispose(bool disposing)
    {
        PropertyChanged -= OnPropertyChangedAsync;
    }
}
