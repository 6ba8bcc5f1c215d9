/*
 * Chooses a hamburger menu item's data template from the item's runtime type. Each of the four
 * menu item types maps to one of the template properties; anything else gets DefaultTemplate.
 */
using LanviTia.Gen7.Swimming.WpfCommon.Controls;
using MahApps.Metro.Controls;
using System.Windows;
using System.Windows.Controls;

namespace LanviTia.Gen7.Swimming.WpfCommon.Helpers {
    public class MainHamburgerDataTemplateSelector : DataTemplateSelector
    {
        public DataTemplate? DefaultTemplate { get; set; }
        public DataTemplate? DoubleIconTemplate { get; set; }
        public DataTemplate? DoubleLabelTemplate { get; set; }
        public DataTemplate? FarPadTemplate { get; set; }
        public DataTemplate? IconTemplate { get; set; }

        public override DataTemplate? SelectTemplate(object? item, DependencyObject container)
        {
            // Null or unmatched items keep DefaultTemplate. A matched type whose property is unset
            // returns null rather than falling back.
            DataTemplate? selectedTemplate = DefaultTemplate;

            // Checks run top to bottom and stop at the first match, so an item matching more than
            // one type gets the earlier template.
            if (item is HamburgerMenuIconItem)
            {
                selectedTemplate = IconTemplate;
            }
            else if (item is HamburgerMenuLabeledIconItem)
            {
                // Labeled icon items take FarPadTemplate, not a label-named template.
                selectedTemplate = FarPadTemplate;
            }
            else if (item is HamburgerMenuDoubleIconItem)
            {
                selectedTemplate = DoubleIconTemplate;
            }
            else if (item is HamburgerMenuDoubleLabeledItem)
            {
                selectedTemplate = DoubleLabelTemplate;
            }

            return selectedTemplate;
        }
    }
}
