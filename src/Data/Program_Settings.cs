/*
 * Static default paths; Program_Setting_IO.Process_FolderFile replaces all except Dest_Saving_Path
 * with paths under the chosen base folder.
 */
using static StringResources;

namespace AutoFileRenamer.Data
{
    public class Program_Settings
    {
        public static string Basic_DataFolder_Path = xtAG5lkuoy(2478);

        public static string SettingFile_PathFilename = xtAG5lkuoy(2566);

        public static string Dest_Saving_Path = xtAG5lkuoy(2710);

        public static string _Auto_PathFilename = xtAG5lkuoy(2720);
    }
}
