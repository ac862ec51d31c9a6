using MelsaTra.Contracts.Models.Abstraction;

namespace MelsaTra.Contracts.Models.Trigger;

/// <summary>
/// What starts a workflow.
/// </summary>
public class TriggerModel : IModel<Guid>
{
    public Guid Id { get; set; }

    public Guid WorkflowId { get; set; }

    public string Name { get; set; } = string.Empty;
}
