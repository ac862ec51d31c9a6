using System.Collections.Concurrent;
using System.Text.Json;
using MelsaTra.Contracts.Enums;
using MelsaTra.Contracts.Models.Abstraction;
using MelsaTra.Contracts.Models.Action;
using MelsaTra.Contracts.Models.Session;
using MelsaTra.Contracts.Models.Users;
using MelsaTra.Contracts.Models.Workflow;
using static MelsaTra.Stub.StoreEndpoints;

namespace MelsaTra.Stub;

/// <summary>
/// The routes of the API-client library's other services: workflows, triggers, trigger types,
/// diagrams, instances, sessions, users, the profile, file uploads, notifications, their
/// subscriptions and companies.
/// </summary>
public static class ResourceEndpoints
{
    public static void MapResources(this WebApplication app, StubData data)
    {
        MapWorkflows(app, data);
        MapDiagrams(app, data);

        app.MapStore("api/v1/triggers", data.Triggers);
        app.MapStore("api/v1/triggertypes", data.TriggerTypes);
        app.MapStore("api/v1/instances", data.Instances);

        MapSessions(app, data);
        MapUsers(app, data);

        var uploads = app.MapStore("api/v1/fileuploads", data.FileUploads);
        uploads.MapGet("{id:long}/fields", (long id) =>
            data.FileUploads.Find(id) is { } upload ? Results.Ok(upload.Headers) : Results.NotFound());
        uploads.MapPost("{id:long}/queue", (long id, JsonElement json) =>
        {
            if (data.FileUploads.Find(id) is null) return Results.NotFound();
            data.Queued.GetOrAdd(id, _ => new ConcurrentQueue<string>()).Enqueue(json.GetRawText());
            return Results.Ok();
        });

        // The literal "subscriptions" is never taken for a notification's {id:long}.
        var notifications = app.MapStore("api/v1/notifications", data.Notifications);
        notifications.MapGet("summary", () => new
        {
            Total = data.Notifications.All.Count(),
            Unread = data.Notifications.All.Count(notification => !notification.IsRead)
        });
        app.MapStore("api/v1/notifications/subscriptions", data.Subscriptions);

        var companies = app.MapStore("api/v1/companies", data.Companies);
        companies.MapGet("picker", () => data.Companies.All);
    }

    private static void MapWorkflows(WebApplication app, StubData data)
    {
        var workflows = app.MapStore("api/v1/workflows", data.Workflows);

        workflows.MapGet("{id:guid}/Triggers", (Guid id) =>
            data.Triggers.All.Where(trigger => trigger.WorkflowId == id));

        // The copy, and its diagram if one was saved, belong to the integration in the body.
        workflows.MapPost("{id:guid}/duplicate", (Guid id, IdModel<Guid> integration) =>
        {
            if (data.Workflows.Find(id) is not { } workflow || data.Integrations.Find(integration.Id) is null) return Results.NotFound();
            var copy = Copy(workflow);
            copy.IntegrationId = integration.Id;
            var newId = data.Workflows.Add(copy);
            if (data.Diagrams.TryGetValue(id, out var diagram))
            {
                var diagramCopy = Copy(diagram);
                diagramCopy.WorkflowId = newId;
                data.Diagrams[newId] = diagramCopy;
            }
            return Results.Ok(new { id = newId });
        });
    }

