/*
 * Runs the program as a user would and checks what the 点点构建 step publishes, shows and reports.
 * Start gives it a blank blue picture and four coordinates, then picks the four point links. Run
 * clicks the window's only button, and Output reads the step's published values from job 流程1. Each
 * test calls Program.Start, which replaces job 流程1, the windows and their static instances.
 */
using System.Collections.Generic;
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
        // The arguments after the picture are X1, Y1, X2 and Y2, so by default point one is (100,
        // 200) and point two is (300, 600).
        Program.Start(new[] { blue, "100", y1, "300", "600" });
        UI_CreatePtoPoint window = UI_CreatePtoPoint.Instance;
        LinkControls[] links = { window.linkControls2, window.linkControls3, window.linkControls4, window.linkControls5 };
        string[] names = { "X1", "Y1", "X2", "Y2" };
        for (int i = 0; i < links.Length; i++)
        {
            // Opening the list fills it with the Double links, so the item exists to select. The
            // selection raises SelectedIndexChanged, which stores the link on the step.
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

    static object Output(string name, DataType type = DataType.Double)
    {
        return Cthread.FindJobByName("流程1").GeOutPutParamByName("点点构建1." + name, type);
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
        // The midpoint is ((100+300)/2, (200+600)/2) = (200, 400). The distance is sqrt(200² +
        // 400²) = 447.2136. The angle is atan(-200/400) = -0.4636 radians.
        Assert.Equal(200.0, Output("中心X"));
        Assert.Equal(400.0, Output("中心Y"));
        Assert.Equal(447.2136, (double)Output("距离"), 4);
        Assert.Equal(-0.4636, (double)(HTuple)Output("角度"), 4);
        Assert.Equal("447.2136", UI_CreatePtoPoint.Instance.cTextBox4.TextStr);
        var firstPoint = (List<HXLD>)Output("创建首点", DataType.Object);
        PointF[] bar = firstPoint[0].Contours[0];
        Assert.Equal(122, bar[1].X - bar[0].X, 3);
        // The midpoint cross is turned along the joining line: its first bar runs from point 1 to point 2.
        var midpoint = (List<HXLD>)Output("创建中点", DataType.Object);
        bar = midpoint[0].Contours[0];
        // The first bar spans 2c in X and -2s in Y, so the ratio is -cos/sin of the angle; with
        // tan = -0.5 that gives 2.
        Assert.Equal(2.0, (bar[1].X - bar[0].X) / (bar[1].Y - bar[0].Y), 3);
        CommonResult result = Cthread.FindJobByName("流程1").ResultsDic["点点构建1"].Single();
        Assert.Equal(447.2136, result.Distance, 4);
    }

    static int ShownColour()
    {
        Control shown = UI_CreatePtoPoint.Instance.hWindow_Final1;
        using (var picture = new Bitmap(shown.Width, shown.Height))
        {
            shown.DrawToBitmap(picture, new Rectangle(0, 0, shown.Width, shown.Height));
            return picture.GetPixel(shown.Width / 2, shown.Height / 2).ToArgb();
        }
    }

    [Fact]
    public void ReadingLinksStopsAtAValueThatIsNotNumeric()
    {
        CreatePtoPoint step = Start();
        Cthread job = Cthread.FindJobByName("流程1");
        // Y1 is read before X2 and is not a number, so reading stops there. pointy1 keeps 200 from
        // Start's picks, and X2's new value 1 is never read, leaving 300.
        job.Outputs["输入.Y1"] = "abc";
        job.Outputs["输入.X2"] = "1";
        step.GetImage();
        Assert.Equal("获取对象失败", LastMessage().Text);
        Assert.Equal(Color.Red, LastMessage().ForeColor);
        Assert.Equal(200.0, step.pointy1);
        Assert.Equal(300.0, step.pointx2);
    }

    [Fact]
    public void PictureShowsOnlyForTheJobOfTheSelectedTab()
    {
        CreatePtoPoint step = Start();
        new Cthread("流程2");
        TabControl tabs = UI_Job.M_instance.tbc_jobs;
        tabs.TabPages.Add("流程2");
        // Only 流程1 gets the red picture. 流程2 has no outputs, so while its tab is selected the
        // display keeps the blue picture.
        Cthread.FindJobByName("流程1").Outputs["输入.图像"] = new HImage(Picture(Color.Red));
        tabs.SelectedIndex = 1;
        step.GetImage();
        Assert.Equal(Color.Blue.ToArgb(), ShownColour());
        tabs.SelectedIndex = 0;
        step.GetImage();
        Assert.Equal(Color.Red.ToArgb(), ShownColour());
    }

    [Fact]
    public void RunWithoutRuntoolPublishesAndKeepsOneResult()
    {
        CreatePtoPoint step = Start();
        Run();
        // X1 becomes 500, so the midpoint X is (500+300)/2 = 400. With Runtool false the text box
        // keeps 200 from the clicked run, and the result list still holds a single entry.
        Cthread.FindJobByName("流程1").Outputs["输入.X1"] = "500";
        step.GetImage();
        step.Runtool = false;
        Assert.True(step.ExeModule());
        Assert.Equal(400.0, Output("中心X"));
        Assert.Equal("200", UI_CreatePtoPoint.Instance.cTextBox1.TextStr);
        Assert.Equal(400.0, Cthread.FindJobByName("流程1").ResultsDic["点点构建1"].Single().Q_X);
    }

    [Fact]
    public void DisabledOrWindowlessRunPublishesNothing()
    {
        CreatePtoPoint step = Start();
        // A disabled step returns true without results. With no window instance it returns false,
        // reports the message and publishes nothing.
        step.ModuleParam.IsUse = false;
        Assert.True(step.ExeModule());
        Assert.False(Cthread.FindJobByName("流程1").ResultsDic.ContainsKey("点点构建1"));
        step.ModuleParam.IsUse = true;
        UI_CreatePtoPoint.Instance = null;
        Assert.False(step.ExeModule());
        Assert.Equal("未实例，需要重新配置参数", LastMessage().Text);
        Assert.Null(Output("中心X"));
    }

    [Fact]
    public void SavedStepRunsAgainAfterLoading()
    {
        CreatePtoPoint step = Start();
        Run();
        var formatter = new BinaryFormatter();
        var saved = new MemoryStream();
        formatter.Serialize(saved, step);
        // Starting again registers a new 流程1 in place of the old one, and the loaded step finds it
        // through its saved job name.
        Program.Start(new[] { blue, "100", "200", "300", "600" });
        saved.Position = 0;
        var loaded = (CreatePtoPoint)formatter.Deserialize(saved);
        Assert.Equal("输入.Y2", loaded.Linkstring4);
        Assert.Equal(600.0, loaded.pointy2);
        UI_CreatePtoPoint.Instance.tool = loaded;
        Run();
        Assert.Equal(447.2136, (double)Output("距离"), 4);
        Assert.Equal(200.0, Output("中心X"));
    }
}
