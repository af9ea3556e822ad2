using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using BRASATEC.Application;
using BRASATEC.Data.CBC;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace BRASATEC.Tests
{
	/// <summary>
	/// What the tests share: temporary files, an STA thread for the CHO reader and the forms, the
	/// settings a host hands in, and a way to drive a modal dialog.
	/// </summary>
	public static class TestSupport
	{
		private class InvariantSettings : IApplicationSettings
		{
			public CultureInfo CurrentCulture { get { return CultureInfo.InvariantCulture; } }
		}

		public static readonly IApplicationSettings Settings = new InvariantSettings();

		public static string TempDir()
		{
			string strDir = Path.Combine(Path.GetTempPath(), "cbctest_" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(strDir);
			return strDir;
		}

		public static string WriteFile(string strDir, string strName, string strText)
		{
			string strPath = Path.Combine(strDir, strName);
			File.WriteAllText(strPath, strText);
			return strPath;
		}

		public static void RunSta(Action body)
		{
			Exception exError = null;
			Thread thread = new Thread(() =>
			{
				try { body(); }
				catch (Exception ex) { exError = ex; }
			});
			thread.SetApartmentState(ApartmentState.STA);
			thread.Start();
			thread.Join();
			if (exError != null)
			{
				throw new Exception("The STA body failed: " + exError.Message, exError);
			}
		}

		public static DialogResult ShowModalAndDrive(Form form, Action<Form> drive)
		{
			Exception exError = null;
			form.Shown += (s, e) => form.BeginInvoke((Action)(() =>
			{
				try { drive(form); }
				catch (Exception ex) { exError = ex; form.Close(); }
			}));
			DialogResult result = form.ShowDialog();
			if (exError != null)
			{
				throw new Exception("Driving the dialog failed: " + exError.Message, exError);
			}
			return result;
		}

		/// <summary>
		/// Opens the study's data, reads every respondent and closes it again.
		/// </summary>
		public static List<CBCRespondent> ReadAll(CBCData data)
		{
			List<CBCRespondent> lstResp = new List<CBCRespondent>();
			data.OpenDataFile();
			try
			{
				CBCRespondent resp;
				while (data.ReadNextRespondent(out resp))
					lstResp.Add(resp);
			}
			finally
			{
				data.CloseDataFile();
			}
			return lstResp;
		}

		/// <summary>
		/// Hosts a view in a form of the given client height, shows it modally and runs drive once
		/// it is shown; the form is closed afterwards.
		/// </summary>
		public static void ShowInForm(Control view, int iHeight, Action drive)
		{
			using (Form form = new Form())
			{
				form.ClientSize = new System.Drawing.Size(620, iHeight);
				form.Controls.Add(view);
				ShowModalAndDrive(form, f => { drive(); f.Close(); });
			}
		}

		public static T Find<T>(Control root, string strName) where T : Control
		{
			Control[] aoFound = root.Controls.Find(strName, true);
			if (aoFound.Length == 0)
			{
				throw new ArgumentException("No control named " + strName);
			}
			return (T)aoFound[0];
		}

		public static T Field<T>(object obj, string strName)
		{
			FieldInfo field = obj.GetType().GetField(strName, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
			return (T)field.GetValue(obj);
		}
	}
}
