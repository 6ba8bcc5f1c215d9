// Stand-in for the display host's input UI types (Welvanix.DisplayLink.Interfaces.Inputs, part of
// the host program, which is not ours): the option panel base and the repeat pattern of a template
// item.
using System;
using System.Windows.Forms;
using Welvanix.DisplayLink.Interfaces.DataInput;

namespace Welvanix.DisplayLink.Interfaces.Inputs
{
    /// <summary>
    /// A page of the host's options dialog, supplied by a plug-in. The host saves or reverts it
    /// and listens to SettingsChangedEvent to enable its Apply button.
    /// </summary>
    public abstract class OptionPanel : UserControl
    {
        public event EventHandler<BooleanEventArgs> SettingsChangedEvent;

        public abstract bool SettingsChanged { get; set; }

        public abstract void SaveSettings();

        public abstract void RevertSettings();

        protected void InvokeOnSettingsChanged(object sender, BooleanEventArgs e)
        {
            SettingsChangedEvent?.Invoke(sender ?? this, e);
        }
    }

    public enum RepeatMode
    {
        None,
        Varying,
        ByDigitOffset,
        ByModule
    }

    /// <summary>
    /// How a template item repeats (e.g. one per lane): not at all, by a digit offset or by module.
    /// </summary>
    public class RepeatPattern
    {
        public RepeatMode RepeatMode { get; set; }

        public int? DigitOffset { get; set; }
    }
}
