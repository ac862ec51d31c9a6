/*
 * Checks the shared create and list behaviour through the integration client: what the create call
 * sends and returns, its notice and its change event, and how a query dictionary is escaped.
 */
using System.Net;
using MelsaTra.Client.Core.Api;
using MelsaTra.Client.Core.Api.Abstraction;
using MelsaTra.Contracts.Models.Integration;
using MudBlazor;

namespace MelsaTra.Client.Tests;

/// <summary>
/// The shared ApiService base, run through the integration client as AddApiServices joins it.
/// </summary>
public class ApiServiceTests : ClientTest
{
    /// <summary>
    /// A 200 with an id gives success, that id, a success notice and one ModelsChanged. A 400 gives
    /// Guid.Empty, an error notice and no event.
    /// </summary>
    [Theory]
    [InlineData(HttpStatusCode.OK, Severity.Success, "Integration Created: 'Crm'", 1)]
    [InlineData(HttpStatusCode.BadRequest, Severity.Error, "Unable To Create Integration: 'Crm'", 0)]
    public async Task CreateReturnsTheNewIdOrFailsWithANotice(HttpStatusCode status, Severity severity, string notice, int changes)
    {
        var id = Guid.NewGuid();
        // The failure row answers with the bare status code instead of a body.
        Server.Answer = _ => status == HttpStatusCode.OK ? new { id } : status;
        var raised = 0;
        Get<IModelEvents<IntegrationModel>>().ModelsChanged += () => Task.FromResult(raised++);

        var result = await Get<IIntegrationApiService>().Create(new IntegrationModel { Name = "Crm" });

        Assert.Equal(status == HttpStatusCode.OK, result.Succeeded);
        Assert.Equal(status == HttpStatusCode.OK ? id : Guid.Empty, result.Data);
        Assert.Equal(("POST", "/api/v1/Integrations", "Bearer token"), Server.Requests.Select(r => (r.Method, r.Uri, r.Auth)).Single());
        Assert.Equal((severity, notice), Get<ISnackbar>().ShownSnackbars.Select(s => (s.Severity, s.Message)).Single());
        Assert.Equal(changes, raised);
    }

    [Fact]
    public async Task GetListSendsTheDictionaryAsTheQuery()
    {
        Server.Answer = _ => Array.Empty<IntegrationModel>();
        var api = Get<IIntegrationApiService>();

        // Each part is escaped: & as %26, a space as %20, # as %23, + as %2B and % as %25. A null
        // dictionary leaves the bare path.
        await api.GetList(new Dictionary<string, string> { ["a"] = "1", ["b"] = "R&D #2+5%" });
        await api.GetList(null);

        Assert.Equal(["/api/v1/Integrations?a=1&b=R%26D%20%232%2B5%25", "/api/v1/Integrations"], Server.Requests.Select(r => r.Uri));
    }
}
