/*
 * Exercises the program's start-up steps, its option file and its auto file against a private
 * temporary folder instead of the user's real folders. The constructor points HOME, XDG_DATA_HOME,
 * the current directory and the static settings and auto-file paths into that folder, and Dispose
 * restores the directory and deletes the folder. Each test then calls the same methods in the same
 * order that MainWindow's constructor uses. The tests read and write shared static fields, which
 * is why parallel runs are turned off.
 */
using System;
using System.IO;
using AutoFileRenamer.Data;
using AutoFileRenamer.Etc.Import_Report;
using Xunit;
using static StringResources;

// The code under test keeps its state in static fields, the environment and the current directory.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ProgramTests : IDisposable
{
    /// <summary>
    /// xUnit builds a new instance for every test, so each test gets its own fresh folder.
    /// </summary>
    readonly string temp = Path.Combine(Path.GetTempPath(), "afr-" + Guid.NewGuid().ToString("N"));
    /// <summary>
    /// Saved because the constructor changes the current directory, and Dispose must switch back
    /// before it deletes the folder.
    /// </summary>
    readonly string cwd = Directory.GetCurrentDirectory();

    Program_Setting_IO psio = new Program_Setting_IO();
    Import_TextFile itf = new Import_TextFile();

    public ProgramTests()
    {
        // Every file the code makes stays under the temporary folder.
        Directory.CreateDirectory(temp);
        // On Linux, .NET builds Personal from HOME and LocalApplicationData from XDG_DATA_HOME, so
        // these two settings keep both special folders inside the temporary folder.
        Environment.SetEnvironmentVariable("HOME", Path.Combine(temp, "home"));
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(temp, "data"));
        Directory.SetCurrentDirectory(temp);
        // Without DoNotVerify, GetFolderPath returns an empty string for a folder that does not
        // exist, so both folders are created here before any lookup.
        Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.DoNotVerify));
        Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.Personal, Environment.SpecialFolderOption.DoNotVerify));

        Program_Settings.SettingFile_PathFilename = Path.Combine(temp, "settings");
        Program_Settings._Auto_PathFilename = Path.Combine(temp, "auto");
    }

    public void Dispose()
    {
        Directory.SetCurrentDirectory(cwd);
        Directory.Delete(temp, true);
    }

    #region Start
    [Fact]
    public void Start_MakesDataFolder_RemovesProbes_AndDropsSettingsFileOfAnotherVersion()
    {
        // Same order as MainWindow's constructor: remove the probe folders first, then create the
        // data folder.
        psio.Process_FolderFile();
        psio.Create_OneFolder(Program_Settings.Basic_DataFolder_Path);

        Assert.True(Directory.Exists(Program_Settings.Basic_DataFolder_Path));
        Assert.StartsWith(temp, Path.GetFullPath(Program_Settings.Basic_DataFolder_Path));
        Assert.False(Directory.Exists(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + xtAG5lkuoy(1716)));
        Assert.False(Directory.Exists(Environment.GetFolderPath(Environment.SpecialFolder.Personal) + xtAG5lkuoy(1716)));
        // These paths are relative, so they resolve against the temporary current directory.
        Assert.False(Directory.Exists(xtAG5lkuoy(1752)));
        Assert.False(Directory.Exists(xtAG5lkuoy(1792)));

        // The first line does not match the version that Check_Version_OfProgramOptionFile
        // expects, so the file is deleted and loading leaves the option as it was.
        File.WriteAllLines(Program_Settings.SettingFile_PathFilename, new[] { "old", xtAG5lkuoy(1920), "False" });
        Curr_State._Is_Rename_ReadonlyFile = true;

        psio.Check_Version_OfProgramOptionFile();
        psio.Load_Option_OfProgram();

        Assert.False(File.Exists(Program_Settings.SettingFile_PathFilename));
        Assert.True(Curr_State._Is_Rename_ReadonlyFile);
    }
    #endregion

    #region Options
    [Fact]
    public void Option_SavedOff_IsReadBackOff()
    {
        Curr_State._Is_Rename_ReadonlyFile = false;
        psio.Save_Option_OfProgram();
        // The value is flipped after saving, so the assertion below can pass only if the load
        // really reads False back from the file.
        Curr_State._Is_Rename_ReadonlyFile = true;

        psio.Check_Version_OfProgramOptionFile();
        Assert.True(File.Exists(Program_Settings.SettingFile_PathFilename));

        psio.Load_Option_OfProgram();
        Assert.False(Curr_State._Is_Rename_ReadonlyFile);
    }

    [Fact]
    public void Option_ThirdLineNotBool_IsReported_AndOptionKept()
    {
        File.WriteAllLines(Program_Settings.SettingFile_PathFilename, new[] { xtAG5lkuoy(1470), xtAG5lkuoy(1920), "Maybe" });
        Curr_State._Is_Rename_ReadonlyFile = false;

        StringWriter error = new StringWriter();
        TextWriter stderr = Console.Error;
        // Console.Error is swapped out to capture the reported error, and the finally block
        // restores it even when the load throws.
        Console.SetError(error);
        try
        {
            psio.Load_Option_OfProgram();
        }
        finally
        {
            Console.SetError(stderr);
        }

        // The report must begin with the marker text followed by the exception type's name.
        Assert.Contains(xtAG5lkuoy(2012) + "System.FormatException", error.ToString());
        Assert.False(Curr_State._Is_Rename_ReadonlyFile);
    }
    #endregion

    #region Auto file
    void Write_AutoFile(params string[] pairs)
    {
        // Header lines in order: version, blank, rename flag, blank, destination folder. After
        // them, each pair line splits the source from the destination at "?".
        string[] head = { "AFR 1.0.0.0", "", "Yes", "", Path.Combine(temp, "dest") };
        File.WriteAllLines(Program_Settings._Auto_PathFilename, head);
        File.AppendAllLines(Program_Settings._Auto_PathFilename, pairs);
    }

    [Fact]
    public void AutoFile_IsLoaded_WithFlagDestinationAndPairsInOrder()
    {
        Write_AutoFile("a?b", "c?d");
        Curr_State._Is_Rename_SrcFile = Variables.IsRenameSrcFile.No;
        FileInfo_List list = new FileInfo_List();

        itf.Check_Version_OfAutoFile();
        Assert.True(File.Exists(Program_Settings._Auto_PathFilename));
        itf.Load_Auto_File(list);

        Assert.Equal(Variables.IsRenameSrcFile.Yes, Curr_State._Is_Rename_SrcFile);
        Assert.Equal(Path.Combine(temp, "dest"), Program_Settings.Dest_Saving_Path);
        Assert.Equal(new[] { "a", "c" }, list._Src_PathFilename);
        Assert.Equal(new[] { "b", "d" }, list._Dest_PathFilename);
    }

    [Fact]
    public void AutoFile_LineWithoutSeparator_LeavesListsEqual_WithPairsBeforeIt()
    {
        // Loading stops at "bad", so "e?f" is never read and both lists stay the same length.
        Write_AutoFile("a?b", "c?d", "bad", "e?f");
        FileInfo_List list = new FileInfo_List();

        itf.Load_Auto_File(list);

        Assert.Equal(new[] { "a", "c" }, list._Src_PathFilename);
        Assert.Equal(new[] { "b", "d" }, list._Dest_PathFilename);
    }

    [Fact]
    public void AutoFile_WithAnotherHeader_IsDeleted()
    {
        File.WriteAllLines(Program_Settings._Auto_PathFilename, new[] { "AFR 0.9", "", "Yes" });

        itf.Check_Version_OfAutoFile();

        Assert.False(File.Exists(Program_Settings._Auto_PathFilename));
    }
    #endregion
}
