/*
 * Pairs a library's name with its license text, both raising change notification through the
 * ModelBase SetProperty.
 */
using LanviTia.Gen7.Swimming.Common.BaseClasses;

namespace LanviTia.Gen7.Swimming.WpfCommon.ViewModels;

public class LibraryLicenseViewModel : ModelBase
{
    private string _libraryName;
    private string _licenseText;

    public string LibraryName {
        get => _libraryName;
        set => SetProperty(ref _libraryName, value);
    }

    public string LicenseText {
        get => _licenseText;
        set => SetProperty(ref _licenseText, value);
    }
}
