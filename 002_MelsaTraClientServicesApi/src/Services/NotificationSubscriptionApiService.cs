/*
 * Reads and updates notification subscriptions for the client, on top of the generic ApiService
 * keyed by long, which receives the change events, HTTP client, localizer and snackbar. GetList
 * sends the table state as a query string and wraps the returned page in a Result. UpdateList
 * pushes each subscription through the inherited Update, one at a time. GetList turns errors into
 * failed Results instead of throwing them.
 */
using System.Diagnostics.CodeAnalysis;
using System.Net.Http.Json;
using MelsaTra.Client.Core.Api;
using MelsaTra.Client.Core.Api.Abstraction;
using MelsaTra.Client.Core.Models;
using MelsaTra.Client.Services.Api.Abstraction;
using MelsaTra.Contracts.Models.Users;
using MelsaTra.Contracts.Services.Wrapper;
using Microsoft.AspNetCore.Components.WebAssembly.Authentication;
using Microsoft.Extensions.Localization;
using MudBlazor;

namespace MelsaTra.Client.Services.Api.Services
{
	public class NotificationSubscriptionApiService : ApiService<NotificationSubscriptionModel, long>, INotificationSubscriptionApiService
	{
		public override string Route => "api/v1/notifications/subscriptions";
		public override string Name => "Notification Subscription";

		/// <summary>
		/// Gives the base class the subscription's Name as the model's display name.
		/// </summary>
		public override string GetModelName(NotificationSubscriptionModel model) => model.Name;

		public NotificationSubscriptionApiService(
			[NotNull] IModelEvents<NotificationSubscriptionModel> modelChanged,
			[NotNull] HttpClient httpClient,
			[NotNull] IStringLocalizer<NotificationsApiService> localizer,
			[NotNull] ISnackbar snackbar) : base(modelChanged, httpClient, localizer, snackbar)
		{
		}

		public async Task<IResult<TableData<NotificationSubscriptionModel>>> GetList(TableData state)
		{
			try
			{
				// The state is flattened to a dictionary and turned into a query string by the
				// base BuildQueryString, which is appended directly to the route.
				string url = Route + BuildQueryString(state.ToDictionary());
				TableData<NotificationSubscriptionModel>? items = await _httpClient.GetFromJsonAsync<TableData<NotificationSubscriptionModel>>(url);
				return Result<TableData<NotificationSubscriptionModel>>.Success(items);
			}
			catch (AccessTokenNotAvailableException exception)
			{
				// Redirect starts the sign-in flow when no access token can be obtained; this path
				// shows no snackbar.
				exception.Redirect();
				return Result<TableData<NotificationSubscriptionModel>>.Fail(exception.Message);
			}
			catch (Exception exception)
			{
				// Any other failure, such as a network error, a non-success status or bad JSON,
				// shows the shared list-load error and comes back as a failed Result.
				_snackbar.Add(_localizer.GetString(LoadListErrorMessage), Severity.Error);
				return Result<TableData<NotificationSubscriptionModel>>.Fail(exception.Message);
			}
		}

		/// <summary>
		/// The updates are awaited in order, so each request ends before the next starts. An empty
		/// sequence sends nothing, and the value of each Update call is not inspected.
		/// </summary>
		public async Task UpdateList(IEnumerable<NotificationSubscriptionModel> subscriptions)
		{
			foreach (NotificationSubscriptionModel subscription in subscriptions)
			{
				await Update(subscription);
			}
		}
	}
}
