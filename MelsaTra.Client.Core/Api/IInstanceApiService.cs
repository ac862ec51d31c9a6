/*
 * Instance API client: a table-paged list of InstanceListModel rows and a delete that takes the id
 * together with the name.
 */
using MelsaTra.Client.Core.Api.Abstraction;
using MelsaTra.Client.Core.Models;
using MelsaTra.Contracts.Models.Instance;
using MelsaTra.Contracts.Services.Wrapper;
using MudBlazor;

namespace MelsaTra.Client.Core.Api;

public interface IInstanceApiService : IApiService<InstanceModel, Guid>
{
    Task<IResult<TableData<InstanceListModel>>> GetList(ITableData state);

    Task<IResult> Delete(Guid id, string name);
}
