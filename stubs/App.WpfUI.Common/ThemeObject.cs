// Stand-in for the shell library App.WpfUI.Common (Brimerel.MIP.UI.App.WpfUI.Common.ThemeObject):
// holds the application's current theme name.
namespace Brimerel.MIP.UI.App.WpfUI.Common
{
    /// <summary>
    /// The application's theme setting.
    /// </summary>
    public class ThemeObject
    {
        #region Fields

        private static readonly ThemeObject _defaultInstance = new ThemeObject();

        #endregion

        #region Properties

        /// <summary>
        /// Gets the application-wide instance.
        /// </summary>
        public static ThemeObject DefaultInstance
        {
            get { return _defaultInstance; }
        }

        /// <summary>
        /// Gets or sets the theme name.
        /// </summary>
        public string Theme { get; set; }

        #endregion
    }
}
