/*
 * Shows the string Value as an integer in a numeric field with a minimum of 0. The text is parsed
 * into Number when parameters are set, and each change is turned back into text and reported
 * through ValueChanged.
 */
namespace MelsaTra.Client.Components.Form.Views.Controls;

using MudBlazor;

/// <summary>
///     Control for numeric input.
/// </summary>
public class NumericControl : BaseControl
{
    /// <summary>
    /// Integer copy of Value that the numeric field binds to.
    /// </summary>
    private int Number;

    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<MudItem>(0);
        __builder.AddComponentParameter(1, "xs", 12);
        __builder.AddAttribute(2, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder2) =>
        {
            __builder2.OpenComponent<MudBlazor.MudNumericField<System.Int32>>(3);
            __builder2.AddComponentParameter(4, "Label", Label);
            // The field's lower limit is 0.
            __builder2.AddComponentParameter(5, "Min", 0);
            __builder2.AddComponentParameter(6, "Variant", Variant.Outlined);
            __builder2.AddComponentParameter(7, "Disabled", ReadOnly);
            __builder2.AddComponentParameter(8, "Required", Required);
            __builder2.AddComponentParameter(9, "Value", Number);
            __builder2.AddComponentParameter(10, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Int32>(this, OnNumberChanged));
            __builder2.AddComponentParameter(11, "HelperText", Description);
            __builder2.CloseComponent();
        }
        ));
        __builder.CloseComponent();
    }

    protected override void OnParametersSet()
    {
        // For example "42" gives 42, while "abc", "4.5", an empty string or null fail to parse and
        // give 0.
        if (int.TryParse(Value, out var i))
        {
            this.Number = i;
        }
        else
        {
            this.Number = 0;
        }
    }

    private Task OnNumberChanged(int number)
    {
        // A new number such as 7 is stored as "7" before the parent is told.
        this.Value = number.ToString();
        return this.ValueChanged.InvokeAsync(this.Value);
    }
}
