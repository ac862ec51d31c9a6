/*
 * Diagram text and routes of one workflow, keyed by WorkflowId rather than its own Id; Diagram and
 * Routes satisfy IWorkflowEvents.
 */
using MelsaTra.Contracts.Models.Diagram;
using MelsaTra.Contracts.Models.Workflow.Events;
using MelsaTra.Contracts.Models.Workflow.Routes;

namespace MelsaTra.Contracts.Models.Workflow;

public class WorkflowDetailModel : IWorkflowDetail, IWorkflowEvents
{
    public Guid WorkflowId { get; set; }

    public string Diagram { get; set; } = string.Empty;

    public List<ActionRouteModel> Routes { get; set; } = new();
}
