using MelsaTra.Contracts.Models.Models;

namespace MelsaTra.Contracts.Models.Integration;

/// <summary>
/// An integration with everything that belongs to it, as a file holds it.
/// </summary>
public class IntegrationExportModel
{
    public IntegrationModel Integration { get; set; } = new();

    public List<WorkflowModel> Workflows { get; set; } = new();
}
