/*
 * Runs an empty Windows Forms window until the user closes it.
 */
using System.Windows.Forms;

namespace ControlDemo
{
    class MainForm : Form
    {
        void InitializeComponent()
        {
        }

        static void Main() => Application.Run(new MainForm());
    }
}
