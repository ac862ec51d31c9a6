using System.Diagnostics.CodeAnalysis;
using System.Net.Http.Json;
using MelsaTra.Client.Core.Api;
using MelsaTra.Client.Core.Api.Abstraction;
using MelsaTra.Client.Core.Models;
using MelsaTra.Client.Services.Api.Abstraction;
using MelsaTra.Contracts.Models.Instance;
using MelsaTra.Contracts.Services.Wrapper;
using Microsoft.AspNetCore.Components.WebAssembly.Authentication;
using Microsoft.Extensions.Localization;
using MudBlazor;

namespace MelsaTra.Client.Services.Api.Services;

/// <summary>
///     Concrete implementation of the Instance API service.
///     This class handles the specific HTTP requests defined in the IInstanceApiService interface.
/// </summary>
public class InstanceApiService :
    ApiService<InstanceModel, Guid>,
    IInstanceApiService
{
    public override string Route => "api/v1/instances";
    public override string Name => "Instance";

    public override string GetModelName(InstanceModel model)
    {
        return model.Name;
    }

    public InstanceApiService([NotNull] IModelEvents<InstanceModel> modelChanged,
        [NotNull] HttpClient httpClient,
        [NotNull] IStringLocalizer<InstanceApiService> localizer,
        [NotNull] ISnackbar snackbar)
        : base(modelChanged, httpClient, localizer, snackbar)
    {
    }

    /// <summary>
    ///     Sends a get request for a list of records using DataSet.
    /// </summary>
    /// <param name="state">Represents the state of a Data Grid.</param>
    /// <returns>A <see cref="IResult{T}"/> containing a DataSet<typeparamref name="T"/>.</returns>
    public async Task<IResult<TableData<InstanceListModel>>> GetList(ITableData state)
    {
        try
        {
            // Same query-string rule as the other list calls; the response is deserialised as
            // InstanceListModel rather than InstanceModel.
            var route = $"{Route}{BuildQueryString(state.ToDictionary())}";
            var tableData = await _httpClient.GetFromJsonAsync<TableData<InstanceListModel>>(route);
            return Result<TableData<InstanceListModel>>.Success(tableData);
        }
        catch (AccessTokenNotAvailableException exception)
        {
            exception.Redirect();
            return Result<TableData<InstanceListModel>>.Fail(exception.Message);
        }
        catch (Exception exception)
        {
            _snackbar.Add(_localizer.GetString(LoadListErrorMessage),
                MudBlazor.Severity.Error);
            return Result<TableData<InstanceListModel>>.Fail(exception.Message);
        }
    }

    public Task<IResult> Delete(Guid id, string name)
    {
        // Builds a minimal model so the base Delete has an id for the route and a name for its
        // notices without loading the record.
        var model = new InstanceModel
        {
            Id = id,
            Name = name
        };

        return Delete(model);
    }
}
