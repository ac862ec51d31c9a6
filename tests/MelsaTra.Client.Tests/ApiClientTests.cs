/*
 * Runs the API-client services against the Server of the ClientTest base: each test sets
 * Server.Answer to what the server replies, calls one service method, and then checks the result
 * and the requests the server logged as method, path, body and authorization header.
 */
using MelsaTra.Client.Core.Api;
using MelsaTra.Client.Core.Models;
using MelsaTra.Contracts.Enums;
using Microsoft.AspNetCore.Components;

namespace MelsaTra.Client.Tests;

/// <summary>
/// The API services as AddApiServices joins them: the calls that build their own address, a paged
/// list and the way to sign-in when no token can be had.
/// </summary>
public class ApiClientTests : ClientTest
{
    private static readonly Guid Id = Guid.Parse("0f8fad5b-d9cb-469f-a165-70867728950e");

    private static readonly Guid OtherId = Guid.Parse("7c9e6679-7425-40de-944b-e07fc1f90ae7");

    [Fact]
    public async Task DuplicatePostsTheIntegrationAndReadsTheNewId()
    {
        // The reply carries OtherId, not the Id that was sent, so a Data of OtherId shows that the
        // new id is read from the answer.
        Server.Answer = _ => new { id = OtherId };

        var result = await Get<IWorkflowApiService>().Duplicate(Id, Id);

        Assert.Equal(OtherId, result.Data);
        Assert.Equal(("POST", $"/api/v1/workflows/{Id}/duplicate", $$"""{"id":"{{Id}}"}""", "Bearer token"),
            Assert.Single(Server.Requests));
    }

    /// <summary>
    /// A null search and a null group add no query at all. The search is escaped, with a space as
    /// %20 and &amp; as %26. The group goes as its number, Workflows as 1 and Actions as 0, after
    /// the search.
    /// </summary>
    [Theory]
    [InlineData(null, null, "")]
    [InlineData("a b&c", null, "?searchstring=a%20b%26c")]
    [InlineData(null, ActionGroup.Workflows, "?group=1")]
    [InlineData("send", ActionGroup.Actions, "?searchstring=send&group=0")]
    public async Task DiagramActionsAskForTheSearchAndGroupGiven(string? search, ActionGroup? group, string query)
    {
        Server.Answer = _ => Array.Empty<object>();

        // The ! only quiets the nullable check; the null rows really pass null.
        var result = await Get<IWorkflowDiagramApiService>().GetActionsByIntegrationId(Id, search!, group);

        Assert.True(result.Succeeded);
        Assert.Equal($"/api/v1/diagram/actions/{Id}{query}", Assert.Single(Server.Requests).Uri);
    }

    [Fact]
    public async Task ExternalIdCheckEscapesTheIdAndReadsPlainText()
    {
        Server.Answer = _ => true;

        // The + must go as %2B, since a bare + in a query is read as a space.
        var result = await Get<IUserApiService>().ExternalIdExists("a+b c");

        Assert.True(result.Data);
        Assert.Equal("/api/v1/Users/validation/externalIdexists?id=a%2Bb%20c", Assert.Single(Server.Requests).Uri);
    }

    [Fact]
    public async Task PublishImportAndCurrentArePutsWithoutBody()
    {
        var publishes = Get<IPublishApiService>();

        Assert.True((await publishes.Import(Id)).Succeeded);
        Assert.True((await publishes.SetCurrent(Id)).Succeeded);

        Assert.Equal(
        [
            ("PUT", $"/api/v1/publishes/{Id}/Import", "", "Bearer token"),
            ("PUT", $"/api/v1/publishes/{Id}/current", "", "Bearer token")
        ], Server.Requests);
    }

    [Fact]
    public async Task PagedListAsksForThePageAndReadsItsItemsAndTotal()
    {
        // The reply holds one item but a total of 11, so the total must come from totalItems
        // rather than from counting the items.
        Server.Answer = _ => new { items = new[] { new { name = "Ada" } }, totalItems = 11 };

        var result = await Get<IUserApiService>().GetList(new TableData { Page = 2, PageSize = 5 });

        Assert.Equal("/api/v1/Users?Page=2&PageSize=5", Assert.Single(Server.Requests).Uri);
        Assert.Equal(11, result.Data.TotalItems);
        Assert.Equal("Ada", Assert.Single(result.Data.Items!).Name);
    }

    [Fact]
    public async Task WithoutATokenTheCallFailsAndGoesToSignInWithoutANotice()
    {
        Tokens.SignedIn = false;

        var result = await Get<IWorkflowApiService>().GetById(Id);

        Assert.False(result.Succeeded);
        Assert.Equal("http://localhost/authentication/login", Get<NavigationManager>().Uri);
        Assert.Empty(Notices);
        Assert.Empty(Server.Requests);
    }
}
