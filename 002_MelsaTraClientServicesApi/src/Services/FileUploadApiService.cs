/*
 * Calls the file upload endpoints of the web API: it reads the header fields of one upload and
 * posts import data to a queue, on top of the generic ApiService base typed to
 * FileUploadSelectModel with long ids. Each method builds a route under Route, turns the outcome
 * into a Result, and tells the user about it through the inherited snackbar using localized text.
 * A missing access token starts a login redirect and returns a failure. Any other exception
 * becomes a failed Result and an error snackbar. The inherited change event is raised only after a
 * queue post succeeds.
 */
using System.Diagnostics.CodeAnalysis;
using System.Net.Http.Json;
using System.Text;
using MelsaTra.Client.Core.Api;
using MelsaTra.Client.Core.Api.Abstraction;
using MelsaTra.Client.Services.Api.Abstraction;
using MelsaTra.Contracts.Models.FileUpload;
using MelsaTra.Contracts.Services.Wrapper;
using Microsoft.AspNetCore.Components.WebAssembly.Authentication;
using Microsoft.Extensions.Localization;
using MudBlazor;

namespace MelsaTra.Client.Services.Api.Services;

public class FileUploadApiService : ApiService<FileUploadSelectModel, long>, IFileUploadApiService
{
    #region Constants

    /// <summary>
    /// These texts also serve as lookup keys for the localizer, so editing one changes which
    /// translation is matched.
    /// </summary>
    private const string LoadFieldListError = "Unable to load File Upload Fields";
    private const string ImportSuccessfulMessage = "Import successfully sent to queue";
    private const string UnableToSendImportToQueue = "Unable to send import to queue";

    #endregion

    /// <summary>
    /// A relative route resolved against the HttpClient base address, e.g. id 42 gives
    /// api/v1/fileuploads/42/fields.
    /// </summary>
    public override string Route => "api/v1/fileuploads";

    public override string Name => "File Upload";

    public FileUploadApiService(
        [NotNull] IModelEvents<FileUploadSelectModel> events,
        [NotNull] IStringLocalizer<FileUploadApiService> localizer,
        [NotNull] ISnackbar snackbar,
        [NotNull] HttpClient httpClient) : base(events, httpClient, localizer, snackbar)
    {
    }

    /// <summary>
    ///     Gets a listing of FileUpload fields for a specific file upload.
    /// </summary>
    /// <param name="id"><see cref="FileUploadSelectModel" /> Identifier.</param>
    /// <returns>
    ///     <see cref="IResult{T}"/> containing an <see cref="IEnumerable{T}"/> containing a <see cref="FileUploadHeaderModel"/>
    ///     model.
    /// </returns>
    public async Task<IResult<IEnumerable<FileUploadHeaderModel>>> GetFields(long id)
    {
        try
        {
            var route = $"{Route}/{id}/fields";
            // GetFromJsonAsync throws on a non-success status, so a 404 or 500 lands in the
            // generic catch below rather than returning an empty list.
            var model = await _httpClient.GetFromJsonAsync<IEnumerable<FileUploadHeaderModel>>(route);
            return Result<IEnumerable<FileUploadHeaderModel>>.Success(model);
        }
        catch (AccessTokenNotAvailableException exception)
        {
            // Redirect sends the browser to log in and get a token; the failed Result is still
            // returned to the caller.
            exception.Redirect();
            return Result<IEnumerable<FileUploadHeaderModel>>.Fail(exception.Message);
        }
        catch (Exception exception)
        {
            _snackbar.Add(_localizer.GetString(LoadFieldListError),
                Severity.Error);
            return Result<IEnumerable<FileUploadHeaderModel>>.Fail(exception.Message);
        }
    }


    /// <summary>
    ///     Adds a file upload import to the queue.
    /// </summary>
    public async Task<IResult> Queue(long id, string jsonData)
    {
        try
        {
            var route = $"{Route}/{id}/queue";
            // jsonData is sent unchanged, so the caller must pass already serialized JSON;
            // malformed text is only rejected by the server.
            HttpContent httpContent = new StringContent(jsonData, Encoding.UTF8, "application/json");
            var response = await _httpClient.PostAsync(route, httpContent);
            // Turns any non-2xx reply into an exception, so the success snackbar and change event
            // below run only when the server accepted the import.
            response.EnsureSuccessStatusCode();

            _snackbar.Add(_localizer.GetString(ImportSuccessfulMessage),
                Severity.Info);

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
            // The user sees only the generic localized text, while the exception message goes back
            // to the caller inside the Result.
            _snackbar.Add(_localizer.GetString(UnableToSendImportToQueue),
                Severity.Error);
            return Result.Fail(exception.Message);
        }
    }
}
