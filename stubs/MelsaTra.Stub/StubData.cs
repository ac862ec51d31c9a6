using System.Collections.Concurrent;
using MelsaTra.Contracts.Models.Integration;
using MelsaTra.Contracts.Models.Models;
using static MelsaTra.Stub.StoreEndpoints;

namespace MelsaTra.Stub;

/// <summary>
/// Everything the stand-in API holds, in memory, lost when it stops.
/// </summary>
public class StubData
{
    public Store<IntegrationModel, Guid> Integrations { get; } = GuidStore<IntegrationModel>();

    public Store<WorkflowModel, Guid> Workflows { get; } = GuidStore<WorkflowModel>();

    public Store<PublishModel, Guid> Publishes { get; } = GuidStore<PublishModel>();

    /// <summary>
    /// Each publish's copy of its integration as it was when published.
    /// </summary>
    public ConcurrentDictionary<Guid, IntegrationExportModel> PublishedCopies { get; } = new();

    public ConcurrentDictionary<Guid, byte[]> Icons { get; } = new();

    public IntegrationExportModel Export(IntegrationModel integration) => Copy(new IntegrationExportModel
    {
        Integration = integration,
        Workflows = Workflows.All.Where(w => w.IntegrationId == integration.Id).ToList()
    });
}
