/*
 * Defines what a view binds to for a list of action items that can be filtered and searched, with
 * loading and empty-state flags and a command to pick a filter.
 */
using MelsaTra.Client.Components.Action.ViewModels;
using MelsaTra.Client.Core.MVVM.Abstraction;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Extensions.Localization;

namespace MelsaTra.Client.Components.Action.Interfaces;

public interface IActionListViewModel : IViewModel
{
    string SelectedFilter { get; set; }
    IEnumerable<string> Filters { get; }
    bool DisableSearch { get; set; }
    string SearchString { get; set; }
    bool IsLoading { get; }
    IEnumerable<ActionItemViewModel> ActionItems { get; }
    /// <summary>
    /// Takes the text of the filter that was clicked.
    /// </summary>
    IRelayCommand<string> FilterSelectCommand { get; }
    bool HasNoData { get; }
    bool HasFilters { get; }
    IStringLocalizer Localizer { get; }
}
