// Calls each service that AddApiServices registers, once per job, against the running stub
// (dotnet run --project stubs/MelsaTra.Stub) and prints what comes back. The stub's address is
// WebApi:BaseUrl in appsettings.json; --WebApi:BaseUrl=URL or the variable WebApi__BaseUrl overrides it.
using MelsaTra.Client.Core.Api;
using MelsaTra.Client.Core.Api.Abstraction;
using MelsaTra.Client.Core.Models;
using MelsaTra.Client.Services.Api.Example;
using MelsaTra.Client.Services.Api.Extensions;
using MelsaTra.Contracts.Enums;
using MelsaTra.Contracts.Models.Abstraction;
using MelsaTra.Contracts.Models.Company;
using MelsaTra.Contracts.Models.FileUpload;
using MelsaTra.Contracts.Models.Form;
using MelsaTra.Contracts.Models.Instance;
using MelsaTra.Contracts.Models.Integration;
using MelsaTra.Contracts.Models.Models;
using MelsaTra.Contracts.Models.Notification;
using MelsaTra.Contracts.Models.Session;
using MelsaTra.Contracts.Models.Trigger;
using MelsaTra.Contracts.Models.Users;
using MelsaTra.Contracts.Models.Workflow;
using MelsaTra.Contracts.Models.Workflow.Routes;
using MelsaTra.Contracts.Services.Wrapper;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.WebAssembly.Authentication;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using MudBlazor;
using MudBlazor.Services;

// The content root is set to the output folder, so appsettings.json is read from beside the built
// program whichever directory it is started from.
var builder = Host.CreateApplicationBuilder(new HostApplicationBuilderSettings { Args = args, ContentRootPath = AppContext.BaseDirectory });
// MudBlazor's services and localization are registered because the API services use them; a failed
// call posts a notice to ISnackbar, which is checked near the end.
builder.Services.AddMudServices();
builder.Services.AddLocalization();
// Registered as singletons, so a single token provider and a single navigation manager serve every
// service for the whole run.
builder.Services.AddSingleton<IAccessTokenProvider, ExampleTokenProvider>();
builder.Services.AddSingleton<NavigationManager, ExampleNavigationManager>();
// The options are filled by binding the WebApi configuration section, so each key in it, BaseUrl
// included, sets the option property of the same name.
builder.Services.AddApiServices(options => builder.Configuration.GetSection("WebApi").Bind(options));

using var host = builder.Build();
// Every service comes from this one scope, so scoped registrations are shared by all the calls
// below; the scope is disposed before the host, in reverse order of declaration.
using var scope = host.Services.CreateScope();
// GetRequiredService throws when a type is not registered, so a missing registration stops the run
// here instead of giving null later.
T Get<T>() where T : notnull => scope.ServiceProvider.GetRequiredService<T>();
// Prints the address after all configuration sources are merged; an unset key prints nothing after
// 'API at'.
Console.WriteLine($"API at {builder.Configuration["WebApi:BaseUrl"]}");

var integrations = Get<IIntegrationApiService>();
var workflows = Get<IWorkflowApiService>();
var triggers = Get<ITriggerApiService>();
var triggerTypes = Get<ITriggerTypeApiService>();
var diagrams = Get<IWorkflowDiagramApiService>();
var publishes = Get<IPublishApiService>();
var instances = Get<IInstanceApiService>();
var sessions = Get<ISessionApiService>();
var users = Get<IUserApiService>();
var subscriptions = Get<INotificationSubscriptionApiService>();
var profile = Get<IProfileApiService>();
var notifications = Get<INotificationApiService>();
var uploads = Get<IFileUploadApiService>();
var companies = Get<ICompanyApiService>();

// Integrations and workflows
var integrationId = await CreateReadUpdate(integrations,
    new IntegrationModel { Name = "Invoices", Description = "Example", Fields = [new FieldModel { Label = "Customer" }] },
    m => m.Description = "Example, updated", m => $"'{m.Name}: {m.Description}'");
