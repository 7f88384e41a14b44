using GameConfig.Model;
using GameConfig.Model.Core;
using GameConfig.View.Windows;
using GameConfig.ViewModel;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Xml;
using System.Xml.Serialization;
using System.IO;

namespace GameConfig.IO
{
    /// <summary>
    /// Handles IO and related supporting tasks for CallarelGameConfigurationViewModels.
    /// </summary>
    public class ProjectManager : INotifyPropertyChanged
    {
        private string m_projectSource;
        private string m_projectPath;
        private bool m_hasBeenSaved;
        private FileSystemWatcher m_watcher;
        private CallarelGameConfigurationViewModel m_project;

        /// <summary>
        /// Validation overrides mark AllAttributes and AllElements as ignored, so content the model
        /// does not declare is not absorbed by them. It raises UnknownElement and UnknownAttribute
        /// on the serializer instead, and ValidationPass logs those.
        /// </summary>
        static private XmlAttributeOverrides GetValidationOverrides()
        {
            XmlAttributes xa = new XmlAttributes();
            xa.XmlIgnore = true;

            XmlAttributeOverrides xao = new XmlAttributeOverrides();
            xao.Add(typeof(ModelBase), "AllAttributes", xa);
            xao.Add(typeof(ModelBase), "AllElements", xa);
            return xao;
        }

        /// <summary>
        /// Serialization overrides bind AllAttributes and AllElements to XmlAnyAttribute and
        /// XmlAnyElement, so undeclared attributes and elements read from a file stay on the model
        /// and are written back on save. Every load, reload, save and source view uses this set;
        /// only ValidationPass uses the other.
        /// </summary>
        static private XmlAttributeOverrides GetSerializationOverrides()
        {
            XmlAttributes xaAny = new XmlAttributes();
            XmlAnyAttributeAttribute xaa = new XmlAnyAttributeAttribute();
            xaAny.XmlAnyAttribute = xaa;

            XmlAttributes xaAll = new XmlAttributes();
            XmlAnyElementAttribute xae = new XmlAnyElementAttribute();
            xaAll.XmlAnyElements.Add(xae);

            XmlAttributeOverrides xao = new XmlAttributeOverrides();
            xao.Add(typeof(ModelBase), "AllAttributes", xaAny);
            xao.Add(typeof(ModelBase), "AllElements", xaAll);
            return xao;
        }

        #region PromptUser wrappers
        /// <summary>
        /// The box is modal. Stamping after it returns puts events that queued while it was open
        /// inside the ignore window.
        /// </summary>
        public MessageBoxResult PromptUserYesNo(String prompt, String caption, MessageBoxImage image)
        {
            // Yes is the default button, so pressing Enter accepts.
            MessageBoxResult mbr = MessageBox.Show(prompt, caption, MessageBoxButton.YesNo, image, MessageBoxResult.Yes);
            App.DebugOutput.Append("Project Event: [" + caption + ": " + prompt + "]. User Selection: [" + mbr + "].");

            //! Refresh the time of the last file change incase the user was prompted for action.
            this.m_lastFileChangeTime = DateTime.Now;

            return mbr;
        }

        public MessageBoxResult PromptUserYesNoCancel(String prompt, String caption, MessageBoxImage image)
        {
            MessageBoxResult mbr = MessageBox.Show(prompt, caption, MessageBoxButton.YesNoCancel, image, MessageBoxResult.Yes);
            App.DebugOutput.Append("Project Event: [" + caption + ": " + prompt + "]. User Selection: [" + mbr + "].");

            //! Refresh the time of the last file change incase the user was prompted for action.
            this.m_lastFileChangeTime = DateTime.Now;

            return mbr;
        }

        public void PromptUserOk(String prompt, String caption, MessageBoxImage image)
        {
            MessageBox.Show(prompt, caption, MessageBoxButton.OK, image, MessageBoxResult.OK);
            App.DebugOutput.Append("Project Event: [" + caption + ": " + prompt + "].");

            //! Refresh the time of the last file change incase the user was prompted for action.
            this.m_lastFileChangeTime = DateTime.Now;
        }
        #endregion PromptUser wrappers

        /// <summary>
        /// Handles preparing for a new project.
        /// </summary>
        /// 
        /// <remarks>
        /// <para>No constraints will be placed on the existing project if one is loaded.</para>
        /// </remarks>
        private void ResetForNewProject()
        {
            App.UndoManager.Reset();
        }

