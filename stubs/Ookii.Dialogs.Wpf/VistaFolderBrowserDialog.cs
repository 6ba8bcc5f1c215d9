// Stand-in for Ookii.Dialogs.Wpf's VistaFolderBrowserDialog (not served): the members the diving
// settings use, shown through WPF's Microsoft.Win32.OpenFolderDialog.
using System;
using System.Windows;
using Microsoft.Win32;

namespace Ookii.Dialogs.Wpf
{
    public class VistaFolderBrowserDialog
    {
        public string Description { get; set; } = string.Empty;

        public bool Multiselect { get; set; }

        public Environment.SpecialFolder RootFolder { get; set; } = Environment.SpecialFolder.Desktop;

        public string SelectedPath { get; set; } = string.Empty;

        public string[] SelectedPaths { get; private set; } = Array.Empty<string>();

        /// <summary>WPF's folder dialog always offers to make a new folder.</summary>
        public bool ShowNewFolderButton { get; set; } = true;

        public bool UseDescriptionForTitle { get; set; }

        public bool? ShowDialog() => ShowDialog(null);

        /// <summary>True when a folder was chosen; SelectedPath (and SelectedPaths) then hold it.</summary>
        public bool? ShowDialog(Window owner)
        {
            var dialog = new OpenFolderDialog
            {
                Multiselect = Multiselect,
                Title = UseDescriptionForTitle ? Description : string.Empty,
                InitialDirectory = string.IsNullOrEmpty(SelectedPath) ? Environment.GetFolderPath(RootFolder) : SelectedPath
            };

            var result = owner is null ? dialog.ShowDialog() : dialog.ShowDialog(owner);
            if (result == true)
            {
                SelectedPath = dialog.FolderName;
                SelectedPaths = dialog.FolderNames;
            }

            return result;
        }
    }
}
