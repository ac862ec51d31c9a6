using System.Diagnostics.CodeAnalysis;
using MelsaTra.Client.Components.Action.ViewModels;
using MelsaTra.Client.Core.Api;
using MelsaTra.Contracts.Models.Action;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Extensions.Localization;

namespace MelsaTra.Client.Workflow.ViewModels;

/// <summary>
/// The workflows of one integration as action tiles, searched by name.
/// </summary>
public sealed class WorkflowListTabViewModel : ActionListViewModel
{
    private readonly IIntegrationApiService _integrationApiService;

    /// <summary>
    /// This program has no workflow page to open, so the tiles' command never runs; it is given so
    /// that each tile shows its workflow's name.
    /// </summary>
    private readonly IRelayCommand<IDisplayableActionModel> _showNameCommand = new RelayCommand<IDisplayableActionModel>(_ => { }, _ => false);

    public WorkflowListTabViewModel(
        [NotNull] IIntegrationApiService integrationApiService,
        [NotNull] IStringLocalizer<WorkflowListTabViewModel> localizer) : base(localizer)
    {
        _integrationApiService = integrationApiService ?? throw new ArgumentNullException(nameof(integrationApiService));
        // One filter, so that the list shows its search box.
        Filters = ["Workflows"];
    }

    public Guid IntegrationId { get; set; }

    protected override async Task LoadItems()
    {
        IsLoading = true;
        var result = await _integrationApiService.GetWorkflows(IntegrationId, SearchString);
        if (result.Succeeded)
        {
            ActionItems = result.Data.Select(workflow => new ActionItemViewModel(workflow, _showNameCommand)).ToList();
        }
        IsLoading = false;
    }
}
