using System;
using System.IO;
using System.Windows;
using AutoFileRenamer.Data;

namespace AutoFileRenamer.Etc.Import_Report
{
    public class Import_TextFile
    {
        public void Check_Version_OfAutoFile()
        {
            // If the file is empty, ReadLine returns null, which does not equal the header, so an
            // empty file is deleted too.
            string ver = "";
            try
            {
                if (File.Exists(Program_Settings._Auto_PathFilename) == true)
                {
                    using (StreamReader sr = new StreamReader(Program_Settings._Auto_PathFilename))
                    {
                        ver = sr.ReadLine();
                    }

                    if (ver != "AFR 1.0.0.0")
                    {
                        FileInfo fi = new FileInfo(Program_Settings._Auto_PathFilename);

                        if (fi.Exists)
                        {
                            fi.Delete();
                        }
                        else
                        {
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Аъәё ҪЗЖР : " + ex.ToString());
            }
        }

        public void Load_Auto_File(FileInfo_List fileinfo_list)
        {
            try
            {
                using (StreamReader sr = new StreamReader(Program_Settings._Auto_PathFilename))
                {
                    // The lists are cleared before any line is parsed, so if parsing fails later
                    // they hold only the pairs read up to that point.
                    fileinfo_list._Src_PathFilename.Clear();
                    fileinfo_list._Dest_PathFilename.Clear();

                    // Fixed layout: the header line is skipped here and the second line below.
                    sr.ReadLine();

                    sr.ReadLine();

                    // The third line must be an IsRenameSrcFile member name. An unknown name, or
                    // null from a short file, makes Enum.Parse throw, and the cleared lists then
                    // stay empty.
                    Curr_State._Is_Rename_SrcFile = (Variables.IsRenameSrcFile)Enum.Parse(typeof(Variables.IsRenameSrcFile), sr.ReadLine());

                    sr.ReadLine();

                    // The fifth line is the destination folder. A file that ends earlier stores
                    // null here.
                    Program_Settings.Dest_Saving_Path = sr.ReadLine();

                    while (sr.EndOfStream == false)
                    {
                        // Each pair line must contain '?'. Without it, result[1] throws before
                        // either half is added, so the lists stay equal and pairs already added stay.
                        string[] result = sr.ReadLine().Split('?');

                        fileinfo_list._Dest_PathFilename.Add(result[1]);
                        fileinfo_list._Src_PathFilename.Add(result[0]);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Аъәё ҪЗЖР : " + ex.ToString());
            }
        }
    }
}
