/*
 * Tests the integration list page as the program builds it: the view model comes from the
 * container, and the header, card list and cards come from the model factory. The page loads
 * integrations from the API and shows cards or an empty-state message. It reloads when the
 * header's search changes or when the model events report a change. It must stop reacting to those
 * events once it is disposed.
 */
using Bunit;
using MelsaTra.Client.Core.Api.Abstraction;
using MelsaTra.Client.Core.Services.Shared;
using MelsaTra.Client.Integrations.ViewModels.Components;
using MelsaTra.Client.Integrations.Views.Pages;
using MelsaTra.Client.Sessions.Interfaces;
using MelsaTra.Contracts.Enums;
using MelsaTra.Contracts.Models.Integration;
using Microsoft.AspNetCore.Components;

namespace MelsaTra.Client.Tests;

/// <summary>
/// The integration list page as the program creates it: its view model from the container, the
/// header, the card list and the cards from the model factory.
/// </summary>
public class IntegrationListTests : ClientTest
{
    [Fact]
    public void ListPageLoadsTheIntegrationsAndSaysSoWhenThereAreNone()
    {
        Server.Answer = _ => Array.Empty<IntegrationModel>();

        var page = Render<IntegrationList>();
        var list = page.Instance.ViewModel.ListViewModel;

        // The empty-state message is matched exactly as the page spells it.
        page.WaitForAssertion(() => Assert.Contains("No Integrations Avaliable", page.Markup));
        Assert.False(list.IsLoading);
        Assert.True(list.HasNoData);
        // The header's filters hold an empty SearchString, yet this first GET carries no query, so
        // empty filter values are left off the URI.
        Assert.Equal(("GET", "/api/v1/Integrations"), Server.Requests.Select(r => (r.Method, r.Uri)).Single());
    }

    [Fact]
    public async Task LeftListPageNoLongerReloadsWhenTheIntegrationsChange()
    {
        Server.Answer = _ => Array.Empty<IntegrationModel>();
        var page = Render<IntegrationList>();
        var list = page.Instance.ViewModel.ListViewModel;
        page.WaitForAssertion(() => Assert.False(list.IsLoading));

        // Disposing the components must unsubscribe the list from the model events, so the change
        // raised next reaches nothing.
        await DisposeComponentsAsync();
        Get<IModelEvents<IntegrationModel>>().InvokeModelsChanged();

        // No reload started and no second request was sent after the page was disposed.
        Assert.False(list.IsLoading);
        Assert.Single(Server.Requests);
    }

    [Theory]
    [InlineData(IntegrationStatus.Draft)]
    [InlineData(IntegrationStatus.Published)]
    public async Task CardShowsNameAndStatusAndItsButtonOpensItsIntegration(IntegrationStatus status)
    {
        var crm = new IntegrationModel { Id = Guid.NewGuid(), Name = "Crm", Description = "Customers", Color = "#123456", Status = status };
        Server.Answer = _ => new[] { crm };

        var page = Render<IntegrationList>();

        page.WaitForAssertion(() => Assert.Contains("Crm", page.Find(".mud-card-header").TextContent));
        var chip = page.Find(".mud-chip");
        // The chip shows the status name and takes the success color only for Published.
        Assert.Equal((status.ToString(), status == IntegrationStatus.Published), (chip.TextContent.Trim(), chip.ClassList.Contains("mud-chip-color-success")));
        // The icon URL is the BlobStorage:IconsUrl setting from ClientTest, a slash and the
        // integration's id.
        Assert.Equal($"http://blob.test/icons/{crm.Id}", page.Find(".mud-card-header img").GetAttribute("src"));
        var open = page.Find(".mud-card-actions button");
        // The card's Color becomes the Open button's inline text color.
        Assert.Equal(("Open", "color: #123456;"), (open.TextContent.Trim(), open.GetAttribute("style")));
        // The sync Click only queues the event while a render holds the dispatcher; this awaits it.
        await open.ClickAsync(new());
        Assert.EndsWith($"/Integrations/{crm.Id}", Get<NavigationManager>().Uri);
    }

    [Fact]
    public void SearchReloadsTheListWithTheHeadersFilters()
    {
        // Only a query containing "crm" returns a card, so the first, unfiltered load shows the
        // empty message.
        Server.Answer = r => r.RequestUri!.Query.Contains("crm")
            ? new[] { new IntegrationModel { Id = Guid.NewGuid(), Name = "Crm" } }
            : Array.Empty<IntegrationModel>();
        var page = Render<IntegrationList>();
        page.WaitForAssertion(() => Assert.Contains("No Integrations Avaliable", page.Markup));

        page.Find("input").Input("crm");

        page.WaitForAssertion(() => Assert.Contains("Crm", page.Find(".mud-card-header").TextContent));
        // Requests[^1] is the latest request, the reload made after typing into the header's first
        // input.
        Assert.Equal("/api/v1/Integrations?SearchString=crm", Server.Requests[^1].Uri);
    }

    [Fact]
    public void HeaderFiltersAlwaysHoldTheSearchAndTheStatusOnlyWhenSet()
    {
        var header = Get<IModelFactory>().Create<IIntegrationListHeaderViewModel, IntegrationListHeaderViewModel>();

        // A new header already holds an empty search but no StatusId key, so a status is sent only
        // once one is chosen.
        Assert.Equal(new Dictionary<string, string> { ["SearchString"] = "" }, header.Filters);
        header.SearchString = "crm";
        header.StatusId = (int)IntegrationStatus.Published;
        // StatusId is stored as the enum's integer text, and the test expects "1" for Published.
        Assert.Equal(new Dictionary<string, string> { ["SearchString"] = "crm", ["StatusId"] = "1" }, header.Filters);
    }
}
