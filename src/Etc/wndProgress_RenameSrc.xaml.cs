/*
 * Renames each source path in the main window's FileInfo_List to the destination at the same
 * index, starting once the window has rendered. Each pair that is skipped or fails goes into three
 * parallel lists: source, destination and cause. After the loop these are listed in
 * lbError_Report, and the Close button is enabled. The is_ReadonlyFile field carries the current
 * source's read-only state from the try block into the catch block, so the attribute can be put
 * back after a failed move.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.IO;
using AutoFileRenamer.Data;

namespace AutoFileRenamer.Etc
{
    /// <summary>
    /// wndProgress_RenameSrc.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class wndProgress_RenameSrc : Window
    {
        MainWindow main_window;

        /// <summary>
        /// The three lists are parallel: entry k in each describes the same failed pair, and
        /// Show_ErrorMessage walks all three by the count of the source list.
        /// </summary>
        public List<string> _NotRename_Src_Path_Filename = new List<string>();
        public List<string> _NotRename_Dest_Path_Filename = new List<string>();
        public List<int> _NotRename_Error_Cause = new List<int>();

        FileInfo fi;

        public wndProgress_RenameSrc(MainWindow main_window)
        {
            InitializeComponent();

            this.main_window = main_window;
        }

        /// <summary>
        /// The rename loop runs on the UI thread, so starting it on ContentRendered lets the window
        /// appear before any file is touched.
        /// </summary>
        private void wndMain_ContentRendered(object sender, EventArgs e)
        {
            Rename_File();
        }

        public void Rename_File()
        {
            // The lists are cleared so that a repeated call reports only its own failures.
            _NotRename_Src_Path_Filename.Clear();
            _NotRename_Dest_Path_Filename.Clear();
            _NotRename_Error_Cause.Clear();

            progressBar1.Minimum = 0;
            progressBar1.Maximum = main_window._FileInfo_List._Src_PathFilename.Count;
            progressBar1.Value = 0;

            int num = 0;

            SetValueDelegate func_SetValue = new SetValueDelegate(this.progressBar1.SetValue);

            for (int i = 0; i < main_window._FileInfo_List._Src_PathFilename.Count; i++)
            {
                try
                {
                    // A pair whose source and destination strings are equal is skipped silently:
                    // it is neither progress nor a failure.
                    if (main_window._FileInfo_List._Src_PathFilename[i] == main_window._FileInfo_List._Dest_PathFilename[i])
                    {
                        continue;
                    }
                    else
                    {
                        if (File.Exists(main_window._FileInfo_List._Src_PathFilename[i]) == false)
                        {
                            _NotRename_Src_Path_Filename.Add(main_window._FileInfo_List._Src_PathFilename[i]);
                            _NotRename_Dest_Path_Filename.Add(main_window._FileInfo_List._Dest_PathFilename[i]);
                            _NotRename_Error_Cause.Add((int)Error_Causes.NO_FILE);

                            continue;
                        }

                        // A destination that differs from the source only in letter case names the
                        // source itself on a case-insensitive file system, so it is not another file.
                        if (File.Exists(main_window._FileInfo_List._Dest_PathFilename[i]) == true
                            && string.Equals(Path.GetFullPath(main_window._FileInfo_List._Src_PathFilename[i]), Path.GetFullPath(main_window._FileInfo_List._Dest_PathFilename[i]), StringComparison.OrdinalIgnoreCase) == false)
                        {
                            _NotRename_Src_Path_Filename.Add(main_window._FileInfo_List._Src_PathFilename[i]);
                            _NotRename_Dest_Path_Filename.Add(main_window._FileInfo_List._Dest_PathFilename[i]);
                            _NotRename_Error_Cause.Add((int)Error_Causes.ANOTHER_FILE_EXIST);

                            continue;
                        }

                        // Set before the move so that the catch block knows whether the read-only
                        // flag was cleared and must be restored.
                        is_ReadonlyFile = Is_Readonly_File(main_window._FileInfo_List._Src_PathFilename[i]);

                        // Curr_State._Is_Rename_ReadonlyFile is the option that wndOption_Edit
                        // edits.
                        if (is_ReadonlyFile == true
                            && Curr_State._Is_Rename_ReadonlyFile == false)
                        {
                            _NotRename_Src_Path_Filename.Add(main_window._FileInfo_List._Src_PathFilename[i]);
                            _NotRename_Dest_Path_Filename.Add(main_window._FileInfo_List._Dest_PathFilename[i]);
                            _NotRename_Error_Cause.Add((int)Error_Causes.READONLY_FILE);

                            continue;
                        }


                        // The read-only flag is cleared before File.Move and set again on the
                        // moved file, or on the source when the move fails. The file is renamed
                        // while writable and stays read-only afterwards.
                        if (is_ReadonlyFile == true)
                        {
                            ReadOnly_Attrib_Clear(main_window._FileInfo_List._Src_PathFilename[i]);
                        }

                        // Any exception from the move lands in the catch block and is recorded as
                        // OTHER_UNATTENDED.
                        File.Move(main_window._FileInfo_List._Src_PathFilename[i], main_window._FileInfo_List._Dest_PathFilename[i]);

                        if (is_ReadonlyFile == true)
                        {
                            ReadOnly_Attrib_Set(main_window._FileInfo_List._Dest_PathFilename[i]);
                            is_ReadonlyFile = false;
                        }

                        num++;
                        // Invoking at Background priority from the UI thread lets pending
                        // higher-priority work, such as rendering, run first, so the bar repaints
                        // while the loop is still going.
                        Dispatcher.Invoke(func_SetValue, System.Windows.Threading.DispatcherPriority.Background, ProgressBar.ValueProperty, (double)num);
                    }
                }
                catch
                {
                    // The flag is put back on the source only if the file is still at its source
                    // path.
                    if (is_ReadonlyFile == true && File.Exists(main_window._FileInfo_List._Src_PathFilename[i]) == true)
                    {
                        ReadOnly_Attrib_Set(main_window._FileInfo_List._Src_PathFilename[i]);
                        is_ReadonlyFile = false;
                    }

                    _NotRename_Src_Path_Filename.Add(main_window._FileInfo_List._Src_PathFilename[i]);
                    _NotRename_Dest_Path_Filename.Add(main_window._FileInfo_List._Dest_PathFilename[i]);
                    _NotRename_Error_Cause.Add((int)Error_Causes.OTHER_UNATTENDED);
                }
            }

            progressBar1.Value = main_window._FileInfo_List._Src_PathFilename.Count;
            txbStatus.Text = "완료됐습니다.";
            btClose.IsEnabled = true;

            // The error list is shown only when at least one pair was skipped for a cause or
            // failed.
            if (_NotRename_Src_Path_Filename.Count >= 1)
            {
                Show_ErrorMessage();
            }
        }

        private void btClose_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;

            if (this != null)
            {
                this.Close();
            }
        }

        bool is_ReadonlyFile = false;
        private bool Is_Readonly_File(string pathfilename)
        {
            fi = new FileInfo(pathfilename);
            return fi.IsReadOnly;
        }

        private void ReadOnly_Attrib_Clear(string pathfilename)
        {
            // Only the ReadOnly bit is cleared. Hidden|ReadOnly becomes Hidden, and other
            // attribute bits are kept.
            File.SetAttributes(pathfilename, File.GetAttributes(pathfilename) & ~FileAttributes.ReadOnly);
        }

        private void ReadOnly_Attrib_Set(string pathfilename)
        {
            File.SetAttributes(pathfilename, File.GetAttributes(pathfilename) | FileAttributes.ReadOnly);
        }

        /// <summary>
        /// Matches the signature of DependencyObject.SetValue, so the progress value can be passed
        /// through Dispatcher.Invoke.
        /// </summary>
        private delegate void SetValueDelegate(DependencyProperty dp, object value);

        private void Show_ErrorMessage()
        {
            // The window is made taller so the list box, hidden until now, fits.
            this.Height = 393;
            lbError_Report.Visibility = Visibility.Visible;

            lbError_Report.Items.Clear();

            // Each failure adds five items: a heading, the old path, the new path, the cause and a
            // separator.
            for (int i = 0; i < _NotRename_Src_Path_Filename.Count; i++)
            {
                lbError_Report.Items.Add("다음 파일은 실패했습니다.");
                lbError_Report.Items.Add("▶ 이름 전 : " + _NotRename_Src_Path_Filename[i]);
                lbError_Report.Items.Add("▶ 이름 후 : " + _NotRename_Dest_Path_Filename[i]);

                switch (_NotRename_Error_Cause[i])
                {
                    case (int)Error_Causes.NO_FILE:
                        lbError_Report.Items.Add("원인 : 원본 파일이 존재하지 않습니다.(읽을 수 없음)");
                        break;

                    case (int)Error_Causes.ANOTHER_FILE_EXIST:
                        lbError_Report.Items.Add("원인 : 이미 같은 이름에 해당하는 파일이 존재합니다.(쓸 수 없음)");
                        break;

                    case (int)Error_Causes.READONLY_FILE:
                        lbError_Report.Items.Add("원인 : 원본은 읽기전용이나, 이름변경 옵션에 읽기전용이 미체크되었습니다.(쓸 수 없음)");
                        break;

                    case (int)Error_Causes.OTHER_UNATTENDED:
                        lbError_Report.Items.Add("원인 : 알 수 없는 이유로 실패했습니다.");
                        break;
                }

                lbError_Report.Items.Add("------------------------");
            }
        }
    }

    /// <summary>
    /// The cause of a failed pair, stored as int in _NotRename_Error_Cause.
    /// </summary>
    public enum Error_Causes
    {
        /// <summary>
        /// Causes are compared as ints after casting, so each member needs a case in
        /// Show_ErrorMessage's switch to print a cause line.
        /// </summary>
        NO_FILE, ANOTHER_FILE_EXIST, READONLY_FILE, OTHER_UNATTENDED
    }
}
