using System;
using ZenviNo.Model;

namespace ZenviNo
{
    /// <summary>A step of a job: reads earlier steps' outputs through links and publishes its own.</summary>
    [Serializable]
    public class ToolBase
    {
        public ModuleParam ModuleParam = new ModuleParam();
        public bool Runtool;
        // The job of the tab selected when the step was made, kept by name so it survives a save and load.
        string jobName = UI_Job.M_instance.tbc_jobs.SelectedTab.Text;

        public Cthread GetJob()
        {
            return Cthread.FindJobByName(jobName);
        }

        /// <summary>Publishes value into the step's job under "ModuleName.name".</summary>
        public void AddOutPutParam(string name, string type, object value)
        {
            Cthread job = GetJob();
            string link = ModuleParam.ModuleName + "." + name;
            job.OutputTypes[link] = type;
            job.Outputs[link] = value;
        }

        public virtual bool ExeModule()
        {
            return true;
        }
    }
}
