using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace QuadeRio.Tests
{
    /// <summary>
    /// Answers the dialogs the program shows, as a user would: message boxes get Answer (OK when
    /// that is their only button), file and folder dialogs get the next of Paths, other modal forms
    /// go to OnForm. Their texts are kept in Messages.
    /// </summary>
    internal sealed class Dialogs : IDisposable
    {
        private const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
        private readonly Timer timer = new Timer { Interval = 50 };
        private readonly HashSet<Form> answered = new HashSet<Form>();
        private readonly Dictionary<Form, string> typed = new Dictionary<Form, string>();

        public readonly List<string> Messages = new List<string>();
        public readonly Queue<string> Paths = new Queue<string>();
        public DialogResult Answer = DialogResult.Yes;
        public Action<Form> OnForm;

        public Dialogs()
        {
            timer.Tick += (sender, e) => Answer_Dialogs();
            // A dialog form is shown again for the next question; only one that is open counts.
            Application.Idle += Forget;
            timer.Start();
        }

        private static object Field(object owner, string name)
        {
            for (Type type = owner.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, Any);
                if (field != null)
                    return field.GetValue(owner);
            }
            return null;
        }

        private static void SetField(object owner, string name, object value)
        {
            for (Type type = owner.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, Any);
                if (field != null)
                {
                    field.SetValue(owner, value);
                    return;
                }
            }
        }

        private void Answer_Dialogs()
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
            {
                if (form.Visible && typed.TryGetValue(form, out string name))
                {
                    // The dialog went to the typed file's folder; the name alone now picks the file.
                    object dialog = Field(form, "owner");
                    ((ComboBox)Field(dialog, "fileNameComboBox")).Text = System.IO.Path.GetFileName(name);
                    form.BeginInvoke(new Action(() => typeof(FileDialog).GetMethod("OnClickOpenSaveButton", Any).Invoke(dialog, new object[] { null, EventArgs.Empty })));
                    typed.Remove(form);
                    continue;
                }
                if (!form.Visible || !form.Modal || answered.Contains(form))
                    continue;
                answered.Add(form);
                string type = form.GetType().Name;
                if (type == "MessageBoxForm")
                {
                    lock (Messages)
                        Messages.Add((string)Field(form, "msgbox_text"));
                    MessageBoxButtons buttons = (MessageBoxButtons)Field(form, "msgbox_buttons");
                    DialogResult result = buttons == MessageBoxButtons.OK ? DialogResult.OK : Answer;
                    form.BeginInvoke(new Action(() => form.DialogResult = result));
                }
                else if (type == "DialogForm")
                {
                    object owner = Field(form, "owner");
                    string path = Paths.Count > 0 ? Paths.Dequeue() : null;
                    if (owner is FileDialog && path != null)
                    {
                        // As a user types the name and presses the dialog's Open or Save button.
                        ((ComboBox)Field(owner, "fileNameComboBox")).Text = path;
                        typed[form] = path;
                        form.BeginInvoke(new Action(() => typeof(FileDialog).GetMethod("OnClickOpenSaveButton", Any).Invoke(owner, new object[] { null, EventArgs.Empty })));
                        continue;
                    }
                    SetField(owner, "selectedPath", path);
                    form.BeginInvoke(new Action(() => form.DialogResult = path == null ? DialogResult.Cancel : DialogResult.OK));
                }
                else if (OnForm != null)
                {
                    OnForm(form);
                }
                else
                {
                    // A form the test did not expect is noted and closed, so the test fails
                    // instead of waiting for it.
                    lock (Messages)
                        Messages.Add(type);
                    form.BeginInvoke(new Action(form.Close));
                }
            }
        }

        private void Forget(object sender, EventArgs e)
        {
            answered.RemoveWhere(f => !f.Visible);
        }

        public void Dispose()
        {
            Application.Idle -= Forget;
            timer.Dispose();
        }
    }
}
