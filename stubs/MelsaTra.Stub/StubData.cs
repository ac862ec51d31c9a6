using System.Collections.Concurrent;
using MelsaTra.Contracts.Models.Company;
using MelsaTra.Contracts.Models.FileUpload;
using MelsaTra.Contracts.Models.Instance;
using MelsaTra.Contracts.Models.Integration;
using MelsaTra.Contracts.Models.Models;
using MelsaTra.Contracts.Models.Notification;
using MelsaTra.Contracts.Models.Session;
using MelsaTra.Contracts.Models.Trigger;
using MelsaTra.Contracts.Models.Users;
using MelsaTra.Contracts.Models.Workflow;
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

    public Store<TriggerModel, Guid> Triggers { get; } = GuidStore<TriggerModel>();

    public Store<TriggerTypeModel, Guid> TriggerTypes { get; } = GuidStore<TriggerTypeModel>();

    public Store<InstanceModel, Guid> Instances { get; } = GuidStore<InstanceModel>();

    public Store<SessionModel, Guid> Sessions { get; } = GuidStore<SessionModel>();

    public Store<UserModel, Guid> Users { get; } = GuidStore<UserModel>();

    public Store<FileUploadSelectModel, long> FileUploads { get; } = LongStore<FileUploadSelectModel>();

    public Store<NotificationModel, long> Notifications { get; } = LongStore<NotificationModel>();

    public Store<NotificationSubscriptionModel, long> Subscriptions { get; } = LongStore<NotificationSubscriptionModel>();

    public Store<CompanyModel, Guid> Companies { get; } = GuidStore<CompanyModel>();

    /// <summary>
    /// Each workflow's diagram as it was last saved.
    /// </summary>
    public ConcurrentDictionary<Guid, WorkflowDetailModel> Diagrams { get; } = new();

    /// <summary>
    /// What happened to each session, in order, retries included.
    /// </summary>
    public ConcurrentDictionary<Guid, ConcurrentQueue<TimelineActionModel>> Timelines { get; } = new();

    /// <summary>
    /// The JSON documents queued for import from each file upload, in order.
    /// </summary>
    public ConcurrentDictionary<long, ConcurrentQueue<string>> Queued { get; } = new();

    /// <summary>
    /// The signed-in user's profile; none until it is first saved.
    /// </summary>
    public UserModel? Profile { get; set; }

    /// <summary>
    /// The entry the profile last made active.
    /// </summary>
    public Guid? ActiveId { get; set; }

    public IntegrationExportModel Export(IntegrationModel integration) => Copy(new IntegrationExportModel
    {
        Integration = integration,
        Workflows = Workflows.All.Where(w => w.IntegrationId == integration.Id).ToList()
    });
}
