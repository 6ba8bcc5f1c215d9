/*
 * Chooses between two data templates for an item: if the container is a FrameworkElement whose
 * TemplatedParent is a ComboBox, the item is shown in the combo box's own selection area and gets
 * SelectedItemTemplate; otherwise it gets ItemTemplate.
 */
using System.Windows;
using System.Windows.Controls;

namespace LanviTia.Gen7.Diving.WpfCommon.Helpers
{
	public class ComboBoxItemTemplateSelector : DataTemplateSelector
	{
		#region .: Public Properties :.

		public DataTemplate ItemTemplate
		{
			get;
			set;
		}

		public DataTemplate SelectedItemTemplate
		{
			get;
			set;
		}

		#endregion .: Public Properties :.

		#region .: Public Methods :.

		public override DataTemplate SelectTemplate(object item, DependencyObject container)
		{
			var isSelectedItem = false;
			// A null container, or one that is not a FrameworkElement, leaves the flag false and
			// falls through to ItemTemplate.
			var element = container as FrameworkElement;

			if(element != null)
			{
				var templateParent = element.TemplatedParent;

				if(templateParent != null)
				{
					if(templateParent is ComboBox)
					{
						isSelectedItem = true;
					}
				}
			}

			if(isSelectedItem)
			{
				return SelectedItemTemplate;
			}

			return ItemTemplate;
		}
		#endregion .: Public Methods :.
	}
}
