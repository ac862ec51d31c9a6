using System;
using System.Diagnostics.CodeAnalysis;
using MelsaTra.Client.Core.Api;
using MelsaTra.Client.Core.MVVM.Abstraction;
using MelsaTra.Client.Core.Services.Shared;
using MelsaTra.Client.Integrations.Interfaces;
using MelsaTra.Client.Integrations.ViewModels.Components;
using MelsaTra.Contracts.Enums;
using MelsaTra.Contracts.Models.Integration;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Extensions.Localization;
using MudBlazor;

namespace MelsaTra.Client.Integrations.ViewModels.Tabs;

public partial class IntegrationDetailTabViewModel(
    [NotNull]IModelFactory modelFactory) 
    : ViewModelBase
{
    /// <summary>
    /// Throws at construction so a missing factory fails early rather than when the first
    /// integration arrives.
    /// </summary>
    private readonly IModelFactory _modelFactory = modelFactory ?? throw new ArgumentNullException(nameof(modelFactory));
    
    [ObservableProperty]
    private IntegrationModel? _integration;

    [ObservableProperty] 
    private IIntegrationFormViewModel? _integrationForm;
    
    /// <summary>
    /// Checks if the data is being loaded.
    /// </summary>
    public bool IsLoading => Integration == null;

    /// <summary>
    /// This method handles the logic of creating
    /// the integration form.
    /// </summary>
    private void CreateForm()
    {
        // The form view model is created once and reused, so later integration changes only swap
        // its data.
        if (IntegrationForm is null)
        {
            IntegrationForm = _modelFactory
                .Create<IIntegrationFormViewModel, IntegrationFormViewModel>();
        }

        // Runs on every change, including a change back to null, so the form always shows the
        // current integration.
        IntegrationForm.Integration = Integration;
    }
    
    /// <summary>
    /// Monitor if the integration value changes
    /// Sub value could change as well, this is 
    /// to ensure that the integration form is
    /// dependents are alway updated as well. 
    /// </summary>
    partial void OnIntegrationChanged(IntegrationModel? value)
    {
        // Generated hook fires only when the reference changes; edits to the same model's fields
        // do not reach the form.
        CreateForm();
    }
}
