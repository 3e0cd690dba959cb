/*
 * Picks a writable base data folder by probing four candidate locations, builds the option-file
 * and auto-file paths from it, and saves or loads the program options as a small line-based text
 * file. Process_FolderFile must run before the option methods, because
 * Check_Version_OfProgramOptionFile, Save_Option_OfProgram and Load_Option_OfProgram all use
 * Program_Settings.SettingFile_PathFilename, which Determine_EtcFolderFile_Path overwrites with a
 * path under the chosen base folder. Each probe recreates its folder, deleting any existing one
 * first, then writes a marker file, and counts as a success only when both steps work. Failures
 * are caught and either shown in a message box or skipped silently.
 */
using AutoFileRenamer.Data;
using System;
using System.IO;
using System.Windows;
using static StringResources;

namespace AutoFileRenamer.Data
{
    public class Program_Setting_IO
    {
        #region ------------------------------
        #region
        /// <summary>
        /// The order matters: Determine_EtcFolderFile_Path concatenates onto
        /// Program_Settings.Basic_DataFolder_Path, so the base folder has to be chosen first or the
        /// file paths would be built on the static default.
        /// </summary>
        public void Process_FolderFile()
        {
            Determine_BasicDataFolder_Path();
            Determine_EtcFolderFile_Path();
        }

        public void Determine_EtcFolderFile_Path()
        {
            // This is plain string concatenation with no separator inserted, so each result is the
            // base path followed directly by the looked-up text.
            Program_Settings.SettingFile_PathFilename = Program_Settings.Basic_DataFolder_Path + xtAG5lkuoy(1606);
            Program_Settings._Auto_PathFilename = Program_Settings.Basic_DataFolder_Path + xtAG5lkuoy(1666);
        }


        /// <summary>
        /// Does nothing when the folder already exists. A creation failure is not rethrown; the
        /// full exception text is shown to the user and the method returns normally.
        /// </summary>
        public void Create_OneFolder(string creating_folder_path)
        {
            if (!Directory.Exists(creating_folder_path))
            {
                try
                {
                    Directory.CreateDirectory(creating_folder_path);
                }
                catch (Exception tmp_exception)
                {
                    MessageBox.Show(tmp_exception.ToString());
                }
            }//if Check_Dir -End Of If
        }

        /// <summary>
        /// Recursively removes up to four probe folders, each only if it exists. These are the
        /// folders probed by Try_To_Create_Dir_in_LocalAppData, Try_To_Create_Dir_in_Personal,
        /// Try_To_Create_AutoRunDir and Try_To_Create_Dir_in_RootDrive, since each path here is
        /// built from the same lookups. Every deletion has its own try, so one folder that cannot
        /// be removed does not stop the rest.
        /// </summary>
        public void Delete_WritbleTest_FolderFile()
        {
            // --------------
            string str_GetFolder_Path = "";

            // --------------
            // 1. 2022_09_15
            str_GetFolder_Path = Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData) + xtAG5lkuoy(1716);
            if (Directory.Exists(str_GetFolder_Path))
            {
                try
                {
                    Directory.Delete(str_GetFolder_Path, true);
                }
                catch
                {
                    // skip
                }
            }//if Check_Dir - End Of If

            // --------------
            // 2. 2022_09_15
            str_GetFolder_Path = Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + xtAG5lkuoy(1716);
            if (Directory.Exists(str_GetFolder_Path))
            {
                try
                {
                    Directory.Delete(str_GetFolder_Path, true);
                }
                catch
                {
                    // skip
                }
            }//if Check_Dir - End Of If

            // --------------
            // 3. 2022_09_15
            str_GetFolder_Path = xtAG5lkuoy(1752);
            if (Directory.Exists(str_GetFolder_Path))
            {
                try
                {
                    Directory.Delete(str_GetFolder_Path, true);
                }
                catch
                {
                    // skip
                }
            }

