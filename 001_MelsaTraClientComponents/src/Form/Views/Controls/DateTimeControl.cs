/*
 * Renders a full-width outlined MudBlazor text field using the browser's datetime-local input.
 * Value and the parent's ValueChanged pass through unchanged, so this component does no parsing
 * and keeps no state.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace MelsaTra.Client.Components.Form.Views.Controls
{
    public class DateTimeControl : BaseControl
    {
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenComponent<MudItem>(0);
            __builder.AddComponentParameter(1, "xs", 12);
            __builder.AddComponentParameter(2, "ChildContent", (RenderFragment)(__builder2 => {
        __builder2.OpenComponent<MudTextField<string>>(3);
        __builder2.AddComponentParameter(4, "InputType", MudBlazor.InputType.DateTimeLocal);
        __builder2.AddComponentParameter(5, "Label", Label);
        __builder2.AddComponentParameter(6, "Variant", MudBlazor.Variant.Outlined);
        __builder2.AddComponentParameter(7, "Disabled", ReadOnly);
        __builder2.AddComponentParameter(8, "Required", Required);
        __builder2.AddComponentParameter(9, "Value", Value);
        // "s" is the .NET sortable date-time pattern, yyyy-MM-ddTHH:mm:ss.
        __builder2.AddComponentParameter(10, "Format", "s");
        // Built from the parent's callback, so each edit reaches the parent directly as the
        // input's string.
        __builder2.AddComponentParameter(11, "ValueChanged", EventCallback.Factory.Create<string>(this, ValueChanged));
        __builder2.AddComponentParameter(12, "HelperText", Description);
        __builder2.CloseComponent();
    }));
            __builder.CloseComponent();
        }
    }
}