    private static void MapDiagrams(WebApplication app, StubData data)
    {
        var diagrams = app.MapGroup("api/v1/diagram");

        // A workflow that was never saved has an empty diagram.
        diagrams.MapGet("{workflowId:guid}", (Guid workflowId) =>
            data.Diagrams.TryGetValue(workflowId, out var diagram) ? Results.Ok(diagram)
            : data.Workflows.Find(workflowId) is null ? Results.NotFound()
            : Results.Ok(new WorkflowDetailModel { WorkflowId = workflowId }));

        diagrams.MapPost("{workflowId:guid}", (Guid workflowId, WorkflowDetailModel diagram) =>
        {
            if (data.Workflows.Find(workflowId) is null) return Results.NotFound();
            diagram.WorkflowId = workflowId;
            data.Diagrams[workflowId] = diagram;
            return Results.Ok();
        });

        diagrams.MapGet("routes/{actionTypeId:guid}", (Guid actionTypeId) => data.Diagrams.Values
            .SelectMany(diagram => diagram.Routes)
            .Where(route => route.ActionTypeId == actionTypeId));

        // The integration's workflows and every trigger type, by name and group.
        diagrams.MapGet("actions/{integrationId:guid}", (Guid integrationId, string? searchstring, int? group) =>
        {
            if (data.Integrations.Find(integrationId) is null) return Results.NotFound();
            var workflows = data.Workflows.All
                .Where(workflow => workflow.IntegrationId == integrationId)
                .Select(workflow => new DisplayableActionModel
                {
                    Id = workflow.Id, Name = workflow.Name, Color = workflow.Color, Icon = workflow.Icon, Group = ActionGroup.Workflows
                });
            var actions = data.TriggerTypes.All
                .Select(type => new DisplayableActionModel { Id = type.Id, Name = type.Name, Group = ActionGroup.Actions });
            return Results.Ok(workflows.Concat(actions)
                .Where(action => string.IsNullOrEmpty(searchstring) || action.Name.Contains(searchstring, StringComparison.OrdinalIgnoreCase))
                .Where(action => group is null || (int)action.Group == group));
        });

        diagrams.MapGet("fields/{parentId:guid}", (Guid parentId) =>
            data.Integrations.Find(parentId) is { } integration ? Results.Ok(integration.Fields) : Results.NotFound());
    }

    private static void MapSessions(WebApplication app, StubData data)
    {
        var sessions = app.MapStore("api/v1/sessions", data.Sessions);

        // Results.Ok writes the text as one JSON string value.
        sessions.MapGet("{id:guid}/dictionary", (Guid id) =>
            data.Sessions.Find(id) is { } session ? Results.Ok(session.Dictionary) : Results.NotFound());

        sessions.MapGet("{id:guid}/timeline", (Guid id) =>
            data.Sessions.Find(id) is null ? Results.NotFound()
            : Results.Ok(data.Timelines.TryGetValue(id, out var timeline) ? timeline.ToList() : []));

        sessions.MapPost("{id:guid}/retry", (Guid id, RetrySessionModel retry) =>
        {
            if (data.Sessions.Find(id) is null) return Results.NotFound();
            data.Timelines.GetOrAdd(id, _ => new ConcurrentQueue<TimelineActionModel>()).Enqueue(new TimelineActionModel
            {
                Name = retry.FromStart ? "Retried from the start" : "Retried from where it stopped",
                Time = DateTime.UtcNow
            });
            return Results.Ok();
        });
    }

    private static void MapUsers(WebApplication app, StubData data)
    {
        var users = app.MapStore("api/v1/Users", data.Users);

        users.MapPost("invite", (InviteUserModel invite) =>
        {
            if (string.IsNullOrWhiteSpace(invite.Email)) return Results.BadRequest();
            data.Users.Add(new UserModel { Name = invite.Email, Email = invite.Email });
            return Results.Ok();
        });

        users.MapGet("validation/externalIdexists", (string? id) =>
            Results.Text(!string.IsNullOrEmpty(id) && data.Users.All.Any(user => user.ExternalId == id) ? "true" : "false"));

        users.MapGet("{id:guid}/subscriptions", (Guid id) =>
            data.Subscriptions.All.Where(subscription => subscription.UserId == id));

        var profile = app.MapGroup("api/v1/profile");
        profile.MapGet("", () => data.Profile is { } model ? Results.Ok(model) : Results.NotFound());
        profile.MapPut("{id:guid}", (Guid id, UserModel model) =>
        {
            model.Id = id;
            data.Profile = model;
            return Results.Ok();
        });
        profile.MapPut("active", (UserModel model) =>
        {
            if (data.Profile is null) return Results.NotFound();
            data.ActiveId = model.Id;
            return Results.Ok();
        });
    }
}
