/*
 * Tests the two ways of adding an integration, the manual form and the file import, each through
 * its real view model made by the model factory. A click on Save or Import either posts to the
 * integrations API and raises the view model's completion event with the id the server returns, or
 * refuses with a validation message or a snackbar and sends nothing. Event handlers are attached
 * before rendering so that a completion cannot be missed.
 */
using Bunit;
using MelsaTra.Client.Core.Services.Shared;
using MelsaTra.Client.Integrations.Interfaces;
using MelsaTra.Client.Integrations.ViewModels.Components;
using MelsaTra.Client.Integrations.Views.Components;
using MelsaTra.Client.Settings.ViewModels.Components;
using Microsoft.AspNetCore.Components.Forms;

namespace MelsaTra.Client.Tests;

/// <summary>
/// The two ways of adding an integration, each view with its real view model made by the model
/// factory as the add dialog makes it.
/// </summary>
public class IntegrationFormTests : ClientTest
{
    [Fact]
    public void FormRefusesAnEmptyNameAndCreatesAValidIntegration()
    {
        var id = Guid.NewGuid();
        // Every request gets a body with this id, which the view models report through their
        // completion events.
        Server.Answer = _ => new { id };
        var form = Get<IModelFactory>().Create<IIntegrationFormViewModel, IntegrationFormViewModel>();
        form.Integration = new();
        Guid? saved = null;
        form.OnFormSaved += g => saved = g;
        var cut = RenderWithProviders(Component<IntegrationForm>(("ViewModel", form)));
        // Only the description is filled, so the first Save fails on the empty name alone.
        cut.Find("textarea").Input("Customers");

        Click(cut, "Save");

        // The name's error appears in the first input control, and waiting covers the validation
        // pass triggered by the click.
        cut.WaitForAssertion(() => Assert.Contains("'Name' must not be empty.", cut.Find(".mud-input-control").TextContent));
        Assert.Empty(Server.Requests);
        Assert.Null(saved);

        cut.Find("input").Input("Crm");
        Click(cut, "Save");

        cut.WaitForAssertion(() => Assert.Equal(id, saved));
        var request = Server.Requests.Single();
        Assert.Equal(("POST", "/api/v1/Integrations"), (request.Method, request.Uri));
        // The body is camel-cased JSON. The trailing comma in the match shows the name value ends
        // there and more properties follow.
        Assert.Contains("\"name\":\"Crm\",", request.Body);
    }

    /// <summary>
    /// Worked cases: a full export with Integration and Workflows is imported. Text that is not
    /// JSON is refused with the format message. A bare integration, valid JSON but lacking the
    /// export wrapper, is refused with the same message. No file at all gets "No File Selected".
    /// </summary>
    [Theory]
    [InlineData("{\"Integration\":{\"Name\":\"Crm\"},\"Workflows\":[{\"Name\":\"Sync\"}]}", null)]
    [InlineData("not json", "File is not in the correct format")]
    [InlineData("{\"Name\":\"Crm\"}", "File is not in the correct format")]
    [InlineData(null, "No File Selected")]
    public void ImportFormImportsAnExportAndRefusesAnythingElse(string? file, string? refusal)
    {
        var id = Guid.NewGuid();
        Server.Answer = _ => new { id };
        var import = Get<IModelFactory>().Create<IIntegrationImportFormViewModel, IntegrationImportFormViewModel>();
        Guid? imported = null;
        import.OnImportComplete += g => imported = g;
        // Rendered without providers, since the import form shows only inline content and
        // snackbars.
        var cut = Render<IntegrationImportForm>(p => p.Add(c => c.ViewModel, import));
        if (file is not null)
        {
            cut.FindComponent<InputFile>().UploadFiles(InputFileContent.CreateFromText(file, "crm.json"));
            // Choosing a file shows its name before anything is sent.
            Assert.Contains("crm.json", cut.Markup);
        }

        Click(cut, "Import");

        if (refusal is null)
        {
            cut.WaitForAssertion(() => Assert.Equal(id, imported));
            var request = Server.Requests.Single();
            Assert.Equal(("POST", "/api/v1/Integrations/import"), (request.Method, request.Uri));
            // The file used Pascal-cased names, while the request body is camel-cased, so the
            // client reads the file and sends it again with its own serializer settings.
            Assert.Contains("\"name\":\"Crm\"", request.Body);
            Assert.Contains("\"name\":\"Sync\"", request.Body);
        }
        else
        {
            cut.WaitForAssertion(() => Assert.Contains(refusal, Notices));
            Assert.Empty(Server.Requests);
            Assert.Null(imported);
        }
    }
}
