/*
 * Builds the window for one 点点构建 step: a picture display on the left, a column of labelled fields
 * on the right (five link pickers, then four text boxes) and a run button. The window last
 * constructed is reachable through Instance. The step it drives is set afterwards on tool, which
 * both handlers dereference, so tool must be assigned before any pick or click. Picking a link
 * stores it on the step and makes the step fetch its inputs again; the button fetches, sets
 * Runtool and executes.
 */
using System.Drawing;
using System.Windows.Forms;
using ViewWindow.Model;
using ZenviNo.Model;

namespace ZenviNo
{
    /// <summary>The window of the 点点构建 step: its picture and shapes, its links, its results and a run button.</summary>
    public class UI_CreatePtoPoint : Form
    {
        public static UI_CreatePtoPoint Instance;
        public CreatePtoPoint tool;
        public HWindow_Final hWindow_Final1 = new HWindow_Final { Bounds = new Rectangle(10, 10, 480, 400) };
        public LinkControls linkControls1, linkControls2, linkControls3, linkControls4, linkControls5;
        public CTextBox cTextBox1, cTextBox2, cTextBox3, cTextBox4;

        public UI_CreatePtoPoint()
        {
            Instance = this;
            Text = "点点构建";
            ClientSize = new Size(760, 420);
            Controls.Add(hWindow_Final1);
            // names and fields pair by index, nine each, so a new field needs its label at the
            // same place. Row i sits at y = 10 + 36·i, so the ninth row is at 298, above the
            // button at 340.
            string[] names = { "图像", "点一X", "点一Y", "点二X", "点二Y", "中心X", "中心Y", "角度", "距离" };
            Control[] fields =
            {
                linkControls1 = new LinkControls { DataType = DataType.Image },
                linkControls2 = new LinkControls { DataType = DataType.Double },
                linkControls3 = new LinkControls { DataType = DataType.Double },
                linkControls4 = new LinkControls { DataType = DataType.Double },
                linkControls5 = new LinkControls { DataType = DataType.Double },
                cTextBox1 = new CTextBox(), cTextBox2 = new CTextBox(), cTextBox3 = new CTextBox(), cTextBox4 = new CTextBox()
            };
            for (int i = 0; i < fields.Length; i++)
            {
                Controls.Add(new Label { Text = names[i], Bounds = new Rectangle(500, 14 + i * 36, 50, 20) });
                fields[i].Bounds = new Rectangle(550, 10 + i * 36, 200, 24);
                Controls.Add(fields[i]);
                // Only the pickers report selections; the text boxes only show values.
                if (fields[i] is LinkControls)
                    ((LinkControls)fields[i]).SelectedIndexChanged += LinkPicked;
            }
            var run = new Button { Text = "运行", Bounds = new Rectangle(550, 340, 200, 30) };
            run.Click += (sender, e) =>
            {
                tool.GetImage();
                tool.Runtool = true;
                tool.ExeModule();
            };
            Controls.Add(run);
        }

        void LinkPicked(object sender, System.EventArgs e)
        {
            string link = (string)((LinkControls)sender).SelectedItem;
            // The first picker feeds Linkstring, and pickers two to five feed Linkstring1 to
            // Linkstring4 in order.
            if (sender == linkControls1) tool.Linkstring = link;
            if (sender == linkControls2) tool.Linkstring1 = link;
            if (sender == linkControls3) tool.Linkstring2 = link;
            if (sender == linkControls4) tool.Linkstring3 = link;
            if (sender == linkControls5) tool.Linkstring4 = link;
            tool.GetImage();
        }
    }
}
