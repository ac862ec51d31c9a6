/*
 * Supplies one integration's publishes to a server-paged MudBlazor table. The view sets
 * IntegrationId, and each LoadPage call forwards the table's page and page size to GetPublishes.
 */
using System.Diagnostics.CodeAnalysis;
using MelsaTra.Client.Core.Api;
using MelsaTra.Client.Core.Models;
using MelsaTra.Client.Core.MVVM.Abstraction;
using MelsaTra.Contracts.Models.Integration;
using Microsoft.Extensions.Localization;
using MudBlazor;

namespace MelsaTra.Client.Publishes.ViewModels;

/// <summary>
/// The publishes of one integration, loaded a table page at a time.
/// </summary>
public sealed class PublishListTabViewModel : ViewModelBase
{
    private readonly IIntegrationApiService _integrationApiService;

    public PublishListTabViewModel(
        [NotNull] IIntegrationApiService integrationApiService,
        [NotNull] IStringLocalizer<PublishListTabViewModel> localizer)
    {
        _integrationApiService = integrationApiService ?? throw new ArgumentNullException(nameof(integrationApiService));
        Localizer = localizer ?? throw new ArgumentNullException(nameof(localizer));
    }

    public IStringLocalizer Localizer { get; }

    public Guid IntegrationId { get; set; }

    public async Task<TableData<PublishModel>> LoadPage(TableState state, CancellationToken token)
    {
        // Page is passed through unchanged, so MudBlazor's zero-based page 1 at size 10 is sent as
        // Page=1 and PageSize=10.
        var result = await _integrationApiService.GetPublishes(IntegrationId, new TableData { Page = state.Page, PageSize = state.PageSize });
        // On failure the table gets an empty page, so an error shows only as a table with no rows.
        return result.Succeeded ? result.Data : new TableData<PublishModel> { Items = [] };
    }
}