            // --------------
            // 4. 2022_10_11
            str_GetFolder_Path = xtAG5lkuoy(1792);
            if (Directory.Exists(str_GetFolder_Path))
            {
                try
                {
                    Directory.Delete(str_GetFolder_Path, true);
                }
                catch
                {
                    // skip
                }
            }
        }

        /// <summary>
        /// Reads only the first line of the option file and deletes the whole file when that line
        /// differs from the header string Save_Option_OfProgram writes first. A missing file is
        /// left alone. After a deletion, Load_Option_OfProgram finds no file and keeps the
        /// in-memory value of Curr_State._Is_Rename_ReadonlyFile.
        /// </summary>
        public void Check_Version_OfProgramOptionFile()
        {
            string str_temp = "";

            try
            {
                if (File.Exists(Program_Settings.SettingFile_PathFilename))
                {
                    // The using block closes the reader before the delete below; an open reader
                    // would still hold the file while FileInfo.Delete runs.
                    using (StreamReader sr10 = new StreamReader(Program_Settings.SettingFile_PathFilename))
                    {
                        str_temp = sr10.ReadLine();
                    }
                    // An empty file makes ReadLine return null, which also differs from the header
                    // and so leads to deletion.
                    if (str_temp != xtAG5lkuoy(1470))
                    {
                        // 2022/09/14. Delete_Current_Program_Option_File 
                        FileInfo fi = new FileInfo(Program_Settings.SettingFile_PathFilename);
                        if (fi.Exists)
                        {
                            fi.Delete();
                        }
                        else
                        {
                            // skip
                        }
                    }
                    else
                    {
                        // skip
                    }
                }
                else
                {
                    // skip
                }
            }
            catch (Exception tmp_exception)
            {
                // Any read or delete error is reported with the exception text and otherwise
                // ignored, so startup goes on with whatever file is left.
                MessageBox.Show(xtAG5lkuoy(1832) + tmp_exception.ToString());
            }
        }


        /// <summary>
        /// Writes a fixed three-line layout: the header, a second fixed line, then the read-only
        /// flag. Load_Option_OfProgram depends on exactly this order, skipping two lines and
        /// parsing the third.
        /// </summary>
        public void Save_Option_OfProgram()
        {
            try
            {
                // The false argument truncates any existing file, so stale extra lines from an
                // older layout do not survive.
                using (StreamWriter sw = new StreamWriter(Program_Settings.SettingFile_PathFilename, false)) // overwrite
                {
                    sw.WriteLine(xtAG5lkuoy(1470));
                    sw.WriteLine(xtAG5lkuoy(1920));

                    // bool.ToString yields "True" or "False", which Convert.ToBoolean in
                    // Load_Option_OfProgram parses back.
                    sw.WriteLine(Curr_State._Is_Rename_ReadonlyFile.ToString());
                }
            }
            catch (Exception tmp_exception)
            {
                MessageBox.Show(xtAG5lkuoy(1966) + tmp_exception.ToString());
            }
        }

        /// <summary>
        /// Restores the read-only flag only when the option file exists; otherwise the current
        /// static value, true by default, stays.
        /// </summary>
        public void Load_Option_OfProgram()
        {
            try
            {
                if (File.Exists(Program_Settings.SettingFile_PathFilename))
                {
                    using (StreamReader sr = new StreamReader(Program_Settings.SettingFile_PathFilename))
                    {
                        // These two reads skip the header and the second fixed line without
                        // checking them; header validation is left to
                        // Check_Version_OfProgramOptionFile.
                        sr.ReadLine();
                        sr.ReadLine();

                        // If the file has only two lines, ReadLine returns null and
                        // Convert.ToBoolean(null) gives false, so the flag is quietly turned off.
                        // Text other than true or false in any letter case throws FormatException,
                        // which is caught below and leaves the flag unchanged.
                        Curr_State._Is_Rename_ReadonlyFile = Convert.ToBoolean(sr.ReadLine());
                    }
                }
                else
                {
                    // skip
                }
            }
            catch (Exception tmp_exception)
            {
                MessageBox.Show(xtAG5lkuoy(2012) + tmp_exception.ToString());
            }
        }
        #endregion

