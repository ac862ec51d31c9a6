/*
 * Renders a full-width outlined dropdown whose items come from Options. Each option's Key is the
 * text shown and its Value is the string that is selected, so a choice hands the option's Value to
 * the parent through ValueChanged.
 */
namespace MelsaTra.Client.Components.Form.Views.Controls;

using MudBlazor;

/// <summary>
///     Control for select input.
/// </summary>
public class SelectControl : BaseControl
{
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<MudItem>(0);
        __builder.AddComponentParameter(1, "xs", 12);
        __builder.AddAttribute(2, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder2) =>
        {
            __builder2.OpenComponent<MudBlazor.MudSelect<System.String>>(3);
            // The selected entry is the option whose Value equals this string.
            __builder2.AddComponentParameter(4, "Value", Value);
            __builder2.AddComponentParameter(5, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.String>(this, ValueChanged));
            __builder2.AddComponentParameter(6, "Label", Label);
            __builder2.AddComponentParameter(7, "Required", Required);
            // ReadOnly disables the dropdown.
            __builder2.AddComponentParameter(8, "Disabled", ReadOnly);
            __builder2.AddComponentParameter(9, "HelperText", Description);
            __builder2.AddComponentParameter(10, "Variant", Variant.Outlined);
            // Anchors the opened list to the bottom center of the field.
            __builder2.AddComponentParameter(11, "AnchorOrigin", Origin.BottomCenter);
            __builder2.AddAttribute(12, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
            {
                // Options are read again on every render, so changes to them show up in the list.
                foreach (var option in Options)
                {
                    __builder3.OpenComponent<MudBlazor.MudSelectItem<System.String>>(13);
                    // The Value is what gets stored; the Key below is only the visible label.
                    __builder3.AddComponentParameter(14, "Value", option.Value);
                    __builder3.AddAttribute(15, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                        __builder4.AddContent(16, option.Key);
                    }
                    ));
                    // Keying each item by its label lets the renderer match items across renders;
                    // labels must be unique among the options.
                    __builder3.SetKey(option.Key);
                    __builder3.CloseComponent();
                }
            }
            ));
            __builder2.CloseComponent();
        }
        ));
        __builder.CloseComponent();
    }
}
