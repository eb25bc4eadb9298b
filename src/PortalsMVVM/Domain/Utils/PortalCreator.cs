/*
 * Opens portal windows after checking that a request is allowed, showing an error box and giving
 * up when it is not. The path overload creates a new portal and runs every check: license limit,
 * duplicate folder and path validity. The view-model overload shows a portal built from an
 * existing view model and checks only its path.
 */
using PortalsMVVM.View;
using PortalsMVVM.ViewModel.PortalWindow;
using System;

namespace PortalsMVVM.Domain.Utils
{
    class PortalCreator
    {
        public static void CreateNewPortal(PortalWindowViewModel viewModel)
        {
            if (ValidateNewPortal(viewModel.PortalPath, false))
            {
                PortalWindow window = new PortalWindow(viewModel);
                // Show() makes the window visible through its two-way binding, so a portal saved
                // hidden is hidden again after it.
                bool isVisible = viewModel.IsVisible;
                window.Show();
                viewModel.IsVisible = isVisible;
            }
        }

        public static void CreateNewPortal(string path, bool createFolderIfNotExist)
        {
            if (ValidateNewPortal(path, true))
            {
                PortalWindow window = new PortalWindow(path, createFolderIfNotExist);
                window.Show();
            }
        }

        private static bool ValidateNewPortal(string path, bool checkExistingPortals)
        {
            if (checkExistingPortals)
            {
                // Without a license at most two portals may exist; with two already open, a third
                // request is refused.
                if (!GlobalSettings.Instance.IsLicensed && GlobalSettings.Instance.Portals.Count >= 2)
                {
                    DialogHandler.ShowMaterialErrorBox("To have more than 2 portals, you need a license.\n\nYou can get one here (its free!)\n\n https://app-site.example", "Need License");
                    return false;
                }

                foreach (PortalWindowViewModel portalViewModel in GlobalSettings.Instance.Portals)
                {
                    // The comparison ignores case, so the same folder spelled with different
                    // letter case counts as a duplicate.
                    if (portalViewModel.ThisPortal.PortalPath.Equals(path, StringComparison.OrdinalIgnoreCase))
                    {
                        // Open message box here because exception won't show
                        DialogHandler.ShowMaterialErrorBox("You already have a Portal for that folder!", "New Portal Error");
                        return false;
                    }
                }
            }          
            // This runs for both overloads, after the license and duplicate checks, so their
            // messages come before a path message.
            if (!Utils.IsValidPath(path, true))
            {
                DialogHandler.ShowMaterialErrorBox("The path:\n\n" + path + "\n\nis not valid!", "New Portal Error");
                return false;
            }
            return true;
        }
    }
}
