using MahApps.Metro.Controls;

namespace LanviTia.Gen7.Swimming.WpfCommon.Controls;

// Kinds of hamburger menu entries that MainHamburgerDataTemplateSelector gives their own
// templates. They derive from HamburgerMenuItem, not HamburgerMenuIconItem, which the selector
// checks first and would otherwise claim them.

/// <summary>
/// An entry drawn with its icon and its label side by side (the selector's FarPadTemplate).
/// </summary>
public class HamburgerMenuLabeledIconItem : HamburgerMenuItem
{
}

/// <summary>
/// An entry drawn with two icons (the selector's DoubleIconTemplate).
/// </summary>
public class HamburgerMenuDoubleIconItem : HamburgerMenuItem
{
}

/// <summary>
/// An entry drawn with two lines of label (the selector's DoubleLabelTemplate).
/// </summary>
public class HamburgerMenuDoubleLabeledItem : HamburgerMenuItem
{
}
