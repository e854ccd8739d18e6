using System.ServiceProcess;

namespace RecordService
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main()
        {
            ServiceBase[] ServicesToRun;
            ServicesToRun = new ServiceBase[] 
			{ 
				new RecordService() 
			};
            // Blocks for the life of the process, dispatching service control requests to the
            // single RecordService instance.
            ServiceBase.Run(ServicesToRun);
        }
    }
}
