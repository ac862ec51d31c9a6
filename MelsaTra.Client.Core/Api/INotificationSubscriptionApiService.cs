/*
 * Notification subscription API client: a list paged by TableData, plus UpdateList, which sends
 * many subscriptions at once and returns a plain Task with no IResult.
 */
using MelsaTra.Client.Core.Api.Abstraction;
using MelsaTra.Client.Core.Models;
using MelsaTra.Contracts.Models.Users;
using MelsaTra.Contracts.Services.Wrapper;
using MudBlazor;

namespace MelsaTra.Client.Core.Api;

public interface INotificationSubscriptionApiService : IApiService<NotificationSubscriptionModel, long>
{
    Task<IResult<TableData<NotificationSubscriptionModel>>> GetList(TableData state);

    Task UpdateList(IEnumerable<NotificationSubscriptionModel> subscriptions);
}
