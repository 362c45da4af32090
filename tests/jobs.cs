namespace bloglines
{
	using System;
	using System.Diagnostics;
	using System.IO;
	using System.Net;
	using System.Reflection;
	using System.Threading;
	using System.Windows.Forms;
	using Microsoft.Win32;
	using Xunit;

	/// <summary>
	/// One test a job, through Main1 and Config as Main0 joins them.
	/// </summary>
	public class Jobs : IDisposable
	{
		string folder = Path.GetDirectoryName(Application.ExecutablePath) + "/";
		Main1 oMain1 = new Main1();

		string start(string email, string notify, string startWin, string browser)
		{
			oMain1.oConfig.save(email, "60", notify, startWin, browser);
			oMain1.startCheck();
			return oMain1.notifyIcon1.Text;
		}

		/// <summary>
		/// Skips the generated entry point's watchdog, which races Mono's exit.
		/// </summary>
		public static int Main(string[] args)
		{
			return new Xunit.Runner.InProc.SystemConsole.ConsoleRunner(args).EntryPoint().Result;
		}

		public void Dispose()
		{
			oMain1.notifyIcon1.Dispose();
		}

		[Fact]
		public void configSitsBesideProgram()
		{
			File.Delete(folder + "config.xml");
			Directory.SetCurrentDirectory(Path.GetTempPath());
			File.Delete("config.xml");
			Config oConfig = new Config();
			oConfig.load();
			Assert.True(File.Exists(folder + "config.xml"));
			Assert.False(File.Exists("config.xml"));
			Assert.Equal("60balloontrue", oConfig.email + oConfig.interval + oConfig.notify + oConfig.startWin + oConfig.browser);
			oConfig.save("a", "5", "none", "false", "b");
			oConfig = new Config();
			oConfig.load();
			Assert.Equal("a5nonefalseb", oConfig.email + oConfig.interval + oConfig.notify + oConfig.startWin + oConfig.browser);
		}

		[Fact]
		public void checkShowsCountAndNotifies()
		{
			File.WriteAllText(folder + "accounts", "a+b@c 3");
			Process oStub = Process.Start("python3", folder + "../../../../stubs/update.py 8731 " + folder + "accounts");
			WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:8731");
			int balloons = 0;
			oMain1.notifyIcon1.BalloonTipShown += delegate { balloons++; };
			try
			{
				for (int i = 0; i < 50 && start("a+b@c", "balloon", "false", "").Contains("reached"); i++)
					Thread.Sleep(100);
				Assert.Equal("Bloglines: 3 unread", oMain1.notifyIcon1.Text);
				start("a+b@c", "balloon", "false", "");
				File.WriteAllText(folder + "accounts", "a+b@c 4");
				start("a+b@c", "none", "false", "");
				Assert.Equal(1, balloons);
				Assert.Contains("unknown", start("", "balloon", "false", ""));
			}
			finally
			{
				oStub.Kill();
			}
			oStub.WaitForExit();
			Assert.Contains("cannot be reached", start("a+b@c", "balloon", "false", ""));
			Assert.True(oMain1.timer1.Enabled);
		}

		[Fact]
		public void startWinSetsRunValue()
		{
			start("", "balloon", "true", "");
			RegistryKey oRun = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run");
			Assert.Equal(Application.ExecutablePath, oRun.GetValue("bloglines"));
			start("", "balloon", "false", "");
			Assert.Null(oRun.GetValue("bloglines"));
		}

		[Fact]
		public void clickOpensBrowser()
		{
			File.WriteAllText(folder + "browser", "#!/bin/sh\necho $1>$0~;mv $0~ $0.out");
			File.Delete(folder + "browser.out");
			Process.Start("chmod", "+x " + folder + "browser").WaitForExit();
			start("", "balloon", "false", folder + "browser");
			typeof(NotifyIcon).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(oMain1.notifyIcon1, new object[] {EventArgs.Empty});
			for (int i = 0; i < 50 && !File.Exists(folder + "browser.out"); i++)
				Thread.Sleep(100);
			Assert.Equal("http://www.bloglines.com/myblogs\n", File.ReadAllText(folder + "browser.out"));
		}

		[Fact]
		public void exitTakesIconAway()
		{
			start("", "balloon", "false", "");
			oMain1.notifyIcon1.ContextMenu.MenuItems[0].PerformClick();
			Assert.False(oMain1.notifyIcon1.Visible);
		}
	}
}
