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
        __builder.AddComponentParameter(1, "xs", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(12));
        __builder.AddAttribute(2, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder2) =>
        {
            __builder2.OpenComponent<MudBlazor.MudTextField<System.String>>(3);
            __builder2.AddComponentParameter(4, "Label", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Label));
            __builder2.AddComponentParameter(5, "Variant", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Variant>(Variant.Outlined));
            // Unlike the other controls, ReadOnly maps to the text field's ReadOnly, so the ID can
            // still be selected and copied when locked.
            __builder2.AddComponentParameter(6, "ReadOnly", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(ReadOnly));
            __builder2.AddComponentParameter(7, "Required", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(Required));
            __builder2.AddComponentParameter(8, "Value", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Value));
            // Edits go straight to the parent's callback without updating Value here, so the shown
            // text follows the parent's next parameter pass.
            __builder2.AddComponentParameter(9, "ValueChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.String>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.String>(this, ValueChanged)));
            __builder2.AddComponentParameter(10, "HelperText", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Description));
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
