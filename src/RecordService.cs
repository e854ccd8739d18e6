using System.ServiceProcess;

namespace RecordService
{
    /// <summary>
    /// The Windows service that Program.Main runs: start and stop requests go to SystemControl.
    /// </summary>
    public class RecordService : ServiceBase
    {
        private SystemControl m_SystemControl = new SystemControl();

        public RecordService()
        {
            this.ServiceName = SystemControl.m_strServiceName;
        }

        protected override void OnStart(string[] args)
        {
            m_SystemControl.StartService();
        }

        protected override void OnStop()
        {
            m_SystemControl.StopService();
        }
    }
}
