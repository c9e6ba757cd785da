using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

/// <summary>
/// Reaches a form's controls and handlers as its own code does, and answers the message boxes it
/// shows so that a test does not wait on them.
/// </summary>
static class FormHelper
{
	const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

	public static T Get<T>(object o, string name)
	{
		for (var t = o.GetType(); t != null; t = t.BaseType) {
			var f = t.GetField(name, Any);
			if (f != null) return (T)f.GetValue(o);
			var p = t.GetProperty(name, Any);
			if (p != null) return (T)p.GetValue(o);
		}
		throw new MissingMemberException(o.GetType().Name, name);
	}

	/// <summary>
	/// The dialogs keep their helper programs and files beside the exe. Under the test host that is
	/// the host's folder, so this points the dialog's paths at bin/, where the build puts the suite.
	/// </summary>
	public static T InBin<T>(T form)
	{
		string startup = ComTool.MyApplication.StartupPath;
		string bin = System.IO.Path.GetDirectoryName(typeof(FormHelper).Assembly.Location);
		for (var t = form.GetType(); t != null; t = t.BaseType) {
			foreach (var f in t.GetFields(Any | BindingFlags.DeclaredOnly)) {
				var path = f.FieldType == typeof(string) ? (string)f.GetValue(form) : null;
				if (path != null && path.StartsWith(startup)) f.SetValue(form, bin + path.Substring(startup.Length));
			}
		}
		return form;
	}

	/// <summary>A new empty folder under the temp folder.</summary>
	public static string TempFolder()
	{
		string folder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString("N"));
		System.IO.Directory.CreateDirectory(folder);
		return folder;
	}

	public static void SetText(object form, string name, string text) { Get<Control>(form, name).Text = text; }

	public static object Call(object o, string name, params object[] args)
	{
		for (var t = o.GetType(); t != null; t = t.BaseType) {
			var m = t.GetMethod(name, Any);
			if (m != null) {
				try { return m.Invoke(o, args); }
				catch (TargetInvocationException e) { throw e.InnerException; }
			}
		}
		throw new MissingMethodException(o.GetType().Name, name);
	}

	public static void Click(object form, string handler) { Call(form, handler, null, EventArgs.Empty); }

	/// <summary>Runs the action and returns the texts of the message boxes it showed, each answered with its default button.</summary>
	public static List<string> Messages(Action action)
	{
		return Closing(action, f => f.GetType().Name == "MessageBoxForm" ? (string)f.GetType().GetField("msgbox_text", Any).GetValue(f) : null);
	}

	/// <summary>Runs the action and returns the types of the dialogs it opened, each closed again.</summary>
	public static List<string> Dialogs(Action action)
	{
		return Answer(action, f => f.Close());
	}

	/// <summary>Runs the action and answers each dialog it opens; returns their types.</summary>
	public static List<string> Answer(Action action, Action<Form> answer)
	{
		var before = Application.OpenForms.Cast<Form>().ToList();
		return Closing(action, f => {
			if (before.Contains(f)) return null;
			before.Add(f);
			answer(f);
			return f.GetType().Name;
		}, false);
	}

	static List<string> Closing(Action action, Func<Form, string> pick, bool close = true)
	{
		var texts = new List<string>();
		var timer = new Timer { Interval = 100 };
		timer.Tick += (s, e) => {
			foreach (var f in Application.OpenForms.Cast<Form>().ToList()) {
				string text = pick(f);
				if (text == null) continue;
				texts.Add(text);
				if (close) f.Close();
			}
		};
		timer.Start();
		try { action(); Application.DoEvents(); } finally { timer.Stop(); timer.Dispose(); }
		return texts;
	}
}
