/*
 * Test window whose single button reports through a message box whether the PDFCreator printer is
 * registered and, when it is not, starts the PDFCreator setup program beside the executable.
 * Program runs AppUpdater, not this form.
 */
using System;
using System.Windows.Forms;

namespace MelneVan
{
    public partial class Form1 : Form
    {
        public Form1()
        {
            InitializeComponent();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            CheckPDF c = new CheckPDF();
            if (c.ExistsRegedit())
            {
                MessageBox.Show("有");
                return;
            }
            else
            {
                MessageBox.Show("没有");
                string dir = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
                string strPath = dir + "/PDFCreator-1_3_2_setup.exe";
                System.Diagnostics.Process.Start(strPath);
            }
        }
    }
}
