/*
 * Notification counts: the total, and how many of them are unread.
 */
namespace MelsaTra.Contracts.Models.Notification;

public class NotificationSummaryModel
{
    public int Total { get; set; }

    public int Unread { get; set; }
}