// List filters are passed as a dictionary of query keys; SearchString narrows the list to
// 'Invoices', and ids are printed so they can be matched against the created one.
Console.WriteLine($"  list 'Invoices': {Names((await integrations.GetList(new Dictionary<string, string> { ["SearchString"] = "Invoices" })).Data, m => m.Id.ToString())}");
Console.WriteLine($"  picker: {Names((await integrations.GetPickList()).Data, m => m.Name)}");
// Three arbitrary bytes are enough to show the upload succeeding; nothing reads them back in this
// run.
Console.WriteLine($"  icon uploaded: {(await integrations.UploadIcon(integrationId, new UploadIconModel { FileData = [1, 2, 3] })).Succeeded}");
// Should list 'Customer', the single field the integration was created with.
Console.WriteLine($"  fields: {Names((await integrations.GetFieldList(integrationId)).Data, f => f.Label)}");

var workflowId = await CreateReadUpdate(workflows, new WorkflowModel { IntegrationId = integrationId, Name = "Send invoice" },
    m => m.Name = "Send invoice v2", m => $"'{m.Name}'");
// The IntegrationId filter is passed as text and limits the list to this integration's workflows.
Console.WriteLine($"  list of the integration: {Names((await workflows.GetList(new Dictionary<string, string> { ["IntegrationId"] = integrationId.ToString() })).Data, m => m.Name)}");
var triggerId = await CreateReadUpdate(triggers, new TriggerModel { WorkflowId = workflowId, Name = "Nightly" },
    m => m.Name = "Hourly", m => $"'{m.Name}'");
Console.WriteLine($"  list of the workflow: {Names((await triggers.GetList(new Dictionary<string, string> { ["WorkflowId"] = workflowId.ToString() })).Data, m => m.Name)}");
// The same triggers, reached through the workflow service instead of the trigger service.
Console.WriteLine($"  the workflow's triggers: {Names((await workflows.GetTriggers(workflowId)).Data, m => m.Name)}");
// Duplicate takes the source workflow and the target integration and returns the copy's id in
// Data; the copy is removed at the end, along with every workflow listed under the integration.
var copyId = (await workflows.Duplicate(workflowId, integrationId)).Data;
Console.WriteLine($"  duplicate: new id {copyId} (original {workflowId}), named '{(await workflows.GetById(copyId)).Data.Name}'");
// This trigger type's id is reused below as the route's ActionTypeId, which ties the route lookups
// to it.
var typeId = await CreateReadUpdate(triggerTypes, new TriggerTypeModel { Name = "Timer" }, m => m.Name = "Invoice timer", m => $"'{m.Name}'");
// A null filter asks for the whole list.
Console.WriteLine($"  list: {Names((await triggerTypes.GetList(null)).Data, m => m.Name)}");

// Diagram
var saved = new WorkflowDetailModel { Diagram = "{\"nodes\":[\"start\",\"send\"]}", Routes = [new ActionRouteModel { ActionTypeId = typeId, Name = "On time" }] };
Console.WriteLine($"Diagram: saved {(await diagrams.SaveWorkflowDetail(workflowId, saved)).Succeeded}");
var detail = (await diagrams.GetWorkflowDetail(workflowId)).Data;
// Prints true only when the diagram text matches and the one route returned carries the same
// ActionTypeId; Single throws if the number of routes is not exactly one.
Console.WriteLine($"  read back {detail.Diagram} with routes {Names(detail.Routes, r => r.Name)}: as saved {detail.Diagram == saved.Diagram && detail.Routes.Single().ActionTypeId == typeId}");
// Looks routes up by typeId, which should find the 'On time' route saved above.
Console.WriteLine($"  routes of the trigger type: {Names((await diagrams.GetRoutesByActionTypeId(typeId)).Data, r => r.Name)}");
// An empty search with no group asks for every action of the integration; the next line narrows
// the result to 'invoice' within the Workflows group.
Console.WriteLine($"  actions: {Names((await diagrams.GetActionsByIntegrationId(integrationId, "", null)).Data, a => a.Name)}");
Console.WriteLine($"  actions 'invoice' among workflows: {Names((await diagrams.GetActionsByIntegrationId(integrationId, "invoice", ActionGroup.Workflows)).Data, a => a.Name)}");
Console.WriteLine($"  fields of the integration: {Names((await diagrams.GetFieldsByParentId(integrationId)).Data, f => f.Label)}");

