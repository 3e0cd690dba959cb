// Stand-in for WPF's System.Windows.MessageBox, which does not run on Linux. Only the test project
// compiles it; Show writes the text to standard error.
namespace System.Windows
{
    public static class MessageBox
    {
        public static void Show(string messageBoxText)
        {
            Console.Error.WriteLine(messageBoxText);
        }
    }
}
