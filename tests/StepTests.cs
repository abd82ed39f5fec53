using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using HalconDotNet;
using Xunit;
using ZenviNo;
using ZenviNo.Model;

// The windows are single instances: one class, run in order.
public class StepTests
{
    static string Picture(Color color)
    {
        string file = Path.Combine(Path.GetTempPath(), "vision-" + color.Name + ".png");
        using (var picture = new Bitmap(2448, 2048))
        {
            using (var g = Graphics.FromImage(picture))
                g.Clear(color);
            picture.Save(file);
        }
        return file;
    }

    static readonly string blue = Picture(Color.Blue);

    // Starts the program and picks the four point links in the step's window, as a user does.
    static CreatePtoPoint Start(string y1 = "200")
    {
        Program.Start(new[] { blue, "100", y1, "300", "600" });
        UI_CreatePtoPoint window = UI_CreatePtoPoint.Instance;
        LinkControls[] links = { window.linkControls2, window.linkControls3, window.linkControls4, window.linkControls5 };
        string[] names = { "X1", "Y1", "X2", "Y2" };
        for (int i = 0; i < links.Length; i++)
        {
            links[i].DroppedDown = true;
            links[i].SelectedItem = "输入." + names[i];
            links[i].DroppedDown = false;
        }
        return window.tool;
    }

    static void Run()
    {
        UI_CreatePtoPoint.Instance.Controls.OfType<Button>().Single().PerformClick();
    }

    static object Output(string name)
    {
        return Cthread.FindJobByName("流程1").GeOutPutParamByName("点点构建1." + name, DataType.Double);
    }

    static ListViewItem LastMessage()
    {
        return UI_Out.M_instance.Items.Cast<ListViewItem>().LastOrDefault();
    }

    [Fact]
    public void RunGivesMidpointAngleDistanceAndShapes()
    {
        Start();
        Run();
        Assert.Equal(200.0, Output("中心X"));
        Assert.Equal(400.0, Output("中心Y"));
        Assert.Equal(447.2136, (double)Output("距离"), 4);
        Assert.Equal(-0.4636, (double)(HTuple)Output("角度"), 4);
        Assert.Equal("447.2136", UI_CreatePtoPoint.Instance.cTextBox4.TextStr);
        var firstPoint = (System.Collections.Generic.List<HXLD>)Cthread.FindJobByName("流程1").GeOutPutParamByName("点点构建1.创建首点", DataType.Object);
        PointF[] bar = firstPoint[0].Contours[0];
        Assert.Equal(122, bar[1].X - bar[0].X, 3);
        CommonResult result = Cthread.FindJobByName("流程1").ResultsDic["点点构建1"].Single();
        Assert.Equal(447.2136, result.Distance, 4);
    }
}
