/*
 * Builds app paths; DetailPage(id) gives "Integrations/" followed by the id.
 */
namespace MelsaTra.Client.Core.Routes;

public static class IntegrationRoutes
{
    public static string DetailPage(Guid id) => $"Integrations/{id}";
}
