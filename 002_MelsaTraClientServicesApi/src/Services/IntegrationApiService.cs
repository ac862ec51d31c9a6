/*
 * Client for the integration endpoints. It fetches workflows, fields, publishes and a pick list,
 * exports a fully configured integration and imports one back, and uploads an icon. Each method
 * composes a route beneath Route, calls HttpClient and wraps either the payload or the exception
 * message in a Result. Failures other than a missing token show a localized error snackbar;
 * export, import and icon upload also show a success snackbar. Import and icon upload change
 * server data, so they raise the inherited model-changed event once the server accepts them; the
 * read methods never raise it. A missing access token triggers a login redirect and a failed
 * Result.
 */
using System.Diagnostics.CodeAnalysis;
using System.Net.Http.Json;
using System.Text.Json;
using MelsaTra.Client.Core.Api;
using MelsaTra.Client.Core.Api.Abstraction;
using MelsaTra.Client.Core.Models;
using MelsaTra.Client.Services.Api.Abstraction;
using MelsaTra.Contracts.Models.Abstraction;
using MelsaTra.Contracts.Models.Action;
using MelsaTra.Contracts.Models.Form;
using MelsaTra.Contracts.Models.Integration;
using MelsaTra.Contracts.Models.Models;
using MelsaTra.Contracts.Services.Wrapper;
using Microsoft.AspNetCore.Components.WebAssembly.Authentication;
using Microsoft.Extensions.Localization;
using MudBlazor;
using Severity = MudBlazor.Severity;

namespace MelsaTra.Client.Services.Api.Services;