        /// <summary>
        /// Creates an instance of the FileSystemWatcher class to monitor for changes made by external sources.
        /// </summary>
        /// <param name="inputPath">The full filepath to monitor for changes.</param>
        private void CreateFileWatcher(String inputPath)
        {
            // A watcher left from the previous path is released first, so only one raises events.
            DestroyFileWatcher();

            if (inputPath != null)
            {
                String fileName = inputPath.Split('\\').LastOrDefault();

                if (fileName != null)
                {
                    // The directory keeps its trailing separator: "C:\proj\board.xml" yields
                    // "C:\proj\".
                    String directory = inputPath.Remove(inputPath.Length - fileName.Length);

                    // The watcher covers the whole directory with no Filter, so events for other
                    // files arrive too and handlers compare full paths with ProjectPath. A rename
                    // within the directory therefore stays watched.
                    m_watcher = new FileSystemWatcher(directory); 
                    // LastAccess is included, so merely reading the file can raise Changed; such
                    // an event does not prove the contents changed.
                    m_watcher.NotifyFilter = (System.IO.NotifyFilters.FileName | System.IO.NotifyFilters.DirectoryName | System.IO.NotifyFilters.LastWrite | System.IO.NotifyFilters.LastAccess);

                    m_watcher.Changed += new FileSystemEventHandler(Watcher_Changed);
                    m_watcher.Renamed += new RenamedEventHandler(Watcher_Renamed);
                    m_watcher.Deleted += new FileSystemEventHandler(Watcher_Changed);

                    m_watcher.EnableRaisingEvents = true;
                }
            }
        }

        /// <summary>
        /// Raising is turned off before handlers are detached and the watcher disposed, so no new
        /// events start during teardown. With no watcher this does nothing.
        /// </summary>
        private void DestroyFileWatcher()
        {
            if (m_watcher != null)
            {
                m_watcher.EnableRaisingEvents = false;
                m_watcher.Changed -= new FileSystemEventHandler(Watcher_Changed);
                m_watcher.Renamed -= new RenamedEventHandler(Watcher_Renamed);
                m_watcher.Deleted -= new FileSystemEventHandler(Watcher_Changed);
                m_watcher.Dispose();
                m_watcher = null;
            }
        }

        static public int DeviceChanged { get { return 537; } }

        static public int EventIgnoredWindow { get { return 750; } }
        /// <summary>
        /// Shared debounce stamp for file and device events. An event within EventIgnoredWindow
        /// milliseconds of this time is dropped. For example, with a stamp taken when a prompt
        /// closes at t, an event at t+500 ms is ignored and one at t+800 ms is handled.
        /// </summary>
        private DateTime m_lastFileChangeTime = DateTime.Now;
        
        /// <summary>
        /// Responds to device change events.
        /// </summary>
        public void RespondToDeviceChange()
        {
            // Uses the same stamp as the watcher handlers, so a device notification right after a
            // prompt or save is dropped.
            if (DateTime.Now.Subtract(this.m_lastFileChangeTime).TotalMilliseconds < EventIgnoredWindow)
            {
                return;
            }

            this.m_lastFileChangeTime = DateTime.Now;

            //! Make connection and see if the project is still there...
            // A project never saved has no location to probe.
            if (m_project != null && this.ProjectPath != null)
            {
                try
                {
                    // The listing of the project file's directory is discarded; the call only
                    // probes whether the project location is still reachable. Only
                    // DirectoryNotFoundException is treated as loss of the location.
                    Directory.GetFiles(Path.GetDirectoryName(this.ProjectPath));
                }
                catch (DirectoryNotFoundException)
                {
                    m_watcher.EnableRaisingEvents = false;

                    MessageBoxResult mbr = this.PromptUserYesNo("Connection to the project location has been lost. This can be caused by removing the USB drive or other media containing the project. Would you like to save the project in another location? If you choose \"No\" you will be prompted to save before closing.",
                                                                "Device Lost", MessageBoxImage.Warning);

                    // Path and saved flag are cleared before offering SaveAs, so if the user
                    // declines, the project counts as never saved and a save is asked for before
                    // closing.
                    this.ProjectPath = null;
                    this.HasBeenSaved = false;

                    m_watcher.Dispose();
                    m_watcher = null;

                    if (mbr == MessageBoxResult.Yes)
                    {
                        this.SaveAs();
                    }

                    // A watcher here was made by SaveAs for the new location, and it watches that file.
                    if (m_watcher != null)
                    {
                        m_watcher.EnableRaisingEvents = true;
                    }
                }
            }
        }