        #region
        /// <summary>
        /// All four probes run before any choice is made, so every candidate folder is recreated
        /// and written to even when the first one works. The first success in the order root drive,
        /// LocalAppData, Personal, auto-run folder becomes the base path. In every branch the probe
        /// folders are then removed by Delete_WritbleTest_FolderFile.
        /// </summary>
        private void Determine_BasicDataFolder_Path()
        {
            // Try_To_Create_Dir_in_RootDrive
            bool tmp_isYes_Create_Folder_MyProgramSettings_in_RootDrive_After_Delete = Try_To_Create_Dir_in_RootDrive();

            // Try_To_Create_Dir_in_LocalAppData
            bool tmp_isYes_Create_Folder_MyProgramSettings_in_LocalAppData_After_Delete = Try_To_Create_Dir_in_LocalAppData();

            // Try_To_Create_Dir_in_Personal
            bool tmp_isYes_Create_Folder_MyProgramSettings_in_Personal_After_Delete = Try_To_Create_Dir_in_Personal();

            // Try_To_Create_AutoRunDir
            bool tmp_isYes_Create_FolderAutoRun_in_LocalAppData_After_Delete = Try_To_Create_AutoRunDir();

            if (tmp_isYes_Create_Folder_MyProgramSettings_in_RootDrive_After_Delete == true)
            {
                // The base path comes from its own lookup rather than reusing the probe's tmp_Dir
                // value.
                Program_Settings.Basic_DataFolder_Path = xtAG5lkuoy(2080);
                Delete_WritbleTest_FolderFile();
                return;
            }
            else
            {
                // skip
            }


            if (tmp_isYes_Create_Folder_MyProgramSettings_in_LocalAppData_After_Delete == true)
            {
                // This uses the same LocalApplicationData prefix as the probe, but with a separate
                // suffix lookup for the base folder itself.
                Program_Settings.Basic_DataFolder_Path = Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData) + xtAG5lkuoy(2144);
                Delete_WritbleTest_FolderFile();
                return;
            }
            else
            {
                // skip
            }


            if (tmp_isYes_Create_Folder_MyProgramSettings_in_Personal_After_Delete == true)
            {
                // This mirrors the LocalAppData branch, with the user's Personal folder as the
                // prefix.
                Program_Settings.Basic_DataFolder_Path = Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + xtAG5lkuoy(2144);
                Delete_WritbleTest_FolderFile();
                return;
            }
            else
            {
                // skip
            }


            if (tmp_isYes_Create_FolderAutoRun_in_LocalAppData_After_Delete == true)
            {
                // This is the same lookup as the fallback below, so the auto-run probe's result
                // changes nothing about which path is used.
                Program_Settings.Basic_DataFolder_Path = xtAG5lkuoy(2204);
                Delete_WritbleTest_FolderFile();
                return;
            }
            else
            {
                // skip
            }

