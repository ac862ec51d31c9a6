using MelsaTra.Client.Core.Api;
using MelsaTra.Client.Core.Models;
using MelsaTra.Contracts.Enums;
using static MelsaTra.Client.Tests.ApiClientTestHost;

namespace MelsaTra.Client.Tests;

/// <summary>
/// The API services as AddApiServices joins them: the calls that build their own address, a paged
/// list and the way to sign-in when no token can be had.
/// </summary>
public class ApiClientTests
{
    private static readonly Guid Id = Guid.Parse("0f8fad5b-d9cb-469f-a165-70867728950e");

    private static readonly Guid OtherId = Guid.Parse("7c9e6679-7425-40de-944b-e07fc1f90ae7");

    [Fact]
    public async Task DuplicatePostsTheIntegrationAndReadsTheNewId()
    {
        using var host = new ApiClientTestHost($$"""{"id":"{{OtherId}}"}""");

        var result = await host.Get<IWorkflowApiService>().Duplicate(Id, Id);

        Assert.Equal(OtherId, result.Data);
        Assert.Equal(new Request("POST", $"/api/v1/workflows/{Id}/duplicate", $$"""{"id":"{{Id}}"}""", "Bearer token"),
            Assert.Single(host.Server.Requests));
    }

    [Theory]
    [InlineData(null, null, "")]
    [InlineData("a b&c", null, "?searchstring=a%20b%26c")]
    [InlineData(null, ActionGroup.Workflows, "?group=1")]
    [InlineData("send", ActionGroup.Actions, "?searchstring=send&group=0")]
    public async Task DiagramActionsAskForTheSearchAndGroupGiven(string? search, ActionGroup? group, string query)
    {
        using var host = new ApiClientTestHost("[]");

        var result = await host.Get<IWorkflowDiagramApiService>().GetActionsByIntegrationId(Id, search!, group);

        Assert.True(result.Succeeded);
        Assert.Equal($"/api/v1/diagram/actions/{Id}{query}", Assert.Single(host.Server.Requests).Url);
    }

    [Fact]
    public async Task ExternalIdCheckEscapesTheIdAndReadsPlainText()
    {
        using var host = new ApiClientTestHost("true");

        var result = await host.Get<IUserApiService>().ExternalIdExists("a+b c");

        Assert.True(result.Data);
        Assert.Equal("/api/v1/Users/validation/externalIdexists?id=a%2Bb%20c", Assert.Single(host.Server.Requests).Url);
    }

    [Fact]
    public async Task PublishImportAndCurrentArePutsWithoutBody()
    {
        using var host = new ApiClientTestHost("");
        var publishes = host.Get<IPublishApiService>();

        Assert.True((await publishes.Import(Id)).Succeeded);
        Assert.True((await publishes.SetCurrent(Id)).Succeeded);

        Assert.Equal(new[]
        {
            new Request("PUT", $"/api/v1/publishes/{Id}/Import", "", "Bearer token"),
            new Request("PUT", $"/api/v1/publishes/{Id}/current", "", "Bearer token")
        }, host.Server.Requests);
    }

    [Fact]
    public async Task PagedListAsksForThePageAndReadsItsItemsAndTotal()
    {
        using var host = new ApiClientTestHost("""{"items":[{"name":"Ada"}],"totalItems":11}""");

        var result = await host.Get<IUserApiService>().GetList(new TableData { Page = 2, PageSize = 5 });

        Assert.Equal("/api/v1/Users?Page=2&PageSize=5", Assert.Single(host.Server.Requests).Url);
        Assert.Equal(11, result.Data.TotalItems);
        Assert.Equal("Ada", Assert.Single(result.Data.Items!).Name);
    }

    [Fact]
    public async Task WithoutATokenTheCallFailsAndGoesToSignInWithoutANotice()
    {
        using var host = new ApiClientTestHost(signedIn: false);

        var result = await host.Get<IWorkflowApiService>().GetById(Id);

        Assert.False(result.Succeeded);
        Assert.Equal("http://localhost/authentication/login", host.Navigation.Uri);
        Assert.Empty(host.Snackbar.ShownSnackbars);
        Assert.Empty(host.Server.Requests);
    }
}
