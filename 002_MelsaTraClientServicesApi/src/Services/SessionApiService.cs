/*
 * Reads and steers workflow sessions through "api/v1/sessions", using the generic ApiService keyed
 * by Guid. GetList pages session summaries for a table. GetDictionary and GetTimeline fetch the
 * detail of one session. RetryWorkflow asks the server to re-run a session's workflow and then
 * raises the session change event. Every call reports errors through a snackbar with its own
 * message and returns an IResult rather than throwing.
 */
using System.Diagnostics.CodeAnalysis;
using System.Net.Http.Json;
using MelsaTra.Client.Core.Api;
using MelsaTra.Client.Core.Api.Abstraction;
using MelsaTra.Client.Core.Models;
using MelsaTra.Client.Services.Api.Abstraction;
using MelsaTra.Contracts.Models.Session;
using MelsaTra.Contracts.Services.Wrapper;
using Microsoft.AspNetCore.Components.WebAssembly.Authentication;
using Microsoft.Extensions.Localization;
using MudBlazor;

namespace MelsaTra.Client.Services.Api.Services
{
	public class SessionApiService : ApiService<SessionModel, Guid>, ISessionApiService
	{
		/// <summary>
		/// Error texts for the two detail loads, passed through the localizer as lookup keys.
		/// </summary>
		private const string UnableToLoadDictionary = "Unable to load dictionary";
		private const string UnableToLoadTimeline = "Unable to load timeline";

		/// <summary>
		/// Texts for a retry: a failure message, and a success message shown once the server
		/// accepts it.
		/// </summary>
		private const string UnableToRetryWorkflow = "Unable to retry workflow";
		private const string WorkflowRetried = "Workflow re-run";

		public override string Route => "api/v1/sessions";
		public override string Name => "Session";

		public SessionApiService(
			[NotNull] IModelEvents<SessionModel> events,
			[NotNull] IStringLocalizer<SessionApiService> localizer,
			[NotNull] ISnackbar snackbar,
			[NotNull] HttpClient httpClient
			) : base(events, httpClient, localizer, snackbar)
		{
		}

		/// <summary>
		/// Lists use SessionListModel instead of SessionModel, and the state is taken through the
		/// ITableData interface.
		/// </summary>
		public async Task<IResult<TableData<SessionListModel>>> GetList(ITableData state)
		{
			try
			{
				string url = Route + BuildQueryString(state.ToDictionary());
				TableData<SessionListModel>? items = await _httpClient.GetFromJsonAsync<TableData<SessionListModel>>(url);
				return Result<TableData<SessionListModel>>.Success(items);
			}
			catch (AccessTokenNotAvailableException exception)
			{
				exception.Redirect();
				return Result<TableData<SessionListModel>>.Fail(exception.Message);
			}
			catch (Exception exception)
			{
				_snackbar.Add(_localizer.GetString(LoadListErrorMessage), Severity.Error);
				return Result<TableData<SessionListModel>>.Fail(exception.Message);
			}
		}

		public async Task<IResult<string>> GetDictionary(Guid id)
		{
			try
			{
				string url = $"{Route}/{id}/dictionary";
				// The dictionary comes back as one JSON string value, not as an object, so the
				// caller receives raw text.
				string? items = await _httpClient.GetFromJsonAsync<string>(url);
				return Result<string>.Success(items);
			}
			catch (AccessTokenNotAvailableException exception)
			{
				exception.Redirect();
				return Result<string>.Fail(exception.Message);
			}
			catch (Exception exception)
			{
				_snackbar.Add(_localizer.GetString(UnableToLoadDictionary), Severity.Error);
				return Result<string>.Fail(exception.Message);
			}
		}

		public async Task<IResult<IEnumerable<TimelineActionModel>>> GetTimeline(Guid id)
		{
			try
			{
				string url = $"{Route}/{id}/timeline";
				// Deserialized as a List and returned through the IEnumerable result type.
				List<TimelineActionModel>? items = await _httpClient.GetFromJsonAsync<List<TimelineActionModel>>(url);
				return Result<IEnumerable<TimelineActionModel>>.Success(items);
			}
			catch (AccessTokenNotAvailableException exception)
			{
				exception.Redirect();
				return Result<IEnumerable<TimelineActionModel>>.Fail(exception.Message);
			}
			catch (Exception exception)
			{
				_snackbar.Add(_localizer.GetString(UnableToLoadTimeline), Severity.Error);
				return Result<IEnumerable<TimelineActionModel>>.Fail(exception.Message);
			}
		}

		public async Task<IResult> RetryWorkflow(SessionModel SessionModel, bool fromStart)
		{
			try
			{
				string url = $"{Route}/{SessionModel.Id}/retry";
				// The body carries only the FromStart flag; the session is named by the id in the
				// URL.
				RetrySessionModel model = new()
				{
					FromStart = fromStart,
				};
				HttpResponseMessage response = await _httpClient.PostAsJsonAsync(url, model);
				response.EnsureSuccessStatusCode();

				_snackbar.Add(_localizer.GetString(WorkflowRetried), Severity.Success);

				// Listeners are told only after the server accepts the retry, so views reload the
				// session's new state.
				_changed.InvokeModelsChanged();

				return Result.Success();
			}
			catch (AccessTokenNotAvailableException exception)
			{
				exception.Redirect();
				return Result<string>.Fail(exception.Message);
			}
			catch (Exception exception)
			{
				_snackbar.Add(_localizer.GetString(UnableToRetryWorkflow), Severity.Error);
				return Result<string>.Fail(exception.Message);
			}
		}
	}
}
