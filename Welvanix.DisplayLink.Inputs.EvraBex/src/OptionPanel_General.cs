using Welvanix.DisplayLink.CentralCore;
using Welvanix.DisplayLink.Inputs.EvraBex.Interfaces;
using Welvanix.DisplayLink.Interfaces.DataInput;
using Welvanix.DisplayLink.Interfaces.Inputs;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Welvanix.DisplayLink.Inputs.EvraBex
{
    internal class OptionPanel_General : OptionPanel
    {
        private DisplayLinkCore dlc;

        // Allow the owning object to access our data.
        private EvraBexInput Owner;

        // Keep track of whether or not any settings have been changed 
        // in the dialog form that hasn't been reflected in the underlying
        // program yet.
        private bool settingsChanged;

        private IContainer components;

        /// <summary>
        /// Designer generated init, then user init/setup.
        /// </summary>
        /// <param name="owner">The owning object, in this case an instance of the EvraBexInput class.</param>
        public OptionPanel_General(EvraBexInput owner)
        {
            Owner = owner;

            // This does all of the basic graphical setup from the designer.
            InitializeComponent();

            dlc = DisplayLinkCore.GetDisplayLinkCore();

            // Get the current settings from the underlying program.
            RevertSettings();

            // In demo mode every button, dropdown and check box on this panel and its nested
            // children is disabled, so nothing can be changed. Other controls such as labels stay
            // enabled.
            if (dlc.DemoMode)
            {
                // Evaluate all controls recursively and disable any controls like buttons or dropdown list boxes
                foreach (var control in GetSelfAndChildrenRecursive(this))
                {
                    if (control is Button || control is ComboBox || control is CheckBox)
                    {
                        control.Enabled = false;
                    }
                }
            }
        }

        /// <summary>
        /// Each child's descendants are listed before the child, and the parent comes last. The
        /// given control is always part of the result.
        /// </summary>
        public IEnumerable<Control> GetSelfAndChildrenRecursive(Control parent)
        {
            var controls = new List<Control>();

            foreach (Control control in parent.Controls)
            {
                controls.AddRange(GetSelfAndChildrenRecursive(control));
            }

            controls.Add(parent);

            return controls;
        }

        /// <summary>
        /// SettingsChanged indicates whether or not the user has changed any settings
        /// that have not yet been saved. This is true after the user makes any changes
        /// and false after you call SaveSettings() or RevertSettings().
        /// </summary>
        public override bool SettingsChanged
        {
            get 
            { 
                return settingsChanged; 
            }
            set 
            { 
                settingsChanged = value;
                // The event fires on every assignment, even when the value does not change. Save
                // and Revert therefore always report false to the host.
                base.InvokeOnSettingsChanged(null, new BooleanEventArgs(settingsChanged));
            }
        }

        /// <summary>
        /// Sets SettingsChanged = false to indicate the settings are no longer pending.
        /// </summary>
        public override void SaveSettings()
        {
            SettingsChanged = false;
        }

        /// <summary>
        /// Sets SettingsChanged = false to indicate the settings are no longer pending.
        /// </summary>
        public override void RevertSettings()
        {
            SettingsChanged = false;
        }

        protected override void Dispose(bool disposing)
        {
            // Designer components are disposed only on an explicit Dispose, not during
            // finalization.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.Name = "OptionPanel_General";
            this.Size = new Size(560, 325);
            this.ResumeLayout(false);
        }
    }
}
