/*
 * Options dialog for whether read-only files may be renamed. On Loaded the check box shows
 * Curr_State._Is_Rename_ReadonlyFile. Checking or unchecking it sets Is_Change. Only then does OK
 * copy the box into Curr_State and save through Program_Setting_IO. Cancel closes without writing
 * anything.
 */
using System.Windows;
using System.Windows.Controls;
using AutoFileRenamer.Data;

namespace AutoFileRenamer.Option
{
    /// <summary>
    /// Interaction logic for wndOption_Edit.xaml
    /// </summary>
    public partial class wndOption_Edit : Window
    {
        Program_Setting_IO psio = new Program_Setting_IO();

        public wndOption_Edit()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Stays false until a Checked or Unchecked handler runs. While it is false, OK closes
        /// without touching Curr_State or saving.
        /// </summary>
        bool Is_Change;
        private void wndMain_Loaded(object sender, RoutedEventArgs e)
        {
            DisplayCheck_Control();

            lbOption_Kind.SelectedIndex = 0;
        }
        
        private void btOk_Click(object sender, RoutedEventArgs e)
        {
            if (Is_Change)
            {
                if (Is_Change)
                {
                    // The new value is put into Curr_State before the save call runs.
                    Curr_State._Is_Rename_ReadonlyFile = chkReadonly_Modify.IsChecked.Value;
                }

                psio.Save_Option_OfProgram();
            }

            DialogResult = true;
            this.Close();
        }

        private void btCancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            this.Close();
        }

        private void chkReadonly_Modify_Checked(object sender, RoutedEventArgs e)
        {
            Is_Change = true;
        }

        private void chkReadonly_Modify_Unchecked(object sender, RoutedEventArgs e)
        {
            Is_Change = true;
        }

        private void DisplayCheck_Control()
        {
            chkReadonly_Modify.IsChecked = Curr_State._Is_Rename_ReadonlyFile;
        }
    }
}
