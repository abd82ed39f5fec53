using System;

namespace ZenviNo.Model
{
    public enum DataType { Image, Double, Object }

    /// <summary>One result of a step, kept in its job's ResultsDic under the step's name.</summary>
    [Serializable]
    public class CommonResult
    {
        public string ProjectId;
        public string Tooltype;
        public double Q_X;
        public double Q_Y;
        public double Q_Angle;
        public double Distance;
    }

    [Serializable]
    public class ModuleParam
    {
        public bool IsUse = true;
        public string ModuleName;
        public string ProjectID;
        public string tooltype;
    }
}
