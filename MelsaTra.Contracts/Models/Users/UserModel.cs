/*
 * User record: a Guid id, a name, an email, and an ExternalId string, each string defaulting to
 * empty.
 */
using MelsaTra.Contracts.Models.Abstraction;

namespace MelsaTra.Contracts.Models.Users;

public class UserModel : IModel<Guid>
{
    public Guid Id { get; set; }

    public string Name { get; set; } = string.Empty;

    public string Email { get; set; } = string.Empty;

    public string ExternalId { get; set; } = string.Empty;
}
