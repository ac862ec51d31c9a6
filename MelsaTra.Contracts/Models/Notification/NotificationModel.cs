/*
 * Notification record with a long id, its message text, and a read flag.
 */
using MelsaTra.Contracts.Models.Abstraction;

namespace MelsaTra.Contracts.Models.Notification;

public class NotificationModel : IModel<long>
{
    public long Id { get; set; }

    public string Message { get; set; } = string.Empty;

    public bool IsRead { get; set; }
}
