/*
 * Edits a string-to-string map that Value holds as a JSON object string, through DictionaryTable.
 * Each parameter update deserializes Value into Dictionary, and table changes reserialize it and
 * raise ValueChanged.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System.Text.Json;

namespace MelsaTra.Client.Components.Form.Views.Controls
{
    public class DictionaryControl : BaseControl
    {
        private IDictionary<string, string> Dictionary = new Dictionary<string, string>();

        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenComponent<MelsaTra.Client.Components.Form.Views.Components.DictionaryTable>(0);
            __builder.AddComponentParameter(1, "Required", Required);
            __builder.AddComponentParameter(2, "Disabled", ReadOnly);
            __builder.AddComponentParameter(3, "HelperText", Description);
            __builder.AddComponentParameter(4, "Label", Label);
            __builder.AddComponentParameter(5, "Items", Dictionary);
            // The callback's argument is discarded. UpdateValue serializes the Dictionary field,
            // so only changes made to that instance are saved.
            __builder.AddComponentParameter(6, "ItemsChanged", EventCallback.Factory.Create<IDictionary<string, string>>(this, async () => await UpdateValue()));
            __builder.CloseComponent();
        }

        protected override async Task OnParametersSetAsync()
        {
            // An empty Value is replaced at once by the serialized current map, "{}" at first, so
            // the parent receives JSON.
            if (string.IsNullOrEmpty(Value))
            {
                await UpdateValue();
            }
            else
            {
                // Replaces the instance held by the table; Value must be a JSON object whose
                // values are strings.
                Dictionary = JsonSerializer.Deserialize<Dictionary<string, string>>(Value);
            }
        }

        private async Task UpdateValue()
        {
            Value = JsonSerializer.Serialize(Dictionary);
            await ValueChanged.InvokeAsync(Value);
        }
    }
}
