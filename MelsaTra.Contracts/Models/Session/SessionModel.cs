using MelsaTra.Contracts.Models.Abstraction;

namespace MelsaTra.Contracts.Models.Session;

/// <summary>
/// One run of a workflow; Dictionary holds the run's values as JSON text.
/// </summary>
public class SessionModel : IModel<Guid>
{
    public Guid Id { get; set; }

    public Guid WorkflowId { get; set; }

    public string Status { get; set; } = string.Empty;

    public string Dictionary { get; set; } = "{}";
}
