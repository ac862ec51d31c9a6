/*
 * Renders a full-width MudBlazor checkbox over the string Value. Each parameter update parses
 * Value into the nullable Checked, and each click writes it back as "True", "False" or empty and
 * raises ValueChanged.
 */
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace MelsaTra.Client.Components.Form.Views.Controls
{
    public class CheckBoxControl : BaseControl
    {
        private bool? Checked;

        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenComponent<MudItem>(0);
            __builder.AddComponentParameter(1, "xs", 12);
            __builder.AddComponentParameter(2, "ChildContent", (RenderFragment)(__builder2 => {
        __builder2.OpenComponent<MudCheckBox<bool?>>(3);
        __builder2.AddComponentParameter(4, "Label", Label);
        __builder2.AddComponentParameter(5, "Disabled", ReadOnly);
        __builder2.AddComponentParameter(6, "Value", Checked);
        __builder2.AddComponentParameter(7, "ValueChanged", EventCallback.Factory.Create<bool?>(this, OnCheckedChanged));
        // Optional fields get a third, unset state, so the user can clear the answer back to null.
        __builder2.AddComponentParameter(8, "TriState", !Required);
        __builder2.AddComponentParameter(9, "Color", Color.Primary);
        __builder2.CloseComponent();
    }));
            __builder.CloseComponent();
        }

        protected override void OnParametersSet()
        {
            if (bool.TryParse(Value, out var checkValue))
            {
                Checked = checkValue;
                return;
            }

            // For an empty or unparsable Value, a required box shows unchecked (false) and an
            // optional one shows the unset state (null).
            Checked = Required ? false : null;
        }

        private async Task OnCheckedChanged(bool? check)
        {
            // bool.ToString gives "True" or "False", which TryParse reads back on the next
            // parameter set.
            Value = check.HasValue ? check.ToString() : string.Empty;
            await ValueChanged.InvokeAsync(Value);
        }
    }
}
