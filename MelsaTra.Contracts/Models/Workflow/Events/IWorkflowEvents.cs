using MelsaTra.Contracts.Models.Workflow.Routes;

namespace MelsaTra.Contracts.Models.Workflow.Events;

/// <summary>
/// A diagram as it is saved.
/// </summary>
public interface IWorkflowEvents
{
    string Diagram { get; }

    List<ActionRouteModel> Routes { get; }
}
