// Stand-in for the suite's formula program, which is not in the first commit: it does only the
// formula program's side of the status.xml hand-off with the calculator. It reads status.xml
// beside the suite's folders, lets the user type the formula's result, writes Status
// "FromFormulas" and the Result, and ends.
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;

namespace IFDFormula
{
    public class FormulaForm : Form
    {
        private readonly string statusFile = Path.Combine(Path.GetDirectoryName(Path.GetDirectoryName(typeof(FormulaForm).Assembly.Location)), "status.xml");
        private readonly TextBox txtResult = new TextBox();
        private readonly Button butOK = new Button();

        public FormulaForm()
        {
            DataSet ds = new DataSet();
            ds.ReadXml(statusFile);
            txtResult.Text = ds.Tables["XML"].Rows[0]["Result"].ToString();
            txtResult.Location = new System.Drawing.Point(8, 8);
            txtResult.Size = new System.Drawing.Size(160, 22);
            butOK.Location = new System.Drawing.Point(176, 8);
            butOK.Size = new System.Drawing.Size(48, 22);
            butOK.Text = "OK";
            butOK.Click += new EventHandler(butOK_Click);
            ClientSize = new System.Drawing.Size(232, 40);
            Controls.Add(txtResult);
            Controls.Add(butOK);
            AcceptButton = butOK;
            Text = "Formula";
        }

        private void butOK_Click(object sender, EventArgs e)
        {
            DataSet ds = new DataSet();
            ds.Tables.Add("XML");
            ds.Tables["XML"].Columns.Add("Status", typeof(string));
            ds.Tables["XML"].Columns.Add("Result", typeof(string));
            ds.Tables["XML"].Rows.Add("FromFormulas", txtResult.Text);
            ds.WriteXml(statusFile);
            Close();
        }

        [STAThread]
        private static void Main()
        {
            Application.Run(new FormulaForm());
        }
    }
}
