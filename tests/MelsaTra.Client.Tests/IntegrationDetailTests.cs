/*
 * Tests an integration's detail page and the view models behind it: route-driven tab selection,
 * the header's export, delete and icon-upload commands, the field tab with its UpsertField dialog,
 * and the workflow and publish tabs. A FakeServer answer decides what each request returns, and
 * the tests assert on the recorded method, path-and-query and body. Where a test only needs dialog
 * answers, DialogStandIn replaces the real dialog service. The icon, UpsertField and detail-page
 * tests keep MudBlazor's dialogs and render them through RenderWithProviders.
 */
using System.Text.Json;
using Bunit;
using MelsaTra.Client.Components.Action.Views;
using MelsaTra.Client.Components.Form.Views.Controls;
using MelsaTra.Client.Components.Form.Views.Dialogs;
using MelsaTra.Client.Core.Models;
using MelsaTra.Client.Core.Services.Shared;
using MelsaTra.Client.Integrations.Enums;
using MelsaTra.Client.Integrations.Interfaces;
using MelsaTra.Client.Integrations.ViewModels.Components;
using MelsaTra.Client.Integrations.ViewModels.Tabs;
using MelsaTra.Client.Integrations.Views.Components;
using MelsaTra.Client.Integrations.Views.Pages;
using MelsaTra.Client.Publishes.Views.Tabs;
using MelsaTra.Client.Workflow.Views.Tabs;
using MelsaTra.Contracts.Models.Form;
using MelsaTra.Contracts.Models.Integration;
using MelsaTra.Contracts.Models.Models;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.Extensions.DependencyInjection;
using MudBlazor;

namespace MelsaTra.Client.Tests;

/// <summary>
/// An integration's page: the page, its header's actions, the field tab and its dialog, the icon
/// upload, the workflow tab and the publish tab.
/// </summary>
public class IntegrationDetailTests : ClientTest
{
    /// <summary>
    /// xunit builds a new class instance per test, so each test gets a fresh integration with a new
    /// Id. Tests that change its Fields cannot affect each other.
    /// </summary>
    private readonly IntegrationModel _crm = new() { Id = Guid.NewGuid(), Name = "Crm", Description = "Customers" };

    /// <summary>
    /// Matches the path-and-query FakeServer records, so requests with a query string need their
    /// own expected text.
    /// </summary>
    private string CrmUri => $"/api/v1/Integrations/{_crm.Id}";

    /// <summary>
    /// Builds the header through the model factory as the page does, then gives it _crm so its
    /// commands target that integration's URI.
    /// </summary>
    private IIntegrationDetailHeaderViewModel Header()
    {
        var header = Get<IModelFactory>().Create<IIntegrationDetailHeaderViewModel, IntegrationDetailHeaderViewModel>();
        header.Integration = _crm;
        return header;
    }

    /// <summary>
    /// "flows" in lower case still opens Flows, so the route is matched without regard to case. An
    /// unknown route such as "nope" falls back to the Detail tab.
    /// </summary>
    [Theory]
    [InlineData("Fields", IntegrationDetailTabs.Fields)]
    [InlineData("flows", IntegrationDetailTabs.Flows)]
    [InlineData("nope", IntegrationDetailTabs.Detail)]
    public void DetailPageLoadsTheIntegrationAndOpensTheTabOfTheRoute(string? route, IntegrationDetailTabs tab)
    {
        // The tabs fetch their own data, so this routes by path: the integration GET gets _crm,
        // the publishes call gets an empty table, and any other call gets an empty workflow array.
        Server.Answer = r => r.RequestUri!.AbsolutePath == CrmUri ? _crm
            : r.RequestUri.AbsolutePath.EndsWith("/publishes") ? new TableData<PublishModel> { Items = [] }
            : Array.Empty<WorkflowModel>();

        var cut = RenderWithProviders(Component<IntegrationDetail>(("IntegrationId", _crm.Id), ("PageRoute", route)));
        var page = cut.FindComponent<IntegrationDetail>().Instance.ViewModel;

        cut.WaitForAssertion(() => Assert.Equal("Crm", page.HeaderViewModel.Integration?.Name));
        // The header must hold the very instance the page loaded, not a copy, so edits made
        // through either are seen by both.
        Assert.Same(page.Integration, page.HeaderViewModel.Integration);
        Assert.Equal(tab, page.HeaderViewModel.ActiveTab);
        // Each tab panel's ID is its enum value. It is waited for because MudTabs activates a
        // panel only after the panels have rendered.
        cut.WaitForAssertion(() => Assert.Equal(tab, page.HeaderViewModel.MudTabs!.ActivePanel!.ID));
        // The integration GET must be the first request, ahead of any tab's own loading.
        Assert.Equal(("GET", CrmUri), Server.Requests.Select(r => (r.Method, r.Uri)).First());
    }

