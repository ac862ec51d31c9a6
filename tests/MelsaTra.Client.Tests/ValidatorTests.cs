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
        var validator = new IntergrationValidator();

        Assert.True(validator.Validate(new IntegrationModel { Name = new string('n', 50), Description = "d" }).IsValid);
        var result = validator.Validate(new IntegrationModel { Name = new string('n', 51), Description = "" });
        Assert.Equal(["Name", "Description"], result.Errors.Select(e => e.PropertyName));
    }
}
