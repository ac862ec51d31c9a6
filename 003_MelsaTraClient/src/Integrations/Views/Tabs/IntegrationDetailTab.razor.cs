/*
 * Shows an integration's editable details inside the detail page. The Integration parameter is
 * copied into the tab view model on every parameter update, and rendering then depends only on
 * that view model. It shows a spinner placeholder while IsLoading is true and otherwise shows the
 * form bound to IntegrationForm.
 */
using MelsaTra.Client.Core.MVVM.Abstraction;
using MelsaTra.Client.Integrations.Interfaces;
using MelsaTra.Client.Integrations.ViewModels.Tabs;
using MelsaTra.Contracts.Models.Integration;
using MudBlazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace MelsaTra.Client.Integrations.Views.Tabs;

public class IntegrationDetailTab : ViewBase<IntegrationDetailTabViewModel>
{
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        // The loading branch keeps a box with a fixed 250px height, so the overlay and spinner
        // have an area to cover instead of collapsing to nothing.
        if (this.ViewModel.IsLoading)
        {
            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "style", "height: 250px");
            __builder.OpenComponent<MudOverlay>(2);
            __builder.AddComponentParameter(3, "Visible", true);
            __builder.AddComponentParameter(4, "DarkBackground", true);
            __builder.AddComponentParameter(5, "Absolute", true);
            __builder.AddAttribute(6, "ChildContent", (RenderFragment)(__builder2 =>
            {
              __builder2.OpenComponent<MudProgressCircular>(7);
              __builder2.AddComponentParameter(8, "Color", Color.Primary);
              __builder2.AddComponentParameter(9, "Size", Size.Large);
              __builder2.AddComponentParameter(10, "Indeterminate", true);
              __builder2.CloseComponent();
            }));
            __builder.CloseComponent();
            __builder.CloseElement();
        }
        else
        {
            __builder.OpenComponent<MudPaper>(11);
            __builder.AddComponentParameter(12, "Elevation", 3);
            __builder.AddComponentParameter(13, "Class", "overflow-y-auto pa-6");
            // Caps the paper's height relative to the viewport, so a long form scrolls inside it
            // through the overflow-y-auto class.
            __builder.AddComponentParameter(14, "style", "max-height: calc(100vh - 135px)");
            __builder.AddAttribute(15, "ChildContent", (RenderFragment)(__builder2 =>
            {
              __builder2.OpenComponent<MelsaTra.Client.Integrations.Views.Components.IntegrationForm>(16);
              __builder2.AddComponentParameter(17, "ViewModel", this.ViewModel.IntegrationForm);
              __builder2.CloseComponent();
            }));
            __builder.CloseComponent();
        }
    }

    [Parameter]
    public IntegrationModel Integration { get; set; }

    protected override void OnParametersSet()
    {
        // Assigned on every parameter update, so a new Integration from the parent page reaches
        // the view model; any reload on that change is up to the view model's setter.
        this.ViewModel.Integration = this.Integration;
    }
}