// The 'v2' search should match the workflow renamed to 'Send invoice v2'.
Console.WriteLine($"Integration workflows 'v2': {Names((await integrations.GetWorkflows(integrationId, "v2")).Data, m => m.Name)}");
// The export's Data is passed as it is to Import, which returns the new integration's id; that
// integration and its workflows are deleted at the end.
var export = (await integrations.GetExport(integrationId)).Data;
var importedId = (await integrations.Import(export)).Data;
Console.WriteLine($"  exported {export.Workflows.Count} workflows; imported as {importedId}, named '{(await integrations.GetById(importedId)).Data.Name}'");

// Publishes
var publishId = ((IResult<Guid>)await publishes.Create(new CreatePublishModel { IntegrationId = integrationId, Name = "v1" })).Data;
// The holes of an interpolated string are evaluated left to right, so SetCurrent completes before
// the integration is read and its Status printed.
Console.WriteLine($"Publish: created {publishId}, made current {(await publishes.SetCurrent(publishId)).Succeeded}, integration now {(await integrations.GetById(integrationId)).Data.Status}");
var publish = (await publishes.GetById(publishId)).Data;
// The rename is local until Update sends the whole model on the next line.
publish.Name = "v1.0";
Console.WriteLine($"  updated {(await publishes.Update(publish)).Succeeded}, list: {Names((await publishes.GetList(new Dictionary<string, string> { ["IntegrationId"] = integrationId.ToString() })).Data, p => p.Name)}");
// A TableData with PageSize 5 asks for one page; the result carries Items and TotalItems.
var page = (await integrations.GetPublishes(integrationId, new TableData { PageSize = 5 })).Data;
Console.WriteLine($"  integration's publishes: {Names(page.Items, p => $"{p.Name} current {p.IsCurrent}")} of {page.TotalItems}");
// Evaluated left to right: the publish's export is read, then its fields, and then Import is
// called for it.
Console.WriteLine($"  export: {(await publishes.GetExport(publishId)).Data.Workflows.Count} workflows, fields {Names((await publishes.GetFieldList(publishId)).Data, f => f.Label)}, imported back {(await publishes.Import(publishId)).Succeeded}");

// Instances and sessions
var instanceId = await CreateReadUpdate(instances, new InstanceModel { IntegrationId = integrationId, Name = "Production" },
    m => m.Name = "Production EU", m => $"'{m.Name}'");
// Instance lists are paged: GetList takes a TableData here, not a dictionary, and the page's Items
// are printed.
Console.WriteLine($"  page: {Names((await instances.GetList(new TableData())).Data.Items, m => m.Name)}");
// Dictionary is JSON text, read back by GetDictionary a few lines below.
var sessionId = await CreateReadUpdate(sessions, new SessionModel { WorkflowId = workflowId, Status = "Running", Dictionary = "{\"invoice\":42}" },
    m => m.Status = "Failed", m => $"'{m.Status}'");
Console.WriteLine($"  page: {Names((await sessions.GetList(new TableData())).Data.Items, m => m.Status)}");
Console.WriteLine($"  dictionary: {(await sessions.GetDictionary(sessionId)).Data}");
var session = (await sessions.GetById(sessionId)).Data;
// RetryWorkflow takes the whole session model read just before, not only its id, with fromStart
// set to true.
Console.WriteLine($"  retried from the start: {(await sessions.RetryWorkflow(session, fromStart: true)).Succeeded}; timeline: {Names((await sessions.GetTimeline(sessionId)).Data, t => t.Name)}");

// Users, subscriptions and the profile
var userId = await CreateReadUpdate(users, new UserModel { Name = "Ada", Email = "ada@example.org", ExternalId = "ext-ada" },
    m => m.Name = "Ada Lovelace", m => $"'{m.Name}'");
