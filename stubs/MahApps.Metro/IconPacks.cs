// Stand-in for MahApps.Metro.IconPacks (MahApps.Metro.IconPacks.Modern, not served): icon controls chosen by
// Kind. The icon drawings are not reproduced; the control shows the kind's name, scaled to its size.
using System.Windows;
using System.Windows.Controls;

namespace MahApps.Metro.IconPacks
{
    public abstract class PackIconControlBase : Control
    {
        public static readonly DependencyProperty FlipProperty =
            DependencyProperty.Register(nameof(Flip), typeof(PackIconFlipOrientation), typeof(PackIconControlBase), new PropertyMetadata(PackIconFlipOrientation.Normal));

        public static readonly DependencyProperty RotationAngleProperty =
            DependencyProperty.Register(nameof(RotationAngle), typeof(double), typeof(PackIconControlBase), new PropertyMetadata(0d));

        /// <summary>
        /// No change handler is registered for Spin here, while in MahApps setting it to true keeps
        /// the icon rotating.
        /// </summary>
        public static readonly DependencyProperty SpinProperty =
            DependencyProperty.Register(nameof(Spin), typeof(bool), typeof(PackIconControlBase), new PropertyMetadata(false));

        static PackIconControlBase()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(PackIconControlBase), new FrameworkPropertyMetadata(typeof(PackIconControlBase)));
        }

        public PackIconFlipOrientation Flip { get => (PackIconFlipOrientation)GetValue(FlipProperty); set => SetValue(FlipProperty, value); }
        public double RotationAngle { get => (double)GetValue(RotationAngleProperty); set => SetValue(RotationAngleProperty, value); }
        public bool Spin { get => (bool)GetValue(SpinProperty); set => SetValue(SpinProperty, value); }

        /// <summary>The name of the icon shown (the kind).</summary>
        public string KindName
        {
            get => (string)GetValue(KindNameProperty);
            protected set => SetValue(KindNamePropertyKey, value);
        }

        private static readonly DependencyPropertyKey KindNamePropertyKey =
            DependencyProperty.RegisterReadOnly(nameof(KindName), typeof(string), typeof(PackIconControlBase), new PropertyMetadata(string.Empty));

        public static readonly DependencyProperty KindNameProperty = KindNamePropertyKey.DependencyProperty;
    }

    public abstract class PackIconControlBase<TKind> : PackIconControlBase where TKind : struct, Enum
    {
        public static readonly DependencyProperty KindProperty =
            DependencyProperty.Register(nameof(Kind), typeof(TKind), typeof(PackIconControlBase<TKind>),
                new PropertyMetadata(default(TKind), (d, e) => ((PackIconControlBase<TKind>)d).KindName = e.NewValue.ToString()));

        protected PackIconControlBase()
        {
            KindName = Kind.ToString();
        }

        public TKind Kind { get => (TKind)GetValue(KindProperty); set => SetValue(KindProperty, value); }
    }

    public enum PackIconFlipOrientation
    {
        Normal,
        Horizontal,
        Vertical,
        Both
    }

    /// <summary>The Modern icons this product names.</summary>
    public enum PackIconModernKind
    {
        /// <summary>
        /// Only three kinds exist in this stub, while MahApps' PackIconModernKind names hundreds of
        /// icons.
        /// </summary>
        None,
        SettingsCogs,
        Wifi
    }

    public class PackIconModern : PackIconControlBase<PackIconModernKind>
    {
    }
}
