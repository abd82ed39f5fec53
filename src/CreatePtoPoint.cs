/*
 * Builds geometry from two points that are linked to other tools' outputs. GetImage resolves the
 * linked image and the four linked coordinate values into fields. ExeModule then derives the
 * distance, line angle and midpoint, and builds cross and line contours. It draws them when
 * Runtool is set and publishes them as output parameters and a CommonResult. GetImage must run
 * before ExeModule, because it sets unitCell and the point fields that ExeModule reads, and a link
 * that is unset or fails to resolve leaves its field at its previous value.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Serialization.Formatters.Soap;
using ZenviNo;
using ZenviNo.Model;
using HalconDotNet;
using ViewWindow.Model;


namespace ZenviNo

{
    #region 创建两点构建类

    /// <summary>
    /// Tool that takes two linked points and outputs their midpoint, joining line, angle and
    /// distance; the Category and DisplayName attributes carry its grouping and label.
    /// </summary>
    [Serializable]
    [Category("几何关系")]
    [DisplayName("点点构建")]
    public class CreatePtoPoint : ToolBase
    {
        #region 变量
        //图像宽
        internal int imagewith = 0;
        //图像高
        internal int imageheigh = 0;

        /// <summary>
        /// Not serialized; GetImage restores it through GetJob when it is null.
        /// </summary>
        [NonSerialized]
        Cthread unitCell = null;

        /// <summary>
        /// Source image resolved in GetImage; its size fills imagewith and imageheigh, and the
        /// width scales the crosses.
        /// </summary>
        HImage intputImage;
        /// <summary>
        /// Backing field of ModelRegion, returned as it is when L_regions is null or empty.
        /// </summary>
        HObject _modelRegion;

        [NonSerialized]
        HTuple Deg;

        //图像
        internal string Linkstring = null;
        /// <summary>
        /// Coordinates of the two points, overwritten by GetImage from the linked outputs; the
        /// pointx values go into HALCON's row arguments and the pointy values into its column
        /// arguments.
        /// </summary>
        internal double pointx1 = 0.0;
        internal double pointy1 = 0.0;
        internal double pointx2 = 0.0;
        internal double pointy2 = 0.0;
        //中心
        internal double centerpointx = 0.0;
        internal double centerpointy = 0.0;
        /// <summary>
        /// Line angle from HMisc.AngleLx, kept in radians; a degree value is produced only for the
        /// text box.
        /// </summary>
        internal HTuple centerpointa = new HTuple(0);
        internal double centerpointd = 0.0;

        //点一X
        internal string Linkstring1 = null;
        //点一Y
        internal string Linkstring2 = null;
        //点二X
        internal string Linkstring3 = null;
        //点二Y
        internal string Linkstring4 = null;
        #region ROI

        //模板
        [NonSerialized]
        internal List<ROI> L_regions = new List<ROI>();

        /// <summary>
        /// Raw objects last returned by GeOutPutParamByName for the image link and the four
        /// coordinate links.
        /// </summary>
        object sender = new object();
        object sender1 = new object();
        object sender2 = new object();
        object sender3 = new object();
        object sender4 = new object();

        //点一
        [NonSerialized]
        HXLDCont XCross1 = new HXLDCont();

        //点二
        [NonSerialized]
        HXLDCont XCross2 = new HXLDCont();

        //中
        [NonSerialized]
        HXLDCont XCenterCross = new HXLDCont();

        //线段
        [NonSerialized]
        HXLDCont XLine = new HXLDCont();
        #endregion



        #region 输出信息
        /// <summary>
        /// A single result object reused on every run: ExeModule clears ResultsList and adds this
        /// same instance again, so the list holds one entry after a successful run.
        /// </summary>
        private CommonResult commonResult = new CommonResult();
        private List<CommonResult> ResultsList = new List<CommonResult>();



        #endregion

        #endregion
        /// <summary>
        /// Takes the image link from the job on the selected job tab, mirrors it into the first
        /// link control and resolves it at once, so both UI singletons and a selected tab must
        /// exist when the tool is created.
        /// </summary>
        public CreatePtoPoint()
        {
            //设置
            Linkstring = Cthread.FindJobByName(UI_Job.M_instance.tbc_jobs.SelectedTab.Text).GetoneImage();
            UI_CreatePtoPoint.Instance.linkControls1.Text = Linkstring;
            GetImage();
        }

        internal HObject ModelRegion
        {
            // Refreshes the backing field from the first ROI when any exist; after deserialization
            // L_regions is null, so the last stored region is returned.
            get
            {
                if (L_regions != null)
                {
                    if (L_regions.Count > 0)
                        _modelRegion = L_regions[0].getRegion();
                }
                return _modelRegion;
            }
            set
            {
                _modelRegion = value;
            }
        }

        /// <summary>
        /// Resolves each non-null link string through the job's GeOutPutParamByName, using the
        /// DataType of the matching link control, and writes coordinate links back into their
        /// controls. An exception stops the remaining links and only logs a red message.
        /// </summary>
        public void GetImage()
        {
            try
            {
                // unitCell is not serialized, so it is fetched again on first use after loading.
                if (unitCell == null)
                {
                    unitCell = this.GetJob();
                }

                if (Linkstring != null)
                {
                    DataType dt = UI_CreatePtoPoint.Instance.linkControls1.DataType;
                    sender = unitCell.GeOutPutParamByName(Linkstring, dt);
                    intputImage = (HImage)sender;
                }
                if (intputImage != null)
                {
                    if (UI_CreatePtoPoint.Instance.Visible)
                    {
                        // Shows the image only when this tool belongs to the job on the selected
                        // tab.
                        if (unitCell.jobName == Cthread.FindJobByName(UI_Job.M_instance.tbc_jobs.SelectedTab.Text).jobName)
                        {
                            UI_CreatePtoPoint.Instance.hWindow_Final1.HobjectToHimage(intputImage);
                        }
                    }
                    intputImage.GetImageSize(out imagewith, out imageheigh);
                }

                if (Linkstring1 != null)
                {
                    UI_CreatePtoPoint.Instance.linkControls2.Text = Linkstring1;
                    DataType dt = UI_CreatePtoPoint.Instance.linkControls2.DataType;
                    sender1 = unitCell.GeOutPutParamByName(Linkstring1, dt);
                    // Parsed from the output's text with the current culture; a value that is not
                    // a number throws, and the catch then skips the later links.
                    pointx1 = Convert.ToDouble(sender1.ToString());
                }
                if (Linkstring2 != null)
                {
                    UI_CreatePtoPoint.Instance.linkControls3.Text = Linkstring2;
                    DataType dt = UI_CreatePtoPoint.Instance.linkControls3.DataType;
                    sender2 = unitCell.GeOutPutParamByName(Linkstring2, dt);
                    pointy1 = Convert.ToDouble(sender2.ToString());
                }
                if (Linkstring3 != null)
                {
                    UI_CreatePtoPoint.Instance.linkControls4.Text = Linkstring3;
                    DataType dt = UI_CreatePtoPoint.Instance.linkControls4.DataType;
                    sender3 = unitCell.GeOutPutParamByName(Linkstring3, dt);
                    pointx2 = Convert.ToDouble(sender3.ToString());
                }
                if (Linkstring4 != null)
                {
                    UI_CreatePtoPoint.Instance.linkControls5.Text = Linkstring4;
                    DataType dt = UI_CreatePtoPoint.Instance.linkControls5.DataType;
                    sender4 = unitCell.GeOutPutParamByName(Linkstring4, dt);
                    pointy2 = Convert.ToDouble(sender4.ToString());
                }
            }
            catch
            {
                UI_Out.M_instance.Output("获取对象失败", Color.Red);
            }

        }

        public override Boolean ExeModule()
        {

            try
            {
                // When the module is disabled, nothing is computed and the method still returns
                // true through the final return.
                if (ModuleParam.IsUse)
                {
                    #region 设置数据输出结果类的列表

                    if (this.commonResult == null)
                        this.commonResult = new CommonResult();
                    if (this.ResultsList == null)//集合为null
                        this.ResultsList = new List<CommonResult>();
                    if (this.ResultsList.Count > 0)//集合其中有几个对象
                        this.ResultsList.Clear();//清除集合中所有对象，但是没有销毁对象

                    // unitCell must already be set by GetImage; if it is null, this line throws
                    // and the catch turns it into a false result.
                    if (this.unitCell.ResultsDic == null)
                        this.unitCell.ResultsDic = new Dictionary<string, List<CommonResult>>();
                    // Registers the list once per module name; the assignment after the outputs
                    // writes it again on every run anyway.
                    if (!this.unitCell.ResultsDic.ContainsKey(this.ModuleParam.ModuleName))
                    {
                        this.unitCell.ResultsDic.Add(this.ModuleParam.ModuleName, ResultsList);
                    }





                    #endregion
                    #region 实例
                    // The contours are NonSerialized, so after loading they are null and are
                    // recreated here before use.
                    if (XCross1 == null)
                        XCross1 = new HXLDCont();
                    if (XCross2 == null)
                        XCross2 = new HXLDCont();
                    if (XCenterCross == null)
                        XCenterCross = new HXLDCont();
                    if (XLine == null)
                        XLine = new HXLDCont();
                    #endregion
                    // Worked example: the points (0,0) and (6,8) give distance 10 and midpoint
                    // (3,4).
                    centerpointd = HMisc.DistancePp(pointx1, pointy1, pointx2, pointy2);
                  centerpointa = HMisc.AngleLx(pointx1, pointy1, pointx2, pointy2);
                    centerpointx = (pointx1 + pointx2) / 2.0;
                    centerpointy = (pointy1 + pointy2) / 2.0;


                    // Cross size is the image width divided by 20 in integer division, for example
                    // 32 for a 640-wide image; the center cross uses width/25, which gives 25 for
                    // the same width. With no image resolved the width stays 0.
                    XCross1.GenCrossContourXld(pointx1, pointy1, imagewith / 20, 0);
                    XCross2.GenCrossContourXld(pointx2, pointy2, imagewith / 20, 0);
                    centerpointa.TupleDeg();
                    // The center cross is rotated by the line angle in radians, cast from
                    // centerpointa.
                    XCenterCross.GenCrossContourXld(centerpointx, centerpointy, imagewith /25, (double)centerpointa);
                    // A two-vertex polygon contour from point one to point two forms the
                    // connecting segment.
                    XLine.GenContourPolygonXld(new HTuple(pointx1).TupleConcat(pointx2), new HTuple(pointy1).TupleConcat(pointy2));
                    #region HALCON绘制
                    // This check runs only after the contours are built; without the tool window,
                    // the run fails with a request to reconfigure.
                    if (UI_CreatePtoPoint.Instance == null)
                    {
                        UI_Out.M_instance.OutputMsg("未实例，需要重新配置参数", Color.Red);
                        return false;
                    }
                    // Runtool gates both the drawing and the text-box updates; the angle box shows
                    // degrees while the outputs keep radians.
                    if (Runtool)
                    {
                        UI_CreatePtoPoint.Instance.hWindow_Final1.DispObj(XCross1, "green");
                        UI_CreatePtoPoint.Instance.hWindow_Final1.DispObj(XCross2, "green");
                        UI_CreatePtoPoint.Instance.hWindow_Final1.DispObj(XCenterCross, "yellow");
                        UI_CreatePtoPoint.Instance.hWindow_Final1.DispObj(XLine, "green");
                        UI_CreatePtoPoint.Instance.cTextBox1.TextStr = centerpointx.ToString();
                        UI_CreatePtoPoint.Instance.cTextBox2.TextStr = centerpointy.ToString();
                        UI_CreatePtoPoint.Instance.cTextBox3.TextStr = centerpointa.TupleDeg().ToString();
                        UI_CreatePtoPoint.Instance.cTextBox4.TextStr = centerpointd.ToString("0.0000");
                    }


                    #endregion

                    // Each contour is copied into an HXLD and wrapped in a one-element list before
                    // being published as an Object output.
                    List<HXLD> regions = new List<HXLD>();
                    regions.Add(new HXLD(XCross1));
                   
                    this.AddOutPutParam("创建首点", DataType.Object.ToString(), regions);

                    List<HXLD> regions1 = new List<HXLD>();
                    regions1.Add(new HXLD(XCross2));
                 
                    this.AddOutPutParam("创建末点", DataType.Object.ToString(), regions1);

                    List<HXLD> regions2 = new List<HXLD>();
                    regions2.Add(new HXLD(XCenterCross));
                   
                    this.AddOutPutParam("创建中点", DataType.Object.ToString(), regions2);
                    List<HXLD> regions3 = new List<HXLD>();
                    regions3.Add(new HXLD(XLine));
                   
                    this.AddOutPutParam("两点直线", DataType.Object.ToString(), regions3);

                    this.AddOutPutParam("中心X", DataType.Double.ToString(), centerpointx);
                    this.AddOutPutParam("中心Y", DataType.Double.ToString(), centerpointy);
                    // Published as the HTuple holding radians, without conversion to double.
                    this.AddOutPutParam("角度", DataType.Double.ToString(), centerpointa);
                    this.AddOutPutParam("距离", DataType.Double.ToString(), centerpointd);
                    commonResult.ProjectId = this.ModuleParam.ProjectID;
                    commonResult.Tooltype = this.ModuleParam.tooltype;
                    commonResult.Q_X = centerpointx;
                    commonResult.Q_Y = centerpointy;
                    // The result record gets the same angle cast to double, still in radians.
                    commonResult.Q_Angle = (double)centerpointa;
                    commonResult.Distance = centerpointd;
                    this.ResultsList.Add(commonResult);
                    // Writes the list back under the module name, which also replaces any
                    // different list already stored under that key.
                    this.unitCell.ResultsDic[this.ModuleParam.ModuleName] = this.ResultsList;
                    return true;
                }
            }
            catch (Exception)
            {
                // Any HALCON or lookup failure makes the run return false without logging.
                return false;
            }

            return true;
        }


    }
    #endregion

}
