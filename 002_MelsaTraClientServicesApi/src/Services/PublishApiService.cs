/*
 * Drives publishes through "api/v1/publishes" on top of the generic ApiService keyed by Guid,
 * adding export, import, current-selection, creation and field-list calls. Each call builds a
 * route from the publish id, sends one HTTP request and reports the outcome in a localized
 * snackbar, except that field-list and export only report errors or success as shown below. Calls
 * that change server state raise change events afterwards: Import notifies both publish and
 * integration listeners, while SetCurrent and Create notify only publish listeners. No method
 * throws to the caller; a missing token triggers a sign-in redirect and yields a failed Result.
 */
using System.Diagnostics.CodeAnalysis;
using System.Net.Http.Json;
using System.Text.Json;
using MelsaTra.Client.Core.Api;
using MelsaTra.Client.Core.Api.Abstraction;
using MelsaTra.Client.Services.Api.Abstraction;
using MelsaTra.Contracts.Models.Abstraction;
using MelsaTra.Contracts.Models.Form;
using MelsaTra.Contracts.Models.Integration;
using MelsaTra.Contracts.Services.Wrapper;
using Microsoft.AspNetCore.Components.WebAssembly.Authentication;
using Microsoft.Extensions.Localization;
using MudBlazor;

namespace MelsaTra.Client.Services.Api.Services
{
	internal class PublishApiService : ApiService<PublishModel, Guid>, IPublishApiService
	{
		private const string ImportSuccessfulMessage = "Publish Import Successful";
		private const string ImportFailedMessage = "Publish Import Failed";
		private const string ExportSuccessfulMessage = "Publish Export Successful";
		private const string ExportFailedMessage = "Publish Export Failed";

		/// <summary>
		/// A second event source, so that Import can tell integration views to reload as well as
		/// publish views.
		/// </summary>
		private readonly IModelEvents<IntegrationModel> _integrationChanged;

		public override string Route => "api/v1/publishes";
		public override string Name => "Publish";

		public override string GetModelName(PublishModel model) => model.Name;

		public PublishApiService(
			[NotNull] IModelEvents<PublishModel> modelChanged,
			[NotNull] IModelEvents<IntegrationModel> integrationChanged,
			[NotNull] HttpClient httpClient,
			[NotNull] IStringLocalizer<PublishApiService> localizer,
			[NotNull] ISnackbar snackbar)
				: base(modelChanged, httpClient, localizer, snackbar)
		{
			// Only this extra dependency is checked here; the others are handled by the base
			// constructor.
			_integrationChanged = integrationChanged ?? throw new ArgumentNullException(nameof(integrationChanged));
		}

		public async Task<IResult<IntegrationExportModel>> GetExport(Guid publishId)
		{
			try
			{
				string url = $"{Route}/{publishId}/export";
				IntegrationExportModel? response = await _httpClient.GetFromJsonAsync<IntegrationExportModel>(url);

				// A success snackbar is shown even for a plain fetch; it is queued only after the
				// body has been deserialized.
				_snackbar.Add(_localizer.GetString(ExportSuccessfulMessage), MudBlazor.Severity.Success);

				return Result<IntegrationExportModel>.Success(response);
			}
			catch (AccessTokenNotAvailableException exception)
			{
				exception.Redirect();
				return Result<IntegrationExportModel>.Fail(exception.Message);
			}
			catch (Exception exception)
			{
				_snackbar.Add(_localizer.GetString(ExportFailedMessage), Severity.Error);
				return Result<IntegrationExportModel>.Fail(exception.Message);
			}
		}

		public async Task<IResult> Import(Guid publishId)
		{
			try
			{
				string url = $"{Route}/{publishId}/Import";
				// A PUT with no body: the publish id in the path is the whole request.
				HttpResponseMessage response = await _httpClient.PutAsync(url, content: null);
				response.EnsureSuccessStatusCode();

				_snackbar.Add(_localizer.GetString(ImportSuccessfulMessage), Severity.Success);
				
				// Publish listeners are told first, then integration listeners, because an import
				// can change both.
				_changed.InvokeModelsChanged();
				_integrationChanged.InvokeModelsChanged();

				return Result.Success();
			}
			catch (AccessTokenNotAvailableException exception)
			{
				exception.Redirect();
				return Result.Fail(exception.Message);
			}
			catch (Exception exception)
			{
				_snackbar.Add(_localizer.GetString(ImportFailedMessage), Severity.Error);
				return Result.Fail(exception.Message);
			}
		}

		public async Task<IResult> SetCurrent(Guid publishId)
		{
			try
			{
				string url = $"{Route}/{publishId}/current";
				HttpResponseMessage response = await _httpClient.PutAsync(url, content: null);
				response.EnsureSuccessStatusCode();

				// The shared update messages are formatted with the publish id as their argument.
				_snackbar.Add(_localizer.GetString(UpdateSuccessMessage, publishId), Severity.Success);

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
				_snackbar.Add(_localizer.GetString(UpdateErrorMessage, publishId), Severity.Error);
				return Result.Fail(exception.Message);
			}
		}

		public async Task<IResult> Create(CreatePublishModel model)
		{
			try
			{
				string url = Route;
				HttpResponseMessage response = await _httpClient.PostAsJsonAsync(url, model);
				response.EnsureSuccessStatusCode();

				string responseJson = await response.Content.ReadAsStringAsync();
				// Property names are matched case-insensitively, so a body such as {"id":"..."}
				// fills Id.
				IdModel<Guid>? responseModel = JsonSerializer.Deserialize<IdModel<Guid>>(responseJson, new JsonSerializerOptions { PropertyNameCaseInsensitive = true });

				_snackbar.Add(_localizer.GetString(CreateSuccessMessage, model.Name), Severity.Success);
				
				_changed.InvokeModelsChanged();

				// The null-forgiving operator means a null body raises a NullReferenceException,
				// which the general catch turns into a create error. The value is a Result of Guid
				// returned as the non-generic IResult.
				return Result<Guid>.Success(responseModel!.Id);
			}
			catch (AccessTokenNotAvailableException exception)
			{
				exception.Redirect();
				return Result<Guid>.Fail(exception.Message);
			}
			catch (Exception exception)
			{
				_snackbar.Add(_localizer.GetString(CreateErrorMessage, model.Name), Severity.Error);
				return Result<Guid>.Fail(exception.Message);
			}
		}

		public async Task<IResult<IEnumerable<FieldModel>>> GetFieldList(Guid publishId)
		{
			try
			{
				// Fields come from the export sub-route of the given publish, e.g.
				// "api/v1/publishes/{id}/export/fields".
				string url = $"{Route}/{publishId}/export/fields";
				IEnumerable<FieldModel>? items = await _httpClient.GetFromJsonAsync<IEnumerable<FieldModel>>(url);
				return Result<IEnumerable<FieldModel>>.Success(items);
			}
			catch (AccessTokenNotAvailableException exception)
			{
				exception.Redirect();
				return Result<IEnumerable<FieldModel>>.Fail(exception.Message);
			}
			catch (Exception exception)
			{
				_snackbar.Add(_localizer.GetString(LoadListErrorMessage), Severity.Error);
				return Result<IEnumerable<FieldModel>>.Fail(exception.Message);
			}
		}
	}
}
