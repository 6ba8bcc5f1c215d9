/*
 * Offers the name formats a user can pick from and holds the chosen format and casing. The
 * constructor fills AvailableNameFormats with seven entries, each pairing a NameFormat value with
 * a localized description and example text from the CommonData resources. NameFormatViewModel is
 * the item type for that list. The selected NameFormat and NameCasing are separate properties that
 * nothing here ties to the list, so they start at their enum defaults until set.
 */
using System.Collections.Generic;
using LanviTia.Gen7.Swimming.Common.Properties;
using LanviTia.WpfHelpers.BaseClasses;
using LanviTia.CommonData;
using LanviTia.CommonData.Enums;

namespace LanviTia.Gen7.Swimming.WpfCommon.ViewModels;

public class NameFormattingViewModel : ConfirmationViewModelBase
{
    /// <summary>
    /// Built once in the constructor; the list itself is a plain List, so adding or removing items
    /// later raises no collection change notice.
    /// </summary>
    private List<NameFormatViewModel> _availableNameFormats;

    private NameCasing _nameCasing;
    private NameFormat _nameFormat;

    public NameFormattingViewModel()
    {
        Title = Resources.ConfigureNameFormatting;

        // The order of the Add calls below is the order in which the seven options appear in the
        // list, from last name only to last name with first initial.
        AvailableNameFormats = new List<NameFormatViewModel>();

        // last name only
        AvailableNameFormats.Add(new NameFormatViewModel
        {
            NameFormat = NameFormat.LastNameOnly,
            FormatDescription = CommonData.Properties.Resources.LastNameOnly,
            FormatExample = CommonData.Properties.Resources.LastNameOnlyExample
        });

        // first name only
        AvailableNameFormats.Add(new NameFormatViewModel
        {
            NameFormat = NameFormat.FirstNameOnly,
            FormatDescription = CommonData.Properties.Resources.FirstNameOnly,
            FormatExample = CommonData.Properties.Resources.FirstNameOnlyExample
        });

        // last name, first name   
        AvailableNameFormats.Add(new NameFormatViewModel
        {
            NameFormat = NameFormat.LastNameFirstName,
            FormatDescription = CommonData.Properties.Resources.LastNameFirstName,
            FormatExample = CommonData.Properties.Resources.LastNameFirstNameExample
        });
        
        // first name, last name   
        AvailableNameFormats.Add(new NameFormatViewModel
        {
            NameFormat = NameFormat.FirstNameLastName,
            FormatDescription = CommonData.Properties.Resources.FirstNameLastName,
            FormatExample = CommonData.Properties.Resources.FirstNameLastNameExample
        });
        
        //first name Init, lastname
        AvailableNameFormats.Add(new NameFormatViewModel()
        {
            NameFormat = NameFormat.FirstInitLastName,
            FormatDescription = CommonData.Properties.Resources.FirstInitLastName,
            FormatExample = CommonData.Properties.Resources.FirstInitLastNameExample
        });

        //first name, last name init
        AvailableNameFormats.Add(new NameFormatViewModel()
        {
            NameFormat = NameFormat.FirstNameLastInit,
            FormatDescription = CommonData.Properties.Resources.FirstNameLastInit,
            FormatExample = CommonData.Properties.Resources.FirstNameLastNameInitExample
        });

        //last name, first name init
        AvailableNameFormats.Add(new NameFormatViewModel()
        {
            NameFormat = NameFormat.LastNameFirstInit,
            FormatDescription = CommonData.Properties.Resources.LastNameFirstInit,
            FormatExample = CommonData.Properties.Resources.LastNameFirstNameInitExample
        });
    }

    public List<NameFormatViewModel> AvailableNameFormats {
        get => _availableNameFormats;
        set => SetProperty(ref _availableNameFormats, value);
    }

    /// <summary>
    /// Stored as given; this class offers no list of casings to pick from.
    /// </summary>
    public NameCasing NameCasing {
        get => _nameCasing;
        set => SetProperty(ref _nameCasing, value);
    }

    /// <summary>
    /// Not checked against AvailableNameFormats, so any NameFormat value can be stored, including
    /// one with no matching entry.
    /// </summary>
    public NameFormat NameFormat {
        get => _nameFormat;
        set => SetProperty(ref _nameFormat, value);
    }
}

/// <summary>
/// One selectable option: the enum value plus the text describing it and an example, each raising
/// change notification when set.
/// </summary>
public class NameFormatViewModel : Common.BaseClasses.ModelBase {
    private string _formatDescription;

    private string _formatExample;

    private NameFormat _nameFormat;

    public string FormatDescription {
        get => _formatDescription;
        set => SetProperty(ref _formatDescription, value);
    }

    public string FormatExample {
        get => _formatExample;
        set => SetProperty(ref _formatExample, value);
    }

    public NameFormat NameFormat {
        get => _nameFormat;
        set => SetProperty(ref _nameFormat, value);
    }
}
