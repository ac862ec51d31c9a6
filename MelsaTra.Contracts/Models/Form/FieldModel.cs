using System.ComponentModel;

namespace MelsaTra.Contracts.Models.Form;

/// <summary>
/// A field definition: Type is the full name of the control that edits it, and every value,
/// the default included, is kept as text.
/// </summary>
public class FieldModel : INotifyPropertyChanged
{
    private string? _type;

    public event PropertyChangedEventHandler? PropertyChanged;

    public string Label { get; set; } = string.Empty;

    public string? Description { get; set; }

    public string? Type
    {
        get => _type;
        set
        {
            if (_type == value) return;
            _type = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Type)));
        }
    }

    public string? DefaultValue { get; set; }

    public bool Required { get; set; }

    public bool ReadOnly { get; set; }

    public IDictionary<string, string> Options { get; set; } = new Dictionary<string, string>();

    public FieldModel Clone() => new()
    {
        Label = Label,
        Description = Description,
        _type = _type,
        DefaultValue = DefaultValue,
        Required = Required,
        ReadOnly = ReadOnly,
        Options = new Dictionary<string, string>(Options)
    };
}
