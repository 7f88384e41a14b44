using System.Windows;
using System.Windows.Controls;

namespace GameConfig.View
{
    #region ColorBrushes
    /// <summary>
    /// Interaction logic for ColorBrushes.xaml
    /// </summary>
    public partial class ColorBrushes : ResourceDictionary
    {
    }
    #endregion
}
