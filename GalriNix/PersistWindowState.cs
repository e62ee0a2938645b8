using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;

namespace GalriNix
{
	/// <summary>
	/// Keeps the place, size and state of a form in the registry (HKEY_CURRENT_USER\RegistryPath):
	/// read back when the form loads, written when it closes. The size and place kept are those of
	/// the normal (not maximized, not minimized) window.
	/// </summary>
	public class PersistWindowState : Component
	{
		private Form parent;
		private string registryPath;
		private int normalLeft;
		private int normalTop;
		private int normalWidth;
		private int normalHeight;
		private FormWindowState windowState = FormWindowState.Normal;

		/// <summary>
		/// Nothing is stored until Parent and RegistryPath are set.
		/// </summary>
		public PersistWindowState()
		{
		}

		/// <summary>
		/// The form whose window state is kept. Setting it attaches to its Load, Move, Resize and
		/// Closing events.
		/// </summary>
		public Form Parent
		{
			get { return parent; }
			set
			{
				if (parent != null)
				{
					parent.Load -= new EventHandler(OnLoad);
					parent.Move -= new EventHandler(OnMove);
					parent.Resize -= new EventHandler(OnResize);
					parent.Closing -= new CancelEventHandler(OnClosing);
				}
				parent = value;
				if (parent != null)
				{
					parent.Load += new EventHandler(OnLoad);
					parent.Move += new EventHandler(OnMove);
					parent.Resize += new EventHandler(OnResize);
					parent.Closing += new CancelEventHandler(OnClosing);

					normalLeft = parent.Left;
					normalTop = parent.Top;
					normalWidth = parent.Width;
					normalHeight = parent.Height;
					windowState = parent.WindowState;
				}
			}
		}

		/// <summary>
		/// Registry key below HKEY_CURRENT_USER, e.g. "Software\\Company\\Program".
		/// </summary>
		public string RegistryPath
		{
			get { return registryPath; }
			set { registryPath = value; }
		}

		private void OnResize(object sender, EventArgs e)
		{
			if (parent.WindowState == FormWindowState.Normal)
			{
				normalWidth = parent.Width;
				normalHeight = parent.Height;
			}
			windowState = parent.WindowState;
		}

		private void OnMove(object sender, EventArgs e)
		{
			if (parent.WindowState == FormWindowState.Normal)
			{
				normalLeft = parent.Left;
				normalTop = parent.Top;
			}
			windowState = parent.WindowState;
		}

		/// <summary>
		/// A minimized window is stored as normal, so the program never starts minimized.
		/// </summary>
		private void OnClosing(object sender, CancelEventArgs e)
		{
			if (registryPath == null || registryPath == String.Empty)
				return;
			try
			{
				RegistryKey key = Registry.CurrentUser.CreateSubKey(registryPath);
				key.SetValue("Left", normalLeft);
				key.SetValue("Top", normalTop);
				key.SetValue("Width", normalWidth);
				key.SetValue("Height", normalHeight);
				FormWindowState state = windowState;
				if (state == FormWindowState.Minimized)
					state = FormWindowState.Normal;
				key.SetValue("WindowState", (int)state);
				key.Close();
			}
			catch (Exception ex)
			{
				Debug.WriteLine("PersistWindowState - Error saving window state: " + ex.Message);
			}
		}

		/// <summary>
		/// Without stored values the form keeps the place, size and state it was designed with.
		/// </summary>
		private void OnLoad(object sender, EventArgs e)
		{
			if (registryPath == null || registryPath == String.Empty)
				return;
			try
			{
				RegistryKey key = Registry.CurrentUser.OpenSubKey(registryPath);
				if (key == null)
					return;
				int left = Convert.ToInt32(key.GetValue("Left", parent.Left));
				int top = Convert.ToInt32(key.GetValue("Top", parent.Top));
				int width = Convert.ToInt32(key.GetValue("Width", parent.Width));
				int height = Convert.ToInt32(key.GetValue("Height", parent.Height));
				FormWindowState state = (FormWindowState)Convert.ToInt32(key.GetValue("WindowState", (int)parent.WindowState));
				key.Close();

				parent.Location = new Point(left, top);
				parent.Size = new Size(width, height);
				parent.WindowState = state;
			}
			catch (Exception ex)
			{
				Debug.WriteLine("PersistWindowState - Error reading window state: " + ex.Message);
			}
		}
	}
}