        private void Watcher_Renamed(object sender, RenamedEventArgs e)
        {
            if (m_project != null)
            {
                //! The file may or may not actually be changed. Windows will fire multiple events, but we should only receive the last change.
                if (DateTime.Now.Subtract(this.m_lastFileChangeTime).TotalMilliseconds < EventIgnoredWindow)
                {
                    return;
                }

                // Unlike Watcher_Changed, any rename in the watched directory refreshes the stamp,
                // even one of another file.
                this.m_lastFileChangeTime = DateTime.Now;

                //! Someone else renamed our current project.
                if (e.OldFullPath == ProjectPath)
                {
                    MessageBoxResult mbr = this.PromptUserYesNo("The project has been renamed outside of the environment. Would you like to update the project in memory to reflect this change? If you choose \"No\" you will be prompted to save before closing.",
                                                                "File Renamed", MessageBoxImage.Warning );

                    //! Just change the path in memory and let the user resave it as they want.
                    if (mbr == MessageBoxResult.Yes)
                    {
                        ProjectPath = e.FullPath;
                    }
                    else
                    {
                        ProjectPath = null;
                        HasBeenSaved = false;

                        DestroyFileWatcher();
                    }
                }
            }
        }

        private void Watcher_Changed(object sender, FileSystemEventArgs e)
        {
            // Events for other files are filtered out here, before the stamp is touched, so they
            // do not extend the ignore window.
            if (m_project != null && e.FullPath == ProjectPath)
            {
                //! The file may or may not actually be changed. Windows will fire multiple events, but we should only receive the last change.
                if (DateTime.Now.Subtract(this.m_lastFileChangeTime).TotalMilliseconds < EventIgnoredWindow)
                {
                    return;
                }

                this.m_lastFileChangeTime = DateTime.Now;

                if (e.ChangeType == WatcherChangeTypes.Deleted)
                {
                    MessageBoxResult mbr = PromptUserYesNo("The project has been deleted outside of the environment. Would you like to save the project now? If you choose \"No\" you will be prompted to save before closing.",
                                                           "File Deleted", MessageBoxImage.Warning);

                    //! Clear out the HasBeenSaved and ProjectPath properties as they are no longer valid.
                    ProjectPath = null;
                    HasBeenSaved = false;

                    DestroyFileWatcher();

                    if (mbr == MessageBoxResult.Yes)
                    {
                        SaveAs();
                    }
                }
                else if (e.ChangeType == WatcherChangeTypes.Changed)
                {
                    MessageBoxResult mbr = PromptUserYesNo("The project has been modified outside of the environment. Would you like to reload the project? If you choose \"No\" you will be prompted to save before closing.",
                                                           "File Modified", MessageBoxImage.Warning);

                    if (mbr == MessageBoxResult.Yes)
                    {
                        // A file still being written or malformed is reported and left; the
                        // project, its history and the watcher stay, so a later write asks again.
                        if (!ValidationPass(e.FullPath))
                        {
                            return;
                        }

                        //! Perform all of the appropriate resets.
                        ResetForNewProject();

                        using (StreamReader sr = new StreamReader(e.FullPath))
                        {
                            XmlSerializer xs = new XmlSerializer(typeof(CallarelGameConfiguration), GetSerializationOverrides());

                            CallarelGameConfiguration configuration = xs.Deserialize(sr) as CallarelGameConfiguration;
                            CallarelGameConfigurationViewModel project = new CallarelGameConfigurationViewModel(configuration, null);

                            ProjectPath = e.FullPath;
                            // The reloaded model matches the file on disk, so it counts as saved,
                            // and the watcher is rebuilt for the same path.
                            HasBeenSaved = true;

                            //! Recreate the file watcher for the new project.
                            CreateFileWatcher(e.FullPath);

                            CurrentProject = project;
                        }
                    }
                    else
                    {
                        //! Clear out the HasBeenSaved and ProjectPath properties as they are no longer valid.
                        ProjectPath = null;
                        HasBeenSaved = false;

                        DestroyFileWatcher();
                    }
                }
            }
        }

