/*
 * Starts and stops Windows services by name and launches the record service's own work.
 * StartWin32Service and StopWin32Service use ServiceController to bring a named service to Running
 * or Stopped, wait for that state, and turn any exception into a false return. StartService runs
 * OnServiceStartProc on a new thread, which calls the record service manager's StartService.
 * StopService instead calls StopService on the rec data manager through its BaseMan type.
 * m_strServiceName is the name the installer registers.
 */
using System;
using System.ServiceProcess;
using System.Threading;
using System.Management;

namespace RecordService
{
    class SystemControl
    {
        /// <summary>
        /// The installer reads this as the registered service name, so changing it changes the name
        /// the service is installed under.
        /// </summary>
        public static String m_strServiceName = "Recording Server Record";
        private Thread m_ServiceStartThread;

        // Win32 Service  

        public static bool StartWin32Service(string strServiceName)
        {
            try
            {
                using (ServiceController sc = new ServiceController())
                {
                    sc.ServiceName = strServiceName;

                    // Running is not listed, so an already running service is left alone and the
                    // method returns true.
                    switch (sc.Status)
                    {
                        case ServiceControllerStatus.Stopped:
                        case ServiceControllerStatus.StartPending:
                        case ServiceControllerStatus.StopPending:
                        case ServiceControllerStatus.ContinuePending:
                        case ServiceControllerStatus.PausePending:
                        case ServiceControllerStatus.Paused:
                            {
                                sc.Start();
                                // No timeout is given, so this blocks until the service reports
                                // Running.
                                sc.WaitForStatus(ServiceControllerStatus.Running);
                            }
                            break;
                    }
                }
            }
            catch (Exception)
            {
                // An unknown service name, a failed start or any other error gives false instead
                // of an exception.
                return false;
            }

            return true;
        }

        public static bool StopWin32Service(string strServiceName)
        {
            try
            {
                ManagementPath path = new ManagementPath(String.Format("Win32_Service.Name='{0}'", strServiceName));

                if (path != null)
                {
                    using (ServiceController sc = new ServiceController())
                    {
                        sc.ServiceName = strServiceName;

                        // Stopped is listed with no action, so an already stopped service counts
                        // as success without a Stop call.
                        switch (sc.Status)
                        {
                            case ServiceControllerStatus.StartPending:
                            case ServiceControllerStatus.StopPending:
                            case ServiceControllerStatus.Running:
                            case ServiceControllerStatus.ContinuePending:
                            case ServiceControllerStatus.PausePending:
                            case ServiceControllerStatus.Paused:
                                {
                                    sc.Stop();
                                    // No timeout is given, so this blocks until the service
                                    // reports Stopped.
                                    sc.WaitForStatus(ServiceControllerStatus.Stopped);
                                }
                                break;

                            case ServiceControllerStatus.Stopped:
                                break;
                        }
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Runs on the worker thread; the "Stop" line is logged only after the manager's
        /// StartService returns.
        /// </summary>
        public void OnServiceStartProc()
        {
            CommonLib.Control.NVRUtil.OutputDebugString(
                                                1, this,
                                                "[OnServiceStartProc] Start");
            DllRecordServiceMan.RecordServiceManager.GetInstance().StartService();
            CommonLib.Control.NVRUtil.OutputDebugString(
                                                1, this,
                                                "[OnServiceStartProc] Stop");
        }

        public void StartService()
        {
            try
            {
                // The inner catch logs a thread start failure with its message; the outer catch
                // swallows anything else, including a failure while logging.
                try
                {
                    CommonLib.Control.NVRUtil.OutputDebugString(
                                                            1, this,
                                                            "[Start Thread Record Service]");
                    // The separate thread lets the caller return without waiting for the manager's
                    // StartService; each call creates a new thread and overwrites this field.
                    m_ServiceStartThread = new Thread(OnServiceStartProc);
                    m_ServiceStartThread.Start();
                }
                catch (Exception ex)
                {
                    CommonLib.Control.NVRUtil.OutputDebugString(
                                                        1, this,
                                                        String.Format(@"[Fail to start Recording Server Record Service] # {0}", ex.Message));
                }
            }
            catch (Exception)
            {
            }
        }

        public void StopService()
        {
            // Any exception from stopping is swallowed, so the caller goes on without knowing
            // whether the stop succeeded.
            try
            {
                ((CommonLib.IManager.BaseMan)DllRecDataMan.RecDataMan.GetInstance()).StopService();
            }
            catch (Exception)
            {
            }
        }
    }
}
