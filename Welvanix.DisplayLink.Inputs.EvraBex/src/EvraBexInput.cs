/*
 * Exposes live virtual-meet data to the host as a data input module. The host calls GetDataItem
 * with an item code, a lane index and a repeat offset, and the class routes each code to
 * VirtualDataStore. Construction loads user settings, starts the two pipe servers unless the entry
 * assembly name contains "Editor", and launches a thread that may auto-start the external client.
 * A static constructor refuses to initialise the type unless the entry assembly carries the
 * expected public key. The instance owns the lazily created docked window and the settings
 * manager, which that window and the option panel both read and write.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Threading;
using System.Security.Permissions;
using System.Windows.Forms;
using LanviTia.VirtualMeets.Common;
using Welvanix.DisplayLink.Interfaces.DataInput;
using Welvanix.DisplayLink.Interfaces.Inputs;
using WeifenLuo.WinFormsUI.Docking;
using Welvanix.DisplayLink.CentralCore;
using System.Diagnostics;
using Resources = Welvanix.DisplayLink.Inputs.EvraBex.Properties.Resources;
using System.IO;
using LanviTia.StreamingScoreboard.Common;

namespace Welvanix.DisplayLink.Inputs.EvraBex
{
    /// <summary>
    /// The link demand requires direct callers of public members to carry the strong-name key
    /// below; the static constructor repeats a key comparison at run time against the entry
    /// assembly.
    /// </summary>
    [ModuleName("MelteNix Connector")]
    [StrongNameIdentityPermission(SecurityAction.LinkDemand, PublicKey = ExePublicKey)]
    public class EvraBexInput : IDataInput, IDisposable
    {
        /// <summary>
        /// Hex form of the strong-name public key, with no separators and in upper case, so it can
        /// be compared directly with the string the static constructor builds.
        /// </summary>
        private const string ExePublicKey = "002400000480000094000000060200000024000052534131000400000100010003A3416B5CFA322CA0965F80A95F37AEB929298B134DFA5F13EA297FD18C571C62880830B55F56A02D317C48B12EC8FCA8605FB48C7E91CE50DB851AE3D1F851B31217386C5DBAD56BD1C47E216B1C738FEF13E2388EC9A77E6902D19F1E20B21920A7EB94664AD6649FE4F86E99CEE5A67DB16C81E9DAFA8D5122C4CA5939C2";

        /// <summary>
        /// Null when the entry assembly name contains "Editor", because the constructor then skips
        /// creating it; readers use ?. for that reason.
        /// </summary>
        internal VirtualMeetPipeServer VirtualMeetPipeServer { get; }
        /// <summary>
        /// Its pipe thread is started in the constructor and it is disposed in Dispose; like the
        /// other server, it stays null under an editor host.
        /// </summary>
        private NdiScoreboardPipeServer NdiScoreboardPipeServer { get; }

        private bool _disposedValue;

        /// <summary>
        /// Static, so every instance shares it; the static constructor creates it empty, and
        /// ItemList hands out this same dictionary, so a missing code gives null or an empty string
        /// in the lookup methods.
        /// </summary>
        private static Dictionary<string,TemplateDataItem> availableItems;
        /// <summary>
        /// Set to true in both the constructor and Authenticate; GetDataItem returns an empty
        /// string while it is false.
        /// </summary>
        private bool _authenticated ;

        /// <summary>
        /// Created on the first ShowWindow call and reused afterwards.
        /// </summary>
        DockContent _virtualMeetsWindow;

        Thread _detectThread;

        /// <summary>
        /// Settings load before the detect thread starts, so DetectClient can read
        /// AutoStartVirtualMeetClient.
        /// </summary>
        public EvraBexInput()
        {
            _authenticated = true;

            SettingsManager = new SettingsManager<UserSettings>(string.Format("dlPlusSettings.json"));
            SettingsManager.LoadSettings();

            // When the host is an editor, no pipe servers are created, so Dispose and the window's
            // status poll treat them as absent.
            if (!Assembly.GetEntryAssembly().FullName.Contains("Editor"))
            {
                NdiScoreboardPipeServer = new NdiScoreboardPipeServer();
                NdiScoreboardPipeServer.StartPipeThread();
                VirtualMeetPipeServer = new VirtualMeetPipeServer(VirtualMeetConstants.PipeName);
            }

            // DetectClient runs on its own thread so its one-second wait and process lookup do not
            // block construction.
            _detectThread = new Thread(DetectClient);
            _detectThread.Start();
        }
      

        /// <summary>
        /// Returns at once unless auto-start is enabled, then waits a second and launches the
        /// executable only if the file exists and no process of that name is running. A null
        /// settings manager or settings object counts as disabled, because the null-conditional
        /// chain yields null, which is not equal to true.
        /// </summary>
        private void DetectClient()
        {
            if (SettingsManager?.Settings?.AutoStartVirtualMeetClient != true)
            {
                return;
            }

            Thread.Sleep(1000);

            string vmClientExe = Path.Combine(VirtualMeetConstants.ExeLocation, "VirtualMeetClient.exe");
            if (File.Exists(vmClientExe) && Process.GetProcessesByName("VirtualMeetClient").Length == 0)
            {
                Process.Start(vmClientExe);
            }
        }

        public Dictionary<string, TemplateDataItem> ItemList
        {
            get { return availableItems;  }
        }

        /// <summary>
        /// Runs once, before the type is first used. If the key check throws, the runtime wraps the
        /// SecurityException in a TypeInitializationException, and every later use of the type
        /// fails the same way.
        /// </summary>
        static EvraBexInput()
        {
            availableItems = new Dictionary<string, TemplateDataItem>();

            // Validate that the assembly that called this constructor is signed with the appropriate key

            var exeKey = Assembly.GetEntryAssembly().GetName().GetPublicKey();
            // BitConverter gives dash-separated upper-case pairs, e.g. "0A-FF"; removing the
            // dashes yields "0AFF", the same shape as ExePublicKey.
            var exeKeyText = BitConverter.ToString(exeKey).Replace("-", "");
            if (exeKeyText != ExePublicKey)
            {
                throw new System.Security.SecurityException();
            }
        }

        public List<string> WindowList => new List<string>() { "MelteNix Connector" };

        /// <summary>
        /// GetOptionPanel accepts exactly this name.
        /// </summary>
        public List<string> OptionPanelList => new List<string>() { "General" };

        /// <summary>
        /// Ignores hostAuth, marks the instance authenticated and returns an empty string.
        /// </summary>
        public string Authenticate(string hostAuth)
        {
            this._authenticated = true;
            return string.Empty;
        }

        /// <summary>
        /// Returns null for a code not in ItemList, so the caller can tell an unknown code from a
        /// known one.
        /// </summary>
        public TemplateDataFormat? GetDataFormat(string code)
        {
            if (ItemList.TryGetValue(code, out TemplateDataItem ti))
            {
                return ti.Format;
            }

            return null;
        }

        /// <summary>
        /// source and options are not used. A missing index returns an empty string even for codes
        /// that do not use it, such as the meet title. A null repeat offset is treated as 0, so
        /// pool-2 items converted with RepeatOffset 1 pass 1 instead. Unknown codes fall through to
        /// an empty string.
        /// </summary>
        public string GetDataItem(string code, int? source, int? index, int? repeatOffset, string options)
        {
            if (!_authenticated || !index.HasValue)
            {
                return string.Empty;
            }

            switch (code)
            {
                case "SCBD_SW_LN":
                case "SCBD_SW_PL":
                case "SCBD_SW_TM":
                case "SCBD_SW_NM":
                case "SCBD_SW_AF":
                case "SCBD_SW_SPL":

                    // Six lane codes share one lookup, which takes the offset, the lane index and
                    // the code itself to pick the field.
                    return VirtualDataStore.GetLaneDataItem(repeatOffset.GetValueOrDefault(), index.Value, code);

                case "SCBD_SW_ET":

                    return VirtualDataStore.GetEventTitle(repeatOffset.GetValueOrDefault());

                case "SCBD_SW_MT":

                    return VirtualDataStore.MeetTitle;

                case "SCBD_SW_EV":

                    return VirtualDataStore.GetEventNumber(repeatOffset.GetValueOrDefault());

                case "SCBD_SW_HT":

                    return VirtualDataStore.GetHeatNumber(repeatOffset.GetValueOrDefault());

                case "SCBD_SW_HM":

                    // The team number is one higher than the code suffix suggests: HM gives 1, G1
                    // gives 2, G2 gives 3 and G3 gives 4.
                    return VirtualDataStore.GetNumericTeamScore(repeatOffset.GetValueOrDefault(), 1);

                case "SCBD_SW_G1":

                    return VirtualDataStore.GetNumericTeamScore(repeatOffset.GetValueOrDefault(), 2);

                case "SCBD_SW_G2":

                    return VirtualDataStore.GetNumericTeamScore(repeatOffset.GetValueOrDefault(), 3);

                case "SCBD_SW_G3":

                    return VirtualDataStore.GetNumericTeamScore(repeatOffset.GetValueOrDefault(), 4);

                case "SCBD_SW_RUN":

                    return VirtualDataStore.GetRunningTime(repeatOffset.GetValueOrDefault());
            }

            return string.Empty;
        }

        /// <summary>
        /// No item here produces an image, so callers get null.
        /// </summary>
        public Bitmap GetDataItemBMP(string code, int? source, int? index, int? repeatOffset, string options)
        {
            return null;
        }

        /// <summary>
        /// With AppendDefault set, the index is appended to the default text: a default of "Lane "
        /// and index 3 give "Lane 3", while a null index formats as nothing and gives "Lane ".
        /// </summary>
        public string GetDataItemDefault(string code, int? source, int? index, int? repeatOffset, string options)
        {
            if (ItemList.TryGetValue(code, out TemplateDataItem ti))
            {
                if (ti.AppendDefault)
                    return string.Format(CultureInfo.InvariantCulture, "{0}{1}", ti.DefaultValue, index);
                else
                    return ti.DefaultValue;
            }

            return string.Empty;
        }

        public string GetItemDescription(string code)
        {
            if (ItemList.TryGetValue(code, out TemplateDataItem ti))
            {
                return ti.Description;
            }
            return string.Empty;
        }

        public Bitmap GetModuleIcon(string module)
        {
            return Resources.MelteNix_icon_64;
        }

        /// <summary>
        /// Builds a new panel bound to this instance on each call; any other name gives null.
        /// </summary>
        public OptionPanel GetOptionPanel(string optionPanel)
        {
            switch (optionPanel)
            {
                case "General":
                    return new OptionPanel_General(this);
            }

            return null;
        }

        /// <summary>
        /// Shared with the window and the option panel, which read and save the same Settings
        /// object.
        /// </summary>
        internal SettingsManager<UserSettings> SettingsManager;

        public void LoadDataFromDisk()
        {
            SettingsManager.LoadSettings();
        }

        public void SaveDataToDisk()
        {
            SettingsManager.SaveSettings();
        }

        /// <summary>
        /// winToShow is not checked. The form is built once, and its HideOnClose setting keeps it
        /// alive after the user closes it, so later calls show the same instance again.
        /// </summary>
        public void ShowWindow(string winToShow, DockPanel dockPanel)
        {
            if (_virtualMeetsWindow == null)
            {
                _virtualMeetsWindow = new Form_VirtualMeets(this);
            }

            _virtualMeetsWindow.Show(dockPanel, DockState.Document);
        }

        /// <summary>
        /// Guarded by _disposedValue, so repeated calls do nothing; the pipe servers are released
        /// only when disposing is true.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!_disposedValue)
            {
                if (disposing)
                {
                    // Dispose managed state (managed objects)

                    VirtualMeetPipeServer?.Dispose();

                    NdiScoreboardPipeServer?.Dispose();
                }

                _disposedValue = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

    }

    /// <summary>
    /// Returns true when every bit set in value is also set in variable. For example, variable
    /// 0b0110 with value 0b0100 ANDs to 0b0100, which equals value, so the result is true; value
    /// 0b1000 gives 0 and returns false. On .NET 4 and later, the instance Enum.HasFlag takes
    /// precedence over this extension in method-call syntax.
    /// </summary>
    public static class ExtensionMethods
    {
        // Enum Flag Extension for .NET 3.x from https://stackoverflow.com/questions/467524/how-to-determine-bitstrings-orandxor-values-as-represented-by-an-enum/467559#467559

        public static bool HasFlag(this Enum variable, Enum value)
        {
            if (variable == null)
                return false;

            if (value == null)
                throw new ArgumentNullException("value");

            // Not as good as the .NET 4 version of this function, but should be good enough
            if (!Enum.IsDefined(variable.GetType(), value))
            {
                throw new ArgumentException(string.Format(
                    "Enumeration type mismatch.  The flag is of type '{0}', was expecting '{1}'.",
                    value.GetType(), variable.GetType()));
            }

            // Converting both operands to UInt64 lets one mask test cover any underlying enum
            // type.
            ulong num = Convert.ToUInt64(value);
            return ((Convert.ToUInt64(variable) & num) == num);

        }
    }

    public static class StringExtensions
    {
        /// <summary>
        /// Null or empty input returns an empty string; otherwise this is a plain Substring, so
        /// startIndex must not exceed the length.
        /// </summary>
        public static string SafeSubString(this string str, int startIndex)
        {
            if (string.IsNullOrEmpty(str))
                return "";
            return str.Substring(startIndex);
        }
        /// <summary>
        /// If the string is shorter than length, or startIndex is past its end, the whole string is
        /// returned; otherwise length shrinks until the slice fits. For example, "abcdef" with
        /// start 4 and length 5 shrinks length to 2 and returns "ef", while "abc" with start 1 and
        /// length 5 returns "abc".
        /// </summary>
        public static string SafeSubString(this string str, int startIndex, int length)
        {
            if (string.IsNullOrEmpty(str))
                return string.Empty;

            if (str.Length < length || startIndex > str.Length)
                return str;

            // Steps down one at a time, which has the same effect as capping length at str.Length
            // - startIndex.
            while (str.Length < (startIndex + length))
            {
                length--;
            }

            return str.Substring(startIndex, length);
        }
    }


}
