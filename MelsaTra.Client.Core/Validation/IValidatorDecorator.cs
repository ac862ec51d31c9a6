namespace MelsaTra.Client.Core.Validation;

/// <summary>
/// A FluentValidation validator in the shape MudForm's Validation takes.
/// </summary>
public interface IValidatorDecorator
{
    Func<object, string, Task<IEnumerable<string>>> ValidateValue { get; }
}
