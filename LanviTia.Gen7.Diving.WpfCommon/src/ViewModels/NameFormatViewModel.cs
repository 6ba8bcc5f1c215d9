/*
 * Pairs a NameFormat value with description and example text for display. Each setter goes through
 * ModelBase.SetProperty, and nothing here keeps the three values consistent with each other.
 */
#nullable enable

using LanviTia.CommonData.Enums;
using LanviTia.Gen7.Diving.Common.BaseClasses;

namespace LanviTia.Gen7.Diving.WpfCommon.ViewModels;

public class NameFormatViewModel : ModelBase
{
    private string? _formatDescription;
    private string? _formatExample;
    private NameFormat _nameFormat;

    public string? FormatDescription
    {
        get => _formatDescription;
        set => SetProperty(ref _formatDescription, value);
    }

    public string? FormatExample
    {
        get => _formatExample;
        set => SetProperty(ref _formatExample, value);
    }

    public NameFormat NameFormat
    {
        get => _nameFormat;
        set => SetProperty(ref _nameFormat, value);
    }
}
