/*
 * Reverts text changes in an editable combo box's text field when no key press came just before
 * them, so the last typed text survives changes from selection or completion.
 */
using System.Windows.Controls;

namespace LanviTia.Gen7.Swimming.WpfCommon.Controls;

public class NoAutoCompleteComboBox : ComboBox
{
    public override void OnApplyTemplate()
    {
        TextBox? tbx = GetTemplateChild("PART_EditableTextBox") as TextBox;
        if (tbx != null)
        {
            tbx.PreviewKeyDown += (o, e) => {
                // Only the next text change after a key press is kept, because the flag is cleared
                // once that change is recorded.
                needsUpdate = true;
            };
            tbx.TextChanged += (o, e) => {
                if (needsUpdate)
                {
                    myValue = tbx.Text;
                    needsUpdate = false;
                }
                else
                {
                    tbx.Text = myValue;
                }
            };
        }

        base.OnApplyTemplate();
    }

    private string myValue;
    private bool needsUpdate;
}
