/*
 * Carries one drag-and-drop step in Forms form; Helper.GetDragEventArgs builds it from a WPF drag,
 * scaling the position into pixels by the element's DPI scale.
 */
namespace System.Windows.Forms
{
    public delegate void DragEventHandler(object sender, DragEventArgs e);

    /// <summary>
    /// Drag data, keys, position in device pixels and effects of a drag-and-drop operation.
    /// </summary>
    public class DragEventArgs : EventArgs
    {
        public IDataObject Data { get; }

        public int KeyState { get; }

        public int X { get; }

        public int Y { get; }

        public DragDropEffects AllowedEffect { get; }

        /// <summary>
        /// Unlike the other members, a handler can change this after construction; it starts as the
        /// value passed in.
        /// </summary>
        public DragDropEffects Effect { get; set; }

        public DragEventArgs(IDataObject data, int keyState, int x, int y, DragDropEffects allowedEffect, DragDropEffects effect)
        {
            Data = data;
            KeyState = keyState;
            X = x;
            Y = y;
            AllowedEffect = allowedEffect;
            Effect = effect;
        }
    }
}
