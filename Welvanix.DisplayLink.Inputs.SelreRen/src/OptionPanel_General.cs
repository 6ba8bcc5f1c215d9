/*
 * Provides an options panel for up to five serial timer connections. Each row pairs an enable
 * toggle with a COM port list, a protocol list and a port configuration button. RevertSettings
 * copies the "SelreRen" config values into the rows, and SaveSettings writes the rows back and
 * then asks the owning input to reinitialize its COM ports. Rows are reached by joining control
 * names such as "ComboTimer3" with the slot number, so the designer names and the config key
 * pattern both depend on the 1 to 5 numbering. Change handlers set SettingsChanged, whose setter
 * raises the base class change event, and both loading and saving clear it at the end.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO.Ports;
using System.Windows.Forms;
using Welvanix.DisplayLink.CentralCore;
using Welvanix.DisplayLink.Interfaces.DataInput;


namespace Welvanix.DisplayLink.Inputs.SelreRen
{
    /// <summary>
    /// Implements the OptionPanel contract by overriding SaveSettings, RevertSettings and
    /// SettingsChanged.
    /// </summary>
    internal class OptionPanel_General : Interfaces.Inputs.OptionPanel
    {
        /// <summary>
        /// Core instance fetched in the constructor. Its Config holds every value this panel loads
        /// and saves, and its DemoMode flag locks the inputs.
        /// </summary>
        private DisplayLinkCore dlc;
        /// <summary>
        /// Owning input. SaveSettings calls its ReinitializeComPorts once all five rows are stored.
        /// </summary>
        private SelreRenInput Owner;
        /// <summary>
        /// Backing field for SettingsChanged. Assign through the property so the change event
        /// fires.
        /// </summary>
        private bool settingsChanged;
        
        #region Constructors
        /// <summary>
        /// InitializeComponent must run before RevertSettings, which finds the row controls by
        /// name. dlc must also be set first, because RevertSettings reads dlc.Config. In demo mode
        /// every button, combo box and checkbox is disabled after loading, so the stored values
        /// stay visible but cannot be edited.
        /// </summary>
        public OptionPanel_General(SelreRenInput owner)
        {
            Owner = owner;
            InitializeComponent();
            dlc = DisplayLinkCore.GetDisplayLinkCore();

            RevertSettings();
            if (dlc.DemoMode)
            {
                foreach (Control controlItem in GetSelfAndChildrenRecursive(this))
                {
                    if (controlItem is Button || controlItem is ComboBox || controlItem is CheckBox)
                    {
                        controlItem.Enabled = false;
                    }
                }
            }
        }
        /// <summary>
        /// Walks the tree depth first and adds each parent after its children, so the panel itself
        /// comes last. For this panel the list holds the 25 row controls, then groupBox1, then the
        /// panel: 27 entries.
        /// </summary>
        public IEnumerable<Control> GetSelfAndChildrenRecursive(Control parent)
        {
            List<Control> controlList = new List<Control>();

            foreach (Control child in parent.Controls)
            {
                controlList.AddRange(GetSelfAndChildrenRecursive(child));
            }

            controlList.Add(parent);
            return controlList;
        }
        #endregion

        /// <summary>
        /// The setter raises the change event on every assignment, even when the value does not
        /// change.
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
                InvokeOnSettingsChanged(null, new BooleanEventArgs(settingsChanged));
            }
        }

        #region Event Handlers

        #region OptionPanel_GeneralSettings Event Handlers
        /// <summary>
        /// Reads each row by its composed control names and stores the port text, protocol text and
        /// enabled flag under keys such as "WELVANIX Timer 2 Port". A port list with nothing
        /// selected yields empty text, which is stored as is.
        /// </summary>
        public override void SaveSettings()
        {
            for (int x = 1; x <= 5; x++)
            {
                string t = Controls.Find(string.Format("ComboTimer{0}", x), true)[0].Text;
                dlc.Config.SetValue("SelreRen", string.Format(CultureInfo.InvariantCulture, "WELVANIX Timer {0} Port", x), t);

                string u = Controls.Find(string.Format("ComboBoxProtocol{0}", x), true)[0].Text;
                dlc.Config.SetValue("SelreRen", string.Format(CultureInfo.InvariantCulture, "WELVANIX Timer {0} Protocol", x), u);

                if (((CheckBox)Controls.Find(string.Format("CheckboxTimer{0}", x), true)[0]).Checked)
                {
                    dlc.Config.SetValue("SelreRen", string.Format(CultureInfo.InvariantCulture, "WELVANIX Timer {0} Enabled", x), true);
                }
                else
                {
                    dlc.Config.SetValue("SelreRen", string.Format(CultureInfo.InvariantCulture, "WELVANIX Timer {0} Enabled", x), false);
                }
            }

            // Runs after the loop so the owner sees all five rows at once.
            Owner.ReinitializeComPorts();

            // Clearing the flag after a save tells listeners that the rows now match the config.
            SettingsChanged = false;
        }

        /// <summary>
        /// Defaults apply when a key is missing: empty port, disabled, and protocol "Direct".
        /// </summary>
        public override void RevertSettings()
        {
            for (int x = 1; x <= 5; x++)
            {
                string s = dlc.Config.GetValue("SelreRen", string.Format(CultureInfo.InvariantCulture, "WELVANIX Timer {0} Port", x), string.Empty);
                bool c = dlc.Config.GetValue("SelreRen", string.Format(CultureInfo.InvariantCulture, "WELVANIX Timer {0} Enabled", x), false);
                string u = dlc.Config.GetValue("SelreRen", string.Format(CultureInfo.InvariantCulture, "WELVANIX Timer {0} Protocol", x), "Direct");

                //Calling the dropdown handler fills the com port menu of this timer.
                comboBox1_DropDown(Controls.Find(string.Format("ComboTimer{0}", x), true)[0], new EventArgs());
                // The port list was just refilled by the call above, so the stored name can match
                // an item that is present. Setting Text can also trigger the index-change handler.
                Controls.Find(string.Format("ComboTimer{0}", x), true)[0].Text = s;
                Controls.Find(string.Format("ComboBoxProtocol{0}", x), true)[0].Text = u;

                // Enabled states are set here directly because CheckedChanged fires only when the
                // checked value actually changes. The handler therefore cannot be relied on when
                // the box is already in the stored state.
                if (c == true)
                {
                    ((CheckBox)Controls.Find(string.Format("CheckboxTimer{0}", x), true)[0]).Checked = true;
                    Controls.Find(string.Format("ComboTimer{0}", x), true)[0].Enabled = true;
                    Controls.Find(string.Format("ComboBoxProtocol{0}", x), true)[0].Enabled = true;
                    // The config button follows the protocol: index 0 ("Direct") disables it and
                    // index 1 ("WA-2") enables it.
                    Controls.Find(string.Format("ButtonConfig{0}", x), true)[0].Enabled = ((ComboBox)Controls.Find(string.Format("ComboBoxProtocol{0}", x), true)[0]).SelectedIndex > 0;
                }
                else
                {
                    ((CheckBox)Controls.Find(string.Format("CheckboxTimer{0}", x), true)[0]).Checked = false;
                    Controls.Find(string.Format("ComboTimer{0}", x), true)[0].Enabled = false;
                    Controls.Find(string.Format("ComboBoxProtocol{0}", x), true)[0].Enabled = false;
                    Controls.Find(string.Format("ButtonConfig{0}", x), true)[0].Enabled = false;
                }
            }

            // Setting Checked and Text above can run handlers that set SettingsChanged to true.
            // Clearing it here keeps a fresh load from looking like an edit.
            SettingsChanged = false;
        }
        #endregion
        #region Checkboxes 
        
        /// <summary>
        /// Shared DropDown handler for all five port lists. RevertSettings also calls it to fill a
        /// list before applying the stored value. It keeps the current text, refills the list from
        /// SerialPort.GetPortNames and reselects by text. With "COM3" selected and COM1 and COM3
        /// now present, index 1 is selected; if COM3 is gone, IndexOf gives -1 and the selection is
        /// cleared.
        /// </summary>
        private void comboBox1_DropDown(object sender, EventArgs e)
        {

            ComboBox control = sender as ComboBox;
            string t = control.Text;
            control.Items.Clear();

            //Populates comboboxes with available com ports.
            foreach (string s in SerialPort.GetPortNames())
            {
                control.Items.Add(s);
            }

            control.SelectedIndex = control.Items.IndexOf(t);
        }

        /// <summary>
        /// Slot 1 toggle. It marks the settings changed and enables or disables the row's label and
        /// lists to match. It keeps the config button tied to a protocol other than Direct, and
        /// relabels the toggle with the action the next click performs.
        /// </summary>
        private void CheckboxTimer1_CheckedChanged(object sender, EventArgs e)
        {
            SettingsChanged = true;
            //Toggle the enabled status of the comboboxes on the form.
            if ((sender as CheckBox).Checked == true)
            {
                LabelTimer1.Enabled = true;
                ComboTimer1.Enabled = true;
                ComboBoxProtocol1.Enabled = true;
                ButtonConfig1.Enabled = ComboBoxProtocol1.SelectedIndex > 0;
                (sender as CheckBox).Text = "Click To Disable";
            }
            else
            {
                LabelTimer1.Enabled = false;
                ComboTimer1.Enabled = false;
                ComboBoxProtocol1.Enabled = false;
                ButtonConfig1.Enabled = false;
                (sender as CheckBox).Text = "Click To Enable";
            }
        }

        /// <summary>
        /// Same row toggling for slot 2.
        /// </summary>
        private void CheckboxTimer2_CheckedChanged(object sender, EventArgs e)
        {
            SettingsChanged = true;
            //Toggle the enabled status of the comboboxes on the form.
            if ((sender as CheckBox).Checked == true)
            {
                LabelTimer2.Enabled = true;
                ComboTimer2.Enabled = true;
                ComboBoxProtocol2.Enabled = true;
                ButtonConfig2.Enabled = ComboBoxProtocol2.SelectedIndex > 0;
                (sender as CheckBox).Text = "Click To Disable";
            }
            else
            {
                LabelTimer2.Enabled = false;
                ComboTimer2.Enabled = false;
                ComboBoxProtocol2.Enabled = false;
                ButtonConfig2.Enabled = false;
                (sender as CheckBox).Text = "Click To Enable";
            }
        }

        /// <summary>
        /// Same row toggling for slot 3.
        /// </summary>
        private void CheckboxTimer3_CheckedChanged(object sender, EventArgs e)
        {
            SettingsChanged = true;
            //Toggle the enabled status of the comboboxes on the form.
            if ((sender as CheckBox).Checked == true)
            {
                LabelTimer3.Enabled = true;
                ComboTimer3.Enabled = true;
                ComboBoxProtocol3.Enabled = true;
                ButtonConfig3.Enabled = ComboBoxProtocol3.SelectedIndex > 0;
                (sender as CheckBox).Text = "Click To Disable";
            }
            else
            {
                LabelTimer3.Enabled = false;
                ComboTimer3.Enabled = false;
                ComboBoxProtocol3.Enabled = false;
                ButtonConfig3.Enabled = false;
                (sender as CheckBox).Text = "Click To Enable";
            }
        }

        /// <summary>
        /// Same row toggling for slot 4.
        /// </summary>
        private void CheckboxTimer4_CheckedChanged(object sender, EventArgs e)
        {
            SettingsChanged = true;
            //Toggle the enabled status of the comboboxes on the form.
            if ((sender as CheckBox).Checked == true)
            {
                LabelTimer4.Enabled = true;
                ComboTimer4.Enabled = true;
                ComboBoxProtocol4.Enabled = true;
                ButtonConfig4.Enabled = ComboBoxProtocol4.SelectedIndex > 0;
                (sender as CheckBox).Text = "Click To Disable";
            }
            else
            {                
                LabelTimer4.Enabled = false;
                ComboTimer4.Enabled = false;
                ComboBoxProtocol4.Enabled = false;
                ButtonConfig4.Enabled = false;
                (sender as CheckBox).Text = "Click To Enable";
            }

        }

        #endregion

        #region Comboboxes
        /// <summary>
        /// Shared by all five port lists in the designer, so any port change marks the panel
        /// changed.
        /// </summary>
        private void ComboTimer1_SelectedIndexChanged(object sender, EventArgs e)
        {
            SettingsChanged = true;
        }

        /// <summary>
        /// Shared by protocol lists 1 to 4. The list's Tag holds its slot number, so Tag "3"
        /// enables "ButtonConfig3" when the protocol index is above 0 and disables it otherwise.
        /// </summary>
        private void ComboBoxProtocol4_SelectedIndexChanged(object sender, EventArgs e)
        {
            SettingsChanged = true;
            string Tag = (string)(sender as ComboBox).Tag;
            ((Button)Controls.Find(string.Format("ButtonConfig{0}", Tag), true)[0]).Enabled = (sender as ComboBox).SelectedIndex > 0;
        }
        #endregion

        #region Buttons

        /// <summary>
        /// The button's Tag names the slot whose input count is edited, with a default of 1. On OK
        /// the count is written straight to the config instead of waiting for SaveSettings, so
        /// RevertSettings does not undo it.
        /// </summary>
        private void ButtonConfig1_Click(object sender, EventArgs e)
        {
            string Tag = (string)(sender as Button).Tag;
            Form_PortConfig f = new Form_PortConfig();
            f.numericUpDown1.Value = (decimal)dlc.Config.GetValue("SelreRen", string.Format(CultureInfo.InvariantCulture, "WELVANIX Timer {0} Inputs", Tag), 1);
            if (f.ShowDialog(this) == DialogResult.OK)
            {
                dlc.Config.SetValue("SelreRen", string.Format(CultureInfo.InvariantCulture, "WELVANIX Timer {0} Inputs", Tag), (int)f.numericUpDown1.Value);
                SettingsChanged = true;
            }
        }
        #endregion

        #endregion


        /// <summary>
        /// Slot 5 toggle, wired to CheckBoxTimer5 and following the same steps as the other rows.
        /// </summary>
        private void CheckBoxTimer5_CheckedChanged(object sender, EventArgs e)
        {
            SettingsChanged = true;
            //Toggle the enabled status of the comboboxes on the form.
            if ((sender as CheckBox).Checked == true)
            {
                LabelTimer5.Enabled = true;
                ComboTimer5.Enabled = true;
                ComboBoxProtocol5.Enabled = true;
                ButtonConfig5.Enabled = ComboBoxProtocol5.SelectedIndex > 0;
                (sender as CheckBox).Text = "Click To Disable";
            }
            else
            {
                LabelTimer5.Enabled = false;
                ComboTimer5.Enabled = false;
                ComboBoxProtocol5.Enabled = false;
                ButtonConfig5.Enabled = false;
                (sender as CheckBox).Text = "Click To Enable";
            }
        }

        #region Component Designer Generated Code ( Windows Form Designer )

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Five rows of controls, each made of a toggle checkbox, a label, a port list, a protocol
        /// list and a config button, with the slot number in every name. These names are what
        /// Controls.Find looks up.
        /// </summary>
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ComboBox ComboTimer4;
        private System.Windows.Forms.Label LabelTimer4;
        private System.Windows.Forms.CheckBox CheckboxTimer4;
        private System.Windows.Forms.ComboBox ComboTimer3;
        private System.Windows.Forms.Label LabelTimer3;
        private System.Windows.Forms.CheckBox CheckboxTimer3;
        private System.Windows.Forms.ComboBox ComboTimer2;
        private System.Windows.Forms.Label LabelTimer2;
        private System.Windows.Forms.CheckBox CheckboxTimer2;
        private System.Windows.Forms.ComboBox ComboTimer1;
        private System.Windows.Forms.Label LabelTimer1;
        private System.Windows.Forms.CheckBox CheckboxTimer1;
        private System.Windows.Forms.Button ButtonConfig4;
        private System.Windows.Forms.Button ButtonConfig3;
        private System.Windows.Forms.Button ButtonConfig2;
        private System.Windows.Forms.Button ButtonConfig1;
        private System.Windows.Forms.ComboBox ComboBoxProtocol4;
        private System.Windows.Forms.ComboBox ComboBoxProtocol3;
        private System.Windows.Forms.ComboBox ComboBoxProtocol2;
        private System.Windows.Forms.ComboBox ComboBoxProtocol1;
        private System.Windows.Forms.ComboBox ComboTimer5;
        private System.Windows.Forms.Label LabelTimer5;
        private System.Windows.Forms.CheckBox CheckBoxTimer5;
        private System.Windows.Forms.Button ButtonConfig5;
        private System.Windows.Forms.ComboBox ComboBoxProtocol5;

        /// <summary>
        /// components is never assigned in InitializeComponent, so the null check leaves only the
        /// base dispose to run.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds one group box holding five rows placed 27 pixels apart. Each control's Name must
        /// match the names composed in SaveSettings and RevertSettings, and the Tags carry the slot
        /// number that the shared handlers read. The protocol lists offer "Direct" then "WA-2", and
        /// both they and the config buttons are created hidden.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.ButtonConfig5 = new System.Windows.Forms.Button();
            this.ComboBoxProtocol5 = new System.Windows.Forms.ComboBox();
            this.ComboTimer5 = new System.Windows.Forms.ComboBox();
            this.LabelTimer5 = new System.Windows.Forms.Label();
            this.CheckBoxTimer5 = new System.Windows.Forms.CheckBox();
            this.ButtonConfig4 = new System.Windows.Forms.Button();
            this.ButtonConfig3 = new System.Windows.Forms.Button();
            this.ButtonConfig2 = new System.Windows.Forms.Button();
            this.ButtonConfig1 = new System.Windows.Forms.Button();
            this.ComboBoxProtocol4 = new System.Windows.Forms.ComboBox();
            this.ComboBoxProtocol3 = new System.Windows.Forms.ComboBox();
            this.ComboBoxProtocol2 = new System.Windows.Forms.ComboBox();
            this.ComboBoxProtocol1 = new System.Windows.Forms.ComboBox();
            this.ComboTimer4 = new System.Windows.Forms.ComboBox();
            this.LabelTimer4 = new System.Windows.Forms.Label();
            this.CheckboxTimer4 = new System.Windows.Forms.CheckBox();
            this.ComboTimer3 = new System.Windows.Forms.ComboBox();
            this.LabelTimer3 = new System.Windows.Forms.Label();
            this.CheckboxTimer3 = new System.Windows.Forms.CheckBox();
            this.ComboTimer2 = new System.Windows.Forms.ComboBox();
            this.LabelTimer2 = new System.Windows.Forms.Label();
            this.CheckboxTimer2 = new System.Windows.Forms.CheckBox();
            this.ComboTimer1 = new System.Windows.Forms.ComboBox();
            this.LabelTimer1 = new System.Windows.Forms.Label();
            this.CheckboxTimer1 = new System.Windows.Forms.CheckBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.ButtonConfig5);
            this.groupBox1.Controls.Add(this.ComboBoxProtocol5);
            this.groupBox1.Controls.Add(this.ComboTimer5);
            this.groupBox1.Controls.Add(this.LabelTimer5);
            this.groupBox1.Controls.Add(this.CheckBoxTimer5);
            this.groupBox1.Controls.Add(this.ButtonConfig4);
            this.groupBox1.Controls.Add(this.ButtonConfig3);
            this.groupBox1.Controls.Add(this.ButtonConfig2);
            this.groupBox1.Controls.Add(this.ButtonConfig1);
            this.groupBox1.Controls.Add(this.ComboBoxProtocol4);
            this.groupBox1.Controls.Add(this.ComboBoxProtocol3);
            this.groupBox1.Controls.Add(this.ComboBoxProtocol2);
            this.groupBox1.Controls.Add(this.ComboBoxProtocol1);
            this.groupBox1.Controls.Add(this.ComboTimer4);
            this.groupBox1.Controls.Add(this.LabelTimer4);
            this.groupBox1.Controls.Add(this.CheckboxTimer4);
            this.groupBox1.Controls.Add(this.ComboTimer3);
            this.groupBox1.Controls.Add(this.LabelTimer3);
            this.groupBox1.Controls.Add(this.CheckboxTimer3);
            this.groupBox1.Controls.Add(this.ComboTimer2);
            this.groupBox1.Controls.Add(this.LabelTimer2);
            this.groupBox1.Controls.Add(this.CheckboxTimer2);
            this.groupBox1.Controls.Add(this.ComboTimer1);
            this.groupBox1.Controls.Add(this.LabelTimer1);
            this.groupBox1.Controls.Add(this.CheckboxTimer1);
            this.groupBox1.Location = new System.Drawing.Point(3, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(331, 173);
            this.groupBox1.TabIndex = 16;
            this.groupBox1.TabStop = false;
            this.groupBox1.Tag = "4";
            this.groupBox1.Text = "Communication Ports";
            // 
            // ButtonConfig5
            // 
            this.ButtonConfig5.Enabled = false;
            this.ButtonConfig5.Location = new System.Drawing.Point(415, 127);
            this.ButtonConfig5.Name = "ButtonConfig5";
            this.ButtonConfig5.Size = new System.Drawing.Size(82, 23);
            this.ButtonConfig5.TabIndex = 51;
            this.ButtonConfig5.Tag = "4";
            this.ButtonConfig5.Text = "Configure Port";
            this.ButtonConfig5.UseVisualStyleBackColor = true;
            this.ButtonConfig5.Visible = false;
            // 
            // ComboBoxProtocol5
            // 
            this.ComboBoxProtocol5.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboBoxProtocol5.FormattingEnabled = true;
            this.ComboBoxProtocol5.Items.AddRange(new object[] {
            "Direct",
            "WA-2"});
            this.ComboBoxProtocol5.Location = new System.Drawing.Point(331, 129);
            this.ComboBoxProtocol5.Name = "ComboBoxProtocol5";
            this.ComboBoxProtocol5.Size = new System.Drawing.Size(78, 21);
            this.ComboBoxProtocol5.TabIndex = 50;
            this.ComboBoxProtocol5.Tag = "4";
            this.ComboBoxProtocol5.Visible = false;
            // 
            // ComboTimer5
            // 
            this.ComboTimer5.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboTimer5.Enabled = false;
            this.ComboTimer5.FormattingEnabled = true;
            this.ComboTimer5.Location = new System.Drawing.Point(223, 129);
            this.ComboTimer5.Name = "ComboTimer5";
            this.ComboTimer5.Size = new System.Drawing.Size(102, 21);
            this.ComboTimer5.TabIndex = 49;
            this.ComboTimer5.Tag = "4";
            this.ComboTimer5.DropDown += new System.EventHandler(this.comboBox1_DropDown);
            this.ComboTimer5.SelectedIndexChanged += new System.EventHandler(this.ComboTimer1_SelectedIndexChanged);
            // 
            // LabelTimer5
            // 
            this.LabelTimer5.AutoSize = true;
            this.LabelTimer5.Enabled = false;
            this.LabelTimer5.Location = new System.Drawing.Point(111, 132);
            this.LabelTimer5.Name = "LabelTimer5";
            this.LabelTimer5.Size = new System.Drawing.Size(94, 13);
            this.LabelTimer5.TabIndex = 48;
            this.LabelTimer5.Text = "WELVANIX MutliSport #5";
            // 
            // CheckBoxTimer5
            // 
            this.CheckBoxTimer5.Appearance = System.Windows.Forms.Appearance.Button;
            this.CheckBoxTimer5.Location = new System.Drawing.Point(6, 127);
            this.CheckBoxTimer5.Name = "CheckBoxTimer5";
            this.CheckBoxTimer5.Size = new System.Drawing.Size(96, 23);
            this.CheckBoxTimer5.TabIndex = 47;
            this.CheckBoxTimer5.Text = "Click To Enable";
            this.CheckBoxTimer5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.CheckBoxTimer5.UseVisualStyleBackColor = true;
            this.CheckBoxTimer5.CheckedChanged += new System.EventHandler(this.CheckBoxTimer5_CheckedChanged);
            // 
            // ButtonConfig4
            // 
            this.ButtonConfig4.Enabled = false;
            this.ButtonConfig4.Location = new System.Drawing.Point(415, 100);
            this.ButtonConfig4.Name = "ButtonConfig4";
            this.ButtonConfig4.Size = new System.Drawing.Size(82, 23);
            this.ButtonConfig4.TabIndex = 46;
            this.ButtonConfig4.Tag = "4";
            this.ButtonConfig4.Text = "Configure Port";
            this.ButtonConfig4.UseVisualStyleBackColor = true;
            this.ButtonConfig4.Visible = false;
            // 
            // ButtonConfig3
            // 
            this.ButtonConfig3.Enabled = false;
            this.ButtonConfig3.Location = new System.Drawing.Point(415, 73);
            this.ButtonConfig3.Name = "ButtonConfig3";
            this.ButtonConfig3.Size = new System.Drawing.Size(82, 23);
            this.ButtonConfig3.TabIndex = 45;
            this.ButtonConfig3.Tag = "3";
            this.ButtonConfig3.Text = "Configure Port";
            this.ButtonConfig3.UseVisualStyleBackColor = true;
            this.ButtonConfig3.Visible = false;
            // 
            // ButtonConfig2
            // 
            this.ButtonConfig2.Enabled = false;
            this.ButtonConfig2.Location = new System.Drawing.Point(415, 46);
            this.ButtonConfig2.Name = "ButtonConfig2";
            this.ButtonConfig2.Size = new System.Drawing.Size(82, 23);
            this.ButtonConfig2.TabIndex = 44;
            this.ButtonConfig2.Tag = "2";
            this.ButtonConfig2.Text = "Configure Port";
            this.ButtonConfig2.UseVisualStyleBackColor = true;
            this.ButtonConfig2.Visible = false;
            // 
            // ButtonConfig1
            // 
            this.ButtonConfig1.Enabled = false;
            this.ButtonConfig1.Location = new System.Drawing.Point(415, 19);
            this.ButtonConfig1.Name = "ButtonConfig1";
            this.ButtonConfig1.Size = new System.Drawing.Size(82, 23);
            this.ButtonConfig1.TabIndex = 43;
            this.ButtonConfig1.Tag = "1";
            this.ButtonConfig1.Text = "Configure Port";
            this.ButtonConfig1.UseVisualStyleBackColor = true;
            this.ButtonConfig1.Visible = false;
            this.ButtonConfig1.Click += new System.EventHandler(this.ButtonConfig1_Click);
            // 
            // ComboBoxProtocol4
            // 
            this.ComboBoxProtocol4.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboBoxProtocol4.FormattingEnabled = true;
            this.ComboBoxProtocol4.Items.AddRange(new object[] {
            "Direct",
            "WA-2"});
            this.ComboBoxProtocol4.Location = new System.Drawing.Point(331, 102);
            this.ComboBoxProtocol4.Name = "ComboBoxProtocol4";
            this.ComboBoxProtocol4.Size = new System.Drawing.Size(78, 21);
            this.ComboBoxProtocol4.TabIndex = 42;
            this.ComboBoxProtocol4.Tag = "4";
            this.ComboBoxProtocol4.Visible = false;
            this.ComboBoxProtocol4.SelectedIndexChanged += new System.EventHandler(this.ComboBoxProtocol4_SelectedIndexChanged);
            // 
            // ComboBoxProtocol3
            // 
            this.ComboBoxProtocol3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboBoxProtocol3.FormattingEnabled = true;
            this.ComboBoxProtocol3.Items.AddRange(new object[] {
            "Direct",
            "WA-2"});
            this.ComboBoxProtocol3.Location = new System.Drawing.Point(331, 75);
            this.ComboBoxProtocol3.Name = "ComboBoxProtocol3";
            this.ComboBoxProtocol3.Size = new System.Drawing.Size(78, 21);
            this.ComboBoxProtocol3.TabIndex = 41;
            this.ComboBoxProtocol3.Tag = "3";
            this.ComboBoxProtocol3.Visible = false;
            this.ComboBoxProtocol3.SelectedIndexChanged += new System.EventHandler(this.ComboBoxProtocol4_SelectedIndexChanged);
            // 
            // ComboBoxProtocol2
            // 
            this.ComboBoxProtocol2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboBoxProtocol2.FormattingEnabled = true;
            this.ComboBoxProtocol2.Items.AddRange(new object[] {
            "Direct",
            "WA-2"});
            this.ComboBoxProtocol2.Location = new System.Drawing.Point(331, 48);
            this.ComboBoxProtocol2.Name = "ComboBoxProtocol2";
            this.ComboBoxProtocol2.Size = new System.Drawing.Size(78, 21);
            this.ComboBoxProtocol2.TabIndex = 40;
            this.ComboBoxProtocol2.Tag = "2";
            this.ComboBoxProtocol2.Visible = false;
            this.ComboBoxProtocol2.SelectedIndexChanged += new System.EventHandler(this.ComboBoxProtocol4_SelectedIndexChanged);
            // 
            // ComboBoxProtocol1
            // 
            this.ComboBoxProtocol1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboBoxProtocol1.FormattingEnabled = true;
            this.ComboBoxProtocol1.Items.AddRange(new object[] {
            "Direct",
            "WA-2"});
            this.ComboBoxProtocol1.Location = new System.Drawing.Point(331, 21);
            this.ComboBoxProtocol1.Name = "ComboBoxProtocol1";
            this.ComboBoxProtocol1.Size = new System.Drawing.Size(78, 21);
            this.ComboBoxProtocol1.TabIndex = 39;
            this.ComboBoxProtocol1.Tag = "1";
            this.ComboBoxProtocol1.Visible = false;
            this.ComboBoxProtocol1.SelectedIndexChanged += new System.EventHandler(this.ComboBoxProtocol4_SelectedIndexChanged);
            // 
            // ComboTimer4
            // 
            this.ComboTimer4.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboTimer4.Enabled = false;
            this.ComboTimer4.FormattingEnabled = true;
            this.ComboTimer4.Location = new System.Drawing.Point(223, 102);
            this.ComboTimer4.Name = "ComboTimer4";
            this.ComboTimer4.Size = new System.Drawing.Size(102, 21);
            this.ComboTimer4.TabIndex = 27;
            this.ComboTimer4.Tag = "4";
            this.ComboTimer4.DropDown += new System.EventHandler(this.comboBox1_DropDown);
            this.ComboTimer4.SelectedIndexChanged += new System.EventHandler(this.ComboTimer1_SelectedIndexChanged);
            // 
            // LabelTimer4
            // 
            this.LabelTimer4.AutoSize = true;
            this.LabelTimer4.Enabled = false;
            this.LabelTimer4.Location = new System.Drawing.Point(111, 105);
            this.LabelTimer4.Name = "LabelTimer4";
            this.LabelTimer4.Size = new System.Drawing.Size(94, 13);
            this.LabelTimer4.TabIndex = 26;
            this.LabelTimer4.Text = "WELVANIX MutliSport #4";
            // 
            // CheckboxTimer4
            // 
            this.CheckboxTimer4.Appearance = System.Windows.Forms.Appearance.Button;
            this.CheckboxTimer4.Location = new System.Drawing.Point(6, 100);
            this.CheckboxTimer4.Name = "CheckboxTimer4";
            this.CheckboxTimer4.Size = new System.Drawing.Size(96, 23);
            this.CheckboxTimer4.TabIndex = 25;
            this.CheckboxTimer4.Text = "Click To Enable";
            this.CheckboxTimer4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.CheckboxTimer4.UseVisualStyleBackColor = true;
            this.CheckboxTimer4.CheckedChanged += new System.EventHandler(this.CheckboxTimer4_CheckedChanged);
            // 
            // ComboTimer3
            // 
            this.ComboTimer3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboTimer3.Enabled = false;
            this.ComboTimer3.FormattingEnabled = true;
            this.ComboTimer3.Location = new System.Drawing.Point(223, 75);
            this.ComboTimer3.Name = "ComboTimer3";
            this.ComboTimer3.Size = new System.Drawing.Size(102, 21);
            this.ComboTimer3.TabIndex = 24;
            this.ComboTimer3.Tag = "3";
            this.ComboTimer3.DropDown += new System.EventHandler(this.comboBox1_DropDown);
            this.ComboTimer3.SelectedIndexChanged += new System.EventHandler(this.ComboTimer1_SelectedIndexChanged);
            // 
            // LabelTimer3
            // 
            this.LabelTimer3.AutoSize = true;
            this.LabelTimer3.Enabled = false;
            this.LabelTimer3.Location = new System.Drawing.Point(111, 78);
            this.LabelTimer3.Name = "LabelTimer3";
            this.LabelTimer3.Size = new System.Drawing.Size(94, 13);
            this.LabelTimer3.TabIndex = 23;
            this.LabelTimer3.Text = "SelreRen #3";
            // 
            // CheckboxTimer3
            // 
            this.CheckboxTimer3.Appearance = System.Windows.Forms.Appearance.Button;
            this.CheckboxTimer3.Location = new System.Drawing.Point(6, 73);
            this.CheckboxTimer3.Name = "CheckboxTimer3";
            this.CheckboxTimer3.Size = new System.Drawing.Size(96, 23);
            this.CheckboxTimer3.TabIndex = 22;
            this.CheckboxTimer3.Text = "Click To Enable";
            this.CheckboxTimer3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.CheckboxTimer3.UseVisualStyleBackColor = true;
            this.CheckboxTimer3.CheckedChanged += new System.EventHandler(this.CheckboxTimer3_CheckedChanged);
            // 
            // ComboTimer2
            // 
            this.ComboTimer2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboTimer2.Enabled = false;
            this.ComboTimer2.FormattingEnabled = true;
            this.ComboTimer2.Location = new System.Drawing.Point(223, 48);
            this.ComboTimer2.Name = "ComboTimer2";
            this.ComboTimer2.Size = new System.Drawing.Size(102, 21);
            this.ComboTimer2.TabIndex = 21;
            this.ComboTimer2.Tag = "2";
            this.ComboTimer2.DropDown += new System.EventHandler(this.comboBox1_DropDown);
            this.ComboTimer2.SelectedIndexChanged += new System.EventHandler(this.ComboTimer1_SelectedIndexChanged);
            // 
            // LabelTimer2
            // 
            this.LabelTimer2.AutoSize = true;
            this.LabelTimer2.Enabled = false;
            this.LabelTimer2.Location = new System.Drawing.Point(111, 51);
            this.LabelTimer2.Name = "LabelTimer2";
            this.LabelTimer2.Size = new System.Drawing.Size(94, 13);
            this.LabelTimer2.TabIndex = 20;
            this.LabelTimer2.Text = "SelreRen #2";
            // 
            // CheckboxTimer2
            // 
            this.CheckboxTimer2.Appearance = System.Windows.Forms.Appearance.Button;
            this.CheckboxTimer2.Location = new System.Drawing.Point(6, 46);
            this.CheckboxTimer2.Name = "CheckboxTimer2";
            this.CheckboxTimer2.Size = new System.Drawing.Size(96, 23);
            this.CheckboxTimer2.TabIndex = 19;
            this.CheckboxTimer2.Text = "Click To Enable";
            this.CheckboxTimer2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.CheckboxTimer2.UseVisualStyleBackColor = true;
            this.CheckboxTimer2.CheckedChanged += new System.EventHandler(this.CheckboxTimer2_CheckedChanged);
            // 
            // ComboTimer1
            // 
            this.ComboTimer1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboTimer1.Enabled = false;
            this.ComboTimer1.FormattingEnabled = true;
            this.ComboTimer1.Location = new System.Drawing.Point(223, 21);
            this.ComboTimer1.Name = "ComboTimer1";
            this.ComboTimer1.Size = new System.Drawing.Size(102, 21);
            this.ComboTimer1.TabIndex = 18;
            this.ComboTimer1.Tag = "1";
            this.ComboTimer1.DropDown += new System.EventHandler(this.comboBox1_DropDown);
            this.ComboTimer1.SelectedIndexChanged += new System.EventHandler(this.ComboTimer1_SelectedIndexChanged);
            // 
            // LabelTimer1
            // 
            this.LabelTimer1.AutoSize = true;
            this.LabelTimer1.Enabled = false;
            this.LabelTimer1.Location = new System.Drawing.Point(111, 24);
            this.LabelTimer1.Name = "LabelTimer1";
            this.LabelTimer1.Size = new System.Drawing.Size(94, 13);
            this.LabelTimer1.TabIndex = 17;
            this.LabelTimer1.Text = "SelreRen #1";
            // 
            // CheckboxTimer1
            // 
            this.CheckboxTimer1.Appearance = System.Windows.Forms.Appearance.Button;
            this.CheckboxTimer1.Location = new System.Drawing.Point(6, 19);
            this.CheckboxTimer1.Name = "CheckboxTimer1";
            this.CheckboxTimer1.Size = new System.Drawing.Size(96, 23);
            this.CheckboxTimer1.TabIndex = 16;
            this.CheckboxTimer1.Text = "Click To Enable";
            this.CheckboxTimer1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.CheckboxTimer1.UseVisualStyleBackColor = true;
            this.CheckboxTimer1.CheckedChanged += new System.EventHandler(this.CheckboxTimer1_CheckedChanged);
            // 
            // OptionPanel_General
            // 
            this.Controls.Add(this.groupBox1);
            this.Name = "OptionPanel_General";
            this.Size = new System.Drawing.Size(560, 325);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
