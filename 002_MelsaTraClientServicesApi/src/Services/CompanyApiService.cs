using System.Diagnostics.CodeAnalysis;
using System.Net.Http.Json;
using MelsaTra.Client.Core.Api;
using MelsaTra.Client.Core.Api.Abstraction;
using MelsaTra.Client.Core.Models;
using MelsaTra.Client.Services.Api.Abstraction;
using MelsaTra.Contracts.Models.Company;
using MelsaTra.Contracts.Services.Wrapper;
using Microsoft.AspNetCore.Components.WebAssembly.Authentication;
using Microsoft.Extensions.Localization;
using MudBlazor;

namespace MelsaTra.Client.Services.Api.Services;

/// <summary>
///     Concrete implementation of the Company API service.
///     This class handles the specific HTTP requests defined in the ICompanyApiService interface.
/// </summary>
public class CompanyApiService :
    ApiService<CompanyModel, Guid>,
    ICompanyApiService
{
    #region Constants

    /// <summary>
    /// Appended directly to Route, so it must keep its leading slash: "api/v1/companies" +
    /// "/picker".
    /// </summary>
    public const string Picker = "/picker";

    #endregion

    public CompanyApiService([NotNull] IModelEvents<CompanyModel> changed,
        [NotNull] HttpClient httpClient,
        [NotNull] IStringLocalizer<CompanyApiService> localizer,
        [NotNull] ISnackbar snackbar)
        : base(changed, httpClient, localizer, snackbar)
    {
    }

    public override string Route => "api/v1/companies";
    public override string Name => "Company";
    public override string Plural => "Companies";

    /// <summary>
    ///     Sends a get request for a list of records using DataSet.
    /// </summary>
    /// <param name="state">Represents the state of a Data Grid.</param>
    /// <returns>A <see cref="IResult{T}"/> containing a DataSet<typeparamref name="T"/>.</returns>
    public async Task<IResult<TableData<CompanyModel>>> GetList(ITableData state)
    {
        try
        {
            // BuildQueryString output is appended with no separator, so it is expected to supply
            // its own leading "?" when non-empty.
            var route = $"{Route}{BuildQueryString(state.ToDictionary())}";
            var tableData = await _httpClient.GetFromJsonAsync<TableData<CompanyModel>>(route);
            return Result<TableData<CompanyModel>>.Success(tableData);
        }
        catch (AccessTokenNotAvailableException exception)
        {
            // No snackbar here: the sign-in redirect replaces the page, so an error notice would
            // only flash.
            exception.Redirect();
            return Result<TableData<CompanyModel>>.Fail(exception.Message);
        }
        catch (Exception exception)
        {
            // Every other failure, including bad JSON, shows one localized list-load notice; the
            // detailed message goes only into the Fail result.
            _snackbar.Add(_localizer.GetString(LoadListErrorMessage),
                MudBlazor.Severity.Error);
            return Result<TableData<CompanyModel>>.Fail(exception.Message);
        }
    }

    /// <summary>
    ///     Gets a list of text/value models.
    /// </summary>
    /// <returns>Task complete.</returns>
    public async Task<IResult<IEnumerable<CompanyModel>>> GetPickList()
    {
        try
        {
            // Produces "api/v1/companies/picker"; the response is the full CompanyModel list, not
            // a paged TableData.
            var route = $"{Route}{Picker}";
            var tableData = await _httpClient.GetFromJsonAsync<IEnumerable<CompanyModel>>(route);
            return Result<IEnumerable<CompanyModel>>.Success(tableData);
        }
        catch (AccessTokenNotAvailableException exception)
        {
            exception.Redirect();
            return Result<IEnumerable<CompanyModel>>.Fail(exception.Message);
        }
        catch (Exception exception)
        {
            _snackbar.Add(_localizer.GetString(LoadListErrorMessage),
                MudBlazor.Severity.Error);
            return Result<IEnumerable<CompanyModel>>.Fail(exception.Message);
        }
    }
}
