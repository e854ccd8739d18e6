// Stand-in for the recording server's DllRecordServiceMan assembly. The recording engine, which
// records from cameras, is not rebuilt: StartService only traces that it started.
using CommonLib.Control;

namespace DllRecordServiceMan
{
    public class RecordServiceManager
    {
        private static readonly RecordServiceManager s_Instance = new RecordServiceManager();

        public static RecordServiceManager GetInstance()
        {
            return s_Instance;
        }

        public void StartService()
        {
            NVRUtil.OutputDebugString(1, this, "[StartService] Recording engine started");
        }
    }
}
