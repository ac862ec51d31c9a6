namespace MelsaTra.Client.Components.Form.Views.Components;

using MelsaTra.Client.Components.Form.Views.Controls;
using MelsaTra.Contracts.Models.Form;
using Microsoft.AspNetCore.Components;

/// <summary>
///     Custom form to input the form fields.
/// </summary>
public class CustomForm : ComponentBase
{
    /// <summary>
    ///     List of form fields.
    /// </summary>
    [Parameter]
    public IEnumerable<FieldModel> Fields { get; set; }

    /// <summary>
    ///     Properties set in the form.
    /// </summary>
    [Parameter]
    public IDictionary<string, string> Properties { get; set; }

    /// <summary>
    ///     Properties changed event.
    /// </summary>
    [Parameter]
    public EventCallback<IDictionary<string, string>> PropertiesChanged { get; set; }

    /// <summary>
    ///     Gets a property value for a field.
    /// </summary>
    /// <param name="field">The field to get.</param>
    /// <returns>The value.</returns>
    public string? GetProperty(FieldModel field)
    {
        // Properties are keyed by field label, so two fields with the same label share one stored
        // value. A missing entry is seeded from the field default the first time it is read.
        if (!this.Properties.ContainsKey(field.Label))
        {
            // Called during rendering without awaiting, so the parent is notified of the default
            // while this form is still building its tree; the entry itself is set before the
            // task's first await, so the lookup below succeeds.
            this.SetProperty(field, field.DefaultValue);
        }

        return this.Properties[field.Label];
    }

    /// <summary>
    ///     Sets a property.
    /// </summary>
    /// <param name="field">The field of the property.</param>
    /// <param name="value">The new value.</param>
    /// <returns>Task</returns>
    public async Task SetProperty(FieldModel field, string? value)
    {
        // Writes into the dictionary the parent supplied, then passes the same instance back, so
        // the parent sees the change even before handling the callback.
        this.Properties[field.Label] = value;
        await this.PropertiesChanged.InvokeAsync(Properties);
    }

    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        // Fields must be set before rendering; a null list throws here. Controls are added in
        // field order with no key, so reordering fields reuses controls by position.
        foreach (FieldModel @field in Fields)
        {
            __builder.OpenComponent<CustomControl>(0);
            __builder.AddComponentParameter(1, "Type", @field.Type);
            __builder.AddComponentParameter(2, "Required", @field.Required);
            __builder.AddComponentParameter(3, "ReadOnly", @field.ReadOnly);
            __builder.AddComponentParameter(4, "Description", @field.Description);
            __builder.AddComponentParameter(5, "Options", @field.Options);
            __builder.AddComponentParameter(6, "Label", @field.Label);
            __builder.AddComponentParameter(7, "Value", GetProperty(field));
            // The lambda captures the loop variable, which in C# foreach is fresh per iteration,
            // so each control writes to its own field.
            __builder.AddComponentParameter(8, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.String>(this, async (prop) => await this.SetProperty(field, prop)));
            __builder.CloseComponent();
        }
    }
}
