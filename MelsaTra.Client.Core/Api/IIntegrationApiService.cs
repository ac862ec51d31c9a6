/*
 * Integration API client. Beyond CRUD, it lists an integration's workflows filtered by a search
 * string, exports an integration and imports one back for a Guid, uploads its icon, pages its
 * publishes, lists its fields and gives a pick list.
 */
using MelsaTra.Client.Core.Api.Abstraction;
using MelsaTra.Client.Core.Models;
using MelsaTra.Contracts.Models.Action;
using MelsaTra.Contracts.Models.Form;
using MelsaTra.Contracts.Models.Integration;
using MelsaTra.Contracts.Services.Wrapper;
using MudBlazor;

namespace MelsaTra.Client.Core.Api;

public interface IIntegrationApiService : IApiService<IntegrationModel, Guid>
{
    Task<IResult<IEnumerable<IDisplayableActionModel>>> GetWorkflows(Guid IntegrationId, string searchString);

    Task<IResult<IntegrationExportModel>> GetExport(Guid integrationId);

    Task<IResult<Guid>> Import(IntegrationExportModel contract);

    Task<IResult> UploadIcon(Guid integrationId, UploadIconModel contract);

    /// <summary>
    /// Takes the concrete TableData rather than ITableData, and PublishListTabViewModel builds one
    /// from the table's state.
    /// </summary>
    Task<IResult<TableData<PublishModel>>> GetPublishes(Guid integrationId, TableData tableData);

    Task<IResult<IEnumerable<FieldModel>>> GetFieldList(Guid integrationId);

    Task<IResult<IEnumerable<IntegrationListModel>>> GetPickList();
}
