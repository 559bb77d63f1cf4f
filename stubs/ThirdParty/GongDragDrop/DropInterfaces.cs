// Stand-in for GongSolutions.Wpf.DragDrop: the drop-target contract (IDropTarget, IDropInfo, IDragInfo) and
// plain settable DropInfo/DragInfo. Only IDropInfo.Effects names a WPF type (DragDropEffects, PresentationCore).
using System.Collections;
using System.Windows;

namespace GongSolutions.Wpf.DragDrop
{
    /// <summary>
    /// A handler that decides on and performs drops.
    /// </summary>
    public interface IDropTarget
    {
        /// <summary>
        /// Called while data is dragged over the target; sets <see cref="IDropInfo.Effects"/>.
        /// </summary>
        void DragOver(IDropInfo dropInfo);

        /// <summary>
        /// Called when data is dropped on the target.
        /// </summary>
        void Drop(IDropInfo dropInfo);
    }

    /// <summary>
    /// What is being dropped and where it comes from.
    /// </summary>
    public interface IDropInfo
    {
        /// <summary>
        /// Gets the dragged data.
        /// </summary>
        object Data { get; }

        /// <summary>
        /// Gets or sets the effects the target allows.
        /// </summary>
        DragDropEffects Effects { get; set; }

        /// <summary>
        /// Gets the drag source's information.
        /// </summary>
        IDragInfo DragInfo { get; }
    }

    /// <summary>
    /// The drag source's side of a drag.
    /// </summary>
    public interface IDragInfo
    {
        /// <summary>
        /// Gets the dragged data.
        /// </summary>
        object Data { get; }

        /// <summary>
        /// Gets the collection the dragged data comes from.
        /// </summary>
        IEnumerable SourceCollection { get; }
    }

    /// <summary>
    /// A plain <see cref="IDropInfo"/> with settable members.
    /// </summary>
    public class DropInfo : IDropInfo
    {
        /// <inheritdoc />
        public object Data { get; set; }

        /// <inheritdoc />
        public DragDropEffects Effects { get; set; }

        /// <inheritdoc />
        public IDragInfo DragInfo { get; set; }
    }

    /// <summary>
    /// A plain <see cref="IDragInfo"/> with settable members.
    /// </summary>
    public class DragInfo : IDragInfo
    {
        /// <inheritdoc />
        public object Data { get; set; }

        /// <inheritdoc />
        public IEnumerable SourceCollection { get; set; }
    }
}
