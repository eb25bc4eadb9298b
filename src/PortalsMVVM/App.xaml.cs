using System.Windows;

namespace PortalsMVVM
{
  /// <summary>
  /// Interaction logic for App.xaml
  /// </summary>
  public partial class App : Application
  {
    /// <summary>
    /// MainWindow must already be set, or this throws.
    /// </summary>
    public void Activate() => MainWindow.Activate();
  }
}
