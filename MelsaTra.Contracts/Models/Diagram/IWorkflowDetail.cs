using MelsaTra.Contracts.Models.Workflow.Routes;

namespace MelsaTra.Contracts.Models.Diagram;

/// <summary>
/// A workflow's diagram as it is read.
/// </summary>
public interface IWorkflowDetail
{
    Guid WorkflowId { get; }

    string Diagram { get; }

    List<ActionRouteModel> Routes { get; }
}
