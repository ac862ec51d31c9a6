/*
 * Checks the FluentValidation rules for integrations and fields directly, without rendering, by
 * asserting validity at the length limits and the order of the failing property names.
 */
using MelsaTra.Client.Integrations.Validators;
using MelsaTra.Client.Services.Validators;
using MelsaTra.Contracts.Models.Form;
using MelsaTra.Contracts.Models.Integration;

namespace MelsaTra.Client.Tests;

public class ValidatorTests
{
    [Fact]
    public void IntegrationNeedsNameAndDescriptionWithinTheirLengths()
    {
        var validator = new IntegrationValidator();

        // A 50-character name passes and 51 fails. An empty description fails too, and the errors
        // follow rule order, Name then Description.
        Assert.True(validator.Validate(new IntegrationModel { Name = new string('n', 50), Description = "d" }).IsValid);
        var result = validator.Validate(new IntegrationModel { Name = new string('n', 51), Description = "" });
        Assert.Equal(["Name", "Description"], result.Errors.Select(e => e.PropertyName));
    }

    [Fact]
    public void FieldNeedsLabelAndTypeAndAShortDescription()
    {
        var validator = new FieldValidator();

        // A 50-character label and a 250-character description are the largest valid values, and
        // the next line shows a description may be left out.
        Assert.True(validator.Validate(new FieldModel { Label = new string('l', 50), Type = "T", Description = new string('d', 250) }).IsValid);
        Assert.True(validator.Validate(new FieldModel { Label = "l", Type = "T" }).IsValid);
        var result = validator.Validate(new FieldModel { Label = "", Description = new string('d', 251) });
        // An empty label, a 251-character description and a missing type give three errors in the
        // order Label, Description, Type.
        Assert.Equal(["Label", "Description", "Type"], result.Errors.Select(e => e.PropertyName));
        Assert.False(validator.Validate(new FieldModel { Label = new string('l', 51), Type = "T" }).IsValid);
    }
}
