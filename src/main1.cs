namespace bloglines
{
	using System;
	using System.Diagnostics;
	using System.Net;
	using System.Windows.Forms;
	using Microsoft.Win32;

	/// <summary>
	/// The checker: asks the update service for the unread count and shows it in the tray.
	/// </summary>
	public class Main1
	{
		public Config oConfig = new Config();
		public NotifyIcon notifyIcon1 = new NotifyIcon();
		public Timer timer1 = new Timer();
		private int lastCount;

		public Main1()
		{
			notifyIcon1.Icon = System.Drawing.SystemIcons.Information;
			notifyIcon1.ContextMenu = new ContextMenu(new MenuItem[] {new MenuItem("Exit", new EventHandler(exitApp))});
			notifyIcon1.Click += new EventHandler(openBloglines);
			notifyIcon1.BalloonTipClicked += new EventHandler(openBloglines);
			timer1.Tick += new EventHandler(check);
		}

		/// <summary>
		/// Loads the config, applies startWin, shows the icon and checks now and every interval.
		/// </summary>
		public void startCheck()
		{
			oConfig.load();
			RegistryKey oRun = Registry.CurrentUser.CreateSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run");
			if (oConfig.startWin == "true")
				oRun.SetValue("bloglines", Application.ExecutablePath);
			else
				oRun.DeleteValue("bloglines", false);
			oRun.Close();
			notifyIcon1.Visible = true;
			timer1.Interval = Convert.ToInt32(oConfig.interval) * 60000;
			timer1.Start();
			check(null, null);
		}

		/// <summary>
		/// The service answers |A|B|, A the unread count or -1 for an unknown e-mail.
		/// </summary>
		private void check(object sender, EventArgs e)
		{
			try
			{
				string reply = new WebClient().DownloadString("http://rpc.bloglines.com/update?user=" + Uri.EscapeDataString(oConfig.email) + "&ver=1");
				int count = Convert.ToInt32(reply.Split('|')[1]);
				if (count == -1)
				{
					notifyIcon1.Text = "Bloglines: e-mail unknown";
					return;
				}
				notifyIcon1.Text = "Bloglines: " + count + " unread";
				if (count > lastCount && oConfig.notify == "balloon")
					notifyIcon1.ShowBalloonTip(10000, "Bloglines", count + " unread items", ToolTipIcon.Info);
				lastCount = count;
			}
			catch (WebException)
			{
				notifyIcon1.Text = "Bloglines: service cannot be reached";
			}
		}

		private void openBloglines(object sender, EventArgs e)
		{
			if (oConfig.browser == "")
				Process.Start("http://www.bloglines.com/myblogs");
			else
				Process.Start(oConfig.browser, "http://www.bloglines.com/myblogs");
		}

		private void exitApp(object sender, EventArgs e)
		{
			notifyIcon1.Visible = false;
			Application.Exit();
		}
	}
}
