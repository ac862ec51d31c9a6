/*
 * Renders a full-width numeric field over a decimal copy of the string Value. Each parameter
 * update parses Value into Number, and each edit formats the number back to a string and raises
 * ValueChanged.
 */
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace MelsaTra.Client.Components.Form.Views.Controls
{
    public class DecimalControl : BaseControl
    {
        private decimal Number;

        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenComponent<MudItem>(0);
            __builder.AddComponentParameter(1, "xs", 12);
            __builder.AddComponentParameter(2, "ChildContent", (RenderFragment)(__builder2 => {
        __builder2.OpenComponent<MudNumericField<decimal>>(3);
        __builder2.AddComponentParameter(4, "Label", Label);
        // The field's Min keeps entries from going below zero.
        __builder2.AddComponentParameter(5, "Min", decimal.Zero);
        __builder2.AddComponentParameter(6, "Variant", MudBlazor.Variant.Outlined);
        __builder2.AddComponentParameter(7, "Disabled", ReadOnly);
        __builder2.AddComponentParameter(8, "Required", Required);
        __builder2.AddComponentParameter(9, "Value", Number);
        __builder2.AddComponentParameter(10, "ValueChanged", EventCallback.Factory.Create<decimal>(this, OnNumberChanged));
        __builder2.AddComponentParameter(11, "HelperText", Description);
        __builder2.CloseComponent();
    }));
            __builder.CloseComponent();
        }

        protected override void OnParametersSet()
        {
            // Parses with the current culture, which matches ToString in OnNumberChanged, so a
            // value such as "1.5" round-trips within one culture.
            if (decimal.TryParse(Value, out var number))
            {
                Number = number;
            }
            else
            {
                // A null, empty or unparsable Value displays as 0, while Value itself stays as
                // given until the user edits.
                Number = 0;
            }
        }

        private async Task OnNumberChanged(decimal number)
        {
            // Decimal keeps its scale, so 12.50m is written as "12.50".
            Value = number.ToString();
            await ValueChanged.InvokeAsync(Value);
        }
    }
}
