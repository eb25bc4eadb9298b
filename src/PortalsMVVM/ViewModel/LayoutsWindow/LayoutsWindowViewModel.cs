/*
 * Lets the user save the current portal layout under a name, then list, apply or delete those
 * saved copies, all kept as .ptl files in a savedlayouts folder beside portals.ptl. The live
 * layout is the portals.ptl file: saving copies it into the folder, and applying copies a saved
 * file back over it. Applying also closes every portal window of the parent main-window view
 * model, reloads portals through Serializer and shows them again. After each save or delete,
 * PopulateLayoutsList rebuilds the bound Layouts collection from the files on disk.
 */
using Prism.Commands;
using Prism.Mvvm;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows.Input;
using PortalsMVVM.Domain.Utils;
using static PortalsMVVM.Domain.Utils.DialogHandler;
using PortalsMVVM.ViewModel.MainWindow;
using PortalsMVVM.ViewModel.PortalWindow;
using PortalsMVVM.Model;
using MaterialDesignThemes.Wpf;
using PortalsMVVM.Domain;

namespace PortalsMVVM.ViewModel.LayoutsWindow
{
    class LayoutsWindowViewModel : BindableBase
    {
        private ObservableCollection<SavedLayout> _layouts = new ObservableCollection<SavedLayout>();
        /// <summary>
        /// Folder scanned for saved layouts; OnSaveClicked builds the same folder path by hand, so
        /// the two must stay in step.
        /// </summary>
        private string _layoutSaveDir = Serializer.SAVE_DIR + "savedlayouts";
        public ObservableCollection<SavedLayout> Layouts { get => _layouts; }

        private MainWindowViewModel _parentWindow;
        /// <summary>
        /// Assigned from outside; OnCloseClicked invokes it without a null check, so it must be set
        /// before CloseCommand can run.
        /// </summary>
        public Action CloseAction;

        private string _saveCurrentLayoutTextBoxValue;
        public string SaveCurrentLayoutTextBoxValue { get => _saveCurrentLayoutTextBoxValue; set => SetProperty(ref _saveCurrentLayoutTextBoxValue, value); }

        public ICommand CloseCommand { get; private set; }
        public ICommand SaveCommand { get; private set; }
        public ICommand DeleteSelectedLayoutCommand { get; private set; }
        public ICommand ApplySelectedLayoutCommand { get; private set; }

        public LayoutsWindowViewModel(MainWindowViewModel parentWindow)
        {
            // Kept so that applying a layout can reach the open portal windows and show the
            // reloaded ones.
            _parentWindow = parentWindow;

            CloseCommand = new DelegateCommand(OnCloseClicked);
            SaveCommand = new DelegateCommand(OnSaveClicked);
            DeleteSelectedLayoutCommand = new DelegateCommand<SavedLayout>(OnDeleteSelectedLayoutClicked);
            ApplySelectedLayoutCommand = new DelegateCommand<SavedLayout>(ApplySelectedLayoutClicked);

            // The list is filled at construction, so the window opens showing whatever .ptl files
            // are already on disk.
            PopulateLayoutsList();
        }

        private void ApplySelectedLayoutClicked(SavedLayout layout)
        {
            if (layout != null)
            {
                bool keepGoing = false;

                // keepGoing is read right after this call, so only a yes that has run by then
                // applies the layout; closing the question without an answer does not.
                ShowMaterialYesNoDialog("Are you sure you want to apply the layout: " + layout.Name + "\n\nThe current layout will be lost if it is not saved.", "Are you sure?",
                new DelegateCommand(() =>
                {
                    //yes clicked
                    keepGoing = true;
                }),
                new DelegateCommand(() =>  //no clicked
                {
                    keepGoing = false;
                }));

                if (keepGoing)
                {
                    // When no current portals.ptl exists, nothing in this branch runs and the
                    // chosen layout is not applied.
                    string currentLayout = Serializer.SAVE_DIR + "portals.ptl";
                    if (File.Exists(currentLayout))
                    {
                        try
                        {
                            // The old file is deleted before copying because File.Copy without
                            // overwrite throws if the target exists; if the saved file has
                            // vanished, no copy is made but the open windows are still closed and
                            // reloaded.
                            File.Delete(currentLayout);

                            if (File.Exists(layout.LayoutPath))
                            {
                                File.Copy(layout.LayoutPath, Serializer.SAVE_DIR + "portals.ptl");
                            }

                            // Loops over a snapshot list rather than the live Portals collection
                            // while each window's close action runs.
                            foreach (PortalWindowViewModel portalWindow in new List<PortalWindowViewModel>(_parentWindow.Portals))
                            {
                                portalWindow.CloseAction.Invoke();
                            }

                            Serializer.RetrieveSavedPortals();
                            _parentWindow.ShowAllPortals();
                        }
                        catch (Exception e)
                        {
                            // An exception from the delete, copy, closing or reload stops the
                            // remaining steps and is shown to the user.
                            ShowMaterialErrorBox("Failed to apply layout.\n\n" + e.Message, "Apply Layout Failed");
                        }
                    }
                }
            }
        }