            // This is reached only when all four probes fail. The base path is still set, to the
            // auto-run location, even though it was not confirmed writable, so later file writes
            // there may fail and show message boxes.
            Program_Settings.Basic_DataFolder_Path = xtAG5lkuoy(2204);
            Delete_WritbleTest_FolderFile();
        }


        /// <summary>
        /// Returns true only when both the folder step and the marker-file write succeed. An
        /// existing folder is deleted recursively, with all its contents, before being recreated.
        /// </summary>
        private bool Try_To_Create_Dir_in_RootDrive()
        {
            // Step 2. Try_To_Create_Dir_in_RootDrive
            string tmp_Dir = xtAG5lkuoy(1792);

            // Step 3. Try_To_Create_File
            string tmp_Dir_File = xtAG5lkuoy(2412);


            bool isYes_Create_Folder = false;  // _0  
            bool isYes_Create_File = false;    // _1  


            // Check_Dir As-Is
            if (Directory.Exists(tmp_Dir))
            {
                try
                {
                    // As_Is
                    System.IO.DirectoryInfo di = new System.IO.DirectoryInfo(tmp_Dir);
                    // Delete and recreate share one try, so if the delete works but the create
                    // throws, the folder is gone and the step reports false.
                    di.Delete(true);

                    // To_Be
                    System.IO.Directory.CreateDirectory(tmp_Dir);

                    isYes_Create_Folder = true;  // _0  
                }
                catch (Exception)
                {
                    isYes_Create_Folder = false;  // _0  
                }
            }
            else if (!Directory.Exists(tmp_Dir))
            {
                try
                {
                    // CreateDirectory also creates any missing parent folders in the path.
                    System.IO.Directory.CreateDirectory(tmp_Dir);

                    isYes_Create_Folder = true;  // _0  
                }
                catch (Exception)
                {
                    isYes_Create_Folder = false;  // _0  
                }
            }//if Check_Dir - End Of If


            // Check_File
            if (File.Exists(tmp_Dir_File))
            {
                try
                {
                    System.IO.FileInfo fi = new System.IO.FileInfo(tmp_Dir_File);
                    // This is the same existence check as the outer File.Exists, done again on a
                    // FileInfo just before deleting.
                    if (fi.Exists)
                    {
                        fi.Delete();
                    }

                    // The false argument means overwrite, so the write would truncate an existing
                    // file even without the delete above.
                    using (StreamWriter sw = new StreamWriter(tmp_Dir_File, false)) //overwrite
                    {
                        sw.WriteLine(xtAG5lkuoy(2330));
                    }

                    isYes_Create_File = true;   // _1
                }
                catch (Exception)
                {
                    isYes_Create_File = false;  // _1
                }
            }
            else if (!File.Exists(tmp_Dir_File))
            {
                try
                {
                    // A write that throws here, for example because the folder step failed and the
                    // parent is missing, leaves isYes_Create_File false.
                    using (StreamWriter sw = new StreamWriter(tmp_Dir_File, false)) //overwrite
                    {
                        sw.WriteLine(xtAG5lkuoy(2330));
                    }

                    isYes_Create_File = true;    // _1
                }
                catch (Exception)
                {
                    isYes_Create_File = false;    // _1
                }
            }//if Check_File - End Of If


            // Final_Result
            // ---------------------------------------------------------
            // isYes_Create_Folder - And - isYes_Create_File ?
            if (isYes_Create_Folder == true)
            {
                // This nesting amounts to isYes_Create_Folder && isYes_Create_File. Both steps are
                // still attempted, since the file write is tried even after the folder step fails.
                if (isYes_Create_File == true)
                {
                    return true;
                }
                else // isYes_Create_File == false
                {
                    return false;
                }
            }
            else // isYes_Create_Folder == false
            {
                return false;
            }
            // --------------------------------------------------------------
        }

        /// <summary>
        /// This is the same recreate-then-write probe as Try_To_Create_Dir_in_RootDrive. The folder
        /// path and the marker-file path are each the LocalApplicationData path followed directly
        /// by a different looked-up suffix.
        /// </summary>
        private bool Try_To_Create_Dir_in_LocalAppData()
        {
            // Step 2. Try_To_Create_Dir_in_LocalAppData
            string tmp_Dir = Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData) + xtAG5lkuoy(1716);

            // Step 3. Try_To_Create_File
            string tmp_Dir_File = Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData) + xtAG5lkuoy(2268);


            bool isYes_Create_Folder = false;  // _0  
            bool isYes_Create_File = false;    // _1  


            // Check_Dir As-Is
            if (Directory.Exists(tmp_Dir))
            {
                try
                {
                    // As_Is
                    System.IO.DirectoryInfo di = new System.IO.DirectoryInfo(tmp_Dir);
                    // Any earlier contents of this folder are lost here, even when another
                    // location ends up chosen as the base.
                    di.Delete(true);

                    // To_Be
                    System.IO.Directory.CreateDirectory(tmp_Dir);

                    isYes_Create_Folder = true;  // _0  
                }
                catch (Exception)
                {
                    isYes_Create_Folder = false;  // _0  
                }
            }
            else if (!Directory.Exists(tmp_Dir))
            {
                try
                {
                    System.IO.Directory.CreateDirectory(tmp_Dir);

                    isYes_Create_Folder = true;  // _0  
                }
                catch (Exception)
                {
                    isYes_Create_Folder = false;  // _0  
                }
            }//if Check_Dir - End Of If


            // Check_File
            if (File.Exists(tmp_Dir_File))
            {
                try
                {
                    System.IO.FileInfo fi = new System.IO.FileInfo(tmp_Dir_File);
                    // The delete is guarded again by FileInfo.Exists; the write below truncates
                    // anyway.
                    if (fi.Exists)
                    {
                        fi.Delete();
                    }

                    using (StreamWriter sw = new StreamWriter(tmp_Dir_File, false)) //overwrite
                    {
                        sw.WriteLine(xtAG5lkuoy(2330));
                    }

                    isYes_Create_File = true;   // _1
                }
                catch (Exception)
                {
                    isYes_Create_File = false;  // _1
                }
            }
            else if (!File.Exists(tmp_Dir_File))
            {
                try
                {
                    using (StreamWriter sw = new StreamWriter(tmp_Dir_File, false)) //overwrite
                    {
                        sw.WriteLine(xtAG5lkuoy(2330));
                    }

                    isYes_Create_File = true;    // _1
                }
                catch (Exception)
                {
                    isYes_Create_File = false;    // _1
                }
            }//if Check_File - End Of If


            // Final_Result
            // ---------------------------------------------------------
            // isYes_Create_Folder - And - isYes_Create_File ?
            if (isYes_Create_Folder == true)
            {
                // True only when both the folder step and the file step succeeded.
                if (isYes_Create_File == true)
                {
                    return true;
                }
                else // isYes_Create_File == false
                {
                    return false;
                }
            }
            else // isYes_Create_Folder == false
            {
                return false;
            }
            // --------------------------------------------------------------
        }


        /// <summary>
        /// This is the same probe again with the user's Personal folder as the prefix for both the
        /// folder path and the file path.
        /// </summary>
        private bool Try_To_Create_Dir_in_Personal()
        {
            // Step 2. Try_To_Create_Dir_in_Personal
            string tmp_Dir = Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + xtAG5lkuoy(1716);

            // Step 3. Try_To_Create_File
            string tmp_Dir_File = Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + xtAG5lkuoy(2268);


            bool isYes_Create_Folder = false;  // _0  
            bool isYes_Create_File = false;    // _1  


            // Check_Dir As-Is
            if (Directory.Exists(tmp_Dir))
            {
                try
                {
                    // As_Is
                    System.IO.DirectoryInfo di = new System.IO.DirectoryInfo(tmp_Dir);
                    // The recursive delete drops any existing contents before the folder is
                    // recreated.
                    di.Delete(true);

                    // To_Be
                    System.IO.Directory.CreateDirectory(tmp_Dir);

                    isYes_Create_Folder = true;  // _0  
                }
                catch (Exception)
                {
                    isYes_Create_Folder = false;  // _0  
                }
            }
            else if (!Directory.Exists(tmp_Dir))
            {
                try
                {
                    System.IO.Directory.CreateDirectory(tmp_Dir);

                    isYes_Create_Folder = true;  // _0  
                }
                catch (Exception)
                {
                    isYes_Create_Folder = false;  // _0  
                }
            }//if Check_Dir - End Of If


            // Check_File
            if (File.Exists(tmp_Dir_File))
            {
                try
                {
                    System.IO.FileInfo fi = new System.IO.FileInfo(tmp_Dir_File);
                    if (fi.Exists)
                    {
                        fi.Delete();
                    }

                    using (StreamWriter sw = new StreamWriter(tmp_Dir_File, false)) //overwrite
                    {
                        sw.WriteLine(xtAG5lkuoy(2330));
                    }

                    isYes_Create_File = true;   // _1
                }
                catch (Exception)
                {
                    isYes_Create_File = false;  // _1
                }
            }
            else if (!File.Exists(tmp_Dir_File))
            {
                try
                {
                    using (StreamWriter sw = new StreamWriter(tmp_Dir_File, false)) //overwrite
                    {
                        sw.WriteLine(xtAG5lkuoy(2330));
                    }

                    isYes_Create_File = true;    // _1
                }
                catch (Exception)
                {
                    isYes_Create_File = false;    // _1
                }
            }//if Check_File - End Of If


            // Final_Result
            // ---------------------------------------------------------
            // isYes_Create_Folder - And - isYes_Create_File ?
            if (isYes_Create_Folder == true)
            {
                // True only when both steps succeeded; either failure gives false.
                if (isYes_Create_File == true)
                {
                    return true;
                }
                else // isYes_Create_File == false
                {
                    return false;
                }
            }
            else // isYes_Create_Folder == false
            {
                return false;
            }
            // --------------------------------------------------------------
        }


        /// <summary>
        /// This is the same probe for the auto-run location. Both of its paths are full lookups
        /// with no special-folder prefix, and the folder lookup is the one used again by
        /// Delete_WritbleTest_FolderFile.
        /// </summary>
        private bool Try_To_Create_AutoRunDir()
        {
            // Step 2. Try_To_Create_Dir
            string tmp_Dir = xtAG5lkuoy(1752);

            // Step 3. Try_To_Create_File
            string tmp_Dir_File = xtAG5lkuoy(2346);


            bool isYes_Create_Folder = false;  // _0  
            bool isYes_Create_File = false;    // _1  


            // Check_Dir As-Is
            if (Directory.Exists(tmp_Dir))
            {
                try
                {
                    // As_Is
                    System.IO.DirectoryInfo di = new System.IO.DirectoryInfo(tmp_Dir);
                    // The folder is deleted with its contents and then recreated; a failure at
                    // either point marks the folder step false.
                    di.Delete(true);

                    // To_Be
                    System.IO.Directory.CreateDirectory(tmp_Dir);

                    isYes_Create_Folder = true;  // _0  
                }
                catch (Exception)
                {
                    isYes_Create_Folder = false;  // _0  
                }
            }
            else if (!Directory.Exists(tmp_Dir))
            {
                try
                {
                    System.IO.Directory.CreateDirectory(tmp_Dir);

                    isYes_Create_Folder = true;  // _0  
                }
                catch (Exception)
                {
                    isYes_Create_Folder = false;  // _0  
                }
            }//if Check_Dir - End Of If


            // Check_File
            if (File.Exists(tmp_Dir_File))
            {
                try
                {
                    System.IO.FileInfo fi = new System.IO.FileInfo(tmp_Dir_File);
                    if (fi.Exists)
                    {
                        fi.Delete();
                    }

                    using (StreamWriter sw = new StreamWriter(tmp_Dir_File, false)) //overwrite
                    {
                        sw.WriteLine(xtAG5lkuoy(2330));
                    }

                    isYes_Create_File = true;   // _1
                }
                catch (Exception)
                {
                    isYes_Create_File = false;  // _1
                }
            }
            else if (!File.Exists(tmp_Dir_File))
            {
                try
                {
                    // The marker write uses the same content lookup as the other three probes.
                    using (StreamWriter sw = new StreamWriter(tmp_Dir_File, false)) //overwrite
                    {
                        sw.WriteLine(xtAG5lkuoy(2330));
                    }

                    isYes_Create_File = true;    // _1
                }
                catch (Exception)
                {
                    isYes_Create_File = false;    // _1
                }
            }//if Check_File - End Of If


            // Final_Result
            // ---------------------------------------------------------
            // isYes_Create_Folder - And - isYes_Create_File ?
            if (isYes_Create_Folder == true)
            {
                // The result feeds the fourth and last choice in Determine_BasicDataFolder_Path.
                if (isYes_Create_File == true)
                {
                    return true;
                }
                else // isYes_Create_File == false
                {
                    return false;
                }
            }
            else // isYes_Create_Folder == false
            {
                return false;
            }
            // --------------------------------------------------------------
        }
        #endregion
        #endregion ------------------------------
    }
}
