using System.Linq;
using System.Windows.Forms;
using ZenviNo.Model;

namespace ZenviNo
{
    /// <summary>Picks a link; on drop-down it lists the links of its DataType in the job of the selected tab.</summary>
    public class LinkControls : ComboBox
    {
        public DataType DataType;

        public LinkControls()
        {
            DropDownStyle = ComboBoxStyle.DropDown;
        }

        // Mono opens the list before it raises DropDown, so a click fills it first too.
        protected override void OnMouseDown(MouseEventArgs e)
        {
            ListLinks();
            base.OnMouseDown(e);
        }

        protected override void OnDropDown(System.EventArgs e)
        {
            ListLinks();
            base.OnDropDown(e);
        }

        void ListLinks()
        {
            Cthread job = Cthread.FindJobByName(UI_Job.M_instance.tbc_jobs.SelectedTab.Text);
            Items.AddRange(job.Links(DataType).Where(link => !Items.Contains(link)).ToArray());
        }
    }

    public class CTextBox : TextBox
    {
        public string TextStr
        {
            get { return Text; }
            set { Text = value; }
        }
    }
}