// Invite takes only the address; the user it creates is then found by filtering the list on Email.
Console.WriteLine($"  invited bob@example.org: {(await users.Invite(new InviteUserModel { Email = "bob@example.org" })).Succeeded}");
// Single throws unless exactly one user has that email.
var invited = (await users.GetList(new Dictionary<string, string> { ["Email"] = "bob@example.org" })).Data.Single();
Console.WriteLine($"  invited user {invited.Id}; page: {Names((await users.GetList(new TableData())).Data.Items, m => m.Email)}");
// 'ext-ada' was set when Ada was created, and the update changed only the name; 'ext-none' is not
// created anywhere in this run.
Console.WriteLine($"  external id 'ext-ada' exists {(await users.ExternalIdExists("ext-ada")).Data}, 'ext-none' exists {(await users.ExternalIdExists("ext-none")).Data}");
// Created enabled; the update turns it off, so the line printed here should end with enabled
// False.
var subscriptionId = await CreateReadUpdate(subscriptions, new NotificationSubscriptionModel { UserId = userId, Name = "Failed sessions", Enabled = true },
    m => m.Enabled = false, m => $"'{m.Name}' enabled {m.Enabled}");
var subscription = (await subscriptions.GetById(subscriptionId)).Data;
// Turned back on and sent through UpdateList, which takes a list of models, so the list printed
// next should show it enabled again.
subscription.Enabled = true;
await subscriptions.UpdateList([subscription]);
Console.WriteLine($"  after UpdateList: {Names((await subscriptions.GetList(new TableData())).Data.Items, m => $"{m.Name} enabled {m.Enabled}")}");
Console.WriteLine($"  the user's: {Names((await users.GetSubscriptions(userId)).Data, m => m.Name)}");
// Data may be null when there is no profile, and is then printed as 'none'.
var before = (await profile.Get()).Data;
// The new UserModel sets only Id, Name and Email, so ExternalId is sent as an empty string; the
// holes run in order, so 'now' shows the name after the update.
Console.WriteLine($"Profile: before {before?.Name ?? "none"}, updated {(await profile.Update(new UserModel { Id = userId, Name = "Ada L.", Email = "ada@example.org" })).Succeeded}, now '{(await profile.Get()).Data.Name}', active set {(await profile.SetActive(userId)).Succeeded}");

// Notifications, file uploads and companies
List<long> notificationIds = [];
// Three notifications are created one after another, and their long ids are kept for the paging,
// the summary and the cleanup.
foreach (var message in new[] { "Session failed", "Import done", "User invited" })
{
    notificationIds.Add((await notifications.Create(new NotificationModel { Message = message })).Data);
}
var first = (await notifications.GetById(notificationIds[0])).Data;
// The first one is marked read, so the summary below counts it among the read ones.
first.IsRead = true;
Console.WriteLine($"Notification: created {string.Join(", ", notificationIds)}, first read {(await notifications.Update(first)).Succeeded}");
// Page 0 with size 2 asks for the first two items; TotalItems gives how many exist in all.
var notificationPage = (await notifications.GetList(new TableData { Page = 0, PageSize = 2 })).Data;
Console.WriteLine($"  page 0 of size 2: {Names(notificationPage.Items, n => n.Message)} of {notificationPage.TotalItems}");
var summary = (await notifications.GetSummary()).Data;
Console.WriteLine($"  summary: {summary.Total} in all, {summary.Unread} unread");
// The two headers, Name and Email, are what GetFields should return and what the queued rows use
// as keys.
var uploadId = await CreateReadUpdate(uploads, new FileUploadSelectModel { Name = "customers.csv", Headers = [new() { Name = "Name" }, new() { Name = "Email" }] },
    m => m.Name = "customers-2.csv", m => $"'{m.Name}'");
