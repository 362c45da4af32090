/*
 * Runs the program behind a hidden window. Main starts the form, and its constructor calls
 * startCheck on a shared Main1 object. The form hides itself each time it is activated.
 */
namespace bloglines
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	
	/// <summary>
	/// Bloglines main Form.
	/// </summary>
	/// 

	public class Main0 : System.Windows.Forms.Form
	{
		public Main0()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			oMain1.startCheck();
		}

		[STAThread]
		static void Main() 
		{
			Application.Run(new Main0());
		}

		private static Main1 oMain1 = new Main1();

		private void InitializeComponent()
		{
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(292, 270);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Main0";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;

			this.Activated += new System.EventHandler(this.hideForm);
		}

		private void hideForm(object sender, System.EventArgs e)
		{
			Hide();
		}

		public System.Windows.Forms.Timer timer1;
	}
}
