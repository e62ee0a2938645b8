/*
 * Asks the user, through a Yes/No message box, whether to delete the named item.
 */
using System;
using System.Data.SqlClient;

using System.Windows.Forms;

namespace EForms
{
    public class DialogUtils
    {
        #region Constructor

        #endregion

        #region Private fields
        #endregion

        #region Public interface
        public static Boolean ShowDeleteBox(string text)
        {
            //Shows a popup message with the text and Yes/No buttons.
            MessageBoxButtons btns = MessageBoxButtons.YesNo;
            // The item text follows a fixed question; only a Yes click returns true, and any other
            // result returns false.
            if (MessageBox.Show("Do you really want to delete: " + text, "Delete?? ", btns) == DialogResult.Yes)
            {
                return true;
            }
            return false;
        }
        #endregion

        #region Implementation

        #endregion

    }
}
