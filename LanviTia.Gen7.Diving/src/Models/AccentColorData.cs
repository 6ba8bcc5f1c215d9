/*
 * Describes one accent color choice as a display name with a fill brush and a border brush.
 */
using System.Windows;
using System.Windows.Media;
using Prism.Ioc;
using Prism.Mvvm;

namespace LanviTia.Gen7.Diving.Models
{
    public class AccentColorData
    {
        #region Properties

        public Brush BorderColorBrush { get; set; }

        public Brush ColorBrush { get; set; }

        public string Name { get; set; }

        #endregion
    }
}
