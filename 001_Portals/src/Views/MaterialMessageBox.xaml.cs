using MaterialDesignThemes.Wpf;
using Portals.ViewModels;
using Prism.Commands;
using System.Windows;
using System.Windows.Media;

namespace Portals.Views
{
    public partial class MaterialMessageBox
    {
        #region MaterialMessageBox Builder Methods

        #region Set Title
        /// <summary>
        /// Set the title of the MessageBox.
        /// </summary>
        public MaterialMessageBox setTitle(string title)
        {
            ((MaterialMessageBoxViewModel)DataContext).MessageBoxTitle = title;
            // Every setter returns this so calls can be chained. Each one assumes DataContext is a
            // MaterialMessageBoxViewModel; any other type throws InvalidCastException.
            return this;
        }
        #endregion

        #region Set Message
        /// <summary>
        /// Set the message of the MessageBox
        /// </summary>
        public MaterialMessageBox setMessage(string message)
        {
            ((MaterialMessageBoxViewModel)DataContext).Message = message;
            // Replaces the default placeholder message set by the view model constructor.
            return this;
        }
        #endregion

        #region Set Icon
        /// <summary>
        /// Set the MessageBoxs icon
        /// </summary>
        public MaterialMessageBox setIcon(PackIconKind iconKind)
        {
            ((MaterialMessageBoxViewModel)DataContext).Icon = iconKind;
            // Has no visible effect unless setIconVisible(true) is also called, because ShowIcon
            // defaults to false.
            return this;
        }
        #endregion

        #region Set Icon Color
        /// <summary>
        /// Set the MessageBoxs icon color
        /// </summary>
        public MaterialMessageBox setIconColor(SolidColorBrush iconColor)
        {
            ((MaterialMessageBoxViewModel)DataContext).IconColor = iconColor;
            // Only colours the icon, so it matters only when the icon is made visible.
            return this;
        }
        #endregion

        #region Set Positive Button Text
        /// <summary>
        /// Set the text for the Positive(Yes, Ok etc.) button of the MessageBox
        /// </summary>
        public MaterialMessageBox setPositiveButtonText(string positiveButtonText)
        {
            ((MaterialMessageBoxViewModel)DataContext).PositiveButtonText = positiveButtonText;
            // Changes only the label. The click behaviour comes from setPositiveButtonCommand.
            return this;
        }
        #endregion

        #region Set Negative Button Text
        /// <summary>
        /// Set the text of the Negative(No, Cancel etc.) button of the MessageBox
        /// </summary>
        public MaterialMessageBox setNegativeButtonText(string negativeButtonText)
        {
            ((MaterialMessageBoxViewModel)DataContext).NegativeButtonText = negativeButtonText;
            // Changes only the label. The click behaviour comes from setNegativeButtonCommand.
            return this;
        }
        #endregion

        #region Set Positive Button Color
        /// <summary>
        /// Set the color of the Positive(Yes, Ok etc.) button of the MessageBox
        /// </summary>
        public MaterialMessageBox setPositiveButtonColor(SolidColorBrush positiveButtonColor)
        {
            ((MaterialMessageBoxViewModel)DataContext).PositiveButtonColor = positiveButtonColor;
            // Overrides the theme's SecondaryHueMidColor brush assigned in the view model
            // constructor.
            return this;
        }
        #endregion

        #region Set Negative Button Color
        /// <summary>
        /// Set the color of the Negative(No, Cancel etc.) button of the MessageBox.
        /// </summary>
        public MaterialMessageBox setNegativeButtonColor(SolidColorBrush negativeButtonColor)
        {
            ((MaterialMessageBoxViewModel)DataContext).NegativeButtonColor = negativeButtonColor;
            // Overrides the theme's SecondaryHueMidColor brush assigned in the view model
            // constructor.
            return this;
        }
        #endregion

        #region Set Positive Button Visibility
        /// <summary>
        /// Set whether the Positive(Yes, Ok etc.) button of the MessageBox is visible(default:true)
        /// </summary>
        public MaterialMessageBox setPositiveButtonVisible(bool positiveButtonVisible)
        {
            ((MaterialMessageBoxViewModel)DataContext).ShowPositiveButton = positiveButtonVisible;
            // With false, the dialog can still be closed through the negative button or the close
            // command.
            return this;
        }
        #endregion

        #region Set Negative Button Visibility
        /// <summary>
        /// Set whether the Negative(No, Cancel etc.) button of the MessageBox is visible(default:true)
        /// </summary>
        public MaterialMessageBox setNegativeButtonVisible(bool negativeButtonVisible)
        {
            ((MaterialMessageBoxViewModel)DataContext).ShowNegativeButton = negativeButtonVisible;
            // With false and the positive button also hidden, only the close command is left to
            // dismiss the dialog.
            return this;
        }
        #endregion

        #region Set Icon Visibility
        /// <summary>
        /// Set whether the Icon of the MessageBox is visible(default:false) 
        /// When no icon is defined the icon defaults to the Information icon and the icon color to the secondary color of the theme
        /// </summary>
        public MaterialMessageBox setIconVisible(bool iconVisible)
        {
            ((MaterialMessageBoxViewModel)DataContext).ShowIcon = iconVisible;
            // The icon kind and colour keep their defaults (Information and SecondaryHueMidColor)
            // unless they are set as well.
            return this;
        }
        #endregion

        #region Set Positive Button Command
        /// <summary>
        /// Set an delegate command that gets executed when the Positive(Yes, Ok etc.) button of the MessageBox is clicked
        /// </summary>
        public MaterialMessageBox setPositiveButtonCommand(DelegateCommand positiveButtonCommand)
        {
            ((MaterialMessageBoxViewModel)DataContext).PositiveButtonCommand = positiveButtonCommand;
            // The dialog closes before this command runs. Leaving it unset makes the button only
            // close the dialog.
            return this;
        }
        #endregion

        #region Set Negative Button Command
        /// <summary>
        /// Set an delegate command that gets executed when the Negative(No, Cancel etc.) button of the MessageBox is clicked
        /// </summary>
        public MaterialMessageBox setNegativeButtonCommand(DelegateCommand negativeButtonCommand)
        {
            ((MaterialMessageBoxViewModel)DataContext).NegativeButtonCommand = negativeButtonCommand;
            // The dialog closes before this command runs. Leaving it unset makes the button only
            // close the dialog.
            return this;
        }
        #endregion

        #region Set Titlebar Color
        /// <summary>
        /// Set the color of the Titlebar of the MessageBox
        /// </summary>
        public MaterialMessageBox setTitlebarColor(SolidColorBrush titlebarColor)
        {
            ((MaterialMessageBoxViewModel)DataContext).TitlebarColor = titlebarColor;
            // Overrides the default SecondaryHueMidColor title bar brush.
            return this;
        }
        #endregion

        #endregion

        /// <summary>
        /// The builder setters are meant to be called after construction and before ShowDialog.
        /// </summary>
        public MaterialMessageBox()
        {
            // Must run before any setter, since the setters read DataContext.
            InitializeComponent();
        }
    }
}