Console.WriteLine($"  list: {Names((await uploads.GetList(null)).Data, m => m.Name)}; fields: {Names((await uploads.GetFields(uploadId)).Data, h => h.Name)}");
// Queue takes the upload id and the rows as JSON text, keyed by the same header names.
Console.WriteLine($"  queued: {(await uploads.Queue(uploadId, "[{\"Name\":\"Ada\",\"Email\":\"ada@example.org\"}]")).Succeeded}");
var companyId = await CreateReadUpdate(companies, new CompanyModel { Name = "Acme" }, m => m.Name = "Acme Ltd", m => $"'{m.Name}'");
Console.WriteLine($"  page: {Names((await companies.GetList(new TableData())).Data.Items, m => m.Name)}; picker: {Names((await companies.GetPickList()).Data, m => m.Name)}");

// One failure: the result fails and the service shows an error notice.
var snackbar = Get<ISnackbar>();
// Cleared first, so the notices printed below come only from this failing call.
snackbar.Clear();
// A freshly made Guid matches no stored workflow, so this call is the one that fails.
var missing = await workflows.GetById(Guid.NewGuid());
Console.WriteLine($"Unknown workflow: succeeded {missing.Succeeded}, message '{missing.Message}'");
Console.WriteLine($"  notice: {Names(snackbar.ShownSnackbars, s => $"{s.Severity} '{s.Message}'")}");

// Everything made here goes again, so that the next run starts from the same state. Importing the
// publish gave the integration's workflows new ids, so they are looked up again.
List<IResult> deleted = [];
// For both the original and the imported integration, each listed workflow, the duplicate
// included, is deleted and its result kept before the integration itself is deleted.
foreach (var id in new[] { integrationId, importedId })
{
    foreach (var workflow in (await workflows.GetList(new Dictionary<string, string> { ["IntegrationId"] = id.ToString() })).Data)
    {
        deleted.Add(await workflows.Delete(workflow));
    }
    await Delete(integrations, id);
}
await Delete(triggers, triggerId);
await Delete(triggerTypes, typeId);
await Delete(publishes, publishId);
// Instances are deleted by id and name rather than by model, so the Delete helper does not fit and
// the result is added to the list directly.
deleted.Add(await instances.Delete(instanceId, "Production EU"));
await Delete(sessions, sessionId);
await Delete(subscriptions, subscriptionId);
await Delete(users, userId);
// The invited user was found through the Email filter and is removed like the created one.
await Delete(users, invited.Id);
foreach (var id in notificationIds)
{
    await Delete(notifications, id);
}
await Delete(uploads, uploadId);
await Delete(companies, companyId);
// Prints how many of the attempted deletions succeeded, and the notification total, which shows
// whether the three made here are gone.
Console.WriteLine($"Deleted {deleted.Count(r => r.Succeeded)} of {deleted.Count}; notifications left: {(await notifications.GetSummary()).Data.Total}");

// Creates a record, reads it back, changes it and reads the change back.
async Task<TId> CreateReadUpdate<TModel, TId>(IApiService<TModel, TId> service, TModel model, Action<TModel> change, Func<TModel, string> show)
    where TModel : class, IModel<TId>
{
    // Create returns the new id in Data, and that id is used for every later call on this record.
    var id = (await service.Create(model)).Data;
    var read = (await service.GetById(id)).Data;
    // show runs before change because change edits the same object, so shown keeps the state as it
    // was created.
    var shown = show(read);
    change(read);
    // The changed object is sent, then the record is read once more, so the printed value is what
    // the server holds rather than the local edit.
    var updated = await service.Update(read);
    Console.WriteLine($"{service.Name}: created {id}, read back {shown}, updated {updated.Succeeded} to {show((await service.GetById(id)).Data)}");
    return id;
}

// Delete takes the model, so the record is read first; the helper uses the deleted list, so it may
// only be called after that list is assigned.
async Task Delete<TModel, TId>(IApiService<TModel, TId> service, TId id) where TModel : class, IModel<TId>
    => deleted.Add(await service.Delete((await service.GetById(id)).Data));

// Joins the names inside brackets; null items give '[]'. Being static, it captures nothing.
static string Names<T>(IEnumerable<T>? items, Func<T, string> name) => "[" + string.Join(", ", items?.Select(name) ?? []) + "]";
