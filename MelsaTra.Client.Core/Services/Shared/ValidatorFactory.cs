/*
 * Builds a fresh TValidator through its parameterless constructor on every call and wraps it in a
 * ValidatorDecorator for TModel.
 */
using FluentValidation;
using MelsaTra.Client.Core.Validation;

namespace MelsaTra.Client.Core.Services.Shared;

public class ValidatorFactory : IValidatorFactory
{
    public IValidatorDecorator GetValidator<TValidator, TModel>()
        where TValidator : IValidator<TModel>, new()
        => new ValidatorDecorator<TModel>(new TValidator());
}
