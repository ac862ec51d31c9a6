/*
 * Extends the generic ApiService for workflows with two extra calls: loading the triggers attached
 * to one workflow, and duplicating a workflow while posting an integration id. Both return a
 * Result instead of throwing, redirect to login when no access token is available, and show a
 * localized snackbar on other failures. A successful duplicate also shows a success snackbar and
 * raises the shared workflow model-changed event before returning the new id.
 */
using System.Diagnostics.CodeAnalysis;
using System.Net.Http.Json;
using System.Text.Json;
using MelsaTra.Client.Core.Api;
using MelsaTra.Client.Core.Api.Abstraction;
using MelsaTra.Client.Services.Api.Abstraction;
using MelsaTra.Contracts.Models.Abstraction;
using MelsaTra.Contracts.Models.Models;
using MelsaTra.Contracts.Models.Trigger;
using MelsaTra.Contracts.Services.Wrapper;
using Microsoft.AspNetCore.Components.WebAssembly.Authentication;
using Microsoft.Extensions.Localization;
using MudBlazor;

namespace MelsaTra.Client.Services.Api.Services;

public class WorkflowApiService : ApiService<WorkflowModel, Guid>, IWorkflowApiService
{
    public const string UnableToLoadTriggersErrorMessage = "Unable To Load Triggers";

    public const string UnableToDuplicateErrorMessage = "Unable to duplicate workflow";

    public const string DuplicateSuccessMessage = "Workflow Duplicated";

    /// <summary>
    /// This is the base route for the inherited calls and for both extra calls; GetTriggers, for
    /// example, builds "api/v1/workflows/{id}/Triggers" relative to the client's base address.
    /// </summary>
    public override string Route => "api/v1/workflows";

    public override string Name => "Workflow";

    public override string GetModelName(WorkflowModel model)
    {
        return model.Name;
    }
    
    public WorkflowApiService([NotNull] IModelEvents<WorkflowModel> modelChanged,
        [NotNull] HttpClient httpClient, [NotNull] IStringLocalizer<WorkflowApiService> localizer,
        [NotNull] ISnackbar snackbar) : base(modelChanged, httpClient, localizer, snackbar)
    {
    }
    
    /// <summary>
    /// Gets the triggers for a given workflow id
    /// </summary>
    /// <param name="workflowId">The id of the workflow to get triggers for</param>
    /// <returns>The workflow triggers for the workflow</returns>
    public async Task<IResult<IEnumerable<TriggerModel>>> GetTriggers(Guid workflowId)
    {
        try
        {
            var url = $"{Route}/{workflowId}/Triggers";

            var result = await _httpClient.GetFromJsonAsync<IEnumerable<TriggerModel>>(url);

            return Result<IEnumerable<TriggerModel>>.Success(result);
        }
        catch (AccessTokenNotAvailableException ex)
        {
            ex.Redirect();

            return Result<IEnumerable<TriggerModel>>.Fail(ex.Message);
        }
        catch (Exception ex)
        {
            _snackbar.Add(_localizer.GetString(UnableToLoadTriggersErrorMessage), Severity.Error);

            return Result<IEnumerable<TriggerModel>>.Fail(ex.Message);
        }
    }
    
    public async Task<IResult<Guid>> Duplicate(Guid id, Guid integrationid)
    {
        try
        {
            var url = $"{Route}/{id}/duplicate";

            // The workflow to copy is identified in the path, while the integration id travels in
            // the body wrapped in IdModel.
            var response = await _httpClient.PostAsJsonAsync(url, new IdModel<Guid>(integrationid));

            response.EnsureSuccessStatusCode();

            // Case-insensitive matching lets a camelCase "id" in the response bind to IdModel's
            // Id; that id is what the method returns for the new copy.
            var workflow = JsonSerializer.Deserialize<IdModel<Guid>>(await response.Content.ReadAsStringAsync(), new JsonSerializerOptions()
            {
                PropertyNameCaseInsensitive = true
            });
            
            _snackbar.Add(_localizer.GetString(DuplicateSuccessMessage), Severity.Success);

            // Raised only after the server has accepted the copy and its id has been read, so
            // subscribers are notified only once the copy exists.
            _changed.InvokeModelsChanged();

            return Result<Guid>.Success(workflow!.Id);
        }
        catch (AccessTokenNotAvailableException ex)
        {
            ex.Redirect();

            return Result<Guid>.Fail(ex.Message);
        }
        catch (Exception ex)
        {
            // Handles non-success status codes thrown by EnsureSuccessStatusCode as well as JSON
            // parsing failures.
            _snackbar.Add(_localizer.GetString(UnableToDuplicateErrorMessage), Severity.Error);

            return Result<Guid>.Fail(ex.Message);
        }
    }
}
