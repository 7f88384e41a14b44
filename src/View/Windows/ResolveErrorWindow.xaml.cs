using System.Windows;
using GameConfig.ViewModel.ConstraintResolution;

namespace GameConfig.View.Windows
{
	/// <summary>
	/// Interaction logic for ResolveErrorWindow.xaml. The DataContext is the Resolution to apply;
	/// Cancel (IsCancel) closes with DialogResult false.
	/// </summary>
	public partial class ResolveErrorWindow : Window
	{
		public ResolveErrorWindow()
		{
			this.InitializeComponent();
		}

		private void ResolveButton_Click(object sender, RoutedEventArgs e)
		{
			Resolution resolution = DataContext as Resolution;

			if (resolution != null)
			{
				resolution.Resolve();
			}

			this.DialogResult = true;
		}
	}
}
