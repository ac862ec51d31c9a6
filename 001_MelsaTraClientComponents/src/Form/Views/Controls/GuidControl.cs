namespace MelsaTra.Client.Components.Form.Views.Controls;

using MudBlazor;

/// <summary>
///     Control for a GUID field.
/// </summary>
public class GuidControl : BaseControl
{
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<MudItem>(0);
        __builder.AddComponentParameter(1, "xs", 12);
        __builder.AddAttribute(2, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder2) =>
        {
            __builder2.OpenComponent<MudBlazor.MudTextField<System.String>>(3);
            __builder2.AddComponentParameter(4, "Label", Label);
            __builder2.AddComponentParameter(5, "Variant", Variant.Outlined);
            // Unlike the other controls, ReadOnly maps to the text field's ReadOnly, so the ID can
            // still be selected and copied when locked.
            __builder2.AddComponentParameter(6, "ReadOnly", ReadOnly);
            __builder2.AddComponentParameter(7, "Required", Required);
            __builder2.AddComponentParameter(8, "Value", Value);
            // Edits go straight to the parent's callback without updating Value here, so the shown
            // text follows the parent's next parameter pass.
            __builder2.AddComponentParameter(9, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.String>(this, ValueChanged));
            __builder2.AddComponentParameter(10, "HelperText", Description);
            __builder2.CloseComponent();
        }
        ));
        __builder.CloseComponent();
    }

    protected override void OnParametersSet()
    {
        if (string.IsNullOrEmpty(this.Value))
        {
            // A missing value gets a fresh GUID, sent through ValueChanged so the parent holds the
            // ID that is shown, as CustomForm sends a seeded default.
            this.Value = Guid.NewGuid().ToString();
            this.ValueChanged.InvokeAsync(this.Value);
        }
    }
}
