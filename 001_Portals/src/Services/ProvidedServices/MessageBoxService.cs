/*
 * Declares the dialogs that other services call, such as ShowError on failed imports and updates.
 * Each dialog takes a title and a message. The input window also takes a modal flag, a callback
 * for text changes, optional starting text and an optional close callback. ShowYesNo takes one
 * action per answer.
 */
using MaterialDesignThemes.Wpf;
using Portals.LifeCycle;
using Portals.UserControls;
using Portals.Views.Dialogs;
using System;
using System.Windows;

namespace Portals.Services.ProvidedServices {
    public class MessageBoxService {
        public void ShowInputWindow(string title, string message, bool modal, Action<string> inputChangedCommand, string inputBoxText = null, Action<string> onWindowCloseCommand = null) {}
        public void ShowError(string title, string message) {}
        public void ShowMessage(string title, string message) {}
        public void ShowYesNo(string title, string message, Action yesCommand,
            Action noCommand) {}
    }
}
