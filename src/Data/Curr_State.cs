/*
 * Holds process-wide options as static fields that every caller shares, plus a pair of string
 * lists for source and destination path names; Program_Setting_IO saves and reloads the read-only
 * flag from the option file.
 */
using System.Collections.Generic;

namespace AutoFileRenamer.Data
{

    public class Variables
    {
        #region ------------------------------

        #region
        public enum IsRenameSrcFile
        {
            Yes, No
        }
        #endregion
        #endregion ------------------------------
    }// Variables - End Of Class



    public class Curr_State
    {
        #region ------------------------------

        #region
        public static bool _Is_Rename_ReadonlyFile = true;

        public static Variables.IsRenameSrcFile _Is_Rename_SrcFile = Variables.IsRenameSrcFile.Yes;

        public static double _Rename_Timegap = 1.8e+6;
        #endregion
        #endregion ------------------------------
    }

    public class FileInfo_List
    {
        public List<string> _Src_PathFilename;

        public List<string> _Dest_PathFilename;

        /// <summary>
        /// Both lists start empty and non-null, so callers can add to them without a null check.
        /// </summary>
        public FileInfo_List()
        {
            _Src_PathFilename = new List<string>();

            _Dest_PathFilename = new List<string>();
        }
    }//public class - End Of Class
}
