/*
 * Notification API client for long-keyed notifications: a list paged by TableData, plus a summary
 * model.
 */
using MelsaTra.Client.Core.Api.Abstraction;
using MelsaTra.Client.Core.Models;
using MelsaTra.Contracts.Models.Notification;
using MelsaTra.Contracts.Services.Wrapper;
using MudBlazor;

namespace MelsaTra.Client.Core.Api;

public interface INotificationApiService : IApiService<NotificationModel, long>
{
    Task<IResult<TableData<NotificationModel>>> GetList(TableData state);

    Task<IResult<NotificationSummaryModel>> GetSummary();
}
