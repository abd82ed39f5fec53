using System;
using System.Windows.Forms;
using HalconDotNet;
using ZenviNo.Model;

namespace ZenviNo
{
    public static class Program
    {
        /// <summary>Vision.exe picture x1 y1 x2 y2</summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.Run(Start(args));
        }

        /// <summary>
        /// Makes job 流程1 and its tab, the output window, a first step 输入 that publishes the picture and the
        /// four values as given, and the step 点点构建1 in its window; returns the main window.
        /// </summary>
        public static UI_Job Start(string[] args)
        {
            var main = new UI_Job();
            new Cthread("流程1");
            main.tbc_jobs.TabPages.Add("流程1");
            var input = new ToolBase();
            input.ModuleParam.ModuleName = "输入";
            input.AddOutPutParam("图像", DataType.Image.ToString(), new HImage(args[0]));
            string[] names = { "X1", "Y1", "X2", "Y2" };
            for (int i = 0; i < names.Length; i++)
                input.AddOutPutParam(names[i], DataType.Double.ToString(), args[i + 1]);
            main.Show();
            new UI_CreatePtoPoint { StartPosition = FormStartPosition.Manual, Left = main.Right }.Show(main);
            UI_CreatePtoPoint.Instance.tool = new CreatePtoPoint();
            UI_CreatePtoPoint.Instance.tool.ModuleParam.ModuleName = "点点构建1";
            return main;
        }
    }
}
