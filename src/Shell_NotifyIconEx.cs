using System;
using System.Drawing;
using System.Windows.Forms;

namespace JaldeRa.OBMEVEX
{
	/// <summary>
	/// Shows one balloon tip beside a notification icon. The main form keeps one instance and
	/// calls AddNotifyBox again after DelNotifyBox and Dispose.
	/// </summary>
	public class Shell_NotifyIconEx : IDisposable
	{
		private System.Windows.Forms.NotifyIcon notifyIcon;

		public void AddNotifyBox(IntPtr hIcon, string tip, string title, string text)
		{
			if(notifyIcon == null)
			{
				notifyIcon = new System.Windows.Forms.NotifyIcon();
			}
			// Like a second add of the same shell icon, a call while the balloon shows changes
			// nothing, so mouse moves do not pile up icons.
			if(!notifyIcon.Visible)
			{
				notifyIcon.Icon = Icon.FromHandle(hIcon);
				notifyIcon.Text = tip;
				notifyIcon.Visible = true;
				notifyIcon.ShowBalloonTip(5000, title, text, ToolTipIcon.Info);
			}
		}

		public void DelNotifyBox()
		{
			if(notifyIcon != null)
			{
				notifyIcon.Visible = false;
			}
		}

		public void Dispose()
		{
			if(notifyIcon != null)
			{
				notifyIcon.Dispose();
				notifyIcon = null;
			}
		}
	}
}
