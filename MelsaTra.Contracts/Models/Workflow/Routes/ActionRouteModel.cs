namespace MelsaTra.Contracts.Models.Workflow.Routes;

/// <summary>
/// A way out of an action of the given type.
/// </summary>
public class ActionRouteModel
{
    public Guid ActionTypeId { get; set; }

    public string Name { get; set; } = string.Empty;
}
