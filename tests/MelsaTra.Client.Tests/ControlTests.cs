/*
 * Renders single form controls and the add-integration button with bUnit on top of the program's
 * registered services, drives them through DOM events, and checks the value each one writes back
 * or the page it lands on. The checkbox test reads the inner MudCheckBox<bool?> directly, so a
 * parameter the control passes under a name MudBlazor no longer knows shows up as a wrong shown
 * value. The dialog-based tests render through RenderWithProviders, because a dialog needs the
 * MudDialogProvider to appear at all.
 */
using System.Text.Json;
using Bunit;
using MelsaTra.Client.Components.Form.Views.Controls;
using MelsaTra.Client.Integrations.Views.Components;
using MelsaTra.Client.Integrations.Views.Dialogs;
using MelsaTra.Contracts.Models.Form;
using Microsoft.AspNetCore.Components;
using MudBlazor;

namespace MelsaTra.Client.Tests;

/// <summary>
/// Controls whose MudBlazor 7 parameters were renamed: a wrong name is swallowed silently.
/// </summary>
public class ControlTests : ClientTest
{
    /// <summary>
    /// Worked cases: a required box shows "True" as true, and unchecking it writes "False". A
    /// required box shows "junk" as false, and checking it writes "True". An optional box shows
    /// "False" as false, and unchecking it writes "", not "False". An optional box shows "junk" as
    /// null, and checking it writes "True".
    /// </summary>
    [Theory]
    [InlineData(true, "True", true, "False")]
    [InlineData(true, "junk", false, "True")]
    [InlineData(false, "False", false, "")]
    [InlineData(false, "junk", null, "True")]
    public void CheckBoxShowsItsValueAndWritesTheNewOneBack(bool required, string value, bool? shown, string written)
    {
        // This stays null unless ValueChanged fires, so a callback bound under a wrong name fails
        // the assertion on any expected string, "" included.
        string? changed = null;
        var cut = Render<CheckBoxControl>(p => p
            .Add(c => c.Required, required)
            .Add(c => c.Value, value)
            .Add(c => c.ValueChanged, v => changed = v));

        // Reads the value held by the MudBlazor checkbox itself rather than the markup, so the
        // assertion follows what the control passed as Value.
        Assert.Equal(shown, cut.FindComponent<MudCheckBox<bool?>>().Instance.Value);
        // Both "False" and "" send an unchecked change, so the optional cases show that unchecking
        // writes "" only when the box is not required.
        cut.Find("input").Change(written == "True");

        Assert.Equal(written, changed);
    }

    [Fact]
    public void FieldListSendsBackTheFieldEditedInItsTable()
    {
        string? changed = null;
        // Both rows share the label "Nested" and differ only in Description, so the result shows
        // whether the edited row is found by position rather than by label.
        var fields = JsonSerializer.Serialize(new List<FieldModel>
        {
            new() { Label = "Nested", Type = typeof(TextControl).FullName, Description = "first" },
            new() { Label = "Nested", Type = typeof(TextControl).FullName, Description = "second" }
        });
        var cut = RenderWithProviders(Component<FieldListControl>(("Value", fields),
            ("ValueChanged", EventCallback.Factory.Create<string>(this, value => changed = value))));

        // The expected result renames the second row, so this third icon button is the one that
        // opens that row's edit dialog.
        cut.FindAll("button.mud-icon-button")[2].Click();
        // The dialog renders asynchronously inside the provider, so the test waits for its input
        // before typing the new label.
        cut.WaitForElement(".mud-dialog input").Input("Renamed");
        // The dialog's confirm button reads "Add" even when it edits an existing field.
        cut.FindAll(".mud-dialog button").Single(b => b.TextContent.Trim() == "Add").Click();

        // The serialized list comes back through ValueChanged only after the dialog result is
        // handled, so the check is retried until it holds.
        cut.WaitForAssertion(() => Assert.Equal(["Nested first", "Renamed second"],
            JsonSerializer.Deserialize<List<FieldModel>>(changed!)!.Select(f => $"{f.Label} {f.Description}")));
    }

    /// <summary>
    /// The dialog first shows the manual form. The second radio swaps it for the import form, and
    /// the first swaps it back. Saving the manual form then moves to the new integration's page and
    /// closes the dialog.
    /// </summary>
    [Fact]
    public void AddIntegrationShowsTheFormForManualAndTheImportFormForImportAndLandsOnTheNewIntegration()
    {
        var id = Guid.NewGuid();
        // Every request gets the same body with an id, which the client takes as the new
        // integration's id and uses in the URI it navigates to.
        Server.Answer = _ => new { id };
        var cut = RenderWithProviders(Component<AddIntegrationButton>());
        // Click finds the single button whose trimmed text matches exactly. It throws if none
        // matches or if several do.
        Click(cut, "Add Integration");

        Assert.Single(cut.FindComponents<IntegrationForm>());
        Assert.Empty(cut.FindComponents<IntegrationImportForm>());
        // The radios hold the two modes in order, manual at index 0 and import at index 1, and
        // exactly one form component is rendered at a time.
        cut.FindAll("input[type=radio]")[1].Click();
        Assert.Empty(cut.FindComponents<IntegrationForm>());
        Assert.Single(cut.FindComponents<IntegrationImportForm>());
        cut.FindAll("input[type=radio]")[0].Click();

        cut.Find("input[type=text]").Input("Crm");
        cut.Find("textarea").Input("Customers");
        Click(cut, "Save");

        // Waited for because saving runs through an HTTP call before the navigation happens.
        cut.WaitForAssertion(() => Assert.EndsWith($"/Integrations/{id}", Get<NavigationManager>().Uri));
        cut.WaitForAssertion(() => Assert.Empty(cut.FindAll(".mud-dialog")));
    }
}
