/*
 * A filter wheel position that does not take part in drag and drop. Its constructors pass their
 * arguments straight to FilterPositionViewModel, which does the validation and holds the state.
 * Only DragOver is overridden here; adding filters and Drop come from the base.
 */
using Brimerel.MIP.Platform.Domain;
using GongSolutions.Wpf.DragDrop;
using System.Windows;

namespace Brimerel.MIP.UI.InstrumentModule.ViewModels
{
  public class BlankFilterPositionViewModel : FilterPositionViewModel
  {
    public BlankFilterPositionViewModel(int angle, FilterContainerViewModel filterContainer, FilterContainerType containerType, System.Guid viewId)
      : base(angle, filterContainer, containerType, viewId)
    {
      
    }

    public BlankFilterPositionViewModel(int position, int angle, FilterContainerViewModel filterContainer, FilterContainerType containerType, System.Guid viewId)
      : base(position, angle, filterContainer, containerType, viewId)
    {

    }

    public BlankFilterPositionViewModel(int position, int angle, FilterViewModel filter, FilterContainerViewModel filterContainer, FilterContainerType containerType, System.Guid viewId)
      : base(position, angle, filter, filterContainer, containerType, viewId)
    {

    }

    public override void DragOver(IDropInfo dropInfo)
    {
      // The effect is None whatever the dragged data is, so this position never signals that a
      // drop is possible.
      dropInfo.Effects = DragDropEffects.None;
    }
  }
}
