using System.Drawing;
using System.Windows.Forms;

namespace ZenviNo
{
    /// <summary>The main window: a tab for each job, and the output window below.</summary>
    public class UI_Job : Form
    {
        public static UI_Job M_instance;
        public TabControl tbc_jobs = new TabControl { Dock = DockStyle.Fill };

        public UI_Job()
        {
            M_instance = this;
            Text = "Vision";
            ClientSize = new Size(600, 360);
            Controls.Add(tbc_jobs);
            Controls.Add(new UI_Out { Dock = DockStyle.Bottom, Height = 160 });
        }
    }

    /// <summary>The output window: one line a message, in its colour.</summary>
    public class UI_Out : ListView
    {
        public static UI_Out M_instance;

        public UI_Out()
        {
            M_instance = this;
            View = View.List;
        }

        public void Output(string text, Color color)
        {
            Items.Add(new ListViewItem(text) { ForeColor = color });
        }

        public void OutputMsg(string text, Color color)
        {
            Output(text, color);
        }
    }
}