    /// <summary>
    /// ActiveTab is set before the header renders, when MudTabs has no panels yet, and the chosen
    /// panel must still become active once they appear.
    /// </summary>
    [Fact]
    public void HeaderOpensATabSetBeforeItsTabsHaveRendered()
    {
        var header = Header();
        header.ActiveTab = IntegrationDetailTabs.Fields;

        var cut = RenderWithProviders(Component<IntegrationDetailHeader>(("ViewModel", header)));

        cut.WaitForAssertion(() => Assert.Equal(IntegrationDetailTabs.Fields, header.MudTabs!.ActivePanel!.ID));
    }

    [Fact]
    public void DetailPageOfAnUnknownIntegrationGoesBackToTheList()
    {
        // A bare status code makes FakeServer answer with no body, so the load fails as it would
        // for a missing integration.
        Server.Answer = _ => System.Net.HttpStatusCode.NotFound;

        var cut = RenderWithProviders(Component<IntegrationDetail>(("IntegrationId", _crm.Id)));

        cut.WaitForAssertion(() => Assert.EndsWith("/Integrations", Get<NavigationManager>().Uri));
        // Notices lists the messages of the snackbars shown so far.
        Assert.Contains($"Unable To Load Integration: '{_crm.Id}'", Notices);
    }

    /// <summary>
    /// The add is accepted, the first edit is cancelled, the second edit is accepted, the first
    /// delete is declined and the second is confirmed. Only the accepted steps should send a
    /// request.
    /// </summary>
    [Fact]
    public async Task FieldTabAddsEditsAndDeletesAFieldSendingTheIntegrationEachTime()
    {
        var dialogs = new DialogStandIn();
        Services.AddSingleton<IDialogService>(dialogs);
        var tab = Get<IntegrationFieldTabViewModel>();
        tab.Integration = _crm;

        dialogs.Answer = _ => DialogResult.Ok(new FieldModel { Label = "Name", Type = typeof(TextControl).FullName });
        await tab.ShowAddFieldDialogCommand.ExecuteAsync(null);
        // Cancel changes the label on the passed field first, and the requests below show that no
        // save follows a cancelled dialog.
        dialogs.Answer = p => { ((FieldModel)p["Field"]!).Label = "Lost"; return DialogResult.Cancel(); };
        await tab.ShowEditFieldDialogCommand.ExecuteAsync(_crm.Fields[0]);
        dialogs.Answer = p => { ((FieldModel)p["Field"]!).Label = "Full name"; return DialogResult.Ok(p["Field"]); };
        await tab.ShowEditFieldDialogCommand.ExecuteAsync(_crm.Fields[0]);
        // A null answer stands for a message box closed without a choice, which must not delete.
        dialogs.Yes = null;
        await tab.DeleteFieldCommand.ExecuteAsync(_crm.Fields[0]);
        dialogs.Yes = true;
        await tab.DeleteFieldCommand.ExecuteAsync(_crm.Fields[0]);

        // Every dialog opened is recorded, declined ones too. Both delete titles show the label
        // set by the accepted edit.
        Assert.Equal(["Create Field", "Update Field", "Update Field", "Delete Full name Field", "Delete Full name Field"], dialogs.Titles);
        // Fields are saved by sending the whole integration with PUT, never through a field
        // endpoint.
        Assert.All(Server.Requests, r => Assert.Equal(("PUT", CrmUri), (r.Method, r.Uri)));
        // Three bodies, one each for the add, the accepted edit and the confirmed delete, list the
        // field labels after that step.
        Assert.Equal([["Name"], ["Full name"], []], Server.Requests.Select(r =>
            JsonSerializer.Deserialize<IntegrationModel>(r.Body, JsonSerializerOptions.Web)!.Fields.Select(f => f.Label)));
    }

    [Fact]
    public async Task FieldTabEditsOnlyTheGivenFieldOfTwoThatShareALabel()
    {
        var dialogs = new DialogStandIn();
        Services.AddSingleton<IDialogService>(dialogs);
        var tab = Get<IntegrationFieldTabViewModel>();
        _crm.Fields = [new FieldModel { Label = "Name", Description = "first" }, new FieldModel { Label = "Name", Description = "second" }];
        tab.Integration = _crm;

        dialogs.Answer = p => { ((FieldModel)p["Field"]!).Label = "Other"; return DialogResult.Ok(p["Field"]); };
        // Editing the second of two "Name" fields must leave the first untouched, so the tab finds
        // the field it was given rather than one with the same label.
        await tab.ShowEditFieldDialogCommand.ExecuteAsync(_crm.Fields[1]);

        Assert.Equal(["Name first", "Other second"], _crm.Fields.Select(f => $"{f.Label} {f.Description}"));
    }

