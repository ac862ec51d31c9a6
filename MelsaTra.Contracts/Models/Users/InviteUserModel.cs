/*
 * Invitation request that carries only the email address.
 */
namespace MelsaTra.Contracts.Models.Users;

public class InviteUserModel
{
    public string Email { get; set; } = string.Empty;
}
