/*
 * Per-user notification subscription: a long id, the owning user's Guid, a name, and an enabled
 * flag.
 */
using MelsaTra.Contracts.Models.Abstraction;

namespace MelsaTra.Contracts.Models.Users;

public class NotificationSubscriptionModel : IModel<long>
{
    public long Id { get; set; }

    public Guid UserId { get; set; }

    public string Name { get; set; } = string.Empty;

    public bool Enabled { get; set; }
}
