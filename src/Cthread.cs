/*
 * Keeps a process-wide registry of jobs by name, and in each job the values its steps publish
 * under links, with the DataType name each was published as. Readers find a job by name, then
 * either list the links of one type or fetch a value, which they get only when its recorded type
 * matches the type asked for.
 */
using System.Collections.Generic;
using System.Linq;
using ZenviNo.Model;

namespace ZenviNo
{
    /// <summary>A job: one tab of the main window, holding what its steps publish.</summary>
    public class Cthread
    {
        static readonly Dictionary<string, Cthread> jobs = new Dictionary<string, Cthread>();

        public string jobName;
        public Dictionary<string, List<CommonResult>> ResultsDic = new Dictionary<string, List<CommonResult>>();
        // Published outputs by link ("<step name>.<output name>"): their DataType name and their value.
        public readonly Dictionary<string, string> OutputTypes = new Dictionary<string, string>();
        public readonly Dictionary<string, object> Outputs = new Dictionary<string, object>();

        public Cthread(string name)
        {
            jobName = name;
            // A second job with the same name replaces the first in the registry, so a lookup by
            // name reaches the newest one.
            jobs[name] = this;
        }

        public static Cthread FindJobByName(string name)
        {
            Cthread job;
            jobs.TryGetValue(name, out job);
            return job;
        }

        public IEnumerable<string> Links(DataType type)
        {
            return OutputTypes.Where(o => o.Value == type.ToString()).Select(o => o.Key);
        }

        public string GetoneImage()
        {
            return Links(DataType.Image).FirstOrDefault();
        }

        public object GeOutPutParamByName(string link, DataType type)
        {
            string published;
            // A link that is unknown, or that was published under another type, gives null; for
            // example 输入.X1 asked for as Image.
            return OutputTypes.TryGetValue(link, out published) && published == type.ToString() ? Outputs[link] : null;
        }
    }
}