/// <summary>
///     Concrete implementation of the Integration API service.
///     This class handles the specific HTTP requests defined in the IIntegrationApiService interface.
/// </summary>
public class IntegrationApiService :
    ApiService<IntegrationModel, Guid>,
    IIntegrationApiService
{
    #region Constants

    /// <summary>
    /// Each constant is passed to the localizer as its lookup key, so changing the text also
    /// changes which translation is found.
    /// </summary>
    public const string UnableToLoadWorkflowsErrorMessage = "Unable To Load Workflows";
    public const string UnableToLoadFieldsErrorMessage = "Unable To Load Fields";
    public const string UnableToLoadPublishesErrorMessage = "Unable To Load Publishes";
    public const string ImportSuccessfulMessage = "Integration Import Successful";
    public const string ImportFailedMessage = "Integration Import Failed";
    public const string ExportSuccessfulMessage = "Integration Export Successful";
    public const string ExportFailedMessage = "Integration Export Failed";
    public const string IconSuccessfulMessage = "Integration Icon Uploaded";
    public const string IconFailedMessage = "Integration con Upload Failed";
    #endregion

    #region Properties

    /// <summary>
    /// Relative to the HttpClient base address, e.g. an integration id gives
    /// api/v1/Integrations/{id}/export.
    /// </summary>
    public override string Route => "api/v1/Integrations";
    public override string Name => "Integration";

    #endregion

    #region Methods

    /// <summary>
    /// Uses the integration's own Name as its model name in place of the base implementation.
    /// </summary>
    public override string GetModelName(IntegrationModel model)
    {
        return model.Name;
    }

    #endregion

    public IntegrationApiService([NotNull] IModelEvents<IntegrationModel> modelChanged,
        [NotNull] HttpClient httpClient,
        [NotNull] IStringLocalizer<IntegrationApiService> localizer,
        [NotNull] ISnackbar snackbar)
        : base(modelChanged, httpClient, localizer, snackbar)
    {
    }

    /// <summary>
    ///     Gets a listing of Workflows for a single Integration.
    /// </summary>
    /// <param name="IntegrationId">Guid Id of the Integration.</param>
    /// <returns>A <see cref="IResult{T}"/> containing a list of <see cref="IDisplayableActionModel"/>.</returns>
    public async Task<IResult<IEnumerable<IDisplayableActionModel>>> GetWorkflows(Guid IntegrationId,
        string searchString)
    {
        try
        {
            // searchString is the only query parameter, and the built query string is appended
            // straight after "/workflows".
            var route = $"{Route}/{IntegrationId}/workflows{BuildQueryString(new Dictionary<string, string>
            {
                ["searchString"] = searchString
            })}";
            // The body is read as WorkflowModel items and returned as IDisplayableActionModel
            // through IEnumerable covariance, so WorkflowModel must keep implementing that
            // interface.
            return Result<IEnumerable<IDisplayableActionModel>>.Success(
                await _httpClient.GetFromJsonAsync<IEnumerable<WorkflowModel>>(route));
        }
        catch (AccessTokenNotAvailableException exception)
        {
            exception.Redirect();
            return Result<IEnumerable<IDisplayableActionModel>>.Fail(exception.Message);
        }
        catch (Exception exception)
        {
            _snackbar.Add(_localizer.GetString(UnableToLoadWorkflowsErrorMessage),
                Severity.Error);
            return Result<IEnumerable<IDisplayableActionModel>>.Fail(exception.Message);
        }
    }


    /// <summary>
    /// Exports the entire integration, layout, instances, steps and events.
    /// </summary>
    /// <param name="integrationId"><see cref="IntegrationModel" /> identifier</param>
    /// <returns><see cref="IResult{T}"/> of type <see cref="IntegrationExportModel"/></returns>
    public async Task<IResult<IntegrationExportModel>> GetExport(Guid integrationId)
    {
        try
        {
            var route = $"{Route}/{integrationId}/export";
            var integration = await _httpClient.GetFromJsonAsync<IntegrationExportModel>(route);
            // The success snackbar appears only after the body has been read; a non-success status
            // throws inside GetFromJsonAsync and shows ExportFailedMessage instead.
            _snackbar.Add(_localizer.GetString(ExportSuccessfulMessage), Severity.Success);
            return Result<IntegrationExportModel>.Success(integration);
        }
        catch (AccessTokenNotAvailableException exception)
        {
            exception.Redirect();
            return Result<IntegrationExportModel>.Fail(exception.Message);
        }
        catch (Exception exception)
        {
            _snackbar.Add(_localizer.GetString(ExportFailedMessage),
                Severity.Error);
            return Result<IntegrationExportModel>.Fail(exception.Message);
        }
    }

    /// <summary>
    ///     Imports a fully configured integration.
    /// </summary>
    /// <param name="contract"><see cref="IntegrationExportModel" /> containing the fully configured model.</param>
    /// <returns>A <see cref="IResult{T}" /> containing the created <see cref="Guid" /> Id .</returns>
    public async Task<IResult<Guid>> Import([NotNull] IntegrationExportModel contract)
    {
        // This check sits outside the try, so a null contract throws to the caller instead of
        // becoming a failed Result with a snackbar.
        if (contract == null) throw new ArgumentNullException(nameof(contract));
        try
        {
            var route = Route + "/import";
            // PostAsJsonAsync serializes the contract with the web defaults, which use camelCase
            // property names.
            var response = await _httpClient.PostAsJsonAsync(route, contract);
            // A non-2xx reply throws here, so no id is read, no success snackbar is shown and no
            // change event is raised.
            response.EnsureSuccessStatusCode();

            // The id is parsed by hand with case-insensitive matching, because plain
            // JsonSerializer matches names case-sensitively by default; for example {"id":"…"}
            // still fills Id.
            var result = JsonSerializer.Deserialize<IdModel<Guid>>(await response.Content.ReadAsStringAsync(),
                new JsonSerializerOptions { PropertyNameCaseInsensitive = true });

            _snackbar.Add(_localizer.GetString(ImportSuccessfulMessage), Severity.Success);

            // Raised only after the server confirmed the import, so listeners see the new
            // integration.
            _changed.InvokeModelsChanged();

            // Returns the id the server reported back, not any id carried inside the contract.
            return Result<Guid>.Success(result.Id);
        }
        catch (AccessTokenNotAvailableException exception)
        {
            exception.Redirect();
            return Result<Guid>.Fail(exception.Message);
        }
        catch (Exception exception)
        {
            _snackbar.Add(_localizer.GetString(ImportFailedMessage),
                Severity.Error);
            return Result<Guid>.Fail(exception.Message);
        }
    }

    /// <summary>
    /// Uploads the specified icon for an integration.
    /// </summary>
    /// <param name="integrationId">Integration Identifier.</param>
    /// <param name="contract"><see cref="UploadIconModel"/></param>
    public async Task<IResult> UploadIcon(Guid integrationId, UploadIconModel contract)
    {
        try
        {
            var route = $"{Route}/{integrationId}/icon";
            // The icon is sent as a JSON PUT, and a failing status throws on the next line before
            // any success message.
            var response = await _httpClient.PutAsJsonAsync(route, contract);
            response.EnsureSuccessStatusCode();
            _snackbar.Add(_localizer.GetString(IconSuccessfulMessage), Severity.Success);
            // Raised so that views holding integrations can refresh after the icon changes.
            _changed.InvokeModelsChanged();

            return Result.Success();
        }
        catch (AccessTokenNotAvailableException exception)
        {
            exception.Redirect();
            return Result.Fail(exception.Message);
        }
        catch (Exception exception)
        {
            _snackbar.Add(_localizer.GetString(IconFailedMessage),
                Severity.Error);
            return Result.Fail(exception.Message);
        }
    }

    /// <summary>
    /// Unlike the other list calls, this takes the concrete TableData; its dictionary becomes the
    /// query string after "/publishes".
    /// </summary>
    public async Task<IResult<TableData<PublishModel>>> GetPublishes(Guid integrationId, TableData tableData)
    {
        try
        {
            var route = $"{Route}/{integrationId}/publishes{BuildQueryString(tableData.ToDictionary())}";
            var model = await _httpClient.GetFromJsonAsync<TableData<PublishModel>>(route);
            return Result<TableData<PublishModel>>.Success(model);
        }
        catch (AccessTokenNotAvailableException exception)
        {
            exception.Redirect();
            return Result<TableData<PublishModel>>.Fail(exception.Message);
        }
        catch (Exception exception)
        {
            _snackbar.Add(_localizer.GetString(UnableToLoadPublishesErrorMessage),
                Severity.Error);
            return Result<TableData<PublishModel>>.Fail(exception.Message);
        }
    }

    /// <summary>
    ///     Gets a listing of Fields for a single Integration.
    /// </summary>
    /// <param name="integrationId">Guid Id of the Integration.</param>
    /// <returns>A <see cref="IResult{T}"/> containing a list of <see cref="FieldModel"/>.</returns>
    public async Task<IResult<IEnumerable<FieldModel>>> GetFieldList(Guid integrationId)
    {
        try
        {
            var route = $"{Route}/{integrationId}/Fields";
            // No success snackbar here; only a failure is reported to the user.
            var fieldModels = await _httpClient.GetFromJsonAsync<IEnumerable<FieldModel>>(route);
            return Result<IEnumerable<FieldModel>>.Success(fieldModels);
        }
        catch (AccessTokenNotAvailableException exception)
        {
            exception.Redirect();
            return Result<IEnumerable<FieldModel>>.Fail(exception.Message);
        }
        catch (Exception exception)
        {
            _snackbar.Add(_localizer.GetString(UnableToLoadFieldsErrorMessage),
                Severity.Error);
            return Result<IEnumerable<FieldModel>>.Fail(exception.Message);
        }
    }


    /// <summary>
    ///     Gets a list of text/value models.
    /// </summary>
    /// <returns>Task complete.</returns>
    public async Task<IResult<IEnumerable<IntegrationListModel>>> GetPickList()
    {
        try
        {
            var route = $"{Route}/picker";
            var tableData = await _httpClient.GetFromJsonAsync<IEnumerable<IntegrationListModel>>(route);
            return Result<IEnumerable<IntegrationListModel>>.Success(tableData);
        }
        catch (AccessTokenNotAvailableException exception)
        {
            exception.Redirect();
            return Result<IEnumerable<IntegrationListModel>>.Fail(exception.Message);
        }
        catch (Exception exception)
        {
            // Reuses the base class's LoadListErrorMessage key instead of a constant of this
            // class.
            _snackbar.Add(_localizer.GetString(LoadListErrorMessage),
                Severity.Error);
            return Result<IEnumerable<IntegrationListModel>>.Fail(exception.Message);
        }
    }
}
