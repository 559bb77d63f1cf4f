/*
 * Code-behind for the plate-alignment wizard page, which only loads its XAML and sets no data
 * context of its own.
 */
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Grid;

namespace Brimerel.MIP.UI.InstrumentModule.Views.Wizard
{
    /// <summary>
    /// Interaction logic for AlignSelectPlateView.xaml
    /// </summary>
    public partial class AlignSelectPlateView : UserControl
    {
        public AlignSelectPlateView()
        {
            InitializeComponent();
        }
    }
}
