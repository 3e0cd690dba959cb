using System;
using System.IO;
using System.Windows;
using AutoFileRenamer.Data;
using AutoFileRenamer.Etc;
using AutoFileRenamer.Etc.Import_Report;
using AutoFileRenamer.Option;

namespace AutoFileRenamer
{
    /// <summary>
    /// MainWindow.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// The pairs of the auto file; wndProgress_RenameSrc reads both lists by the same index.
        /// </summary>
        public FileInfo_List _FileInfo_List = new FileInfo_List();

        Program_Setting_IO psio = new Program_Setting_IO();

        Import_TextFile itf = new Import_TextFile();

        public MainWindow()
        {
            InitializeComponent();

            #region Data folder, settings file, auto file
            // Process_FolderFile deletes its probe folders; the data folder is another one, made here.
            psio.Process_FolderFile();
            psio.Create_OneFolder(Program_Settings.Basic_DataFolder_Path);

            psio.Check_Version_OfProgramOptionFile();
            psio.Load_Option_OfProgram();

            // Load_Auto_File opens the file without checking, so it runs only when the file is there.
            itf.Check_Version_OfAutoFile();
            if (File.Exists(Program_Settings._Auto_PathFilename))
            {
                itf.Load_Auto_File(_FileInfo_List);
            }
            #endregion
        }

        /// <summary>
        /// Runs once, after the window is shown: renames the listed pairs when the auto file says Yes.
        /// </summary>
        private void wndMain_ContentRendered(object sender, EventArgs e)
        {
            if (_FileInfo_List._Src_PathFilename.Count >= 1
                && Curr_State._Is_Rename_SrcFile == Variables.IsRenameSrcFile.Yes)
            {
                wndProgress_RenameSrc wnd = new wndProgress_RenameSrc(this);
                wnd.Owner = this;
                wnd.ShowDialog();
            }
        }

        private void btOption_Click(object sender, RoutedEventArgs e)
        {
            wndOption_Edit wnd = new wndOption_Edit();
            wnd.Owner = this;
            wnd.ShowDialog();
        }
    }
}
