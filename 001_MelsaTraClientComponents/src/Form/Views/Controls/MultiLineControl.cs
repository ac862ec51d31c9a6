/*
 * Renders a full-width, outlined, ten-line text field bound to the string Value, passing each edit
 * to the parent through ValueChanged.
 */
namespace MelsaTra.Client.Components.Form.Views.Controls;

using MudBlazor;

/// <summary>
///     Control for multi line text field.
/// </summary>
public class MultiLineControl : BaseControl
{
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<MudItem>(0);
        // 12 of the 12 grid columns, so the field spans the whole row.
        __builder.AddComponentParameter(1, "xs", 12);
        __builder.AddAttribute(2, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder2) =>
        {
            __builder2.OpenComponent<MudBlazor.MudTextField<System.String>>(3);
            __builder2.AddComponentParameter(4, "Label", Label);
            __builder2.AddComponentParameter(5, "Variant", Variant.Outlined);
            // ReadOnly disables the field rather than making it read-only.
            __builder2.AddComponentParameter(6, "Disabled", ReadOnly);
            __builder2.AddComponentParameter(7, "Required", Required);
            __builder2.AddComponentParameter(8, "Lines", 10);
            __builder2.AddComponentParameter(9, "Value", Value);
            // Edits go straight to the parent's callback; the control's own Value is not set here
            // and changes when the parent passes a new one.
            __builder2.AddComponentParameter(10, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.String>(this, ValueChanged));
            __builder2.AddComponentParameter(11, "HelperText", Description);
            __builder2.CloseComponent();
        }
        ));
        __builder.CloseComponent();
    }
}