    [Fact]
    public async Task UpsertFieldClosesOnlyWithAValidFieldAndClearsTheDefaultWhenTheTypeChanges()
    {
        var field = new FieldModel { Type = typeof(TextControl).FullName, DefaultValue = "x" };
        var cut = RenderWithProviders();
        // Uses the real dialog service, so UpsertField renders in the provider and its Result
        // completes only when the dialog closes.
        var dialog = await cut.InvokeAsync(() => Get<IDialogService>().ShowAsync<UpsertField>("Create Field",
            new DialogParameters<UpsertField> { { d => d.Field, field } }));

        Click(cut, "Add");

        cut.WaitForAssertion(() => Assert.Contains("'Label' must not be empty.", cut.Markup));
        // A failed validation keeps the dialog open, so its result must still be pending.
        Assert.False(dialog.Result.IsCompleted);

        // Setting Type on the renderer's dispatcher makes the dialog clear the default value,
        // since a default made for one control type need not suit another.
        await cut.InvokeAsync(() => field.Type = typeof(CheckBoxControl).FullName);
        Assert.Equal("", field.DefaultValue);

        cut.Find("input").Input("Name");
        Click(cut, "Add");

        // The timeout makes a dialog that never closes fail the test instead of hanging it.
        var result = await dialog.Result.WaitAsync(TimeSpan.FromSeconds(10));
        Assert.False(result!.Canceled);
        // The dialog returns the same instance it was given, so the label typed into its first
        // input is on the caller's field.
        Assert.Same(field, result.Data);
        Assert.Equal("Name", field.Label);
    }

