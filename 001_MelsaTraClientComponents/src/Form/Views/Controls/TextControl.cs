/*
 * Renders a full-width, outlined, single-line text field bound to the string Value, and passes
 * each edit to the parent through ValueChanged.
 */
namespace MelsaTra.Client.Components.Form.Views.Controls;

using MudBlazor;

/// <summary>
///     Control for single line text field.
/// </summary>
public class TextControl : BaseControl
{
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<MudItem>(0);
        // Spans all 12 grid columns.
        __builder.AddComponentParameter(1, "xs", 12);
        __builder.AddAttribute(2, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder2) =>
        {
            __builder2.OpenComponent<MudBlazor.MudTextField<System.String>>(3);
            __builder2.AddComponentParameter(4, "Label", Label);
            __builder2.AddComponentParameter(5, "Variant", Variant.Outlined);
            // ReadOnly disables the field instead of making it read-only.
            __builder2.AddComponentParameter(6, "Disabled", ReadOnly);
            __builder2.AddComponentParameter(7, "Required", Required);
            __builder2.AddComponentParameter(8, "Value", Value);
            // The edited text goes straight to the parent; the control's Value only changes when
            // the parent passes it back.
            __builder2.AddComponentParameter(9, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.String>(this, ValueChanged));
            __builder2.AddComponentParameter(10, "HelperText", Description);
            __builder2.CloseComponent();
        }
        ));
        __builder.CloseComponent();
    }
}