        private void OnDeleteSelectedLayoutClicked(SavedLayout layout)
        {
            bool continueWithDeletion = false;
            ShowMaterialYesNoDialog("Are you sure you want to delete this layout?\n\nIt cannot be recovered.", "Are you sure?",
            new DelegateCommand(() =>
            {
                //yes clicked
                continueWithDeletion = true;
            }),
            new DelegateCommand(() => //no clicked
            {
                continueWithDeletion = false;
            }));

            // Only a yes answer deletes; a file already missing from disk is left alone and the
            // list is not refreshed.
            if (continueWithDeletion)
            {
                if (File.Exists(layout.LayoutPath))
                {
                    try
                    {
                        File.Delete(layout.LayoutPath);
                        // The list is rebuilt from disk instead of removing the one entry, so it
                        // matches the folder after the delete.
                        PopulateLayoutsList();
                    }
                    catch (Exception e)
                    {
                        ShowMaterialErrorBox("Delete Failed.\n\n" + e.Message, "Delete Failed");
                    }
                }
            }
        }

        private void PopulateLayoutsList()
        {
            bool continueWithPopulating = true;
            if (!Directory.Exists(_layoutSaveDir))
            {
                try
                {
                    Directory.CreateDirectory(_layoutSaveDir);
                }
                catch (Exception e)
                {
                    MyLogger.Log("Failed creating savedlayouts directory\n\n" + e.Message + "\n\n" + e.StackTrace);
                    // When the folder can't be created, the error is only logged and the current
                    // list stays as it was.
                    continueWithPopulating = false;
                }
            }

            if (continueWithPopulating)
            {
                _layouts.Clear();
                string[] files = Directory.GetFiles(_layoutSaveDir);
                foreach (string s in files)
                {
                    // The extension check is case-sensitive: "home.ptl" is listed, while
                    // "home.PTL" and "notes.txt" are skipped.
                    if (Path.GetExtension(s).Equals(".ptl"))
                    {
                        _layouts.Add(new SavedLayout(s));
                    }
                }
            }
        }

        private void OnSaveClicked()
        {
            // A name is valid when it is non-empty and has no invalid file-name characters; for
            // example "work" passes, while "work/home" fails because '/' is such a character.
            bool newLayoutValid = !string.IsNullOrEmpty(SaveCurrentLayoutTextBoxValue) ? SaveCurrentLayoutTextBoxValue.IndexOfAny(Path.GetInvalidFileNameChars()) < 0 : false;
            bool layoutWithThatNameExists = File.Exists(Serializer.SAVE_DIR + @"savedlayouts\" + SaveCurrentLayoutTextBoxValue + ".ptl");

            if (newLayoutValid)
            {
                if (!layoutWithThatNameExists)
                {
                    // When portals.ptl doesn't exist, nothing is saved, no message is shown and
                    // the typed name stays in the box.
                    if (File.Exists(Serializer.SAVE_DIR + "portals.ptl"))
                    {
                        File.Copy(Serializer.SAVE_DIR + "portals.ptl", Serializer.SAVE_DIR + @"savedlayouts\" + SaveCurrentLayoutTextBoxValue + ".ptl");
                        PopulateLayoutsList();
                        // The box is cleared only after a successful copy, so a failed or skipped
                        // save leaves the name for another try.
                        SaveCurrentLayoutTextBoxValue = String.Empty;
                    }
                }
                else
                {
                    ShowMaterialErrorBox("A layout with that name already exists", "Already Exists");
                }
            }
            else
            {
                ShowMaterialErrorBox("Invalid layout name!\n\nName must not be empty, whitespace or contain invalid file name characters.", "Invalid Name");
            }
        }

        private void OnCloseClicked()
        {
            this.CloseAction.Invoke();
        }
    }
}
