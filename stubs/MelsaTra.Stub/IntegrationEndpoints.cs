using MelsaTra.Contracts.Enums;
using MelsaTra.Contracts.Models.Integration;
using MelsaTra.Contracts.Models.Models;
using static MelsaTra.Stub.StoreEndpoints;

namespace MelsaTra.Stub;

/// <summary>
/// The integration and publish routes the client's screens call, and the icons' address.
/// </summary>
public static class IntegrationEndpoints
{
    public static void MapIntegrations(this WebApplication app, StubData data)
    {
        // The list is searched in name and description (a missing one as empty), and filtered by
        // the status's number.
        var integrations = app.MapStore("api/v1/Integrations", data.Integrations, (items, query) =>
        {
            var search = query["SearchString"].ToString();
            items = items.Select(integration => WithStatus(integration, data))
                .Where(integration => (integration.Name ?? string.Empty).Contains(search, StringComparison.OrdinalIgnoreCase)
                    || (integration.Description ?? string.Empty).Contains(search, StringComparison.OrdinalIgnoreCase));
            return int.TryParse(query["StatusId"], out var status)
                ? items.Where(integration => (int)integration.Status == status)
                : items;
        });
        integrations.AddEndpointFilter(async (context, next) =>
        {
            var result = await next(context);
            return result is IValueHttpResult { Value: IntegrationModel integration } ? Results.Ok(WithStatus(integration, data)) : result;
        });

        integrations.MapGet("picker", () => data.Integrations.All
            .Select(integration => new IntegrationListModel { Id = integration.Id, Name = integration.Name, Status = WithStatus(integration, data).Status }));

        integrations.MapGet("{id:guid}/export", (Guid id) =>
            data.Integrations.Find(id) is { } integration ? Results.Ok(data.Export(integration)) : Results.NotFound());

        // An import is always a new integration: it and its workflows get new ids.
        integrations.MapPost("import", (IntegrationExportModel export) => Results.Ok(new { id = Import(export, data) }));

        integrations.MapPut("{id:guid}/icon", (Guid id, UploadIconModel icon) =>
        {
            if (data.Integrations.Find(id) is null) return Results.NotFound();
            data.Icons[id] = icon.FileData;
            return Results.Ok();
        });

        integrations.MapGet("{id:guid}/workflows", (Guid id, string? searchString) => data.Workflows.All
            .Where(workflow => workflow.IntegrationId == id)
            .Where(workflow => string.IsNullOrEmpty(searchString) || workflow.Name.Contains(searchString, StringComparison.OrdinalIgnoreCase)));

        integrations.MapGet("{id:guid}/publishes", (Guid id, HttpRequest request) =>
            List(data.Publishes.All.Where(publish => publish.IntegrationId == id), request.Query));

        integrations.MapGet("{id:guid}/Fields", (Guid id) =>
            data.Integrations.Find(id) is { } integration ? Results.Ok(integration.Fields) : Results.NotFound());

        // An integration's icon is open to the browser's image requests, which carry no token.
        app.MapGet("icons/{id:guid}", (Guid id, HttpResponse response) =>
        {
            response.Headers.CacheControl = "no-store";
            return data.Icons.TryGetValue(id, out var icon) ? Results.File(icon, "image/png") : Results.NotFound();
        });

        MapPublishes(app, data);
    }

    private static void MapPublishes(WebApplication app, StubData data)
    {
        // A new publish (the client sends a CreatePublishModel: its integration and name) keeps a
        // copy of its integration as it is now.
        var publishes = app.MapStore("api/v1/publishes", data.Publishes, created: publish =>
        {
            if (data.Integrations.Find(publish.IntegrationId) is { } integration)
            {
                data.PublishedCopies[publish.Id] = data.Export(integration);
            }
        });

        publishes.MapPut("{id:guid}/current", (Guid id) =>
        {
            if (data.Publishes.Find(id) is not { } current) return Results.NotFound();
            foreach (var publish in data.Publishes.All.Where(p => p.IntegrationId == current.IntegrationId))
            {
                publish.IsCurrent = publish.Id == id;
            }
            return Results.Ok();
        });

        publishes.MapGet("{id:guid}/export", (Guid id) =>
            data.PublishedCopies.TryGetValue(id, out var copy) ? Results.Ok(copy) : Results.NotFound());

        publishes.MapGet("{id:guid}/export/fields", (Guid id) =>
            data.PublishedCopies.TryGetValue(id, out var copy) ? Results.Ok(copy.Integration.Fields) : Results.NotFound());

        // Puts the copy back into its integration: its details, fields and workflows.
        publishes.MapPut("{id:guid}/Import", (Guid id) =>
        {
            if (data.Publishes.Find(id) is not { } publish || !data.PublishedCopies.TryGetValue(id, out var copy)) return Results.NotFound();
            var restored = Copy(copy);
            data.Integrations.Replace(publish.IntegrationId, restored.Integration);
            foreach (var workflow in data.Workflows.All.Where(w => w.IntegrationId == publish.IntegrationId).ToList())
            {
                data.Workflows.Remove(workflow.Id);
            }
            AddWorkflows(restored.Workflows, publish.IntegrationId, data);
            return Results.Ok();
        });
    }

    private static Guid Import(IntegrationExportModel export, StubData data)
    {
        var id = data.Integrations.Add(export.Integration);
        AddWorkflows(export.Workflows, id, data);
        return id;
    }

    /// <summary>
    /// Stores the workflows as new records of the integration.
    /// </summary>
    private static void AddWorkflows(IEnumerable<WorkflowModel> workflows, Guid integrationId, StubData data)
    {
        foreach (var workflow in workflows)
        {
            workflow.IntegrationId = integrationId;
            data.Workflows.Add(workflow);
        }
    }

    /// <summary>
    /// Published while one of its publishes is current.
    /// </summary>
    private static IntegrationModel WithStatus(IntegrationModel integration, StubData data)
    {
        integration.Status = data.Publishes.All.Any(p => p.IntegrationId == integration.Id && p.IsCurrent)
            ? IntegrationStatus.Published
            : IntegrationStatus.Draft;
        return integration;
    }
}
