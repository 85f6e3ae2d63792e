namespace System.Windows.Forms
{
    /// <summary>
    /// Represents the native Windows splitter panel control.
    /// </summary>
    public class SplitterPanel : Panel
    {
        #region Public Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="SplitterPanel"/> class.
        /// </summary>
        public SplitterPanel()
        {
        }
        #endregion Public Constructors
    }
}
