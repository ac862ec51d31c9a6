/*
 * Shows the chosen icon in a read-only outlined text field and picks a new one through a dialog.
 * Clicking anywhere on the wrapper opens IconSelect. A confirmed result sets Icon and raises
 * IconChanged, which allows two-way binding. A cancelled dialog leaves Icon unchanged.
 */
using MelsaTra.Client.Core.Models;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace MelsaTra.Client.Components.Form.Views.Components;

public class IconField : ComponentBase
{
    [Parameter] public string? Icon { get; set; }
    [Parameter] public EventCallback<string?> IconChanged { get; set; }

    [Inject] public IDialogService DialogService { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        // The click handler sits on the wrapping div because the text field is read-only and
        // cannot be edited directly.
        builder.AddAttribute(1, "onclick", (Func<Task>)OnFieldClick);

        builder.OpenComponent<MudTextField<string>>(2);
        builder.AddComponentParameter(3, "ReadOnly", true);
        builder.AddComponentParameter(4, "Label", "Icon");
        builder.AddComponentParameter(5, "Variant", Variant.Outlined);
        builder.AddComponentParameter(6, "Adornment", Adornment.Start);
        builder.AddComponentParameter(7, "AdornmentIcon", Icon);
        builder.CloseComponent();

        builder.CloseElement();
    }

    public async Task OnFieldClick()
    {
        var options = new DialogOptions()
        {
            CloseOnEscapeKey = true,
            NoHeader = true,
            MaxWidth = MaxWidth.Medium,
            FullWidth = true
        };

        var result = await DialogService.Show<IconSelect>(nameof(IconSelect), options).Result;

        if (!result.Canceled)
        {
            // The dialog's data must be a MudIcons. Its Code becomes the new Icon value that is
            // passed to IconChanged.
            var icon = (MudIcons)result.Data!;
            Icon = icon.Code;
            await IconChanged.InvokeAsync(Icon);
        }        
    }    
}
