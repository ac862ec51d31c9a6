/*
 * Renders one full-width, filled primary button with a plus icon and a localized label, and routes
 * its click to the view model's command for showing the create-integration dialog.
 */
using MelsaTra.Client.Core.MVVM.Abstraction;
using MelsaTra.Client.Core.MVVM.Extensions;
using MelsaTra.Client.Integrations.ViewModels.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;

namespace MelsaTra.Client.Integrations.Views.Components;

public class AddIntegrationButton : ViewBase<IntegrationButtonViewModel>
{
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
    __builder.OpenComponent<MudButton>(0);
    // The padding and bottom margin classes set this button apart from the content that follows
    // it.
    __builder.AddComponentParameter(1, "StartIcon", 
    global::MudBlazor.Icons.Material.Filled.Add);
    __builder.AddComponentParameter(2, "FullWidth", 
    true);
    __builder.AddComponentParameter(3, "Class", 
    "pa-4 mb-2");
    __builder.AddComponentParameter(4, "Color", 
    global::MudBlazor.Color.Primary);
    __builder.AddComponentParameter(5, "Variant", 
    global::MudBlazor.Variant.Filled);
    // Clicking goes through the command, which does nothing while it cannot execute.
    __builder.AddComponentParameter(6, "OnClick", 
    EventCallback.Factory.Create<MouseEventArgs>(this, () => this.ViewModel.ShowCreateIntegrationDialogCommand.HandleExecute(null)));
    // The label is looked up through the view model's localizer each time the button renders, not
    // fixed once.
    __builder.AddAttribute(7, "ChildContent", 
    (RenderFragment)((__builder2) => {
        __builder2.AddContent(8, this.ViewModel.Localizer[
        "Add Integration"
        ]);
    }
    )
    );
    __builder.CloseComponent();
    }
}
