/*
 * Registers the record service with Windows at install time. The constructor sets the service's
 * description, display name, start mode (manual) and name, taking the name from SystemControl's
 * shared static field, then adds the service and process installers. The BeforeInstall handler
 * chooses the account the service runs under from the install context's parameters just before
 * installation runs.
 */
using System.Collections.Generic;
using System.ServiceProcess;
using System.ComponentModel;
using System.Configuration.Install;

namespace RecordService
{
	[RunInstaller(true)]
	public class RecordServiceInstaller : Installer
	{
		// Required designer variable.
		private System.ComponentModel.IContainer components;

		private System.ServiceProcess.ServiceProcessInstaller serviceProcessInstaller1;
		private System.ServiceProcess.ServiceInstaller serviceInstaller1;


		/// <summary>
		/// This pair, not the designer fields above, is what the constructor adds to Installers,
		/// and ProcInstaller's account is set later by the BeforeInstall handler.
		/// </summary>
		private ServiceProcessInstaller ProcInstaller = new ServiceProcessInstaller();
		private ServiceInstaller SvcInstaller = new ServiceInstaller();

		public RecordServiceInstaller()
		{
			// The account is chosen in BeforeInstall because the install parameters in Context are
			// read there, when installation is about to run.
			this.BeforeInstall += new InstallEventHandler(RecordServiceInstaller_BeforeInstall);

			this.SvcInstaller.Description = "Record service of Recording Server software";
			this.SvcInstaller.DisplayName = "Recording Server Record Service";
			this.SvcInstaller.ServiceName = SystemControl.m_strServiceName;
			this.SvcInstaller.StartType = ServiceStartMode.Manual;

			Installers.AddRange(new Installer[] { SvcInstaller, ProcInstaller });
		}

		void RecordServiceInstaller_BeforeInstall(object sender, InstallEventArgs e)
		{
			if (this.Context != null)
			{
				// Only the exact value "User" selects a user account with the given UserName and
				// Password; any other or missing value falls to LocalSystem with credentials
				// cleared.
				if (this.Context.Parameters["Account"] == "User")
				{
					ProcInstaller.Account = ServiceAccount.User;
					ProcInstaller.Username = this.Context.Parameters["UserName"];
					ProcInstaller.Password = this.Context.Parameters["Password"];
				}
				else
				{
					ProcInstaller.Account = ServiceAccount.LocalSystem;
					ProcInstaller.Password = null;
					ProcInstaller.Username = null;
				}
			}
			else
			{
				ProcInstaller.Account = ServiceAccount.LocalSystem;
				ProcInstaller.Password = null;
				ProcInstaller.Username = null;
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.serviceProcessInstaller1 = new System.ServiceProcess.ServiceProcessInstaller();
			this.serviceInstaller1 = new System.ServiceProcess.ServiceInstaller();
			// 
			// serviceProcessInstaller1
			// 
			this.serviceProcessInstaller1.Password = null;
			this.serviceProcessInstaller1.Username = null;
			// 
			// serviceInstaller1
			// 
			this.serviceInstaller1.ServiceName = "Service1";
			// 
			// RecordServiceInstaller
			// 
			this.Installers.AddRange(new System.Configuration.Install.Installer[] {
            this.serviceProcessInstaller1,
            this.serviceInstaller1});

		}
		#endregion

	}
}
