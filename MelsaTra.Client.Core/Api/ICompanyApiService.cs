/*
 * Company API client: the shared CRUD calls, plus a table-paged list driven by ITableData and a
 * pick list.
 */
using MelsaTra.Client.Core.Api.Abstraction;
using MelsaTra.Client.Core.Models;
using MelsaTra.Contracts.Models.Company;
using MelsaTra.Contracts.Services.Wrapper;
using MudBlazor;

namespace MelsaTra.Client.Core.Api;

public interface ICompanyApiService : IApiService<CompanyModel, Guid>
{
    Task<IResult<TableData<CompanyModel>>> GetList(ITableData state);

    Task<IResult<IEnumerable<CompanyModel>>> GetPickList();
}