    [Fact]
    public async Task ExportSavesNameDotJsonHoldingTheExport()
    {
        // "Café" is not ASCII, so reading the saved bytes back as UTF-8 JSON checks that the
        // export was written as UTF-8.
        Server.Answer = _ => new IntegrationExportModel
        {
            Integration = new IntegrationModel { Name = "Crm", Description = "Café" },
            Workflows = [new WorkflowModel { Name = "Sync" }]
        };

        await Header().ExportCommand.ExecuteAsync(null);

        Assert.Equal($"{CrmUri}/export", Server.Requests.Single().Uri);
        // JSInterop runs in loose mode, so the saveFile call needs no setup and is only checked
        // after the fact. Its arguments are the file name and the bytes.
        var saved = JSInterop.VerifyInvoke("saveFile").Arguments;
        Assert.Equal("Crm.json", saved[0]);
        var export = JsonSerializer.Deserialize<IntegrationExportModel>((byte[])saved[1]!)!;
        Assert.Equal(("Crm", "Café", "Sync"), (export.Integration.Name, export.Integration.Description, export.Workflows.Single().Name));
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public async Task DeleteAsksFirstAndDeletesOnlyOnYes(bool yes)
    {
        var dialogs = new DialogStandIn { Yes = yes };
        Services.AddSingleton<IDialogService>(dialogs);

        await Header().DeleteCommand.ExecuteAsync(null);

        // Exactly one confirmation is asked, titled with the integration's name in quotes.
        Assert.Equal("Delete 'Crm' Integration", dialogs.Titles.Single());
        // A yes sends a single DELETE and moves to the list. A no sends nothing and stays put.
        Assert.Equal(yes ? [("DELETE", CrmUri)] : [], Server.Requests.Select(r => (r.Method, r.Uri)));
        Assert.Equal(yes, Get<NavigationManager>().Uri.EndsWith("/Integrations"));
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public async Task UploadIconSendsTheFilesBytesOrWarnsWithoutAFile(bool withFile)
    {
        // Eight arbitrary bytes. System.Text.Json writes a byte array as base64 and reads it back,
        // so the comparison below checks the bytes end to end.
        byte[] png = [137, 80, 78, 71, 13, 10, 26, 10];
        var cut = RenderWithProviders();
        // Opening the dialog renders components, so the command runs on the renderer's dispatcher.
        await cut.InvokeAsync(() => Header().ShowUploadIconDialogCommand.ExecuteAsync(null));
        if (withFile)
        {
            cut.FindComponent<InputFile>().UploadFiles(InputFileContent.CreateFromBinary(png, "icon.png"));
        }

        Click(cut, "Upload");

        if (withFile)
        {
            cut.WaitForAssertion(() => Assert.Empty(cut.FindAll(".mud-dialog")));
            var request = Server.Requests.Single();
            Assert.Equal(("PUT", $"{CrmUri}/icon"), (request.Method, request.Uri));
            Assert.Equal(png, JsonSerializer.Deserialize<UploadIconModel>(request.Body, JsonSerializerOptions.Web)!.FileData);
        }
        else
        {
            // Without a file the dialog stays open, warns, and sends no request.
            cut.WaitForAssertion(() => Assert.Contains("No File Selected", Notices));
            Assert.Empty(Server.Requests);
            Assert.Single(cut.FindAll(".mud-dialog"));
        }
    }

    [Fact]
    public async Task UploadIconOfAFileOverTheReadLimitSendsNothingAndFreesTheDialog()
    {
        var cut = RenderWithProviders();
        await cut.InvokeAsync(() => Header().ShowUploadIconDialogCommand.ExecuteAsync(null));
        // 600,000 bytes exceeds the dialog's read limit, so reading the file fails before any
        // request is built.
        cut.FindComponent<InputFile>().UploadFiles(InputFileContent.CreateFromBinary(new byte[600_000], "big.png"));

        Click(cut, "Upload");

        // Waits until Upload is enabled again, which shows the failed read leaves the dialog
        // usable.
        cut.WaitForAssertion(() => Assert.False(cut.FindAll("button").Single(b => b.TextContent.Trim() == "Upload").HasAttribute("disabled")));
        Assert.Empty(Server.Requests);
        Assert.Single(cut.FindAll(".mud-dialog"));
    }

    [Fact]
    public async Task WorkflowTabLoadsTheIntegrationsWorkflowsWithTheSearchText()
    {
        // The search text is whatever follows "=" in the query. An empty text matches both names,
        // since Contains("") is true, while "inv" matches only Invoices regardless of case.
        Server.Answer = r => new[] { new WorkflowModel { Id = Guid.NewGuid(), Name = "Sync" }, new WorkflowModel { Id = Guid.NewGuid(), Name = "Invoices" } }
            .Where(w => w.Name.Contains(r.RequestUri!.Query.Split('=')[1], StringComparison.OrdinalIgnoreCase));
        // A plain render is enough here, since this tab opens no dialog or popover.
        var cut = Render<WorkflowListTab>(p => p.Add(t => t.IntegrationId, _crm.Id));
        var list = cut.FindComponent<ActionList>().Instance.ViewModel;
        var shown = () => (list.IsLoading, string.Join(", ", list.ActionItems.Select(a => a.Action.Name)));
        cut.WaitForAssertion(() => Assert.Equal((false, "Sync, Invoices"), shown()));

        // Setting SearchString on the dispatcher is what triggers the reload, and no explicit
        // search command is needed.
        await cut.InvokeAsync(() => list.SearchString = "inv");

        cut.WaitForAssertion(() => Assert.Equal((false, "Invoices"), shown()));
        // The first load already sends searchString even though it is empty, so both URIs carry
        // the parameter.
        Assert.Equal([$"{CrmUri}/workflows?searchString=", $"{CrmUri}/workflows?searchString=inv"],
            Server.Requests.Select(r => r.Uri));
        Assert.Contains("Invoices", cut.Markup);
    }

    /// <summary>
    /// The server returns two publishes with the second marked current. The page must show two rows
    /// and put the icon only on the current one.
    /// </summary>
    [Fact]
    public void PublishTabListsThePublishesOfItsIntegrationAPageAtATimeAndMarksTheCurrentOne()
    {
        Server.Answer = _ => new TableData<PublishModel>
        {
            TotalItems = 2,
            Items = [new PublishModel { Name = "First" }, new PublishModel { Name = "Second", IsCurrent = true }]
        };

        var cut = RenderWithProviders(Component<PublishListTab>(("IntegrationId", _crm.Id)));

        cut.WaitForAssertion(() => Assert.Equal(2, cut.FindAll("tbody tr").Count));
        // An svg in a row is taken as the current-publish mark, so only the second row may have
        // one.
        Assert.Equal([false, true], cut.FindAll("tbody tr").Select(row => row.QuerySelector("svg") is not null));
        // Paging starts at page 0 with ten rows a page, and only one request is made for it.
        Assert.Equal($"{CrmUri}/publishes?Page=0&PageSize=10", Server.Requests.Single().Uri);
    }
}
