using System.Windows.Controls;

namespace LanviTia.Gen7.Diving.Views;

/// <summary>
/// Interaction logic for DatabaseMigrationProgressView.xaml
/// </summary>
public partial class DatabaseMigrationProgressView : UserControl
{
    public DatabaseMigrationProgressView()
    {
        // Builds the controls declared in XAML; there is no other logic.
        InitializeComponent();
    }
}
