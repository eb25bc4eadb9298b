/*
 * Collects window operations, most of which take a WPF Window. It also holds a bool switch for
 * keeping windows at the bottom. Three queries report whether the desktop is active, whether a
 * portal window is active, and the active window's name.
 */
using Portals.LifeCycle;
using Portals.LifeCycle.Static.Config;
using Portals.Static;
using Portals.Win32;
using System.Windows;
using System.Windows.Interop;
using Portals.Win32.Enums;

namespace Portals.Services.ProvidedServices {
    public class WindowService {
        public void Initialize(Window w) {}

        public void MoveToBottom(Window w) {}

        public void SetKeepOnBottom(bool value) {}
        
        public void SetAsToolWindow(Window w) {}
        
        public void DisableShowDesktop(Window w) {}

        public bool IsDesktopActive() {return false;}

        public bool IsPortalWindowActive() {return false;}

        public string GetActiveWindowName() {return "";}
    }
}
