using System.Text.Json.Serialization;
using MelsaTra.Contracts.Models.Models;

namespace MelsaTra.Contracts.Models.Integration;

/// <summary>
/// An integration with everything that belongs to it, as a file holds it; JSON without the
/// integration is not an export.
/// </summary>
public class IntegrationExportModel
{
    [JsonRequired]
    public IntegrationModel Integration { get; set; } = new();

    public List<WorkflowModel> Workflows { get; set; } = new();
}
