/*
 * Dialog for creating or editing a form field definition: its label, control type, select options,
 * default value, description, and read-only and required flags. OnParametersSet hands the cascaded
 * dialog instance and the Field parameter to the view model, and every input then reads from and
 * writes to ViewModel.Field. The content is a MudForm checked by the view model's validator, and
 * its reference is captured into ViewModel.Form. Picking a type re-renders the grid: a select type
 * adds an options table, and any type adds a default-value editor built from that control. Cancel
 * and Add run the view model's commands.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using MelsaTra.Client.Core.MVVM.Abstraction;
using MelsaTra.Client.Core.MVVM.Extensions;
using MelsaTra.Client.Components.Form.ViewModels.Dialogs;
using MelsaTra.Client.Components.Form.Views.Components;
using MelsaTra.Client.Components.Form.Views.Controls;
using MelsaTra.Contracts.Models.Form;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;

namespace MelsaTra.Client.Components.Form.Views.Dialogs
{
    public partial class UpsertField : ViewBase<UpsertFieldViewModel>
    {
        [CascadingParameter] protected MudDialogInstance MudDialog { get; set; }

        /// <summary>
        /// Must be non-null for any inputs to render, because RenderFieldContent returns early
        /// otherwise.
        /// </summary>
        [Parameter] public FieldModel Field { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenComponent<MudBlazor.MudDialog>(0);
            // FirstChild puts focus on the first focusable element, which is the Label text field.
            __builder.AddComponentParameter(1, "DefaultFocus", DefaultFocus.FirstChild);
            __builder.AddComponentParameter(2, "Gutters", false);
            __builder.AddComponentParameter(3, "DialogContent", (RenderFragment)RenderDialogContent);
            __builder.CloseComponent();
        }

        protected override void OnParametersSet()
        {
            // Runs on every parameter update, so a new Field from the parent replaces the one the
            // view model held. It runs before rendering, and that order matters because
            // RenderDialogContent reads ViewModel.Field.
            ViewModel.DialogInstance = MudDialog;
            ViewModel.Field = Field;
        }

        /// <summary>
        /// The form validates the field with the view model's validator, and hands itself to the
        /// view model so Save can run that validation.
        /// </summary>
        private void RenderDialogContent(RenderTreeBuilder __builder)
        {
            __builder.OpenComponent<MudForm>(4);
            __builder.AddComponentParameter(5, "Model", ViewModel.Field);
            __builder.AddComponentParameter(6, "Validation", ViewModel.Validator.ValidateValue);
            __builder.AddComponentParameter(7, "ChildContent", (RenderFragment)RenderFieldContent);
            // ViewModel.Form is assigned only once the form has rendered.
            __builder.AddComponentReferenceCapture(8, SetFormReference);
            __builder.CloseComponent();
        }

        private void RenderFieldContent(RenderTreeBuilder __builder)
        {
            // Without a field the form shows nothing, not even the Cancel and Add buttons.
            if (ViewModel.Field == null)
            {
                return;
            }

            __builder.OpenComponent<MudContainer>(8);
            // Content taller than the viewport minus 250px scrolls inside the dialog rather than
            // growing it.
            __builder.AddComponentParameter(9, "Class", "overflow-y-auto");
            __builder.AddComponentParameter(10, "Style", "max-height:calc(100vh - 250px)");
            __builder.AddComponentParameter(11, "ChildContent", (RenderFragment)(__builder2 => {
        __builder2.OpenComponent<MudGrid>(12);
        __builder2.AddComponentParameter(13, "ChildContent", (RenderFragment)(__builder3 => {
            __builder3.OpenComponent<MudItem>(14);
            __builder3.AddComponentParameter(15, "xs", 12);
            __builder3.AddComponentParameter(16, "ChildContent", (RenderFragment)(__builder4 => {
                __builder4.OpenComponent<MudTextField<string>>(17);
                // For binds validation and its messages to Field.Label; with Required set, the
                // form rejects an empty label.
                __builder4.AddComponentParameter(18, "For", (Expression<Func<string>>)(() => ViewModel.Field.Label));
                __builder4.AddComponentParameter(19, "Required", true);
                // Immediate pushes each keystroke into the model instead of waiting for blur.
                __builder4.AddComponentParameter(20, "Immediate", true);
                __builder4.AddComponentParameter(21, "Label", ViewModel.Localizer["Label"].Value);
                __builder4.AddComponentParameter(22, "Variant", Variant.Outlined);
                __builder4.AddComponentParameter(23, "Value", ViewModel.Field.Label);
                // Each lambda writes into the model. Because the callback targets this component,
                // the component re-renders afterwards, so the type-dependent sections below
                // refresh.
                __builder4.AddComponentParameter(24, "ValueChanged", EventCallback.Factory.Create<string>(this, value => ViewModel.Field.Label = value));
                __builder4.CloseComponent();
            }));
            __builder3.CloseComponent();

            __builder3.OpenComponent<MudItem>(26);
            __builder3.AddComponentParameter(27, "xs", 12);
            __builder3.AddComponentParameter(28, "ChildContent", (RenderFragment)(__builder4 => {
                __builder4.OpenComponent<MudSelect<string>>(29);
                __builder4.AddComponentParameter(30, "Label", ViewModel.Localizer["Type"].Value);
                __builder4.AddComponentParameter(31, "For", (Expression<Func<string>>)(() => ViewModel.Field.Type));
                __builder4.AddComponentParameter(32, "Variant", Variant.Outlined);
                __builder4.AddComponentParameter(33, "Required", true);
                __builder4.AddComponentParameter(34, "AnchorOrigin", Origin.BottomCenter);
                __builder4.AddComponentParameter(35, "Value", ViewModel.Field.Type);
                __builder4.AddComponentParameter(36, "ValueChanged", EventCallback.Factory.Create<string>(this, value => ViewModel.Field.Type = value));
                __builder4.AddComponentParameter(37, "ChildContent", (RenderFragment)(__builder5 => {
                    // Each entry's key is the text shown, and its value is what Field.Type stores.
                    foreach (KeyValuePair<string, string> fieldType in ViewModel.FieldTypes)
                    {
                        __builder5.OpenComponent<MudSelectItem<string>>(38);
                        __builder5.AddComponentParameter(39, "Value", fieldType.Value);
                        __builder5.AddComponentParameter(40, "ChildContent", (RenderFragment)(__builder6 => {
                            __builder6.AddContent(41, fieldType.Key);
                        }));
                        // Keyed by display text so Blazor matches items across renders; the keys
                        // must be distinct.
                        __builder5.SetKey(fieldType.Key);
                        __builder5.CloseComponent();
                    }
                }));
                __builder4.CloseComponent();
            }));
            __builder3.CloseComponent();

            // Type holds a full type name, so only the SelectControl entry shows the options
            // table. Switching to another type hides the table but leaves Field.Options as it was.
            if (ViewModel.Field.Type == typeof(SelectControl).FullName)
            {
                __builder3.OpenComponent<DictionaryTable>(42);
                __builder3.AddComponentParameter(43, "Label", "Select Options");
                __builder3.AddComponentParameter(44, "Items", ViewModel.Field.Options);
                // The new dictionary also reaches the default-value editor below in the same
                // re-render, so a select default can choose from newly added options.
                __builder3.AddComponentParameter(45, "ItemsChanged", EventCallback.Factory.Create<IDictionary<string, string>>(this, value => ViewModel.Field.Options = value));
                __builder3.CloseComponent();
            }

            // Shown once a type is picked. CustomControl resolves the name in its own assembly and
            // renders nothing when the name does not resolve.
            if (ViewModel.Field.Type != null)
            {
                __builder3.OpenComponent<MudItem>(46);
                __builder3.AddComponentParameter(47, "xs", 12);
                __builder3.AddComponentParameter(48, "ChildContent", (RenderFragment)(__builder4 => {
                    __builder4.OpenComponent<CustomControl>(49);
                    // Required is not passed, so the editor always treats the default as optional;
                    // a checkbox, for example, offers the unset state.
                    __builder4.AddComponentParameter(50, "Type", ViewModel.Field.Type);
                    __builder4.AddComponentParameter(51, "Label", ViewModel.Localizer["Default Value"].Value);
                    __builder4.AddComponentParameter(52, "Options", ViewModel.Field.Options);
                    // DefaultValue keeps whatever string the chosen control produces, e.g. "True"
                    // from CheckBoxControl or "{}" from an empty DictionaryControl. After a type
                    // change the new control parses the old string, so "True" shows as 0 in
                    // DecimalControl.
                    __builder4.AddComponentParameter(53, "Value", ViewModel.Field.DefaultValue);
                    __builder4.AddComponentParameter(54, "ValueChanged", EventCallback.Factory.Create<string>(this, value => ViewModel.Field.DefaultValue = value));
                    __builder4.CloseComponent();
                }));
                __builder3.CloseComponent();
            }

            __builder3.OpenComponent<MudItem>(55);
            __builder3.AddComponentParameter(56, "xs", 12);
            __builder3.AddComponentParameter(57, "ChildContent", (RenderFragment)(__builder4 => {
                __builder4.OpenComponent<MudTextField<string>>(58);
                __builder4.AddComponentParameter(59, "For", (Expression<Func<string>>)(() => ViewModel.Field.Description));
                __builder4.AddComponentParameter(60, "Immediate", true);
                __builder4.AddComponentParameter(61, "Label", ViewModel.Localizer["Description"].Value);
                __builder4.AddComponentParameter(62, "Variant", Variant.Outlined);
                __builder4.AddComponentParameter(63, "Value", ViewModel.Field.Description);
                __builder4.AddComponentParameter(64, "ValueChanged", EventCallback.Factory.Create<string>(this, value => ViewModel.Field.Description = value));
                __builder4.CloseComponent();
            }));
            __builder3.CloseComponent();

            __builder3.OpenComponent<MudItem>(66);
            __builder3.AddComponentParameter(67, "xs", 12);
            __builder3.AddComponentParameter(68, "ChildContent", (RenderFragment)(__builder4 => {
                __builder4.OpenComponent<MudCheckBox<bool>>(69);
                __builder4.AddComponentParameter(70, "Color", Color.Primary);
                __builder4.AddComponentParameter(71, "Label", ViewModel.Localizer["ReadOnly"].Value);
                // A plain two-state checkbox, unlike CheckBoxControl, since the flag is a bool.
                __builder4.AddComponentParameter(72, "Value", ViewModel.Field.ReadOnly);
                __builder4.AddComponentParameter(73, "ValueChanged", EventCallback.Factory.Create<bool>(this, value => ViewModel.Field.ReadOnly = value));
                __builder4.CloseComponent();
            }));
            __builder3.CloseComponent();

            __builder3.OpenComponent<MudItem>(75);
            __builder3.AddComponentParameter(76, "xs", 12);
            __builder3.AddComponentParameter(77, "ChildContent", (RenderFragment)(__builder4 => {
                __builder4.OpenComponent<MudCheckBox<bool>>(78);
                __builder4.AddComponentParameter(79, "Color", Color.Primary);
                __builder4.AddComponentParameter(80, "Label", ViewModel.Localizer["Required"].Value);
                // Only records the flag on the definition; the default-value editor above is not
                // told about it.
                __builder4.AddComponentParameter(81, "Value", ViewModel.Field.Required);
                __builder4.AddComponentParameter(82, "ValueChanged", EventCallback.Factory.Create<bool>(this, value => ViewModel.Field.Required = value));
                __builder4.CloseComponent();
            }));
            __builder3.CloseComponent();

            __builder3.OpenComponent<MudItem>(84);
            __builder3.AddComponentParameter(85, "xs", 12);
            // Right-aligns the two buttons; ml-2 on the second spaces Add from Cancel.
            __builder3.AddComponentParameter(86, "Class", "d-flex justify-end");
            __builder3.AddComponentParameter(87, "ChildContent", (RenderFragment)(__builder4 => {
                __builder4.OpenComponent<MudButton>(88);
                // Commands get a null parameter; whether cancelling or saving goes ahead, and
                // whether the dialog closes, is decided by the view model.
                __builder4.AddComponentParameter(89, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ViewModel.CancelCommand.HandleExecute(null)));
                __builder4.AddComponentParameter(90, "ChildContent", (RenderFragment)(__builder5 => {
                    __builder5.AddContent(91, ViewModel.Localizer["Cancel"].Value);
                }));
                __builder4.CloseComponent();

                __builder4.OpenComponent<MudButton>(93);
                __builder4.AddComponentParameter(94, "class", "ml-2");
                __builder4.AddComponentParameter(95, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ViewModel.SaveCommand.HandleExecute(null)));
                __builder4.AddComponentParameter(96, "Variant", Variant.Filled);
                __builder4.AddComponentParameter(97, "Color", Color.Primary);
                __builder4.AddComponentParameter(98, "ChildContent", (RenderFragment)(__builder5 => {
                    __builder5.AddContent(99, ViewModel.Localizer["Add"].Value);
                }));
                __builder4.CloseComponent();
            }));
            __builder3.CloseComponent();
        }));
        __builder2.CloseComponent();
    }));
            __builder.CloseComponent();
        }

        /// <summary>
        /// The reference capture passes the component as object; the cast holds because the capture
        /// is attached to a MudForm.
        /// </summary>
        private void SetFormReference(object value)
        {
            ViewModel.Form = (MudForm)value;
        }
    }
}
