/*
 * Drives the Windows service and its installer through their protected entry points, as the
 * service host and installutil would. Console output is captured so the worker thread's traces can
 * be checked in order after OnStart and OnStop. The installer tests fill InstallContext parameters
 * and inspect the account that OnBeforeInstall chooses. The last test checks that the start and
 * stop helpers return false for an unknown service name.
 */
using System;
using System.Collections;
using System.Configuration.Install;
using System.IO;
using System.Linq;
using System.Reflection;
using System.ServiceProcess;
using System.Threading;
using Xunit;

namespace RecordService.Tests
{
    public class RecordServiceTests
    {
        // Calls a protected member as the service host or installutil does.
        static void CallProtected(object target, string name, params object[] args)
        {
            // NonPublic is needed to find protected overrides; any exception they throw arrives
            // wrapped in a TargetInvocationException.
            target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, args);
        }

        [Fact]
        public void StartRunsTheEngineOnTheWorkerThreadAndStopShutsDownRecordingData()
        {
            var output = new StringWriter();
            var previous = Console.Out;
            // The wrapper serializes writes, since the start traces come from another thread while
            // this thread reads the buffer.
            Console.SetOut(TextWriter.Synchronized(output));
            try
            {
                var service = new RecordService();
                Assert.Equal("Recording Server Record", service.ServiceName);

                CallProtected(service, "OnStart", new object[] { new string[0] });
                var deadline = DateTime.UtcNow.AddSeconds(10);
                // Waits up to 10 seconds for the worker's final trace, so OnStop cannot run first
                // and change the line order.
                while (!output.ToString().Contains("[OnServiceStartProc] Stop") && DateTime.UtcNow < deadline)
                    Thread.Sleep(20);
                CallProtected(service, "OnStop");
            }
            finally
            {
                // Restored in finally so that later tests write to the real console even if an
                // assertion fails.
                Console.SetOut(previous);
            }

            // RemoveEmptyEntries drops the empty entry after the last newline.
            var lines = output.ToString().Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
            Assert.Equal(new[]
            {
                "SystemControl: [Start Thread Record Service]",
                "SystemControl: [OnServiceStartProc] Start",
                "RecordServiceManager: [StartService] Recording engine started",
                "SystemControl: [OnServiceStartProc] Stop",
                "RecDataMan: [StopService] Recording data handling stopped",
            }, lines);
        }

        static ServiceProcessInstaller BeforeInstall(RecordServiceInstaller installer)
        {
            CallProtected(installer, "OnBeforeInstall", new Hashtable());
            // Single throws unless exactly one process installer is present.
            return installer.Installers.OfType<ServiceProcessInstaller>().Single();
        }

        static RecordServiceInstaller WithParameters(params string[] pairs)
        {
            var installer = new RecordServiceInstaller { Context = new InstallContext() };
            // Arguments are read as name/value pairs, so an odd count throws on pairs[i + 1].
            for (int i = 0; i < pairs.Length; i += 2)
                installer.Context.Parameters[pairs[i]] = pairs[i + 1];
            return installer;
        }

        [Fact]
        public void InstallerRegistersTheServiceThatSystemControlNames()
        {
            var service = new RecordServiceInstaller().Installers.OfType<ServiceInstaller>().Single();
            Assert.Equal("Recording Server Record", service.ServiceName);
            Assert.Equal("Recording Server Record Service", service.DisplayName);
            Assert.Equal("Record service of Recording Server software", service.Description);
            Assert.Equal(ServiceStartMode.Manual, service.StartType);
        }

        [Fact]
        public void BeforeInstallChoosesUserAccountOnlyForAccountUser()
        {
            var user = BeforeInstall(WithParameters("Account", "User", "UserName", @"DOMAIN\rec", "Password", "secret"));
            Assert.Equal(ServiceAccount.User, user.Account);
            Assert.Equal(@"DOMAIN\rec", user.Username);
            Assert.Equal("secret", user.Password);

            // "user" in lowercase, no parameters, and no Context at all each fall back to
            // LocalSystem, with no credentials.
            foreach (var installer in new[]
            {
                WithParameters("Account", "user", "UserName", "rec", "Password", "secret"),
                WithParameters(),
                new RecordServiceInstaller(),
            })
            {
                var system = BeforeInstall(installer);
                Assert.Equal(ServiceAccount.LocalSystem, system.Account);
                Assert.Null(system.Username);
                Assert.Null(system.Password);
            }
        }

        [Fact]
        public void StartAndStopHelpersAnswerFalseForAServiceThatDoesNotExist()
        {
            Assert.False(SystemControl.StartWin32Service("No Such Recording Service"));
            Assert.False(SystemControl.StopWin32Service("No Such Recording Service"));
        }
    }
}