        /// <summary>
        /// Configures certain policies regarding when the project should be saved.
        /// </summary>
        /// 
        /// <param name="project">The current project. If null, will detach the undo manager event handler.</param>
        void EnactUndoManagerPropertyChangedPolicy(CallarelGameConfigurationViewModel project)
        {
            // A non-null project refreshes ProjectSource at once and subscribes to undo manager
            // changes once, even when it replaces another project; null unsubscribes. Removal with
            // a new delegate matches because delegates compare by target and method.
            if (project != null)
            {
                this.SerializeProjectSource();
                App.UndoManager.PropertyChanged -= new PropertyChangedEventHandler(UndoManager_PropertyChanged);
                App.UndoManager.PropertyChanged += new PropertyChangedEventHandler(UndoManager_PropertyChanged);
            }
            else
            {
                App.UndoManager.PropertyChanged -= new PropertyChangedEventHandler(UndoManager_PropertyChanged);
            }
        }

        void UndoManager_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // ProjectSource is regenerated whenever UserShouldSave changes, so it follows the
            // model through edits, undo and saves.
            if (e.PropertyName == "UserShouldSave")
            {
                if (CurrentProject != null)
                {
                    SerializeProjectSource();
                }
            }
        }

        private void SerializeProjectSource()
        {
            // Uses the serialization overrides so the source view matches what a save would write,
            // retained undeclared content included. CurrentProject must be non-null.
            using (StringWriter sw = new StringWriter())
            {
                System.Xml.Serialization.XmlSerializer xs = new System.Xml.Serialization.XmlSerializer(typeof(CallarelGameConfiguration), GetSerializationOverrides());
                xs.Serialize(sw, CurrentProject.ModelContext);

                ProjectSource = sw.ToString();
            }
        }

        /// <summary>
        /// Handles saving a project.
        /// </summary>
        /// <returns>True if save was completed, false otherwise.</returns>
        public bool Save()
        {
            if (this.HasBeenSaved)
            {
                // The StreamWriter constructor overwrites an existing file. An exception while
                // serializing propagates to the caller.
                using (StreamWriter sw = new StreamWriter(this.ProjectPath))
                {
                    // Stamp before writing so the Changed events raised by this write fall inside
                    // the ignore window and do not offer a reload of the file just saved.
                    this.m_lastFileChangeTime = DateTime.Now;
                    
                    // The version is raised before serializing so the written file carries the new
                    // value.
                    this.CurrentProject.IncrementVersion();

                    System.Xml.Serialization.XmlSerializer xs = new System.Xml.Serialization.XmlSerializer(typeof(CallarelGameConfiguration), GetSerializationOverrides());
                    xs.Serialize(sw, this.CurrentProject.ModelContext);

                    App.UndoManager.NotifyProjectSaved();
                }

                return true;
            }
            else
            {
                return SaveAs();
            }
        }

        /// <summary>
        /// Handles saving the project to a new file.
        /// </summary>
        /// <returns>True if save was completed, false otherwise.</returns>
        public bool SaveAs()
        {
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Filter = "Xml Files (*.xml)|*.xml|All Files (*.*)|*.*";

            if (sfd.ShowDialog() == true)
            {
                using (StreamWriter sw = new StreamWriter(sfd.FileName))
                {
                    // Stamped before the write for the same reason as in Save, so events from this
                    // write are dropped.
                    this.m_lastFileChangeTime = DateTime.Now;
                    
                    this.CurrentProject.IncrementVersion();

                    XmlSerializer xs = new XmlSerializer(typeof(CallarelGameConfiguration), GetSerializationOverrides());

                    // Path and saved flag are set before writing so later Save calls overwrite
                    // this file instead of asking for a name again.
                    this.ProjectPath = sfd.FileName;
                    this.HasBeenSaved = true;
                    
                    this.CreateFileWatcher(sfd.FileName);

                    xs.Serialize(sw, this.CurrentProject.ModelContext);

                    App.UndoManager.NotifyProjectSaved();
                }

                return true;
            }

            // Dialog cancelled: nothing is written and the version is unchanged.
            return false;
        }

