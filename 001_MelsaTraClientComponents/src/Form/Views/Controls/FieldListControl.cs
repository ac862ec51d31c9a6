/*
 * Edits a list of form fields that is kept as JSON text in the inherited string Value. The list is
 * parsed from Value whenever parameters are set, shown in a FieldTable, and after each table edit
 * the new list is serialized back to JSON and reported through ValueChanged.
 */
namespace MelsaTra.Client.Components.Form.Views.Controls;

using MelsaTra.Client.Components.Form.Views.Components;
using MelsaTra.Contracts.Models.Form;
using System.Text.Json;

/// <summary>
///     Contrl for an list of fields.
/// </summary>
public class FieldListControl : BaseControl
{
    /// <summary>
    /// Starts empty, so a control that receives no value first reports "[]".
    /// </summary>
    private List<FieldModel> Fields = [];

    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<FieldTable>(0);
        __builder.AddComponentParameter(1, "Required", Required);
        // ReadOnly disables the table instead of being passed through as a read-only flag.
        __builder.AddComponentParameter(2, "Disabled", ReadOnly);
        __builder.AddComponentParameter(3, "HelperText", Description);
        __builder.AddComponentParameter(4, "Label", Label);
        __builder.AddComponentParameter(5, "Fields", Fields);
        // The table reports edits through this callback; an edit hands a new list, which UpdateValue
        // keeps before serializing it.
        __builder.AddComponentParameter(6, "FieldsChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Collections.Generic.List<MelsaTra.Contracts.Models.Form.FieldModel>>(this, UpdateValue));
        __builder.CloseComponent();
    }

    protected override async Task OnParametersSetAsync()
    {
        // An empty or null Value is replaced by the current list's JSON and sent to the parent, so
        // the parent holds parseable text from the start.
        if (string.IsNullOrEmpty(this.Value))
        {
            await this.UpdateValue();
        }
        else
        {
            // Rebuilding the list on each parameter set keeps the table in step with the parent's
            // Value.
            this.Fields = JsonSerializer.Deserialize<List<FieldModel>>(this.Value);
        }
    }

    private async Task UpdateValue(List<FieldModel>? fields = null)
    {
        // Called with no argument, the current list is kept and only serialized again.
        this.Fields = fields ?? this.Fields;
        this.Value = JsonSerializer.Serialize<List<FieldModel>>(this.Fields);
        await this.ValueChanged.InvokeAsync(this.Value);
    }
}
