/*
 * Renders three client components with bUnit on the real MudBlazor and localization services. The
 * custom form seeds and writes back its properties, and the icon field works with its picker
 * dialog. The action list has filter chips and a search, and a view-model subclass counts its
 * reloads.
 */
using Bunit;
using MelsaTra.Client.Components.Action.ViewModels;
using MelsaTra.Client.Components.Action.Views;
using MelsaTra.Client.Components.Form.Views.Components;
using MelsaTra.Client.Components.Form.Views.Controls;
using MelsaTra.Contracts.Models.Form;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Localization;
using MudBlazor;
using MudBlazor.Services;

namespace MelsaTra.Client.Tests;

/// <summary>
/// MudBlazor registers services that only dispose asynchronously, so the context is disposed that way.
/// </summary>
public class ComponentsTests : BunitContext, IAsyncLifetime
{
    public ComponentsTests()
    {
        // Loose mode gives default answers to JavaScript calls that no test set up, so MudBlazor's
        // JavaScript calls don't fail the tests.
        JSInterop.Mode = JSRuntimeMode.Loose;
        Services.AddMudServices();
        Services.AddLocalization();
    }

    Task IAsyncLifetime.InitializeAsync() => Task.CompletedTask;

    Task IAsyncLifetime.DisposeAsync() => DisposeAsync().AsTask();

    [Fact]
    public void CustomFormSeedsMissingPropertiesFromDefaultsAndWritesChangesBack()
    {
        // Only Kept is given, so after rendering Name must hold its default hello. Kept keeps mine
        // over its default other, and Id, which has no default, gets a new Guid. The checks read
        // this same dictionary, so the form writes into it.
        var properties = new Dictionary<string, string> { ["Kept"] = "mine" };
        IDictionary<string, string>? changed = null;
        var fields = new[]
        {
            new FieldModel { Label = "Name", Type = typeof(TextControl).FullName, DefaultValue = "hello" },
            new FieldModel { Label = "Kept", Type = typeof(TextControl).FullName, DefaultValue = "other" },
            new FieldModel { Label = "Id", Type = typeof(GuidControl).FullName },
        };
        var form = Render<CustomForm>(ps => ps
            .Add(p => p.Fields, fields)
            .Add(p => p.Properties, properties)
            .Add(p => p.PropertiesChanged, value => changed = value));

        Assert.Equal("hello", properties["Name"]);
        Assert.Equal("mine", properties["Kept"]);
        Assert.True(Guid.TryParse(properties["Id"], out _));
        Assert.Equal(properties["Id"], form.FindAll("input")[2].GetAttribute("value"));

        // Editing the second input, Kept, reports the whole dictionary, seeded entries included.
        form.FindAll("input")[1].Change("edited");
        Assert.Equal(new Dictionary<string, string> { ["Kept"] = "edited", ["Name"] = "hello", ["Id"] = properties["Id"] }, changed);
    }

    [Fact]
    public void IconFieldTakesTheChosenIconAndKeepsItOnCancel()
    {
        // The field's dialog appears in this provider, so the dialog is searched for there, not in
        // the field.
        var dialogs = Render<MudDialogProvider>();
        var changes = new List<string?>();
        var field = Render<IconField>(ps => ps
            .Add(p => p.Icon, Icons.Material.Filled.Home)
            .Add(p => p.IconChanged, value => changes.Add(value)));

        field.Find("div").Click();
        // Typing AlarmOn narrows the picker until one icon button is left; clicking it reports
        // that icon once.
        dialogs.WaitForElement(".mud-dialog input").Input("AlarmOn");
        dialogs.WaitForAssertion(() => Assert.Single(dialogs.FindAll(".mud-dialog button.mud-icon-button")));
        dialogs.Find(".mud-dialog button.mud-icon-button").Click();
        Assert.Equal([Icons.Material.Filled.AlarmOn], changes);

        field.Find("div").Click();
        // Cancel closes the dialog without another report, and the field still holds AlarmOn.
        dialogs.WaitForElements(".mud-dialog button").Single(b => b.TextContent == "Cancel").Click();
        dialogs.WaitForAssertion(() => Assert.Empty(dialogs.FindAll(".mud-dialog")));
        Assert.Single(changes);
        Assert.Equal(Icons.Material.Filled.AlarmOn, field.Instance.Icon);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void ActionListReloadsOnSearchAndFilterAndTheSelectedChipAgainClearsTheFilter(bool disableSearch)
    {
        var viewModel = new CountingActionListViewModel(Services.GetRequiredService<IStringLocalizer<ComponentsTests>>())
        {
            Filters = ["Actions", "Workflows"],
            DisableSearch = disableSearch,
        };
        var list = Render<ActionList>(ps => ps.Add(p => p.ViewModel, viewModel));
        // Loads counts LoadItems calls. It is 1 on first render, 2 on picking Actions, 3 when the
        // same chip clears the filter to empty, and 4 when SearchString is set, even with the
        // search box hidden.
        Assert.Equal(1, viewModel.Loads);
        Assert.Equal(disableSearch ? 0 : 1, list.FindAll("input").Count);

        var chip = list.FindAll(".mud-chip").Single(c => c.TextContent == "Actions");
        chip.Click();
        Assert.Equal(("Actions", 2), (viewModel.SelectedFilter, viewModel.Loads));
        list.FindAll(".mud-chip").Single(c => c.TextContent == "Actions").Click();
        Assert.Equal((string.Empty, 3), (viewModel.SelectedFilter, viewModel.Loads));

        viewModel.SearchString = "mail";
        Assert.Equal(4, viewModel.Loads);
    }

    private sealed class CountingActionListViewModel(IStringLocalizer localizer) : ActionListViewModel(localizer)
    {
        public int Loads { get; private set; }

        protected override Task LoadItems()
        {
            Loads++;
            return Task.CompletedTask;
        }
    }
}
