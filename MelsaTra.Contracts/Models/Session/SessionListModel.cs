/*
 * List-row form of a session: its id, its workflow's id, and status text.
 */
using MelsaTra.Contracts.Models.Abstraction;

namespace MelsaTra.Contracts.Models.Session;

public class SessionListModel : IModel<Guid>
{
    public Guid Id { get; set; }

    public Guid WorkflowId { get; set; }

    public string Status { get; set; } = string.Empty;
}