        /// <summary>
        /// Opens a new project into the existing environment.
        /// </summary>
        /// <returns>True if the project was successfully opened, false otherwise.</returns>
        public bool Open()
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = "Xml Files (*.xml)|*.xml|All Files (*.*)|*.*";

            if (ofd.ShowDialog() == true)
            {
                // None means no prompt was needed because nothing was unsaved.
                MessageBoxResult mbr = MessageBoxResult.None;

                //! Prompt the user to save a dirty project.
                if (App.UndoManager.UserShouldSave)
                {
                    mbr = this.PromptUserYesNoCancel("There are unsaved changes in the previous project. Would you like to save them before opening a new project?",
                                                     "Open Project", MessageBoxImage.Warning);
                }
                else if (this.CurrentProject != null && this.HasBeenSaved == false)
                {
                    mbr = this.PromptUserYesNoCancel("The previous project was never saved. Would you like to save it before opening a new project?",
                                                     "Open Project", MessageBoxImage.Warning);
                }

                if (mbr != MessageBoxResult.Cancel && mbr != MessageBoxResult.None)
                {
                    if (mbr == MessageBoxResult.Yes)
                    {
                        //! Need to handle the Yes event so that saving can occur.
                        if (this.Save() == false)
                        {
                            return false;
                        }
                    }

                    this.CurrentProject = null;
                    DestroyFileWatcher();
                }
                else if (mbr != MessageBoxResult.None)
                {
                    // Cancel leaves the current project, its undo history and its watcher
                    // untouched.
                    return false;
                }

                //! Do all of the resets.
                this.ResetForNewProject();

                // A file that fails to parse is reported through a prompt here rather than as an
                // exception from the real load below.
                if (ValidationPass(ofd.FileName))
                {
                    using (StreamReader sr = new StreamReader(ofd.FileName))
                    {
                        XmlSerializer xs = new XmlSerializer(typeof(CallarelGameConfiguration), GetSerializationOverrides());

                        CallarelGameConfiguration configuration = xs.Deserialize(sr) as CallarelGameConfiguration;
                        CallarelGameConfigurationViewModel project = new CallarelGameConfigurationViewModel(configuration, null);

                        // Path, saved flag and watcher are set before CurrentProject, so listeners
                        // reacting to the new project already see its path.
                        ProjectPath = ofd.FileName;
                        HasBeenSaved = true;

                        //! Recreate the file watcher for the new project.
                        CreateFileWatcher(ofd.FileName);

                        CurrentProject = project;
                    }

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Parses the file once with undeclared content ignored. Unknown elements and attributes
        /// are only logged and do not fail the pass. Any exception, such as malformed XML or an
        /// unreadable file, is shown to the user and returns false.
        /// </summary>
        private bool ValidationPass(String fileName)
        {
            try
            {
                using (StreamReader sr = new StreamReader(fileName))
                {
                    XmlSerializer xs = new XmlSerializer(typeof(CallarelGameConfiguration), GetValidationOverrides());
                    xs.UnknownElement += new XmlElementEventHandler(Serializer_UnknownElement);
                    xs.UnknownAttribute += new XmlAttributeEventHandler(Serializer_UnknownAttribute);

                    xs.Deserialize(sr);
                }
            }
            catch (Exception e)
            {
                PromptUserOk(e.Message, "Load Failed", MessageBoxImage.Error);
                return false;
            }

            return true;
        }

        void Serializer_UnknownAttribute(object sender, XmlAttributeEventArgs e)
        {
            App.DebugOutput.Append("Unknown Attribute: [" + e.Attr.OuterXml + "]. Line Number: [" + e.LineNumber +
                                   "]. Line Position: [" + e.LinePosition + "]. Expected Attributes: [" + e.ExpectedAttributes + "].");
        }

        void Serializer_UnknownElement(object sender, XmlElementEventArgs e)
        {
            App.DebugOutput.Append("Unknown Element: [" + e.Element.Name + "]. Line Number: [" + e.LineNumber +
                                   "]. Line Position: [" + e.LinePosition + "]. Expected Elements: [" + e.ExpectedElements + "].");
        }
        
        /// <summary>
        /// Handles closing a project.
        /// </summary>
        /// <returns>True if the project was closed, false otherwise.</returns>
        public bool Close()
        {
            MessageBoxResult mbr = MessageBoxResult.None;

            if (App.UndoManager.UserShouldSave)
            {
                mbr = this.PromptUserYesNoCancel("There are unsaved changes. Would you like to save before closing the project?",
                                                 "Project Closing", MessageBoxImage.Warning);
            }
            else if (this.CurrentProject != null && this.HasBeenSaved == false)
            {
                mbr = this.PromptUserYesNoCancel("This project was never saved. Would you like to save it before closing?",
                                                 "Project Closing", MessageBoxImage.Warning);
            }
            
            if (mbr != MessageBoxResult.Cancel && mbr != MessageBoxResult.None)
            {
                if (mbr == MessageBoxResult.Yes)
                {
                    //! Need to handle the Yes event so that saving can occur.
                    if (this.Save() == false)
                    {
                        return false;
                    }
                }
            }

            // Any result other than Cancel, including no prompt at all, clears the project and
            // path, releases the watcher and resets the undo history.
            if (mbr != MessageBoxResult.Cancel)
            {
                DestroyFileWatcher();
                this.CurrentProject = null;
                this.ProjectPath = null;

                //! Do all of the resets.
                this.ResetForNewProject();
                
                return true;
            }
            else
            {
                return false;
            }
        }


        /// <summary>
        /// Handles creating a new project.
        /// </summary>
        /// 
        /// <returns>True if a new project was created, false otherwise..</returns>
        public bool New()
        {
            MessageBoxResult mbr = MessageBoxResult.None;

            //! Prompt the user to save a dirty project.
            if (App.UndoManager.UserShouldSave)
            {
                mbr = this.PromptUserYesNoCancel("There are unsaved changes. Would you like to save before creating a new project?",
                                                 "New Project", MessageBoxImage.Warning);
            }
            else if (this.CurrentProject != null && this.HasBeenSaved == false)
            {
                mbr = this.PromptUserYesNoCancel("The previous project was never saved. Would you like to save it before creating a new one?",
                                                 "New Project", MessageBoxImage.Warning);
            }
            
            if (mbr != MessageBoxResult.Cancel && mbr != MessageBoxResult.None)
            {
                if (mbr == MessageBoxResult.Yes)
                {
                    //! Need to handle the Yes event so that saving can occur.
                    if (this.Save() == false)
                    {
                        return false;
                    }
                }

                this.CurrentProject = null;
            }

            if (mbr != MessageBoxResult.Cancel)
            {
                // With or without a prompt, the watcher of the previous file is released.
                DestroyFileWatcher();

                //! Do all of the resets.
                this.ResetForNewProject();

                // ProjectPath is null, so ProjectName shows "Untitled" for the new project.
                this.CurrentProject = new CallarelGameConfigurationViewModel(CallarelGameConfigurationViewModel.ConstructModelContext(), null);
                this.ProjectPath = null;
                this.HasBeenSaved = false;

                return true;
            }

            return false;
        }

        /// <summary>
        /// Handles running an external process.
        /// </summary>
        /// <returns>True if the process was run successfully, false otherwise.</returns>
        public bool Run()
        {
            if (App.UndoManager.UserShouldSave)
            {
                MessageBoxResult mbr = this.PromptUserYesNoCancel("There are unsaved changes. Changes will be lost if the project is reloaded after being modified in an external tool. Would you like to save now?",
                                                                  "Run External Tool", MessageBoxImage.Warning);

                // Cancel aborts. No goes on to the tool with the unsaved edits left only in
                // memory.
                if (mbr == MessageBoxResult.Cancel)
                {
                    return false;
                }
                else if (mbr == MessageBoxResult.Yes)
                {
                    if (Save() == false)
                    {
                        return false;
                    }
                }
            }
            else if (this.CurrentProject != null && this.HasBeenSaved == false)
            {
                // The external tool needs a file on disk, so a never-saved project cannot skip
                // saving: No aborts, and Yes must complete SaveAs.
                MessageBoxResult mbr = this.PromptUserYesNo("This project was never saved. You must save the project before opening it in an external tool. Would you like to save it now?",
                                                            "Run External Tool", MessageBoxImage.Warning);
                
                if (mbr == MessageBoxResult.No)
                {
                    return false;
                }

                if (SaveAs() == false)
                {
                    return false;
                }
            }

            RunExternalWindow rew = new RunExternalWindow();

            // The return value reflects only how the tool dialog was closed.
            if (rew.ShowDialog() == true)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Handles prompting the user and saving if necessary when the main window should close.
        /// </summary>
        /// <returns>True if the application should stay open, false if the application can close.</returns>
        public bool CancelWindowClosing()
        {
            // With no project loaded the window may close without a prompt. Yes or No lets it
            // close, with Yes saving first; Cancel, or a save that is not completed, keeps it open.
            if (this.CurrentProject != null)
            {
                MessageBoxResult mbr = MessageBoxResult.None;

                //! Prompt the user to save a dirty project.
                if (App.UndoManager.UserShouldSave)
                {
                    mbr = this.PromptUserYesNoCancel("There are unsaved changes. Would you like to save before closing the application?",
                                                     "Application Closing", MessageBoxImage.Warning);
                }
                else if (this.CurrentProject != null && this.HasBeenSaved == false)
                {
                    mbr = this.PromptUserYesNoCancel("This project was never saved. Would you like to save it before closing the application?",
                                                     "Application Closing", MessageBoxImage.Warning);
                }
                
                if (mbr != MessageBoxResult.Cancel && mbr != MessageBoxResult.None)
                {
                    if (mbr == MessageBoxResult.Yes)
                    {
                        //! Need to handle the Yes event so that saving can occur.
                        if (this.Save() == false)
                        {
                            return true;
                        }
                    }

                    return false;
                }
                else if (mbr != MessageBoxResult.None)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Gets a value indicating whether the current project has ever been saved.
        /// </summary>
        public bool HasBeenSaved
        {
            get
            {
                return this.m_hasBeenSaved;
            }
            // True means ProjectPath names a file this project was written to or loaded from. Save
            // then overwrites that file instead of asking for a name.
            private set
            {
                this.m_hasBeenSaved = value;
                this.NotifyPropertyChanged("HasBeenSaved");
            }
        }

        /// <summary>
        /// Gets a value indicating the filepath of the currently loaded project.
        /// </summary>
        public string ProjectPath
        {
            get
            {
                return m_projectPath;
            }
            private set
            {
                m_projectPath = value;
                // ProjectName is computed from the path, so bindings to it are told to refresh
                // here.
                NotifyPropertyChanged("ProjectPath");
                NotifyPropertyChanged("ProjectName");
                NotifyPropertyChanged("IsProjectLoaded");
            }
        }

        /// <summary>
        /// Gets a value indicating the name of the loaded project.
        /// </summary>
        public string ProjectName
        {
            get
            {
                if (m_projectPath == null)
                {
                    return "Untitled";
                }

                // The name is the last backslash segment up to its first dot:
                // "C:\proj\board.v2.xml" gives "board".
                String fileName = m_projectPath.Split('\\').LastOrDefault();
                if (fileName != null)
                {
                    return fileName.Split('.').FirstOrDefault();
                }
                return String.Empty;
            }
        }
        
        /// <summary>
        /// Gets a value indicating the serialized Xml resulting from the current model context and overrides.
        /// </summary>
        public string ProjectSource
        {
            get
            {
                return this.m_projectSource;
            }
            private set
            {
                this.m_projectSource = value;
                NotifyPropertyChanged("ProjectSource");
            }
        }

        /// <summary>
        /// Gets the current project being edited in the configurator.
        /// </summary>
        public CallarelGameConfigurationViewModel CurrentProject
        {
            get
            {
                return this.m_project;
            }
            private set
            {
                this.m_project = value;

                // m_project must be assigned before this call, because the policy serializes
                // CurrentProject to refresh ProjectSource.
                this.EnactUndoManagerPropertyChangedPolicy(value);

                NotifyPropertyChanged("CurrentProject");
                NotifyPropertyChanged("IsProjectLoaded");
            }
        }

        /// <summary>
        /// Gets a boolean indicating whether a project is actively loaded.
        /// </summary>
        public bool IsProjectLoaded
        {
            get
            {
                return !(m_project == null);
            }
        }

        #region Implementation of INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        protected void NotifyPropertyChanged(string propertyName)
        {
            // Copying the delegate first means a subscriber removed on another thread between the
            // check and the call cannot cause a null invoke.
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
    }
}
