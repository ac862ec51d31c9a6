/*
 * Loads notifications for the client through the generic ApiService keyed by long, pointed at
 * "api/v1/notifications". GetList fetches a page of notifications for a table state, and
 * GetSummary fetches a single summary from the "/summary" sub-route. Both methods follow the same
 * pattern: a missing access token triggers a sign-in redirect, and any other error shows a
 * localized snackbar. In every case the caller gets an IResult rather than an exception.
 */
using System.Diagnostics.CodeAnalysis;
using System.Net.Http.Json;
using MelsaTra.Client.Core.Api;
using MelsaTra.Client.Core.Api.Abstraction;
using MelsaTra.Client.Core.Models;
using MelsaTra.Client.Services.Api.Abstraction;
using MelsaTra.Contracts.Models.Notification;
using MelsaTra.Contracts.Services.Wrapper;
using Microsoft.AspNetCore.Components.WebAssembly.Authentication;
using Microsoft.Extensions.Localization;
using MudBlazor;

namespace MelsaTra.Client.Services.Api.Services
{
	public class NotificationsApiService : ApiService<NotificationModel, long>, INotificationApiService
	{
		public override string Route => "api/v1/notifications";
		public override string Name => "Notification";

		/// <summary>
		/// The notification's Message text stands in as its display name for the base class.
		/// </summary>
		public override string GetModelName(NotificationModel model) => model.Message;

		public NotificationsApiService(
			[NotNull] IModelEvents<NotificationModel> modelChanged,
			[NotNull] HttpClient httpClient,
			[NotNull] IStringLocalizer<NotificationsApiService> localizer,
			[NotNull] ISnackbar snackbar) : base(modelChanged, httpClient, localizer, snackbar)
		{
		}

		public async Task<IResult<TableData<NotificationModel>>> GetList(TableData state)
		{
			try
			{
				// The table state becomes a query string appended to the route, so the server does
				// the paging and filtering.
				string url = Route + BuildQueryString(state.ToDictionary());
				TableData<NotificationModel>? items = await _httpClient.GetFromJsonAsync<TableData<NotificationModel>>(url);
				// GetFromJsonAsync yields null for a JSON null body, and that null is wrapped as a
				// success unchanged.
				return Result<TableData<NotificationModel>>.Success(items);
			}
			catch (AccessTokenNotAvailableException exception)
			{
				exception.Redirect();
				return Result<TableData<NotificationModel>>.Fail(exception.Message);
			}
			catch (Exception exception)
			{
				_snackbar.Add(_localizer.GetString(LoadListErrorMessage), Severity.Error);
				return Result<TableData<NotificationModel>>.Fail(exception.Message);
			}
		}

		public async Task<IResult<NotificationSummaryModel>> GetSummary()
		{
			try
			{
				string url = Route + "/summary";
				NotificationSummaryModel? items = await _httpClient.GetFromJsonAsync<NotificationSummaryModel>(url);
				return Result<NotificationSummaryModel>.Success(items);
			}
			catch (AccessTokenNotAvailableException exception)
			{
				exception.Redirect();
				return Result<NotificationSummaryModel>.Fail(exception.Message);
			}
			catch (Exception exception)
			{
				// A failed summary load reuses the list-load error text, so the user sees the same
				// message as for GetList.
				_snackbar.Add(_localizer.GetString(LoadListErrorMessage), Severity.Error);
				return Result<NotificationSummaryModel>.Fail(exception.Message);
			}
		}
	}
}
