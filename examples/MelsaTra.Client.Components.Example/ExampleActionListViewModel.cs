/*
 * LoadItems narrows the four built-in actions by the chosen chip and the search text, then wraps
 * each one as an ActionItemViewModel bound to ShowNameCommand; running that command sets
 * ClickedName. The filtering is synchronous, so loading ends within the same call that starts it.
 */
using System.Diagnostics.CodeAnalysis;
using MelsaTra.Client.Components.Action.ViewModels;
using MelsaTra.Contracts.Enums;
using MelsaTra.Contracts.Models.Action;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Extensions.Localization;
using MudBlazor;

namespace MelsaTra.Client.Components.Example;

/// <summary>
/// A few actions kept in memory, narrowed by the search text and the chosen chip; a click on a
/// tile keeps the action's name.
/// </summary>
public sealed partial class ExampleActionListViewModel : ActionListViewModel
{
    /// <summary>
    /// Static, so the NewGuid ids are made once per process and stay the same for every instance
    /// and every reload.
    /// </summary>
    private static readonly DisplayableActionModel[] AllActions =
    [
        new() { Id = Guid.NewGuid(), Name = "Send Mail", Color = "#1976d2", Icon = Icons.Material.Filled.Email, Group = ActionGroup.Actions },
        new() { Id = Guid.NewGuid(), Name = "Call Webhook", Color = "#388e3c", Icon = Icons.Material.Filled.Webhook, Group = ActionGroup.Actions },
        new() { Id = Guid.NewGuid(), Name = "Nightly Import", Color = "#f57c00", Icon = Icons.Material.Filled.Schedule, Group = ActionGroup.Workflows },
        new() { Id = Guid.NewGuid(), Name = "Mail Digest", Color = "#7b1fa2", Icon = Icons.Material.Filled.AccountTree, Group = ActionGroup.Workflows },
    ];

    /// <summary>
    /// The toolkit generates a ClickedName property from this field, and setting that property
    /// raises change notifications.
    /// </summary>
    [ObservableProperty]
    private string? _clickedName;

    /// <summary>
    /// The chip texts must equal the ActionGroup member names, because LoadItems compares the
    /// selected chip with Group.ToString().
    /// </summary>
    public ExampleActionListViewModel([NotNull] IStringLocalizer<ExampleActionListViewModel> localizer) : base(localizer)
    {
        // The texts of the list's own chips.
        Filters = ["Actions", "Workflows"];
    }

    protected override Task LoadItems()
    {
        // With no chip selected, every group passes, and a null search counts as empty text, which
        // every name contains. For example, the search 'mail' keeps Send Mail and Mail Digest;
        // adding the chip Workflows leaves only Mail Digest.
        ActionItems = AllActions
            .Where(action => string.IsNullOrEmpty(SelectedFilter) || action.Group.ToString() == SelectedFilter)
            .Where(action => action.Name.Contains(SearchString ?? string.Empty, StringComparison.OrdinalIgnoreCase))
            .Select(action => new ActionItemViewModel(action, ShowNameCommand))
            .ToList();
        // The list is already built at this point, so loading ends here and an already completed
        // task is returned.
        IsLoading = false;
        return Task.CompletedTask;
    }

    /// <summary>
    /// Generates ShowNameCommand, which is handed to each item; a null action clears ClickedName.
    /// </summary>
    [RelayCommand]
    private void ShowName(IDisplayableActionModel? action) => ClickedName = action?.Name;
}
